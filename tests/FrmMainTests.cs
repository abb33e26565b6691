/*
 * Drives frmMain through its private handlers and fields with the TestSupport helpers.
 * StartWithStations writes stations A and B and the general settings, shows the form and waits
 * until the station list holds both. CacheDepartures writes a departures XML so a station shows
 * rows without any network. The tests cover listing and removing stations, starting the countdown,
 * dropping past departures, Update All and the refresh timer against the local server, a failed
 * update, full screen, skins and key navigation. Each form is closed in finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DepartureServer;
using GarnoRen.Utils;
using Xunit;

namespace Departure.Tests
{
    public class FrmMainTests
    {
        /// <summary>Starts the program on stations A and B; change runs on the general settings
        /// before they are saved, once the program files are cleared.</summary>
        static frmMain StartWithStations(Action<GeneralSettings> change = null)
        {
            // Cleared first, so A and B are the only stations the form finds.
            TestSupport.ClearProgramFiles();
            TestSupport.WriteStation("A", "Berlin Hbf", "8011160", "Berlin");
            TestSupport.WriteStation("B", "Aachen Hbf", "8000001", "Aachen");
            GeneralSettings general = new GeneralSettings(new Settings());
            general.getSettings();
            // Station names are joined with '|'.
            general.Stations = "A|B";
            // change runs before the save, so its edits and any files it writes exist before
            // frmMain starts.
            if (change != null) change(general);
            general.saveSettings();

            frmMain form = new frmMain();
            form.Show();
            KListControl list = TestSupport.Get<ctrlStationList>(form, "ctrlStationList").KListControlStation;
            // The form is handed back only once both stations are listed.
            Assert.True(TestSupport.Pump(() => list.Count(0) == 2));
            return form;
        }

        /// <summary>Writes a station's cached departures as ctrlStation.SaveDepartures does. Each
        /// row is train, later text and minutes from now.</summary>
        static void CacheDepartures(string name, params object[][] rows)
        {
            // The columns match those read back by the station. For example, the row {"ICE1", "",
            // 10} becomes a departure ten minutes from now with icon ice, direction München Hbf
            // and platform 7. The full time is stored as a file time.
            DataTable dt = new DataTable("Departure");
            foreach (string column in new[] { "Time", "Train", "Icon", "Direction", "Platform", "Later", "Full_DateTime" })
                dt.Columns.Add(column);
            foreach (object[] row in rows)
            {
                // Of unspecified kind, as BuildDataThread builds it.
                DateTime at = new DateTime(DateTime.Now.AddMinutes((int)row[2]).Ticks);
                dt.Rows.Add(at.ToString("HH:mm"), row[0], "ice", "München Hbf", "7", row[1], at.ToFileTimeUtc().ToString());
            }
            dt.WriteXml(Utilities.AppPath() + "\\stations\\" + name + ".xml");
        }

        static ctrlStation Station(frmMain form, string key)
        {
            // Open stations are kept in a SortedList keyed by station name.
            return TestSupport.Get<SortedList<string, ctrlStation>>(form, "stations")[key];
        }

        static string Trains(KListControl list)
        {
            // The train names in list order, joined with commas; for example "ICE2,ICE3".
            return string.Join(",", Enumerable.Range(0, list.Count(0)).Select(i => ((ctrlStationItem)list[i]).Train));
        }

        [Fact]
        public void ShowsTheStationsOfSettingsXml()
        {
            frmMain form = StartWithStations();
            try
            {
                KListControl list = TestSupport.Get<ctrlStationList>(form, "ctrlStationList").KListControlStation;
                // Sorted alphabetically by default: Aachen before Berlin.
                Assert.Equal("B", list[0].Key);
                Assert.Equal("Aachen", ((ctrlStationListItem)list[0]).StationName);
                Assert.Equal("Berlin", ((ctrlStationListItem)list.GetItemByKey("A")).StationName);
                // Shrunk to its button row, the window leaves the list no height.
                form.Height = form.Height - form.ClientSize.Height + 48;
                Assert.Equal(0, list.Height);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void RemoveStationDropsItFromTheListAndSettingsXml()
        {
            // A's single cached departure is written inside change, so it is on disk before the
            // form loads A.
            frmMain form = StartWithStations(g => CacheDepartures("A", new object[] { "ICE1", "", 10 }));
            try
            {
                KListControl departures = TestSupport.Get<KListControl>(Station(form, "A"), "kListControlStation");
                // Removal is tried only after the cached row has loaded.
                Assert.True(TestSupport.Pump(() => departures.Count(0) == 1));
                // Removed from its own open view, with a departure selected.
                TestSupport.Call(form, "ctrlStationList_OnStationDblClicked", "A");
                TestSupport.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Down));
                // The Yes answer is queued before the remove, so the confirmation box is answered.
                TestSupport.AnswerMessageBox(DialogResult.Yes);
                ctrlStation a = Station(form, "A");
                TestSupport.Call(form, "mniRemoveStation_Click", form, System.EventArgs.Empty);
                // The removed station's control is disposed.
                Assert.True(a.IsDisposed);
                // The keys go to the station list now, not to the removed station.
                KListControl list = TestSupport.Get<ctrlStationList>(form, "ctrlStationList").KListControlStation;
                Assert.True(list.IsFocused);
                TestSupport.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                // The station opened next shows alone.
                TestSupport.Call(form, "ctrlStationList_OnStationDblClicked", "B");
                Panel content = TestSupport.Get<Panel>(form, "panelStationContent");
                Assert.Equal(new[] { "B" }, content.Controls.OfType<ctrlStation>().Select(c => c.Name));

                // Removal reaches every store: the list item, the cache file, the Stations list
                // (now "B") and A's own record, whose Station reads back empty.
                Assert.Null(list.GetItemByKey("A"));
                Assert.Equal(1, list.Count(0));
                Assert.False(File.Exists(Utilities.AppPath() + "\\stations\\A.xml"));

                GeneralSettings general = new GeneralSettings(new Settings());
                general.getSettings();
                Assert.Equal("B", general.Stations);
                StationSettings removed = new StationSettings("A", new Settings());
                removed.getSettings();
                Assert.Equal("", removed.Station);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void DoubleTapOnADepartureStartsTheCountdownInTheStationView()
        {
            frmMain form = StartWithStations(g =>
            {
                g.CountdownTrainFormat = "%TI% %TR% %DI% %PL%";
                // The departure is 30 minutes away and 5 minutes late.
                CacheDepartures("A", new object[] { "ICE599", "approx. 5 minutes later", 30 });
            });
            try
            {
                ctrlStation station = Station(form, "A");
                KListControl list = TestSupport.Get<KListControl>(station, "kListControlStation");
                Assert.True(TestSupport.Pump(() => list.Count(0) == 1));
                TestSupport.Call(form, "ctrlStationList_OnStationDblClicked", "A");
                // Down selects the departure, Enter is the double tap.
                TestSupport.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Down));
                TestSupport.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Enter));

                ctrlStationItem item = (ctrlStationItem)list[0];
                ctrlCountdown countdown = TestSupport.Get<ctrlCountdown>(form, "ctrlCountdown");
                Assert.True(countdown.isRunning);
                // For example "08:30 ICE599 München Hbf 7", where the time is that of the row.
                Assert.Equal(item.Time + " ICE599 München Hbf 7", TestSupport.Get<string>(countdown, "trainText"));
                // The alarm is the planned time plus the 5 minutes read from the later text.
                Assert.Equal(DateTime.FromFileTimeUtc(long.Parse(item.FullDateTime)).AddMinutes(5), TestSupport.Get<DateTime>(countdown, "alarmDate"));
                // The countdown is shown inside the station content panel in place of the station
                // view.
                Assert.Same(TestSupport.Get<Panel>(form, "panelStationContent"), countdown.Parent);
                Assert.True(countdown.Visible);
                Assert.False(station.Visible);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void RemovePastDeparturesKeepsThoseStillWithinTheirDelay()
        {
            // ICE1 left 10 minutes ago on time and is gone. ICE2 was due 2 minutes ago but is 5
            // minutes late, so it still leaves in 3. ICE3 leaves in 10.
            frmMain form = StartWithStations(g => CacheDepartures("A",
                new object[] { "ICE1", "", -10 },
                new object[] { "ICE2", "approx. 5 minutes later", -2 },
                new object[] { "ICE3", "", 10 }));
            try
            {
                ctrlStation station = Station(form, "A");
                KListControl list = TestSupport.Get<KListControl>(station, "kListControlStation");
                Assert.True(TestSupport.Pump(() => list.Count(0) == 3 && !station.IsUpdating));
                // The tick starts the background worker. The list is checked only after the worker
                // has finished.
                TestSupport.Call(form, "tmrRemove_Tick", form, EventArgs.Empty);
                BackgroundWorker worker = TestSupport.Get<BackgroundWorker>(form, "backgroundWorkerRemove");
                Assert.True(TestSupport.Pump(() => !worker.IsBusy));
                Assert.Equal("ICE2,ICE3", Trains(list));
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void UpdateAllAndAutoUpdateRefreshEveryStationNotUpdating()
        {
            BoardTests.WithServer(true, port =>
            {
                frmMain form = StartWithStations(g =>
                {
                    g.AutoConnect = true;
                    // The station records now point at the two stations the local server knows.
                    // Their caches hold one marker row each, so replaced rows can be told apart.
                    TestSupport.WriteStation("A", "Köln-Deutz", "1000002", "Deutz");
                    TestSupport.WriteStation("B", "Köln Hbf", "1000001", "Köln");
                    CacheDepartures("A", new object[] { "CachedA", "", 10 });
                    CacheDepartures("B", new object[] { "CachedB", "", 10 });
                });
                try
                {
                    ctrlStation a = Station(form, "A"), b = Station(form, "B");
                    KListControl listA = TestSupport.Get<KListControl>(a, "kListControlStation");
                    KListControl listB = TestSupport.Get<KListControl>(b, "kListControlStation");
                    Assert.True(TestSupport.Pump(() => listA.Count(0) == 1 && listB.Count(0) == 1 && !a.IsUpdating && !b.IsUpdating));
                    // A counts as still updating, so neither path starts it again.
                    TestSupport.Set(a, "isUpdating", true);
                    ctrlButton updateAll = TestSupport.Get<ctrlButton>(form, "ctrlButtonMainUpdateAll");
                    foreach (Action press in new Action[] {
                        () => TestSupport.Call(form, "ctrlButton_OnButtonClicked", updateAll),
                        () => TestSupport.Call(form, "tmrRefresh_Tick", null, null) })
                    {
                        File.Delete(Utilities.AppPath() + "\\stations\\B.xml");
                        press();
                        // The update has begun by the time the button press or the timer tick
                        // returns.
                        Assert.True(b.IsUpdating);
                        Assert.True(TestSupport.Pump(() => !b.IsUpdating));
                        // Server rows have replaced the cached marker row.
                        Assert.True(listB.Count(0) > 1);
                        Assert.DoesNotContain("CachedB", Trains(listB));
                        Assert.True(File.Exists(Utilities.AppPath() + "\\stations\\B.xml"));
                        // A, marked as updating, kept its cached row through both paths.
                        Assert.Equal("CachedA", Trains(listA));
                    }
                }
                finally
                {
                    form.Close();
                }
            });
        }

        [Fact]
        public void AFailedUpdateGivesTheUpdateButtonBack()
        {
            frmMain form = StartWithStations(g => g.AutoConnect = true);
            IWebProxy old = WebRequest.DefaultWebProxy;
            // Nothing listens at the proxy, so the page request fails.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.FreePort());
            try
            {
                ctrlStation a = Station(form, "A");
                Assert.True(TestSupport.Pump(() => !a.IsUpdating));
                TestSupport.Call(form, "ctrlStationList_OnStationDblClicked", "A");
                ctrlButton update = TestSupport.Get<ctrlButton>(form, "ctrlButtonStationUpdate");
                SkinSettings skin = TestSupport.Get<SkinSettings>(form, "skin");
                TestSupport.Call(form, "ctrlButton_OnButtonClicked", update);
                // While the update runs the button shows the stop image, and after the failure it
                // shows the update image again.
                Assert.Equal(skin.ButtonStopPath, update.ImagePath);
                Assert.True(TestSupport.Pump(() => !a.IsUpdating));
                Assert.Equal(skin.ButtonUpdatePath, update.ImagePath);
            }
            finally
            {
                // The process-wide proxy is restored before the form closes.
                WebRequest.DefaultWebProxy = old;
                form.Close();
            }
        }

        [Fact]
        public void FullscreenTogglesTheMenuCheckAndSettingsXml()
        {
            frmMain form = StartWithStations();
            try
            {
                foreach (bool fullScreen in new[] { true, false })
                {
                    // Each click flips the state, first on and then off, and each state is saved
                    // to settings at once.
                    TestSupport.Call(form, "mniFullscreen_Click", form, EventArgs.Empty);
                    Assert.Equal(fullScreen, TestSupport.Get<MenuItem>(form, "mniFullscreen").Checked);
                    GeneralSettings read = new GeneralSettings(new Settings());
                    read.getSettings();
                    Assert.Equal(fullScreen, read.FullScreen);
                }
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void GeneralSettingsGiveEveryControlTheSkinChosen()
        {
            // A copy of siena whose font colour is red.
            string skins = Path.Combine(Utilities.AppPath(), "skins");
            // The new skin differs from siena only where the skin file says "Navy". Its image
            // folder is copied from siena.
            File.WriteAllText(Path.Combine(skins, "red.skin"), File.ReadAllText(Path.Combine(skins, "siena.skin")).Replace("\"Navy\"", "\"Red\""));
            Directory.CreateDirectory(Path.Combine(skins, "red"));
            foreach (string file in Directory.GetFiles(Path.Combine(skins, "siena")))
                File.Copy(file, Path.Combine(skins, "red", Path.GetFileName(file)), true);
            frmMain form = StartWithStations();
            try
            {
                frmSettings settings = TestSupport.Get<frmSettings>(form, "settingsForm");
                TestSupport.Get<ComboBox>(settings, "comboBoxSkin").SelectedItem = "red";
                // Save is pressed once the dialog shows.
                Timer timer = new Timer();
                // A Windows Forms timer ticks through the message loop, so it can fire while the
                // settings dialog is up.
                timer.Tick += delegate
                {
                    if (settings.Visible)
                    {
                        timer.Stop();
                        TestSupport.Get<MenuItem>(settings, "mniSave").PerformClick();
                    }
                };
                timer.Start();
                TestSupport.Call(form, "mniGeneralSettings_Click", form, EventArgs.Empty);

                List<Control> skinned = new List<Control> { TestSupport.Get<ctrlStationList>(form, "ctrlStationList"),
                    TestSupport.Get<ctrlCountdown>(form, "ctrlCountdown"), Station(form, "A"), Station(form, "B") };
                skinned.AddRange(TestSupport.Get<Panel>(form, "panelMainButtons").Controls.Cast<Control>());
                skinned.AddRange(TestSupport.Get<Panel>(form, "panelStationButtons").Controls.Cast<Control>());
                // The list, the countdown and both stations make four; the two button panels hold
                // the other ten.
                Assert.Equal(14, skinned.Count);
                Assert.All(skinned, c => Assert.Equal(Color.Red, TestSupport.Get<SkinSettings>(c, "skinSettings").FontColor));
            }
            finally
            {
                form.Close();
                // The red skin is deleted in finally, so no later test finds it among the skins.
                File.Delete(Path.Combine(skins, "red.skin"));
                Directory.Delete(Path.Combine(skins, "red"), true);
            }
        }

        [Fact]
        public void LeftAndRightMoveAlongTheMainButtonRowAndStopAtItsEnds()
        {
            frmMain form = StartWithStations();
            try
            {
                string visited = "";
                // From StationList, each step of the row once both ways, and both ends.
                foreach (char key in "RRRRLLLLLR")
                {
                    TestSupport.Call(form, "OnKeyDown", new KeyEventArgs(key == 'L' ? Keys.Left : Keys.Right));
                    visited += TestSupport.Get<ctrlButton>(form, "selectedButton").Name.Replace("ctrlButtonMain", "") + " ";
                }
                // Trace: the row runs Empty, StationList, Countdown, UpdateAll, Menu. Right stops
                // at Menu and Left stops at Empty.
                Assert.Equal("Countdown UpdateAll Menu Menu UpdateAll Countdown StationList Empty Empty StationList ", visited);

                // A tap gives the list the focus; a key comes to it as the message loop hands it on,
                // dropped if the list's preprocessing takes it as a dialog key.
                KListControl list = TestSupport.Get<ctrlStationList>(form, "ctrlStationList").KListControlStation;
                Assert.True(list.Focus());
                foreach (Keys key in new[] { Keys.Down, Keys.Right })
                {
                    // The key code travels in wParam, as in a real key press.
                    Message m = Message.Create(list.Handle, 0x0100 /* WM_KEYDOWN */, (IntPtr)key, IntPtr.Zero);
                    if (list.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
                        TestSupport.Call(list, "WndProc", m);
                }
                // Down selected the first item, B (Aachen sorts first). Right still reached the
                // form, moving the selected main button from StationList to Countdown.
                Assert.Same(list.GetItemByKey("B"), list.SelectedItem);
                Assert.Equal("ctrlButtonMainCountdown", TestSupport.Get<ctrlButton>(form, "selectedButton").Name);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
