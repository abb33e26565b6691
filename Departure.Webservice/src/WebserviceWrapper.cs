/*
 * Wraps the departure SOAP client behind list-returning methods and a settable endpoint,
 * forwarding every call to one shared DepartureWebService instance.
 */
using Departure.Webservice.Methods;
using System;
using System.Collections.Generic;

namespace Departure.Webservice
{
    public class WebserviceWrapper {

        private DepartureWebService ws = new DepartureWebService();    

        public WebserviceWrapper(){
            // Overrides the client's default endpoint, so requests go to this address until setURL
            // replaces it.
            ws.Url = "http://notexisting";
        }

        public void setURL(string URL) {
            ws.Url = URL;
        }

        public List<string> FindStation(string DeviceID, string Name) {
            // Copies the returned array into a new list. A null array from the service makes the
            // List constructor throw ArgumentNullException.
            return new List<string>(ws.FindStation(DeviceID, Name));
        }
        public void BeginFindStation(string DeviceID, string Name, AsyncCallback Callback, object State) {
            // The IAsyncResult is dropped, so callers must take it from the callback argument and
            // pass it to EndFindStation.
            ws.BeginFindStation(DeviceID, Name, Callback, State);
        }
        public List<string> EndFindStation(IAsyncResult AsyncResult) {
            return new List<string>(ws.EndFindStation(AsyncResult));
        }

        public string GetDepartures(string DeviceID, Input Input) {
            return ws.GetDepartures(DeviceID, Input);
        }
        public void BeginGetDepartures(string DeviceID, Input Input, AsyncCallback Callback, object State) {
            ws.BeginGetDepartures(DeviceID, Input, Callback, State);
        }
        public string EndGetDepartures(IAsyncResult AsyncResult) {
            return ws.EndGetDepartures(AsyncResult);
        }

    }
}
