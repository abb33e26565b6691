/*
 * Calls a remote SOAP departure service over HTTP. DepartureWebService turns each operation into a
 * document/literal wrapped request through the inherited Invoke machinery, and Input carries the
 * query that GetDepartures sends. Each operation comes as a blocking call plus a Begin/End pair,
 * and all of them post to whatever Url holds at call time. Input is a plain property bag that
 * XmlSerializer writes element by element into the request body.
 */
namespace Departure.Webservice.Methods {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, and the binding attribute
    /// ties the class to the SOAP binding name and XML namespace that every request uses.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DepartureWebServiceSoap", Namespace="http://transit.example/")]
    public class DepartureWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public DepartureWebService() {
            // Default endpoint, which callers can overwrite before any request because each Invoke
            // reads Url when it runs.
            this.Url = "http://localhost:7000/departure/Service.asmx";
        }
        
        /// <summary>
        /// The action URI and both namespaces have to match what the service expects. Wrapped means
        /// the parameters are nested inside one element named after the method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://transit.example/GetDepartures", RequestNamespace="http://transit.example/", ResponseNamespace="http://transit.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [global::WSSoapCompression.WSCompression(global::WSSoapCompression.CompressionLevels.MaximumCompression)]
        public string GetDepartures(string DeviceID, Input input) {
            // Arguments go in signature order, because Invoke maps them by position onto this
            // method's parameters. A SOAP fault from the server surfaces here as an exception.
            object[] results = this.Invoke("GetDepartures", new object[] {
                        DeviceID,
                        input});
            // Element 0 holds the return value, and the method has no out parameters to follow it.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Starts the same request without blocking. The returned IAsyncResult must later be passed
        /// to EndGetDepartures, and callback runs when the response arrives.
        /// </summary>
        public System.IAsyncResult BeginGetDepartures(string DeviceID, Input input, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetDepartures", new object[] {
                        DeviceID,
                        input}, callback, asyncState);
        }
        
        public string EndGetDepartures(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running and rethrows any error it met.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://transit.example/FindStation", RequestNamespace="http://transit.example/", ResponseNamespace="http://transit.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [global::WSSoapCompression.WSCompression(global::WSSoapCompression.CompressionLevels.MaximumCompression)]
        public string[] FindStation(string DeviceID, string Name) {
            // Uses the same positional mapping as GetDepartures, with Name as the second argument.
            object[] results = this.Invoke("FindStation", new object[] {
                        DeviceID,
                        Name});
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginFindStation(string DeviceID, string Name, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("FindStation", new object[] {
                        DeviceID,
                        Name}, callback, asyncState);
        }
        
        public string[] EndFindStation(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
    }
    
    /// <summary>
    /// XmlType places the type in the service namespace, so each public read/write property below
    /// becomes a child element of the input parameter. Booleans default to false and strings to
    /// null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://transit.example/")]
    public class Input {
        
        private string stationField;
        
        private string stationIDField;
        
        private string transfersField;
        
        private string transfersSelectedField;
        
        /// <summary>
        /// Each Use flag is serialized next to its string filter. They are independent values, so
        /// setting a filter string does not set its flag.
        /// </summary>
        private bool useTrainsFilterField;
        
        private string trainsFilterField;
        
        private bool useDirectionsFilterField;
        
        private string directionsFilterField;
        
        private bool usePlatformsFilterField;
        
        private string platformsFilterField;
        
        private bool useAndFilterField;
        
        public string Station {
            get {
                return this.stationField;
            }
            set {
                this.stationField = value;
            }
        }
        
        public string StationID {
            get {
                return this.stationIDField;
            }
            set {
                this.stationIDField = value;
            }
        }
        
        public string Transfers {
            get {
                return this.transfersField;
            }
            set {
                this.transfersField = value;
            }
        }
        
        public string TransfersSelected {
            get {
                return this.transfersSelectedField;
            }
            set {
                this.transfersSelectedField = value;
            }
        }
        
        public bool UseTrainsFilter {
            get {
                return this.useTrainsFilterField;
            }
            set {
                this.useTrainsFilterField = value;
            }
        }
        
        public string TrainsFilter {
            get {
                return this.trainsFilterField;
            }
            set {
                this.trainsFilterField = value;
            }
        }
        
        public bool UseDirectionsFilter {
            get {
                return this.useDirectionsFilterField;
            }
            set {
                this.useDirectionsFilterField = value;
            }
        }
        
        public string DirectionsFilter {
            get {
                return this.directionsFilterField;
            }
            set {
                this.directionsFilterField = value;
            }
        }
        
        public bool UsePlatformsFilter {
            get {
                return this.usePlatformsFilterField;
            }
            set {
                this.usePlatformsFilterField = value;
            }
        }
        
        public string PlatformsFilter {
            get {
                return this.platformsFilterField;
            }
            set {
                this.platformsFilterField = value;
            }
        }
        
        public bool UseAndFilter {
            get {
                return this.useAndFilterField;
            }
            set {
                this.useAndFilterField = value;
            }
        }
    }
}
