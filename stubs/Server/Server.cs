// Stand-in for the two servers the program can't reach here: the departure board page of the
// mobile timetable site (GET .../bhftafel.exe/en?input=..., reached through http_proxy) and the
// program's own SOAP web service (POST, FindStation and GetDepartures). Both answer from the
// timetable for the current time.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace DepartureServer
{
    /// <summary>
    /// Serves HTTP on the given port from a background thread and hands each request to the thread
    /// pool. GET requests to the board path get an HTML departure page, and POST requests are read
    /// as SOAP calls for a station search or for departures; both are answered from the timetable
    /// file at the time Clock gives. Unlike a public timetable service, this stub answers only
    /// loopback clients and sends 403 to every other caller.
    /// </summary>
    public class Server : IDisposable
    {
        const string Ns = "http://transit.example/";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly HttpListener listener = new HttpListener();
        Thread thread;

        public int Port { get; private set; }
        public Timetable Timetable { get; private set; }
        /// <summary>The time departures are computed for; tests may replace it.</summary>
        public Func<DateTime> Clock = () => DateTime.Now;

        /// <summary>timetablePath null: timetable.txt beside this assembly.</summary>
        public Server(int port, string timetablePath = null)
        {
            Port = port;
            Timetable = Timetable.Load(timetablePath ?? Path.Combine(
                Path.GetDirectoryName(typeof(Server).Assembly.Location), "timetable.txt"));
            // A proxied request line carries an absolute URL for another host, which Mono's
            // HttpListener only routes to a wildcard prefix; non-loopback clients are refused below.
            listener.Prefixes.Add("http://+:" + port + "/");
        }

        /// <summary>A loopback port that is free at the moment.</summary>
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "DepartureServer" };
            thread.Start();
        }

        public void Stop()
        {
            lock (listener)
            {
                if (stopped) return;
                stopped = true;
                listener.Close();
            }
        }
        bool stopped;

        public void Dispose() { Stop(); }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }   // stopped
                ThreadPool.QueueUserWorkItem(_ => Handle(c));
            }
        }

        void Handle(HttpListenerContext c)
        {
            try
            {
                string raw = c.Request.RawUrl;
                string path = raw.Split('?')[0];
                if (!IPAddress.IsLoopback(c.Request.RemoteEndPoint.Address))
                    Send(c, 403, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Forbidden\n"));
                else if (c.Request.HttpMethod == "POST")
                    Soap(c);
                else if (c.Request.HttpMethod == "GET" && path.EndsWith("bhftafel.exe/en", StringComparison.OrdinalIgnoreCase))
                    Send(c, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(Board(raw)));
                else
                    Send(c, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found: " + raw + "\n"));
            }
            catch (Exception ex)
            {
                try { Send(c, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(ex.Message + "\n")); }
                catch (Exception) { }
            }
        }

        static void Send(HttpListenerContext c, int status, string contentType, byte[] body)
        {
            c.Response.StatusCode = status;
            c.Response.ContentType = contentType;
            c.Response.ContentLength64 = body.Length;
            c.Response.OutputStream.Write(body, 0, body.Length);
            c.Response.Close();
        }

        // ---- board page ----------------------------------------------------------------------

        /// <summary>The board page for a request URL (path and query, or an absolute URL).</summary>
        public string Board(string url)
        {
            string input = null;
            var products = new bool[9];
            int q = url.IndexOf('?');
            foreach (string part in q < 0 ? new string[0] : url.Substring(q + 1).Split('&'))
            {
                int eq = part.IndexOf('=');
                string key = Decode(eq < 0 ? part : part.Substring(0, eq));
                if (key.StartsWith("amp;")) key = key.Substring(4);
                string value = eq < 0 ? "" : Decode(part.Substring(eq + 1));
                int n;
                if (key == "input") input = value;
                else if (key.StartsWith("GUIREQProduct_") && int.TryParse(key.Substring(14), out n) && n >= 0 && n < 9)
                    products[n] = true;
            }

            var found = Timetable.Find(input);
            var sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>\n<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n");
            sb.Append("<title>Departures</title></head>\n<body>\n");
            if (found.Count > 1)
            {
                sb.Append("<p class=\"errormsg\">Your input is ambiguous. Please choose a station.</p>\n");
                sb.Append("<form action=\"/bin/mobil/bhftafel.exe/en\" method=\"get\">\n");
                sb.Append("<select class=\"error\" id=\"rplc0\" name=\"input\">\n");
                foreach (Station s in found)
                    sb.Append("<option value=\"" + Html(s.Name) + "#" + s.Id + "\">" + Html(s.Name) + "</option>\n");
                sb.Append("</select>\n<input type=\"submit\" value=\"Show\" />\n</form>\n");
            }
            else if (found.Count == 0)
            {
                sb.Append("<p class=\"errormsg\">No station was found for \"" + Html(input ?? "") + "\".</p>\n");
            }
            else
            {
                Station s = found[0];
                DateTime now = Clock();
                // The name in the link stays raw (not %-encoded, no entities): the program takes
                // the text between "input=" and the next '&' and only splits it on %23.
                sb.Append("<h1 class=\"pagetitle\"><a href=\"/bin/mobil/bhftafel.exe/en?input=" + UrlText(s.Name) + "%23" + s.Id
                    + "&amp;boardType=dep&amp;time=actual\">" + Html(s.Name) + "</a></h1>\n");
                sb.Append("<p>Current departure time in " + Html(s.Name) + ": " + now.ToString("dd.MM.yy HH:mm", Inv) + "</p>\n");
                sb.Append("<table class=\"result\">\n<tr><th class=\"time\">Time</th><th class=\"icon\">&nbsp;</th>"
                    + "<th class=\"train\">Train</th><th class=\"route\">Direction</th><th class=\"platform\">Platf.</th>"
                    + "<th class=\"ris\">Info</th></tr>\n");
                sb.Append("<tr class=\"browse\"><td colspan=\"6\"><a href=\"/bin/mobil/bhftafel.exe/en?input=" + s.Id + "&amp;time=earlier\">Earlier</a></td></tr>\n");
                foreach (Departure d in Timetable.Departures(s, products, now))
                {
                    Line l = d.Line;
                    sb.Append("<tr><td class=\"time\">" + d.Time.ToString("HH:mm", Inv) + "</td>");
                    sb.Append("<td class=\"train\"><img src=\"/img/" + d.Icon + "_24x24.gif\" alt=\"\" /></td>");
                    sb.Append("<td class=\"train\"><a href=\"/bin/mobil/traininfo.exe/en?train=" + Uri.EscapeDataString(l.Train)
                        + "&amp;time=" + d.Time.ToString("HH'%3A'mm", Inv) + "\">" + Html(l.Train) + "</a></td>");
                    sb.Append("<td class=\"route\"><a href=\"/bin/mobil/bhftafel.exe/en?input=" + Uri.EscapeDataString(l.Direction)
                        + "\">" + Html(l.Direction) + "</a><br />" + Html(s.Name) + " - " + Html(l.Direction) + "</td>");
                    sb.Append("<td class=\"platform\">" + (l.Platform == "" ? "" : "Platf. " + Html(l.Platform)) + "<br /></td>");
                    sb.Append("<td class=\"ris\">" + (d.Later == "" ? "on time" : Html(d.Later)) + "<br /></td></tr>\n");
                }
                sb.Append("<tr class=\"browse\"><td colspan=\"6\"><a href=\"/bin/mobil/bhftafel.exe/en?input=" + s.Id + "&amp;time=later\">Later</a></td></tr>\n");
                sb.Append("</table>\n");
            }
            sb.Append("</body></html>\n");
            return sb.ToString();
        }

        static string Html(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        static string UrlText(string s)
        {
            return s.Replace("%", "%25").Replace("&", "%26").Replace("\"", "%22").Replace("<", "%3C").Replace(">", "%3E").Replace("#", "%23");
        }

        /// <summary>Query text to a string: '+' and %XX (UTF-8); raw UTF-8 bytes, which reach
        /// HttpListener as one char per byte, are put together again.</summary>
        static string Decode(string s)
        {
            s = Uri.UnescapeDataString(s.Replace('+', ' '));
            if (s.Any(ch => ch >= 0x80) && s.All(ch => ch <= 0xFF))
            {
                try { s = new UTF8Encoding(false, true).GetString(Encoding.GetEncoding(28591).GetBytes(s)); }
                catch (ArgumentException) { }
            }
            return s;
        }

        // ---- SOAP web service ----------------------------------------------------------------

        void Soap(HttpListenerContext c)
        {
            var ms = new MemoryStream();
            c.Request.InputStream.CopyTo(ms);
            byte[] body = ms.ToArray();
            bool gzip = body.Length >= 2 && body[0] == 0x1f && body[1] == 0x8b;

            int status = 200;
            string result;
            try
            {
                if (gzip)
                    body = Gunzip(body);
                var doc = new XmlDocument();
                doc.Load(new MemoryStream(body));
                var ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("s", SoapNs);
                XmlElement call = doc.SelectSingleNode("/s:Envelope/s:Body/*", ns) as XmlElement;
                string action = (c.Request.Headers["SOAPAction"] ?? "").Trim('"');
                string method = call != null ? call.LocalName : action.Substring(action.LastIndexOf('/') + 1);
                if (call != null && method == "FindStation")
                    result = FindStation(Child(call, "Name"));
                else if (call != null && method == "GetDepartures")
                    result = GetDepartures(call["input", Ns] ?? call["input"]);
                else
                {
                    status = 500;
                    result = Fault("soap:Client", "Unknown method: " + method);
                }
            }
            catch (Exception ex)
            {
                status = 500;
                result = Fault("soap:Server", ex.Message);
            }

            byte[] reply = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"" + SoapNs + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\""
                + " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" + result + "</soap:Body></soap:Envelope>");
            // The client's SoapExtension gunzips every reply body; a plain request gets a plain reply.
            Send(c, status, "text/xml; charset=utf-8", gzip ? Gzip(reply) : reply);
        }

        static string Child(XmlElement e, string name)
        {
            XmlElement x = e == null ? null : (e[name, Ns] ?? e[name]);
            return x == null ? null : x.InnerText;
        }

        static string Fault(string code, string message)
        {
            return "<soap:Fault><faultcode>" + code + "</faultcode><faultstring>" + SecurityElement.Escape(message)
                + "</faultstring></soap:Fault>";
        }

        string FindStation(string name)
        {
            var sb = new StringBuilder("<FindStationResponse xmlns=\"" + Ns + "\"><FindStationResult>");
            foreach (Station s in Timetable.Find(name))
                sb.Append("<string>" + SecurityElement.Escape(s.Name + "#" + s.Id) + "</string>");
            return sb.Append("</FindStationResult></FindStationResponse>").ToString();
        }

        string GetDepartures(XmlElement input)
        {
            string id = Child(input, "StationID"), name = Child(input, "Station");
            var found = !string.IsNullOrEmpty(id) ? Timetable.Find(id) : Timetable.Find(name);
            if (found.Count != 1 && !string.IsNullOrEmpty(id)) found = Timetable.Find(name);

            string selected = Child(input, "TransfersSelected") ?? "";
            var products = new bool[9];
            for (int n = 0; n < 9 && n < selected.Length; n++)
                products[n] = selected[n] == '1';
            Func<string, bool> flag = f => Child(input, f) == "true" || Child(input, f) == "1";

            var xml = new StringBuilder("<DocumentElement>");
            if (found.Count == 1)
            {
                foreach (Departure d in Timetable.Departures(found[0], products, Clock()))
                {
                    string train = d.Line.Train.Replace(" ", "");
                    if (!Timetable.Filter(train, d.Line.Direction, d.Line.Platform,
                            flag("UseTrainsFilter"), Child(input, "TrainsFilter"),
                            flag("UseDirectionsFilter"), Child(input, "DirectionsFilter"),
                            flag("UsePlatformsFilter"), Child(input, "PlatformsFilter"), flag("UseAndFilter")))
                        continue;
                    xml.Append("<Departure>");
                    Field(xml, "Time", d.Time.ToString("HH:mm", Inv));
                    Field(xml, "Train", train);
                    Field(xml, "Icon", d.Icon);
                    Field(xml, "Direction", d.Line.Direction);
                    Field(xml, "Platform", d.Line.Platform);
                    Field(xml, "Later", d.Later);
                    Field(xml, "Full_DateTime", d.Time.ToFileTimeUtc().ToString(Inv));
                    xml.Append("</Departure>");
                }
            }
            xml.Append("</DocumentElement>");
            return "<GetDeparturesResponse xmlns=\"" + Ns + "\"><GetDeparturesResult>" + SecurityElement.Escape(xml.ToString())
                + "</GetDeparturesResult></GetDeparturesResponse>";
        }

        static void Field(StringBuilder sb, string name, string value)
        {
            sb.Append("<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">");
        }

        static byte[] Gzip(byte[] data)
        {
            var ms = new MemoryStream();
            using (var z = new GZipStream(ms, CompressionMode.Compress)) z.Write(data, 0, data.Length);
            return ms.ToArray();
        }

        static byte[] Gunzip(byte[] data)
        {
            var ms = new MemoryStream();
            using (var z = new GZipStream(new MemoryStream(data), CompressionMode.Decompress)) z.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
