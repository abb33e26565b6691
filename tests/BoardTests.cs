/*
 * Tests station search, station updates, the departure-page parser BuildDataThread and its row
 * filter. WithServer starts a local Server on a free port and can make it the default proxy, so
 * web requests reach it whatever their host. It restores the previous proxy and stops the server
 * in finally. Update builds a ctrlStation on a shown Form, pumps messages until its update ends
 * and reads the rows back from its list control. Parse runs BuildDataThread on a thread of its own
 * and sorts every callback into a Parsed record. Filter reaches the private FilterData with one
 * fixed row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DepartureServer;
using GarnoRen.Utils;
using Xunit;

namespace Departure.Tests
{
    /// <summary>Search and update through the board page, and the page parser and filter.</summary>
    public class BoardTests
    {
        /// <summary>Runs test(port) against the stand-in server on a free port, with the board
        /// URL sent through it as proxy when proxy is true. timetable.txt is taken from beside the
        /// tests: the runner shadow-copies the server assembly to a folder without it.</summary>
        internal static void WithServer(bool proxy, Action<int> test)
        {
            TestSupport.ClearProgramFiles();
            // The port is chosen once: the proxy address and the service URL built by General both
            // reuse it.
            int port = Server.FreePort();
            Server server = new Server(port, Path.Combine(Utilities.AppPath(), "timetable.txt"));
            // DefaultWebProxy is process-wide, so the old value is kept and restored in finally.
            // Otherwise later tests in the same run would keep sending requests to a stopped
            // server.
            IWebProxy old = WebRequest.DefaultWebProxy;
            try
            {
                server.Start();
                // With the proxy set, every request that uses the default proxy goes to the local
                // server, so the board URL can keep its real host.
                if (proxy) WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                test(port);
            }
            finally
            {
                WebRequest.DefaultWebProxy = old;
                server.Stop();
            }
        }

        internal static GeneralSettings General(bool useWebService, int port)
        {
            // Settings are loaded from file and then three values are overridden. Nothing is
            // saved: the object is only returned, and callers hand it straight to a form or
            // control.
            GeneralSettings g = new GeneralSettings(new Settings());
            g.getSettings();
            g.AutoConnect = true;
            g.UseWebService = useWebService;
            g.WebServiceURL = "http://127.0.0.1:" + port + "/departure/Service.asmx";
            return g;
        }

        /// <summary>Refreshes a ctrlStation for Köln Hbf, made as frmMain makes it and hosted in a
        /// shown form, and returns its rows once the update is over; check sees the station then.</summary>
        internal static List<ctrlStationItem> Update(string name, GeneralSettings general, Action<StationSettings> change, Action<ctrlStation> check = null)
        {
            // The station record is written before StationSettings reads it. The change then edits
            // the loaded values, and saveSettings stores them before ctrlStation reads its
            // settings.
            TestSupport.WriteStation(name, "Köln Hbf", "1000001", "Köln");
            StationSettings s = new StationSettings(name, new Settings());
            s.getSettings();
            change(s);
            s.saveSettings();
            SkinSettings skin = new SkinSettings("siena.skin");
            skin.getSettings();
            Form host = new Form();
            try
            {
                // The control is built as frmMain builds it and is hosted in a shown form.
                ctrlStation station = new ctrlStation(name, general, new Settings(), skin, false);
                host.Controls.Add(station);
                host.Show();
                station.RefreshDepartures();
                // Pump runs the message loop until the condition holds; a false result means it
                // gave up, and the assertion fails.
                Assert.True(TestSupport.Pump(() => !station.IsUpdating));
                if (check != null) check(station);
                KListControl list = TestSupport.Get<KListControl>(station, "kListControlStation");
                // Every row is read straight out of the list control and cast to ctrlStationItem.
                return Enumerable.Range(0, list.Count(0)).Select(i => (ctrlStationItem)list[i]).ToList();
            }
            finally
            {
                // The host is closed even when an assertion inside has failed.
                host.Close();
            }
        }

        [Fact]
        public void SearchFindsOneStationOrLetsTheUserChoose()
        {
            WithServer(true, port =>
            {
                // An empty station record, so the form starts with no station.
                TestSupport.WriteStation("S1", "", "", "");
                using (frmStationSettings form = new frmStationSettings())
                {
                    form.GeneralSettings = General(false, port);
                    form.StationSettings = new StationSettings("S1", new Settings());
                    TextBox txtStation = TestSupport.Get<TextBox>(form, "txtStation");
                    Label lblChoose = TestSupport.Get<Label>(form, "lblChoose");
                    ComboBox cboChoose = TestSupport.Get<ComboBox>(form, "cboChoose");

                    // A unique match fills the text box with the full station name and sets the
                    // private stationID at once.
                    txtStation.Text = "Deutz";
                    TestSupport.Call(form, "btnSearch_Click", form, EventArgs.Empty);
                    Assert.Equal("Köln-Deutz", txtStation.Text);
                    Assert.Equal("Station found.", lblChoose.Text);
                    Assert.Equal("1000002", TestSupport.Get<string>(form, "stationID"));

                    // An ambiguous search lists both stations, in server order, and preselects the
                    // first, so stationID is already 1000001.
                    txtStation.Text = "Köln";
                    TestSupport.Call(form, "btnSearch_Click", form, EventArgs.Empty);
                    Assert.Equal("Multiple Stations found:", lblChoose.Text);
                    Assert.Equal(new object[] { "Köln Hbf", "Köln-Deutz" }, cboChoose.Items.Cast<object>().ToArray());
                    Assert.Equal("1000001", TestSupport.Get<string>(form, "stationID"));
                    // Choosing the second entry must change both the text box and the stored ID.
                    cboChoose.SelectedIndex = 1;
                    Assert.Equal("Köln-Deutz", txtStation.Text);
                    Assert.Equal("1000002", TestSupport.Get<string>(form, "stationID"));
                    // The next search clears the list, which on the device leaves no selection.
                    cboChoose.SelectedIndex = -1;
                    Assert.Equal("Köln-Deutz", txtStation.Text);
                }
            });
        }

        [Fact]
        public void UpdateListsTheSelectedProductsAndCachesThem()
        {
            WithServer(true, port =>
            {
                List<ctrlStationItem> rows = Update("U1", General(false, port), s =>
                {
                    // Only product 0 is requested, so every row returned must carry the ice icon
                    // and an ICE train name.
                    s.Transfers = "&GUIREQProduct_0=on";
                    s.TransfersSelected = "100000000";
                });
                Assert.NotEmpty(rows);
                Assert.All(rows, r => Assert.Equal("ice", r.Icon));
                Assert.All(rows, r => Assert.StartsWith("ICE", r.Train));
                // The update also caches its rows as stations\U1.xml in the program folder.
                Assert.True(File.Exists(Utilities.AppPath() + "\\stations\\U1.xml"));
            });
        }

        // ---- BuildDataThread on pages written here ----------------------------------------

        delegate void BuildDataDelegate(string time, string train, string icon, string direction, string platform,
            string later, string fullDateTime, string error, bool isError, bool done, bool update, int current, int all);

        /// <summary>
        /// One record per parse: Rows holds seven fields per departure, and Progress holds a
        /// {current, all} pair per step.
        /// </summary>
        class Parsed { public List<string[]> Rows = new List<string[]>(); public List<int[]> Progress = new List<int[]>(); public string Error; public bool Done; }

        static Parsed Parse(string page)
        {
            Parsed p = new Parsed();
            Form form = new Form();
            try
            {
                form.Show();
                // The flags are checked in order: an error wins over done, and done wins over
                // progress. Only a call with no flag set is a departure row.
                BuildDataDelegate callback = (time, train, icon, direction, platform, later, full, error, isError, done, update, current, all) =>
                {
                    if (isError) p.Error = error;
                    else if (done) p.Done = true;
                    else if (update) p.Progress.Add(new[] { current, all });
                    else p.Rows.Add(new[] { time, train, icon, direction, platform, later, full });
                };
                // A fresh StationSettings that is never loaded, so no filter is switched on.
                BuildDataThread parser = new BuildDataThread(form, callback, page, new StationSettings("P", new Settings()));
                // On its own thread, as ctrlStation runs it (RunProcess marks its thread as background).
                new Thread(parser.RunProcess).Start();
                // The wait ends on done or on an error, because a page with no rows reports an
                // error and never reports done.
                Assert.True(TestSupport.Pump(() => p.Done || p.Error != null));
            }
            finally
            {
                form.Close();
            }
            return p;
        }

        /// <summary>
        /// Each header set adds one column to the last: platform, then the ris info column. The
        /// parser meets four-, five- and six-column tables.
        /// </summary>
        const string Th4 = "<th class=\"time\">Time</th><th class=\"icon\">&nbsp;</th><th class=\"train\">Train</th><th class=\"route\">Direction</th>";
        const string Th5 = Th4 + "<th class=\"platform\">Platf.</th>";
        const string Th6 = Th5 + "<th class=\"ris\">Info</th>";

        static string Page(string headers, params string[] rows)
        {
            // The rows sit between "Earlier" and "Later" browse rows and come after a paragraph
            // holding the current time. The browse rows must not count as departures: the
            // six-column page yields exactly 2 rows.
            return "<html><body><p>Current departure time in K&ouml;ln Hbf: 13.12.26 08:00</p>\n<table class=\"result\">\n<tr>" + headers + "</tr>\n"
                + "<tr class=\"browse\"><td><a href=\"?time=earlier\">Earlier</a></td></tr>\n" + string.Concat(rows)
                + "<tr class=\"browse\"><td><a href=\"?time=later\">Later</a></td></tr>\n</table></body></html>";
        }

        static string Row(string time, string icon, string train, string direction, string platform = null, string ris = null)
        {
            // Cells are omitted when platform or ris is null, so one builder fits all three header
            // sets. The icon name is embedded in the image file name, and the platform cell
            // carries trailing spaces and a line break.
            return "<tr><td class=\"time\">" + time + "</td><td class=\"train\"><img src=\"/fahrplan/images/" + icon + "_24x24.gif\" alt=\" \" /></td>"
                + "<td class=\"train\"> <a href=\"?select=x&amp;time=08%3A26\">" + train + "</a></td>"
                + "<td class=\"route\"><a href=\"?input=y\">" + direction + "</a><br />K&ouml;ln Hbf - " + direction + "</td>"
                + (platform == null ? "" : "<td class=\"platform\">" + platform + "    <br /> </td>")
                + (ris == null ? "" : "<td class=\"ris\">" + ris + "</td>") + "</tr>\n";
        }

        [Fact]
        public void FetchAndParseForAClosedFormEndWithoutThrowing()
        {
            // The form is closed before either job runs, so each job's results go to a disposed
            // form.
            Form form = new Form();
            form.Show();
            form.Close();
            BuildDataDelegate parsed = (time, train, icon, direction, platform, later, full, error, isError, done, update, current, all) => { };
            Action<string, bool> fetched = (source, error) => { };
            foreach (ThreadStart work in new ThreadStart[] {
                new BuildDataThread(form, parsed, Page(Th4, Row("08:26", "ice", "ICE 517", "Mallorca")), new StationSettings("P", new Settings())).RunProcess,
                new RequestThread(form, fetched, "http://127.0.0.1:" + Server.FreePort() + "/", "", "").RunProcess })
            {
                Exception thrown = null;
                // The exception is caught inside the thread, because one left unhandled on a
                // worker thread would end the test process instead of failing the assertion below.
                Thread t = new Thread(() => { try { work(); } catch (Exception ex) { thrown = ex; } });
                t.Start();
                t.Join();
                Assert.Null(thrown);
            }
        }

        [Fact]
        public void ParsesPagesWithFourFiveAndSixColumns()
        {
            Parsed four = Parse(Page(Th4, Row("08:26", "ice", "ICE 517", "Mallorca")));
            Assert.True(four.Done);
            // "ICE 517" comes back as "ICE517" with its space removed. Platform and later are
            // empty on a four-column page.
            Assert.Equal(new[] { "08:26", "ICE517", "ice", "Mallorca", "", "" }, four.Rows[0].Take(6));
            // Field 6 is a UTC file time. It must read 08:26 and fall between three minutes ago
            // and a day ahead, that is, the coming 08:26.
            DateTime target = DateTime.FromFileTimeUtc(long.Parse(four.Rows[0][6]));
            Assert.Equal("08:26", target.ToString("HH:mm"));
            Assert.InRange(target, DateTime.Now.AddMinutes(-3), DateTime.Now.AddDays(1));

            Parsed five = Parse(Page(Th5, Row("09:05", "re", "RE 5", "Koblenz Hbf", "Platf. 2")));
            // "Platf. 2" becomes just "2".
            Assert.Equal(new[] { "09:05", "RE5", "re", "Koblenz Hbf", "2", "" }, five.Rows[0].Take(6));

            Parsed six = Parse(Page(Th6,
                Row("10:15", "sbahn", "S12", "K&ouml;ln-Deutz", "Platf. 10", "on time<br /> "),
                Row("10:20", "ice", "ICE 1024", "Berlin Hbf", "Platf. 5", "approx. 5 minutes later<br /> on time ")));
            Assert.Equal(2, six.Rows.Count);
            // The entity in K&ouml;ln is decoded. "on time" leaves later empty.
            Assert.Equal(new[] { "10:15", "S12", "sbahn", "Köln-Deutz", "10", "" }, six.Rows[0].Take(6));
            // Only the text before the line break is kept, so "approx. 5 minutes later<br /> on
            // time" gives "approx. 5 minutes later".
            Assert.Equal(new[] { "10:20", "ICE1024", "ice", "Berlin Hbf", "5", "approx. 5 minutes later" }, six.Rows[1].Take(6));
            // Progress is reported once per row: row 1 of 2, then row 2 of 2.
            Assert.Equal(new[] { new[] { 1, 2 }, new[] { 2, 2 } }, six.Progress);
        }

        [Fact]
        public void PagesWithoutDeparturesReportAnError()
        {
            // A page with no result table fails with "(Current)", and one with headers but no rows
            // fails with "(Items)". In the second case Done stays false.
            Parsed noHeader = Parse("<html><body><p>No station was found.</p></body></html>");
            Assert.Equal("No departures found (Current).", noHeader.Error);
            Assert.Empty(noHeader.Rows);

            Parsed noRows = Parse(Page(Th6));
            Assert.Equal("No departures found (Items).", noRows.Error);
            Assert.False(noRows.Done);
        }

        // ---- FilterData: a null filter text means that filter is off ------------------------

        static bool Filter(string trains, string directions, string platforms, bool useAnd)
        {
            StationSettings s = new StationSettings("F", new Settings());
            s.UseTrainsFilter = trains != null;
            s.TrainsFilter = trains ?? "";
            s.UseDirectionsFilter = directions != null;
            s.DirectionsFilter = directions ?? "";
            s.UsePlatformsFilter = platforms != null;
            s.PlatformsFilter = platforms ?? "";
            s.UseAndFilter = useAnd;
            // The parser is built with no form, no callback and an empty page, only so FilterData
            // can be reached. Every case checks the row train ICE599, direction München Hbf,
            // platform 7.
            BuildDataThread parser = new BuildDataThread(null, null, "", s);
            return (bool)TestSupport.Call(parser, "FilterData", "ICE599", "München Hbf", "7");
        }

        /// <summary>
        /// A filter holds ';'-separated entries, and matching any one entry is enough. Train and
        /// direction matching ignore case. A direction entry matches part of the name, as "Hbf"
        /// does. AND needs every enabled filter to match, OR needs any one, and with no filter
        /// enabled the row passes either way.
        /// </summary>
        [Theory]
        [InlineData("re5;ice599", null, null, true, true)]       // AND, trains only
        [InlineData("RE5", null, null, true, false)]
        [InlineData("ICE599", "münchen", null, true, true)]      // AND, trains + directions
        [InlineData("ICE599", "Berlin", null, true, false)]
        [InlineData("RE5", "München", null, true, false)]
        [InlineData("ICE599", "München", "5;7", true, true)]     // AND, trains + directions + platforms
        [InlineData("ICE599", "München", "5", true, false)]
        [InlineData("ICE599", null, "7", true, true)]            // AND, trains + platforms
        [InlineData("ICE599", null, "5", true, false)]
        [InlineData(null, null, "7", true, true)]                // AND, platforms only
        [InlineData(null, null, "5", true, false)]
        [InlineData(null, "Berlin;Hbf", null, true, true)]       // AND, directions only
        [InlineData(null, "Berlin", null, true, false)]
        [InlineData(null, "München", "5", true, false)]          // AND, directions + platforms
        [InlineData(null, null, null, true, true)]               // AND: no filter passes
        [InlineData("RE5", "Berlin", "7", false, true)]          // OR: any matched filter passes
        [InlineData("ICE599", "Berlin", "5", false, true)]
        [InlineData("RE5", "Berlin", "5", false, false)]         // OR: none matched fails
        [InlineData(null, null, null, false, true)]              // OR: no filter passes
        public void FilterDataKeepsTheRowsTheSettingsAsk(string trains, string directions, string platforms, bool useAnd, bool passes)
        {
            Assert.Equal(passes, Filter(trains, directions, platforms, useAnd));
        }
    }
}
