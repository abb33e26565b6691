using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Threading;

namespace Departure
{
    /// <summary>
    /// Does one HTTP GET on a worker thread and hands the body, or the error message, back to the
    /// UI through the sender's BeginInvoke.
    /// </summary>
    class RequestThread
    {
        private ContainerControl m_sender;
        private Delegate m_senderDelegate;
        private string m_URL = "";
        private string m_additionalHeader = "";
        private string m_UserAgent = "";

        /// <summary>
        /// senderDelegate must take (string, bool); the bool is true when the string holds an error
        /// message.
        /// </summary>
        public RequestThread(ContainerControl sender, Delegate senderDelegate, string URL, string UserAgent, string additionalHeader)
        {
            m_sender = sender;
            m_senderDelegate = senderDelegate;
            m_URL = URL;
            m_UserAgent = UserAgent ?? "";
            // A null header is kept as null; it is not turned into "" the way the user agent is.
            m_additionalHeader = additionalHeader;
        }

        public void RunProcess()
        {
            // Da wir im Hintergrund arbeiten setzen wir den Background Prozess auf true
            // so kann dies beendet werden, wenn der eigentliche MainThread zu Ende geht.
            Thread.CurrentThread.IsBackground = true;
            // Wir starten hiermit den internen Prozess.
            LocalRunProcess();
        }

        private void LocalRunProcess()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_URL);
                request.Credentials = CredentialCache.DefaultCredentials;
                
                // Setze einen aktiven connection
                request.KeepAlive = true;

                // Setze das Request Method gleich Get (alternativ Post möglich)
                request.Method = "GET";

                // User Agent
                if (m_UserAgent != "")
                {
                    request.UserAgent = m_UserAgent;
                }

                // Zusätzliche Header einstellen
                if (m_additionalHeader != "")
                {
                    // Headers.Add(string) expects a single "Name: value" line.
                    request.Headers.Add(m_additionalHeader);
                }

                // Der Webrequest der ausgeführt wird. The response is closed however the read
                // ends.
                string responseString;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // Ergebnis vom HTTP request streamen
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    // Datei auslesen
                    responseString = reader.ReadToEnd();

                    // Reader schließen
                    reader.Close();
                }

                // BeginInvoke does not wait, so this thread ends without waiting for the UI to
                // handle the result.
                m_sender.BeginInvoke(m_senderDelegate, new object[] { responseString, false });
            }
            catch (System.Exception ex)
            {
                // An HTTP error status comes with a response of its own, which is closed too.
                WebException webException = ex as WebException;
                if (webException != null && webException.Response != null)
                {
                    webException.Response.Close();
                }

                // All failures, including timeouts and HTTP error codes, end up here as a message
                // with the error flag set. A control disposed with its closed form takes no
                // report; BeginInvoke would throw.
                if (!m_sender.IsDisposed)
                {
                    m_sender.BeginInvoke(m_senderDelegate, new object[] { ex.Message, true });
                }
            }
        }
    }
}
