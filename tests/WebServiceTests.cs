/*
 * Runs station search and departure updates through the program's SOAP web service on a local port
 * that BoardTests.WithServer passes in. A further test uses a plain HTTP listener that answers
 * with an HTML page instead. Search goes through the private button handler of frmStationSettings
 * and waits by pumping messages, because the answer comes back on another thread. Updates go
 * through BoardTests.Update, which gives back the resulting ctrlStationItem rows. The last test
 * answers the error message box from a timer so the update can finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DepartureServer;
using GarnoRen.Utils;
using Xunit;

namespace Departure.Tests
{
    /// <summary>Search and update through the program's SOAP web service (the stand-in server).</summary>
    public class WebServiceTests
    {
        [Fact]
        public void SearchFindsOneStationOrLetsTheUserChoose()
        {
            BoardTests.WithServer(false, port =>
            {
                // S1 starts with no name and no id, so any id the form holds afterwards came from
                // the search.
                TestSupport.WriteStation("S1", "", "", "");
                using (frmStationSettings form = new frmStationSettings())
                {
                    form.GeneralSettings = BoardTests.General(true, port);
                    form.StationSettings = new StationSettings("S1", new Settings());
                    // The answer arrives on another thread and reaches the controls through Invoke.
                    form.Show();
                    TextBox txtStation = TestSupport.Get<TextBox>(form, "txtStation");
                    Label lblChoose = TestSupport.Get<Label>(form, "lblChoose");
                    ComboBox cboChoose = TestSupport.Get<ComboBox>(form, "cboChoose");

                    txtStation.Text = "Deutz";
                    // The private click handler is called directly, with the form as the sender.
                    TestSupport.Call(form, "btnSearch_Click", form, EventArgs.Empty);
                    // A single match puts the full name in the text box, reports it and stores its
                    // id.
                    Assert.True(TestSupport.Pump(() => lblChoose.Text == "Station found." && txtStation.Text == "Köln-Deutz"));
                    Assert.Equal("1000002", TestSupport.Get<string>(form, "stationID"));

                    txtStation.Text = "Köln";
                    TestSupport.Call(form, "btnSearch_Click", form, EventArgs.Empty);
                    // Several matches fill the combo box, select the first entry, and copy its
                    // name and id into the form.
                    Assert.True(TestSupport.Pump(() => lblChoose.Text == "Multiple Stations found:" && cboChoose.SelectedIndex == 0));
                    Assert.Equal(new object[] { "Köln Hbf", "Köln-Deutz" }, cboChoose.Items.Cast<object>().ToArray());
                    Assert.Equal("Köln Hbf", txtStation.Text);
                    Assert.Equal("1000001", TestSupport.Get<string>(form, "stationID"));
                }
            });
        }

        [Fact]
        public void UpdateListsTheFilteredDeparturesAndCachesThem()
        {
            BoardTests.WithServer(false, port =>
            {
                List<ctrlStationItem> rows = BoardTests.Update("W1", BoardTests.General(true, port), s =>
                {
                    // A trains filter with two trains and a directions filter are joined with AND.
                    s.UseTrainsFilter = true;
                    s.TrainsFilter = "ICE599;RE5";
                    s.UseDirectionsFilter = true;
                    s.DirectionsFilter = "Koblenz";
                    s.UseAndFilter = true;
                });
                // AND: of the two trains, only the one towards Koblenz.
                Assert.NotEmpty(rows);
                // Every row must be RE5, and the update must also have written RE5 into the
                // station's cache file W1.xml.
                Assert.All(rows, r => Assert.Equal("RE5", r.Train));
                Assert.Contains("RE5", File.ReadAllText(Utilities.AppPath() + "\\stations\\W1.xml"));
            });
        }

        [Fact]
        public void UpdateFromAServerThatAnswersWithAPageReportsItAndShowsTheListAgain()
        {
            TestSupport.ClearProgramFiles();
            // FreePort supplies an unused local port for the listener.
            int port = Server.FreePort();
            HttpListener page = new HttpListener();
            page.Prefixes.Add("http://127.0.0.1:" + port + "/");
            page.Start();
            // The listener answers exactly one request, with an HTML page where a SOAP reply is
            // expected.
            page.BeginGetContext(ar =>
            {
                HttpListenerContext c = page.EndGetContext(ar);
                byte[] body = Encoding.UTF8.GetBytes("<html><body>Welcome</body></html>");
                c.Response.ContentType = "text/html";
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }, null);
            try
            {
                // The timer closes the error box with OK. It stops only after it has found a
                // message box, which the last assert checks through Enabled.
                Timer box = TestSupport.AnswerMessageBox(DialogResult.OK);
                // The callback checks that the station's inner list, kListControlStation, is
                // visible.
                List<ctrlStationItem> rows = BoardTests.Update("W2", BoardTests.General(true, port), s => { },
                    station => Assert.True(TestSupport.Get<KListControl>(station, "kListControlStation").Visible));
                Assert.Empty(rows);
                Assert.False(box.Enabled);
            }
            finally
            {
                // The listener is stopped even when an assert fails, which frees the port.
                page.Stop();
            }
        }
    }
}
