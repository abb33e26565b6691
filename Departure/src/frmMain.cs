/*
 * Main window of a Windows CE departures program. It keeps one ctrlStation per configured station
 * and switches, by panel visibility, between a main view (the station list or a countdown) and a
 * station view (one station's departures or the countdown). Stations share one key, their control
 * Name, across stations, stationItems and stationItemsOrder, and focusedStation holds the key that
 * the station view and the station menu items act on. After Load, timerLoad loads the stations
 * named in a '|'-separated setting, tmrRefresh refreshes them on the configured interval, and
 * tmrRemove starts backgroundWorkerRemove to drop past departures under a lock on stations. Button
 * clicks run through ctrlButton_OnButtonClicked and then SetVisibleContent, which matches the
 * cursor, focus flags and countdown timer to whatever is visible.
 */
namespace Departure
{
    using GarnoRen.Utils;
    using Microsoft.WindowsCE.Forms;
    using System.Runtime.CompilerServices;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    public class frmMain : Form
    {

	#region Init

        /// <summary>
        /// Passed on to frmSettings and to every ctrlStation created in AddStation.
        /// </summary>
        private Settings settings;
        /// <summary>
        /// Besides being the dialog, its GeneralSettings object is where every general option in
        /// this form is read and written, including the stored station list.
        /// </summary>
        private frmSettings settingsForm;
        private frmStationSettings stationSettingsForm;
        private SkinSettings skin;
        /// <summary>
        /// All three collections use the station control's Name as key, and focusedStation must be
        /// one of those keys or "". The add, remove and background-removal code locks this list.
        /// </summary>
        private System.Collections.Generic.SortedList<string, ctrlStation> stations;
        private System.Collections.Generic.SortedList<string, ctrlStationListItem> stationItems;
        /// <summary>
        /// Holds the user's station order, which is not the key order of the sorted lists.
        /// SaveStations writes it joined by '|', and LoadStations reads it back in that order.
        /// </summary>
        private System.Collections.Generic.List<string> stationItemsOrder;
        /// <summary>
        /// An empty string means no station is focused. Every other value is used directly as a key
        /// into stations and stationItems.
        /// </summary>
        private string focusedStation = "";
        /// <summary>
        /// True only when the form's scale height is exactly 192, twice the 96 DPI used at design
        /// time.
        /// </summary>
        private bool vga = false;
        /// <summary>
        /// The button that Left and Right move from. It starts on ctrlButtonMainStationList and is
        /// reassigned on every click, so it is never null once the constructor has run.
        /// </summary>
        private ctrlButton selectedButton = null;

	    public frmMain()
        {
		    this.settings = new Settings();
		    this.settingsForm = new frmSettings(this.settings);
            // The skin file name is the skin setting plus ".skin", and getSettings must run before
            // any of the skin's paths are read.
            this.skin = new SkinSettings(this.settingsForm.GeneralSettings.Skin + ".skin");
		    this.skin.getSettings();
            // If the configured skin fails to load, the setting is changed to "siena" in memory
            // and that skin is loaded instead. The change is stored the next time saveSettings
            // runs, which SetFullScreen does during Load.
            if (this.skin.HasLoadErrors)
            {
			    this.settingsForm.GeneralSettings.Skin = "siena";
                this.skin = new SkinSettings(this.settingsForm.GeneralSettings.Skin + ".skin");
                this.skin.getSettings();
            }
            this.stationSettingsForm = new frmStationSettings();
            this.stations = new System.Collections.Generic.SortedList<string, ctrlStation>();
            this.stationItems = new System.Collections.Generic.SortedList<string, ctrlStationListItem>();
            this.stationItemsOrder = new System.Collections.Generic.List<string>();

		    // Creates all the child controls, so it has to run before any of the skin and VGA
		    // assignments below.
		    this.InitializeComponent();

            // The soft input panel is created only on devices that are not smartphones. Elsewhere
            // inputPanel stays null, which is why the Activated and GotFocus handlers check for
            // null.
            if (Platform.GetDeviceType() != "Smartphone")
            {
                this.InitializeComponentPPC();
            }

            // For example, a 192 DPI screen reports 192 and gets VGA images, while 96 or any other
            // value leaves vga false.
            if (base.CurrentAutoScaleDimensions.Height == 192f)
            {
                this.vga = true;
            }
            else
            {
                this.vga = false;
            }

            // Every skinned control gets the same skin object and the same VGA flag. Each button
            // also gets its image path from the skin, and the two list buttons share
            // ButtonListPath.
            this.ctrlStationList.SkinSettings = this.skin;
            this.ctrlStationList.VGA = this.vga;
            this.ctrlCountdown.SkinSettings = this.skin;
            this.ctrlCountdown.VGA = this.vga;
            this.ctrlButtonMainStationList.SkinSettings = this.skin;
            this.ctrlButtonMainStationList.VGA = this.vga;
            this.ctrlButtonMainStationList.ImagePath = this.skin.ButtonListPath;
            // The station list is the initial view, so its button starts both selected and
            // toggled, matching selectedButton.
            this.ctrlButtonMainStationList.Selected = true;
            this.ctrlButtonMainStationList.Toggled = true;
            this.selectedButton = this.ctrlButtonMainStationList;
            this.ctrlButtonMainCountdown.SkinSettings = this.skin;
            this.ctrlButtonMainCountdown.VGA = this.vga;
            this.ctrlButtonMainCountdown.ImagePath = this.skin.ButtonCountdownPath;
            this.ctrlButtonMainUpdateAll.SkinSettings = this.skin;
            this.ctrlButtonMainUpdateAll.VGA = this.vga;
            this.ctrlButtonMainUpdateAll.ImagePath = this.skin.ButtonUpdatePath;
            this.ctrlButtonMainEmpty.SkinSettings = this.skin;
            this.ctrlButtonMainEmpty.VGA = this.vga;
            this.ctrlButtonMainEmpty.ImagePath = this.skin.ButtonEmptyPath;
            this.ctrlButtonMainMenu.SkinSettings = this.skin;
            this.ctrlButtonMainMenu.VGA = this.vga;
            this.ctrlButtonMainMenu.ImagePath = this.skin.ButtonMenuPath;
            this.ctrlButtonStationBack.SkinSettings = this.skin;
            this.ctrlButtonStationBack.VGA = this.vga;
            this.ctrlButtonStationBack.ImagePath = this.skin.ButtonBackPath;
            this.ctrlButtonStationDepartures.SkinSettings = this.skin;
            this.ctrlButtonStationDepartures.VGA = this.vga;
            this.ctrlButtonStationDepartures.ImagePath = this.skin.ButtonListPath;
            this.ctrlButtonStationCountDown.SkinSettings = this.skin;
            this.ctrlButtonStationCountDown.VGA = this.vga;
            this.ctrlButtonStationCountDown.ImagePath = this.skin.ButtonCountdownPath;
            this.ctrlButtonStationUpdate.SkinSettings = this.skin;
            this.ctrlButtonStationUpdate.VGA = this.vga;
            this.ctrlButtonStationUpdate.ImagePath = this.skin.ButtonUpdatePath;
            this.ctrlButtonStationMenu.SkinSettings = this.skin;
            this.ctrlButtonStationMenu.VGA = this.vga;
            this.ctrlButtonStationMenu.ImagePath = this.skin.ButtonMenuPath;
            // The list and every station added later are given this form through HookKeyDown. The
            // form has KeyPreview set, so it sees keys before its child controls.
            this.ctrlStationList.HookKeyDown(this);
            this.ctrlStationList.IsFocused = true;
            // Shown until LoadStations finishes and clears it.
            this.ctrlStationList.Status = "Loading Stations...";
        }

        #endregion

	    #region Main
        /// <summary>
        /// Loading is deferred to timerLoad's first tick, so Load returns and the form can appear
        /// before any station is built.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            this.timerLoad.Enabled = true;
            // This also saves the general settings, which stores any skin fallback made in the
            // constructor.
            this.SetFullScreen(this.settingsForm.GeneralSettings.FullScreen);
            // The device sizes the form when it shows it, which lays out the button rows; a
            // desktop window keeps its designed size, so they are laid out here once.
            this.frmMain_Resize(this, EventArgs.Empty);

            // The interval setting is in minutes and is converted to milliseconds. For example,
            // "5" gives 5 * 60 * 1000 = 300000.
            this.tmrRefresh.Interval = Convert.ToInt32(this.settingsForm.GeneralSettings.UpdateInterval) * 60 * 1000;
            if (this.settingsForm.GeneralSettings.AutoUpdate)
            {
                this.tmrRefresh.Enabled = true;
                this.tmrRefresh_Tick(null, null);
            }
            // tmrRemove has a fixed one-minute interval set in InitializeComponent; only its
            // on/off state comes from settings.
            this.tmrRemove.Enabled = this.settingsForm.GeneralSettings.RemovePastDepartures;
        }

        private void frmMain_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Splits the form width into five equal columns and sets each button's Left to the
        /// previous button's Left plus that width. A 240 pixel form gives 48 pixel buttons at 0,
        /// 48, 96, 144 and 192. With 243 pixels the integer division also gives 48, leaving 3
        /// pixels unused on the right. The resulting left-to-right order is the same order that
        /// OnKeyDown walks.
        /// </summary>
        private void frmMain_Resize(object sender, EventArgs e)
        {
            int width = base.Width / 5;

            this.ctrlButtonMainEmpty.Left = 0;
            this.ctrlButtonMainEmpty.Width = width;
            this.ctrlButtonMainStationList.Left = this.ctrlButtonMainEmpty.Left + width;
            this.ctrlButtonMainStationList.Width = width;
            this.ctrlButtonMainCountdown.Left = this.ctrlButtonMainStationList.Left + width;
            this.ctrlButtonMainCountdown.Width = width;
            this.ctrlButtonMainUpdateAll.Left = this.ctrlButtonMainCountdown.Left + width;
            this.ctrlButtonMainUpdateAll.Width = width;
            this.ctrlButtonMainMenu.Left = this.ctrlButtonMainUpdateAll.Left + width;
            this.ctrlButtonMainMenu.Width = width;

            this.ctrlButtonStationBack.Left = 0;
            this.ctrlButtonStationBack.Width = width;
            this.ctrlButtonStationDepartures.Left = this.ctrlButtonStationBack.Left + width;
            this.ctrlButtonStationDepartures.Width = width;
            this.ctrlButtonStationCountDown.Left = this.ctrlButtonStationDepartures.Left + width;
            this.ctrlButtonStationCountDown.Width = width;
            this.ctrlButtonStationUpdate.Left = this.ctrlButtonStationCountDown.Left + width;
            this.ctrlButtonStationUpdate.Width = width;
            this.ctrlButtonStationMenu.Left = this.ctrlButtonStationUpdate.Left + width;
            this.ctrlButtonStationMenu.Width = width;
        }

        /// <summary>
        /// Empty entries are skipped, so a stored value of "A||B|" adds only A and B, and an empty
        /// setting adds nothing. AddStation focuses each station it adds, so after loading,
        /// focusedStation is the last name in the list. A name that appears twice makes the second
        /// SortedList.Add throw.
        /// </summary>
        private void LoadStations()
        {
            string[] stationKeys = settingsForm.GeneralSettings.Stations.Split('|');
            foreach (string internalName in stationKeys)
            {
                if (!string.IsNullOrEmpty(internalName))
                {
                    this.AddStation(internalName);
                }
            }
            // Clears the "Loading Stations..." text set in the constructor.
            this.ctrlStationList.Status = "";
        }

        /// <summary>
        /// Every station writes its departures, then the order list is joined and stored. For
        /// example, ["S1", "S2"] becomes "S1|S2", which LoadStations splits back in the same order.
        /// </summary>
        private void SaveStations()
        {
            for (int i = 0; i < this.stations.Count; i++)
            {
                this.stations.Values[i].SaveDepartures();
            }
            this.settingsForm.GeneralSettings.Stations = string.Join("|", this.stationItemsOrder.ToArray());
            this.settingsForm.GeneralSettings.saveSettings();
        }

        private void mniExit_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// The dialog gets the current order and list items so the user can reorder them. Nothing
        /// is applied unless the dialog returns OK.
        /// </summary>
        private void mniGeneralSettings_Click(object sender, EventArgs e)
        {
            this.settingsForm.SetStationOrderListView(this.stationItemsOrder, this.stationItems);
            if (this.settingsForm.ShowDialog() == DialogResult.OK)
            {
                // The interval is recomputed in milliseconds, as in Load, and turning AutoUpdate
                // off stops the refresh timer.
                this.tmrRefresh.Interval = Convert.ToInt32(this.settingsForm.GeneralSettings.UpdateInterval) * 60 * 1000;
                this.tmrRefresh.Enabled = this.settingsForm.GeneralSettings.AutoUpdate;
                this.tmrRemove.Enabled = this.settingsForm.GeneralSettings.RemovePastDepartures;

                // A new skin object is loaded and handed to every station and skinned control. The
                // VGA flag does not change, so it is not reassigned.
                this.skin = new SkinSettings(this.settingsForm.GeneralSettings.Skin + ".skin");
                this.skin.getSettings();

                foreach (ctrlStation station in this.stations.Values)
                {
                    station.SkinSettings = this.skin;
                }
                this.ctrlCountdown.SkinSettings = this.skin;
                this.ctrlStationList.SkinSettings = this.skin;
                this.ctrlButtonMainStationList.SkinSettings = this.skin;
                this.ctrlButtonMainStationList.ImagePath = this.skin.ButtonListPath;
                this.ctrlButtonMainCountdown.SkinSettings = this.skin;
                this.ctrlButtonMainCountdown.ImagePath = this.skin.ButtonCountdownPath;
                this.ctrlButtonMainEmpty.SkinSettings = this.skin;
                this.ctrlButtonMainEmpty.ImagePath = this.skin.ButtonEmptyPath;
                this.ctrlButtonMainUpdateAll.SkinSettings = this.skin;
                this.ctrlButtonMainUpdateAll.ImagePath = this.skin.ButtonUpdatePath;
                this.ctrlButtonMainMenu.SkinSettings = this.skin;
                this.ctrlButtonMainMenu.ImagePath = this.skin.ButtonMenuPath;
                this.ctrlButtonStationBack.SkinSettings = this.skin;
                this.ctrlButtonStationBack.ImagePath = this.skin.ButtonBackPath;
                this.ctrlButtonStationDepartures.SkinSettings = this.skin;
                this.ctrlButtonStationDepartures.ImagePath = this.skin.ButtonListPath;
                this.ctrlButtonStationCountDown.SkinSettings = this.skin;
                this.ctrlButtonStationCountDown.ImagePath = this.skin.ButtonCountdownPath;
                this.ctrlButtonStationUpdate.SkinSettings = this.skin;
                this.ctrlButtonStationUpdate.ImagePath = this.skin.ButtonUpdatePath;
                this.ctrlButtonStationMenu.SkinSettings = this.skin;
                this.ctrlButtonStationMenu.ImagePath = this.skin.ButtonMenuPath;
                
                // The order coming back from the dialog replaces the stored order. The list is
                // then either sorted by name or arranged in that order, and both the order and the
                // settings are saved.
                this.stationItemsOrder = this.settingsForm.GetStationOrderListView();
                if (this.settingsForm.GeneralSettings.SortAlphabetically)
                {
                    this.ctrlStationList.SortStations();
                }
                else
                {
                    this.ctrlStationList.OrderStations(this.stationItemsOrder);
                }
                this.SaveStations();
            }
        }

        /// <summary>
        /// Checks three cases in a fixed order: countdown first, then station list, then the
        /// focused station, and acts only on the first one that is visible. It returns at once if
        /// the form has already been disposed.
        /// </summary>
        private void SetVisibleContent()
        {
            if (this.IsDisposed)
            {
                return;
            }

            #region Countdown List
            // The countdown can sit in either content panel, so it is checked first, and its timer
            // runs only while it is shown.
            if (this.ctrlCountdown.Visible)
            {
                Cursor.Current = Cursors.Default;
                this.ctrlCountdown.StartTimer();
                return;
            }
            #endregion

            #region Station List
            // Only the list takes focus here; all stations lose it.
            if (this.ctrlStationList.Visible)
            {
                Cursor.Current = Cursors.Default;
                foreach (ctrlStation station in this.stations.Values)
                {
                    station.IsFocused = false;
                }
                this.ctrlStationList.IsFocused = true;
                this.ctrlCountdown.StopTimer();
                return;
            }
            #endregion

            #region Station View
            // While the focused station is refreshing, the wait cursor and the stop image are
            // shown, and a click on ctrlButtonStationUpdate then calls StopRefresh. When it is
            // idle, the normal cursor and the update image return.
            if (this.focusedStation != "" && this.stations[this.focusedStation].Visible)
            {
                if (this.stations[this.focusedStation].IsUpdating) {
                    Cursor.Current = Cursors.WaitCursor;
                    this.ctrlButtonStationUpdate.ImagePath = this.skin.ButtonStopPath;
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    this.ctrlButtonStationUpdate.ImagePath = this.skin.ButtonUpdatePath;
                }
                // Exactly one station, the focused one, is marked focused, and the list is
                // unmarked.
                foreach (ctrlStation station in this.stations.Values)
                {
                    station.IsFocused = false;
                }
                this.stations[this.focusedStation].IsFocused = true;
                this.ctrlStationList.IsFocused = false;
                this.ctrlCountdown.StopTimer();
                return;
            }
            #endregion

            // When nothing matched, the countdown timer is stopped.
            this.ctrlCountdown.StopTimer();
        }

        /// <summary>
        /// Refreshes stations by index and skips any station whose refresh is still running, so one
        /// station never has two refreshes at once. Load also calls this with null arguments, which
        /// are not used.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < this.stations.Count; i++)
            {
                if (!this.stations.Values[i].IsUpdating)
                {
                    this.stations.Values[i].RefreshDepartures();
                }
            }
        }

        /// <summary>
        /// If the previous removal pass is still running, this tick is skipped, so passes never
        /// overlap.
        /// </summary>
        private void tmrRemove_Tick(object sender, EventArgs e)
        {
            if (!this.backgroundWorkerRemove.IsBusy)
            {
                this.backgroundWorkerRemove.RunWorkerAsync();
            }
        }

        /// <summary>
        /// The timer is disabled before loading, so LoadStations runs only once.
        /// </summary>
        private void timerLoad_Tick(object sender, EventArgs e)
        {
            this.timerLoad.Enabled = false;
            this.LoadStations();
        }

        /// <summary>
        /// Drops past departures from every station that is not currently updating. This runs on
        /// the worker's thread, so it holds the lock that adding and removing a station take.
        /// </summary>
        private void backgroundWorkerRemove_DoWork(object sender, DoWorkEventArgs e)
        {
            lock (this.stations)
            {
                for (int i = 0; i < this.stations.Count; i++)
                {
                    if (!this.stations.Values[i].IsUpdating)
                    {
                        this.stations.Values[i].RemovePastDepartures();
                    }
                }
            }
        }

        /// <summary>
        /// An exception thrown in DoWork is rethrown here, so it is not silently dropped.
        /// </summary>
        private void backgroundWorkerRemove_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw e.Error;
            }
        }

        private void ctrlCountdown_OnCountdownFinished()
        {
        }

    #endregion

	#region Station Handling

        /// <summary>
        /// AddStation("") creates a station with a generated name and focuses it. The view then
        /// switches to that station, and the settings dialog opens for it. DoEvents lets the new
        /// view paint before the modal dialog takes over.
        /// </summary>
        private void mniAddStation_Click(object sender, EventArgs e)
        {
            this.AddStation("");
            this.ctrlStationList.SelectStationItem(this.focusedStation);
            this.stations[this.focusedStation].Visible = true;
            this.panelStationView.Visible = true;
            this.panelMainView.Visible = false;
            this.ctrlStationList.Visible = false;
            this.SetVisibleContent();
            Application.DoEvents();
            mniStationSettings_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds a station control, registers it under its Name in the list control and in all
        /// three collections, and then loads its departures. An empty internalName means a new
        /// station.
        /// </summary>
        private void AddStation(string internalName)
        {
            ctrlStation ctrlStation;
            string abbreviation;
            if (internalName != "") {
                ctrlStation = new ctrlStation(internalName, this.settingsForm.GeneralSettings, this.settings, this.skin, this.vga);
            }
            else {
                // New stations are named "Station" plus the current UTC tick count. Two adds
                // within the same tick would get the same name, and the second Add to the sorted
                // list would then throw.
                ctrlStation = new ctrlStation("Station"+DateTime.UtcNow.Ticks.ToString(), this.settingsForm.GeneralSettings, this.settings, this.skin, this.vga);
            }
            // The station fills the station content panel but stays hidden until it is opened.
            ctrlStation.Dock = DockStyle.Fill;
            ctrlStation.Parent = this.panelStationContent;
            ctrlStation.Visible = false;
            // Through these events the station updates the refresh button image and starts the
            // countdown.
            ctrlStation.OnSetRefreshButton += this.station_OnSetRefreshButton;
            ctrlStation.OnSetCountdown += this.station_OnSetCountdown;
            ctrlStation.HookKeyDown(this);
            // The header and the list text use the abbreviation, or "New Station" when it is
            // empty.
            if (ctrlStation.StationSettings.Abbreviation != "")
            {
                abbreviation = ctrlStation.StationSettings.Abbreviation;
            }
            else
            {
                abbreviation = "New Station";
            }
            ctrlStation.Header = abbreviation;
            // The new station always becomes focused, which mniAddStation_Click relies on.
            this.focusedStation = ctrlStation.Name;

            this.ctrlStationList.AddStationItem(abbreviation, ctrlStation.Name);

            if (this.settingsForm.GeneralSettings.SortAlphabetically)
            {
                this.ctrlStationList.SortStations();
            }

            // Taken because backgroundWorkerRemove iterates stations on its worker.
            lock (stations)
            {
                this.stations.Add(ctrlStation.Name, ctrlStation);
            }

            lock (stationItems)
            {
                // Looks up the list item by key, so it depends on AddStationItem having run first.
                this.stationItems.Add(ctrlStation.Name, (ctrlStationListItem)this.ctrlStationList.KListControlStation.GetItemByKey(ctrlStation.Name));
            }

            lock (stationItemsOrder)
            {
                this.stationItemsOrder.Add(ctrlStation.Name);
            }

            // Runs last, once the station is registered and visible to the rest of the form.
            ctrlStation.LoadDepartures();
        }

        /// <summary>
        /// countdownTime is a Windows file time as a decimal string, read as UTC. An empty string
        /// does nothing.
        /// </summary>
        private void station_OnSetCountdown(string countdownTime, string train, string later)
        {
            if (countdownTime != "")
            {
                    System.DateTime targetDateTime = System.DateTime.FromFileTimeUtc(Int64.Parse(countdownTime));
                    double later_mins = 0;
                    // Only a later text of the exact form "approx. N minutes later" adds a delay.
                    // For example, "approx. 5 minutes later" leaves "5" after both Replace calls,
                    // which moves the target 5 minutes later. Other text after "approx. " reaches
                    // double.Parse as it is.
                    if ((later != "") && (later.IndexOf("approx. ") >= 0))
                    {
                        later_mins = double.Parse(later.Replace("approx. ", "").Replace(" minutes later", ""));
                    }

                    targetDateTime = targetDateTime.AddMinutes(later_mins);
                    this.ctrlCountdown.Start(targetDateTime, train, later);

                    // The countdown is moved into the station content panel in place of the
                    // station's departures, and the buttons are toggled to match.
                    this.ctrlCountdown.Parent = this.panelStationContent;
                    this.ctrlCountdown.Visible = true;
                    this.stations[this.focusedStation].Visible = false;

                    this.ctrlButtonStationDepartures.Toggled = false;
                    this.ctrlButtonStationCountDown.Toggled = true;

                    this.SetVisibleContent();
            }
        }

        /// <summary>
        /// The update button image changes only while a station is focused and its control is
        /// visible: enabled shows the update image, otherwise the stop image, as SetVisibleContent
        /// does.
        /// </summary>
        private void station_OnSetRefreshButton(string internalName, bool enabled)
        {
            if (this.focusedStation != "" && Invoking.IsVisible(this.stations[this.focusedStation]))
            {
                if (enabled)
                {
                    this.ctrlButtonStationUpdate.ImagePath = this.skin.ButtonUpdatePath;
                }
                else
                {
                    this.ctrlButtonStationUpdate.ImagePath = this.skin.ButtonStopPath;
                }
            }
        }

        private void mniRemoveStation_Click(object sender, EventArgs e)
        {
            if (this.focusedStation != "")
            {
                // The No button is the default, so pressing Enter does not remove the station.
                if (MessageBox.Show("Do you really want to remove this station?", "Remove Station", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                {
                    lock (this.stations)
                    {
                        // The key is kept before focusedStation is cleared, and the view returns
                        // to the station list before anything is removed. The station's own view
                        // is hidden too, or it would cover the next station opened, and it gives
                        // up the keys while it is still among the stations.
                        string focus = this.focusedStation;
                        this.focusedStation = "";

                        this.ctrlStationList.Visible = true;
                        this.panelMainView.Visible = true;
                        this.panelStationView.Visible = false;
                        this.stations[focus].Visible = false;
                        this.SetVisibleContent();

                        // Deletes the station's departures file, AppPath\stations\<Name>.xml.
                        // File.Delete does not throw when the file is missing.
                        System.IO.File.Delete(Utilities.AppPath() + @"\stations\" + this.stations[focus].Name + ".xml");
                        this.stations[focus].StationSettings.removeSettings();

                        // The view gives the form's keys back and leaves the content panel. It is
                        // disposed unless a refresh still runs, as that refresh reports to it from
                        // its worker thread and would throw on a disposed control.
                        this.stations[focus].UnhookKeyDown(this);
                        this.panelStationContent.Controls.Remove(this.stations[focus]);
                        if (!this.stations[focus].IsUpdating)
                        {
                            this.stations[focus].Dispose();
                        }

                        // The same key is removed from both sorted lists, the list control and the
                        // order list, which keeps them in step.
                        this.stations.RemoveAt(this.stations.IndexOfKey(focus));
                        this.stationItems.RemoveAt(this.stationItems.IndexOfKey(focus));
                        this.ctrlStationList.RemoveStationItem(focus);
                        this.stationItemsOrder.Remove(focus);

                        // Repaints the form after its contents have changed.
                        base.Invalidate();
                    }
                    // Runs outside the lock. It stores the order without the removed station and
                    // writes the remaining stations' departures.
                    this.SaveStations();
                }
            }
        }

        /// <summary>
        /// The dialog edits the focused station's settings, and the results are read back from that
        /// station afterwards. If the abbreviation comes back empty, the old header and list text
        /// stay.
        /// </summary>
        private void mniStationSettings_Click(object sender, EventArgs e)
        {
            if (this.focusedStation != "")
            {
                this.stationSettingsForm.StationSettings = this.stations[this.focusedStation].StationSettings;
                this.stationSettingsForm.GeneralSettings = this.settingsForm.GeneralSettings;
                this.stationSettingsForm.ShowDialog();
                if (this.stations[this.focusedStation].StationSettings.Abbreviation != "")
                {
                    this.stationItems[this.focusedStation].Text = this.stations[this.focusedStation].StationSettings.Abbreviation;
                    this.stationItems[this.focusedStation].StationName = this.stations[this.focusedStation].StationSettings.Abbreviation;
                    this.stations[this.focusedStation].Header = this.stations[this.focusedStation].StationSettings.Abbreviation;
                }
                if (this.settingsForm.GeneralSettings.SortAlphabetically)
                {
                    this.ctrlStationList.SortStations();
                }
                // The station rescales after its settings change, and then everything is saved.
                this.stations[this.focusedStation].SetScaleDimensions();
                this.SaveStations();
            }
        }

	#endregion

	#region Callback Handling

        /// <summary>
        /// The menu check mark is the current state, so each click flips full screen.
        /// </summary>
        private void mniFullscreen_Click(object sender, EventArgs e)
        {
            if (this.mniFullscreen.Checked)
            {
                this.SetFullScreen(false);
            }
            else
            {
                this.SetFullScreen(true);
            }
        }

        /// <summary>
        /// Applies the mode to this form and both settings dialogs, updates the check mark, and
        /// stores the choice at once.
        /// </summary>
        private void SetFullScreen(bool fullScreen)
        {
            if (fullScreen)
            {
                base.WindowState = FormWindowState.Maximized;
                this.stationSettingsForm.WindowState = FormWindowState.Maximized;
                this.settingsForm.WindowState = FormWindowState.Maximized;
            }
            else
            {
                base.WindowState = FormWindowState.Normal;
                this.stationSettingsForm.WindowState = FormWindowState.Normal;
                this.settingsForm.WindowState = FormWindowState.Normal;
            }
            this.mniFullscreen.Checked = fullScreen;
            this.settingsForm.GeneralSettings.FullScreen = fullScreen;
            this.settingsForm.GeneralSettings.saveSettings();
        }

        /// <summary>
        /// Opens the station view on the clicked key. The departures button is toggled and
        /// selected, the countdown button is untoggled, and DoEvents lets the view paint before
        /// control returns.
        /// </summary>
        private void ctrlStationList_OnStationDblClicked(string key)
        {
            this.focusedStation = key;

            this.ctrlButtonStationCountDown.Toggled = false;
            this.ctrlButtonStationDepartures.Toggled = true;

            this.selectedButton.Selected = false;
            this.selectedButton = this.ctrlButtonStationDepartures;
            this.selectedButton.Selected = true;

            this.stations[key].Visible = true;
            this.panelStationView.Visible = true;
            this.panelMainView.Visible = false;
            this.ctrlStationList.Visible = false;
            this.SetVisibleContent();
            Application.DoEvents();
        }

        /// <summary>
        /// A single selection only records the key; Remove Station and Station Settings then act on
        /// it.
        /// </summary>
        private void ctrlStationList_OnStationSelected(string key)
        {
            this.focusedStation = key;
        }

        /// <summary>
        /// Left and Right walk the two button rows in the same left-to-right order that
        /// frmMain_Resize lays out, and each row stops at its ends. For example, Right from
        /// ctrlButtonMainStationList selects ctrlButtonMainCountdown, while Left on
        /// ctrlButtonMainEmpty stays there. The two chains never both match, because main and
        /// station buttons are separate objects. Only the Selected state moves; no button is
        /// clicked.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            #region Cursor left
            if (e.KeyCode == Keys.Left)
            {
                if (this.selectedButton != null)
                {
                    this.selectedButton.Selected = false;
                }
                if (this.selectedButton == this.ctrlButtonMainEmpty)
                {
                    this.selectedButton = this.ctrlButtonMainEmpty;
                }
                else if (this.selectedButton == this.ctrlButtonMainStationList)
                {
                    this.selectedButton = this.ctrlButtonMainEmpty;
                }
                else if (this.selectedButton == this.ctrlButtonMainCountdown)
                {
                    this.selectedButton = this.ctrlButtonMainStationList;
                }
                else if (this.selectedButton == this.ctrlButtonMainUpdateAll)
                {
                    this.selectedButton = this.ctrlButtonMainCountdown;
                }
                else if (this.selectedButton == this.ctrlButtonMainMenu)
                {
                    this.selectedButton = this.ctrlButtonMainUpdateAll;
                }

                if (this.selectedButton == this.ctrlButtonStationBack)
                {
                    this.selectedButton = this.ctrlButtonStationBack;
                }
                else if (this.selectedButton == this.ctrlButtonStationDepartures)
                {
                    this.selectedButton = this.ctrlButtonStationBack;
                }
                else if (this.selectedButton == this.ctrlButtonStationCountDown)
                {
                    this.selectedButton = this.ctrlButtonStationDepartures;
                }
                else if (this.selectedButton == this.ctrlButtonStationUpdate)
                {
                    this.selectedButton = this.ctrlButtonStationCountDown;
                }
                else if (this.selectedButton == this.ctrlButtonStationMenu)
                {
                    this.selectedButton = this.ctrlButtonStationUpdate;
                }
                this.selectedButton.Selected = true;
            }
            #endregion
            
            #region Cursor right
            if (e.KeyCode == Keys.Right)
            {
                if (this.selectedButton != null)
                {
                    this.selectedButton.Selected = false;
                }
                if (this.selectedButton == this.ctrlButtonMainEmpty)
                {
                    this.selectedButton = this.ctrlButtonMainStationList;
                }
                else if (this.selectedButton == this.ctrlButtonMainStationList)
                {
                    this.selectedButton = this.ctrlButtonMainCountdown;
                }
                else if (this.selectedButton == this.ctrlButtonMainCountdown)
                {
                    this.selectedButton = this.ctrlButtonMainUpdateAll;
                }
                else if (this.selectedButton == this.ctrlButtonMainUpdateAll)
                {
                    this.selectedButton = this.ctrlButtonMainMenu;
                }
                else if (this.selectedButton == this.ctrlButtonMainMenu)
                {
                    this.selectedButton = this.ctrlButtonMainMenu;
                }

                if (this.selectedButton == this.ctrlButtonStationBack)
                {
                    this.selectedButton = this.ctrlButtonStationDepartures;
                }
                else if (this.selectedButton == this.ctrlButtonStationDepartures)
                {
                    this.selectedButton = this.ctrlButtonStationCountDown;
                }
                else if (this.selectedButton == this.ctrlButtonStationCountDown)
                {
                    this.selectedButton = this.ctrlButtonStationUpdate;
                }
                else if (this.selectedButton == this.ctrlButtonStationUpdate)
                {
                    this.selectedButton = this.ctrlButtonStationMenu;
                }
                else if (this.selectedButton == this.ctrlButtonStationMenu)
                {
                    this.selectedButton = this.ctrlButtonStationMenu;
                }
                this.selectedButton.Selected = true;
            }
            #endregion

            // Any other handlers of this key still get it through the base call.
            base.OnKeyDown(e);
        }

        /// <summary>
        /// The dispatch uses the control Name strings set in InitializeComponent, so renaming a
        /// button means updating its case. ctrlButtonMainEmpty has no case, so clicking it only
        /// moves the selection.
        /// </summary>
        private void ctrlButton_OnButtonClicked(ctrlButton sender)
        {
            if (this.selectedButton != null)
            {
                this.selectedButton.Selected = false;
            }
            // The clicked button becomes the keyboard selection, so Left and Right continue from
            // it.
            this.selectedButton = sender;
            this.selectedButton.Selected = true;

            switch (sender.Name)
            {
                case "ctrlButtonMainStationList":
                    this.ctrlStationList.Visible = true;
                    this.ctrlCountdown.Visible = false;
                    this.ctrlButtonMainCountdown.Toggled = false;
                    this.ctrlButtonMainStationList.Toggled = true;
                    break;
                case "ctrlButtonMainCountdown":
                    // The countdown is moved back into the main content panel before it is shown,
                    // since the station view may have taken it.
                    this.ctrlCountdown.Parent = this.panelMainContent;
                    this.ctrlCountdown.Visible = true;
                    this.ctrlStationList.Visible = false;
                    this.ctrlButtonMainStationList.Toggled = false;
                    this.ctrlButtonMainCountdown.Toggled = true;
                    break;
                case "ctrlButtonMainUpdateAll":
                    this.ctrlStationList.OnUpdateStatus("Updating all stations...");
                    foreach (ctrlStation station in this.stations.Values)
                    {
                        if (!station.IsUpdating)
                        {
                            station.RefreshDepartures();
                        }
                    }
                    break;
                case "ctrlButtonMainMenu":
                    // Show returns only when the menu closes, so the button looks toggled just
                    // while the menu is open.
                    this.ctrlButtonMainMenu.Toggled = true;
                    this.contextMenuMainView.Show(this.ctrlButtonMainMenu, new System.Drawing.Point(0, this.ctrlButtonMainMenu.Height));
                    this.ctrlButtonMainMenu.Toggled = false;
                    break;
                // Returns to the main view with the list button selected and toggled. The
                // countdown goes back to the main panel, hidden. This case needs focusedStation to
                // be a valid key.
                case "ctrlButtonStationBack":
                    this.ctrlButtonMainCountdown.Toggled = false;
                    this.ctrlButtonMainStationList.Toggled = true;
                    this.selectedButton.Selected = false;
                    this.selectedButton = this.ctrlButtonMainStationList;
                    this.selectedButton.Selected = true;

                    this.ctrlStationList.Visible = true;
                    this.panelMainView.Visible = true;
                    this.stations[this.focusedStation].Visible = false;
                    this.panelStationView.Visible = false;
                    this.ctrlCountdown.Parent = this.panelMainContent;
                    this.ctrlCountdown.Visible = false;
                    break;
                case "ctrlButtonStationDepartures":
                    this.stations[this.focusedStation].Visible = true;
                    this.ctrlCountdown.Visible = false;
                    this.ctrlButtonStationCountDown.Toggled = false;
                    this.ctrlButtonStationDepartures.Toggled = true;
                    break;
                case "ctrlButtonStationCountDown":
                    this.ctrlCountdown.Parent = this.panelStationContent;
                    this.ctrlCountdown.Visible = true;
                    this.stations[this.focusedStation].Visible = false;
                    this.ctrlButtonStationDepartures.Toggled = false;
                    this.ctrlButtonStationCountDown.Toggled = true;
                    break;
                case "ctrlButtonStationUpdate":
                    // The same button stops a refresh that is running and otherwise starts one,
                    // and SetVisibleContent then sets its image.
                    if (this.stations[this.focusedStation].IsUpdating)
                    {
                        this.stations[this.focusedStation].StopRefresh();
                    }
                    else
                    {
                        this.stations[this.focusedStation].RefreshDepartures();
                    }
                    break;
                case "ctrlButtonStationMenu":
                    this.contextMenuMainView.Show(this.ctrlButtonStationMenu, new System.Drawing.Point(0, this.ctrlButtonStationMenu.Height));
                    break;
            }

            // Runs after every click so that the cursor, focus flags and countdown timer match the
            // view just chosen.
            this.SetVisibleContent();
        }

        private void inputPanel_EnabledChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each time the form is activated or gets focus, the soft input panel is turned off; on
        /// smartphones, where no panel exists, nothing happens.
        /// </summary>
        private void frmMain_Activated(object sender, EventArgs e)
        {
            if (inputPanel != null)
            {
                inputPanel.Enabled = false;
            }
        }

        private void frmMain_GotFocus(object sender, EventArgs e)
        {
            if (inputPanel != null)
            {
                inputPanel.Enabled = false;
            }
        }
        #endregion
	    
        /// <summary>
        /// The components container also owns inputPanel, because InitializeComponentPPC creates it
        /// inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MenuItem mniGeneralSettings;
        private System.Windows.Forms.MenuItem mniExit;
        private System.Windows.Forms.Timer tmrRefresh;
        private System.Windows.Forms.Timer tmrRemove;
        private System.ComponentModel.BackgroundWorker backgroundWorkerRemove;
        private ctrlCountdown ctrlCountdown;
        private System.Windows.Forms.MenuItem mniAddStation;
        private System.Windows.Forms.MenuItem mniStationSettings;
        private System.Windows.Forms.Timer timerLoad;
        private System.Windows.Forms.MenuItem mniFullscreen;
        private System.Windows.Forms.Panel panelMainButtons;
        private System.Windows.Forms.Panel panelMainContent;
        private System.Windows.Forms.Panel panelMainView;
        private System.Windows.Forms.Panel panelStationView;
        private System.Windows.Forms.Panel panelStationContent;
        private System.Windows.Forms.Panel panelStationButtons;
        private ctrlButton ctrlButtonMainStationList;
        private ctrlButton ctrlButtonMainUpdateAll;
        private ctrlButton ctrlButtonMainCountdown;
        private ctrlButton ctrlButtonMainMenu;
        private ctrlButton ctrlButtonMainEmpty;
        private ctrlStationList ctrlStationList;
        private ctrlButton ctrlButtonStationMenu;
        private ctrlButton ctrlButtonStationDepartures;
        private ctrlButton ctrlButtonStationUpdate;
        private ctrlButton ctrlButtonStationCountDown;
        private ctrlButton ctrlButtonStationBack;
        private System.Windows.Forms.ContextMenu contextMenuMainView;
        private System.Windows.Forms.MenuItem mniRemoveStation;
        private System.Windows.Forms.MenuItem menuItemDivider3;
        private System.Windows.Forms.MenuItem menuItemDivider2;
        private System.Windows.Forms.MenuItem menuItemDivider1;

	#region Device Extendend Components
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel;

        /// <summary>
        /// The input panel is created in the components container, so Dispose releases it with the
        /// form.
        /// </summary>
        private void InitializeComponentPPC()
        {
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
        }
	#endregion

        /// <summary>
        /// Creates the controls and wires their events. The Name strings set here are the ones
        /// ctrlButton_OnButtonClicked switches on. tmrRemove gets a fixed 60000 ms interval,
        /// KeyPreview lets OnKeyDown see keys first, and both view panels are added to fill the
        /// form, so their visibility decides which one shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mniStationSettings = new System.Windows.Forms.MenuItem();
            this.mniFullscreen = new System.Windows.Forms.MenuItem();
            this.mniAddStation = new System.Windows.Forms.MenuItem();
            this.mniGeneralSettings = new System.Windows.Forms.MenuItem();
            this.mniExit = new System.Windows.Forms.MenuItem();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tmrRemove = new System.Windows.Forms.Timer();
            this.timerLoad = new System.Windows.Forms.Timer();
            this.backgroundWorkerRemove = new System.ComponentModel.BackgroundWorker();
            this.panelMainButtons = new System.Windows.Forms.Panel();
            this.ctrlButtonMainMenu = new ctrlButton();
            this.ctrlButtonMainUpdateAll = new ctrlButton();
            this.ctrlButtonMainEmpty = new ctrlButton();
            this.ctrlButtonMainCountdown = new ctrlButton();
            this.ctrlButtonMainStationList = new ctrlButton();
            this.contextMenuMainView = new System.Windows.Forms.ContextMenu();
            this.menuItemDivider3 = new System.Windows.Forms.MenuItem();
            this.mniRemoveStation = new System.Windows.Forms.MenuItem();
            this.menuItemDivider2 = new System.Windows.Forms.MenuItem();
            this.menuItemDivider1 = new System.Windows.Forms.MenuItem();
            this.panelMainContent = new System.Windows.Forms.Panel();
            this.ctrlStationList = new ctrlStationList();
            this.ctrlCountdown = new ctrlCountdown();
            this.panelMainView = new System.Windows.Forms.Panel();
            this.panelStationView = new System.Windows.Forms.Panel();
            this.panelStationContent = new System.Windows.Forms.Panel();
            this.panelStationButtons = new System.Windows.Forms.Panel();
            this.ctrlButtonStationMenu = new ctrlButton();
            this.ctrlButtonStationUpdate = new ctrlButton();
            this.ctrlButtonStationCountDown = new ctrlButton();
            this.ctrlButtonStationDepartures = new ctrlButton();
            this.ctrlButtonStationBack = new ctrlButton();
            this.panelMainButtons.SuspendLayout();
            this.panelMainContent.SuspendLayout();
            this.panelMainView.SuspendLayout();
            this.panelStationView.SuspendLayout();
            this.panelStationButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // mniStationSettings
            // 
            this.mniStationSettings.Text = "Station Settings";
            this.mniStationSettings.Click += new System.EventHandler(this.mniStationSettings_Click);
            // 
            // mniFullscreen
            // 
            this.mniFullscreen.Text = "Fullscreen";
            this.mniFullscreen.Click += new System.EventHandler(this.mniFullscreen_Click);
            // 
            // mniAddStation
            // 
            this.mniAddStation.Text = "Add Station";
            this.mniAddStation.Click += new System.EventHandler(this.mniAddStation_Click);
            // 
            // mniGeneralSettings
            // 
            this.mniGeneralSettings.Text = "General Settings";
            this.mniGeneralSettings.Click += new System.EventHandler(this.mniGeneralSettings_Click);
            // 
            // mniExit
            // 
            this.mniExit.Text = "Exit";
            this.mniExit.Click += new System.EventHandler(this.mniExit_Click);
            //
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            //
            // tmrRemove
            // 
            this.tmrRemove.Interval = 60000;
            this.tmrRemove.Tick += new System.EventHandler(this.tmrRemove_Tick);
            //
            // timerLoad
            // 
            this.timerLoad.Tick += new System.EventHandler(this.timerLoad_Tick);
            //
            // backgroundWorkerRemove
            // 
            this.backgroundWorkerRemove.WorkerReportsProgress = false;
            this.backgroundWorkerRemove.WorkerSupportsCancellation = false;
            this.backgroundWorkerRemove.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerRemove_DoWork);
            this.backgroundWorkerRemove.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerRemove_RunWorkerCompleted);
            // 
            // panelMainButtons
            // 
            this.panelMainButtons.Controls.Add(this.ctrlButtonMainMenu);
            this.panelMainButtons.Controls.Add(this.ctrlButtonMainUpdateAll);
            this.panelMainButtons.Controls.Add(this.ctrlButtonMainEmpty);
            this.panelMainButtons.Controls.Add(this.ctrlButtonMainCountdown);
            this.panelMainButtons.Controls.Add(this.ctrlButtonMainStationList);
            this.panelMainButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelMainButtons.Location = new System.Drawing.Point(0, 246);
            this.panelMainButtons.Name = "panelMainButtons";
            this.panelMainButtons.Size = new System.Drawing.Size(240, 48);
            // 
            // ctrlButtonMainMenu
            // 
            this.ctrlButtonMainMenu.Location = new System.Drawing.Point(192, 0);
            this.ctrlButtonMainMenu.Name = "ctrlButtonMainMenu";
            this.ctrlButtonMainMenu.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonMainMenu.TabIndex = 4;
            this.ctrlButtonMainMenu.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonMainUpdateAll
            // 
            this.ctrlButtonMainUpdateAll.Location = new System.Drawing.Point(144, 0);
            this.ctrlButtonMainUpdateAll.Name = "ctrlButtonMainUpdateAll";
            this.ctrlButtonMainUpdateAll.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonMainUpdateAll.TabIndex = 2;
            this.ctrlButtonMainUpdateAll.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonMainEmpty
            // 
            this.ctrlButtonMainEmpty.Location = new System.Drawing.Point(96, 0);
            this.ctrlButtonMainEmpty.Name = "ctrlButtonMainEmpty";
            this.ctrlButtonMainEmpty.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonMainEmpty.TabIndex = 3;
            this.ctrlButtonMainEmpty.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonMainCountdown
            // 
            this.ctrlButtonMainCountdown.Location = new System.Drawing.Point(48, 0);
            this.ctrlButtonMainCountdown.Name = "ctrlButtonMainCountdown";
            this.ctrlButtonMainCountdown.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonMainCountdown.TabIndex = 1;
            this.ctrlButtonMainCountdown.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonMainStationList
            // 
            this.ctrlButtonMainStationList.Location = new System.Drawing.Point(0, 0);
            this.ctrlButtonMainStationList.Name = "ctrlButtonMainStationList";
            this.ctrlButtonMainStationList.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonMainStationList.TabIndex = 0;
            this.ctrlButtonMainStationList.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // contextMenuMainView
            // 
            this.contextMenuMainView.MenuItems.Add(this.mniFullscreen);
            this.contextMenuMainView.MenuItems.Add(this.menuItemDivider3);
            this.contextMenuMainView.MenuItems.Add(this.mniAddStation);
            this.contextMenuMainView.MenuItems.Add(this.mniRemoveStation);
            this.contextMenuMainView.MenuItems.Add(this.mniStationSettings);
            this.contextMenuMainView.MenuItems.Add(this.menuItemDivider2);
            this.contextMenuMainView.MenuItems.Add(this.mniGeneralSettings);
            this.contextMenuMainView.MenuItems.Add(this.menuItemDivider1);
            this.contextMenuMainView.MenuItems.Add(this.mniExit);
            // 
            // menuItemDivider3
            // 
            this.menuItemDivider3.Enabled = false;
            this.menuItemDivider3.Text = "-";
            // 
            // mniRemoveStation
            // 
            this.mniRemoveStation.Text = "Remove Station";
            this.mniRemoveStation.Click += new System.EventHandler(this.mniRemoveStation_Click);
            // 
            // menuItemDivider2
            // 
            this.menuItemDivider2.Enabled = false;
            this.menuItemDivider2.Text = "-";
            // 
            // menuItemDivider1
            // 
            this.menuItemDivider1.Enabled = false;
            this.menuItemDivider1.Text = "-";
            // 
            // panelMainContent
            // 
            this.panelMainContent.Controls.Add(this.ctrlStationList);
            this.panelMainContent.Controls.Add(this.ctrlCountdown);
            this.panelMainContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainContent.Location = new System.Drawing.Point(0, 0);
            this.panelMainContent.Name = "panelMainContent";
            this.panelMainContent.Size = new System.Drawing.Size(240, 246);
            // 
            // ctrlStationList
            // 
            this.ctrlStationList.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ctrlStationList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlStationList.Location = new System.Drawing.Point(0, 0);
            this.ctrlStationList.Name = "ctrlStationList";
            this.ctrlStationList.Size = new System.Drawing.Size(240, 246);
            this.ctrlStationList.TabIndex = 1;
            this.ctrlStationList.OnStationDblClicked += new ctrlStationList.StationDblClickedCallback(this.ctrlStationList_OnStationDblClicked);
            this.ctrlStationList.OnStationSelected += new ctrlStationList.StationSelectedCallback(this.ctrlStationList_OnStationSelected);
            // 
            // ctrlCountdown
            // 
            this.ctrlCountdown.BackColor = System.Drawing.Color.White;
            this.ctrlCountdown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlCountdown.Location = new System.Drawing.Point(0, 0);
            this.ctrlCountdown.Name = "ctrlCountdown";
            this.ctrlCountdown.Size = new System.Drawing.Size(240, 246);
            this.ctrlCountdown.TabIndex = 0;
            this.ctrlCountdown.Visible = false;
            this.ctrlCountdown.OnCountdownFinished += new ctrlCountdown.CountdownFinishedEventHandler(this.ctrlCountdown_OnCountdownFinished);
            // 
            // panelMainView
            // 
            this.panelMainView.Controls.Add(this.panelMainContent);
            this.panelMainView.Controls.Add(this.panelMainButtons);
            this.panelMainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainView.Location = new System.Drawing.Point(0, 0);
            this.panelMainView.Name = "panelMainView";
            this.panelMainView.Size = new System.Drawing.Size(240, 294);
            // 
            // panelStationView
            // 
            this.panelStationView.Controls.Add(this.panelStationContent);
            this.panelStationView.Controls.Add(this.panelStationButtons);
            this.panelStationView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStationView.Location = new System.Drawing.Point(0, 0);
            this.panelStationView.Name = "panelStationView";
            this.panelStationView.Size = new System.Drawing.Size(240, 294);
            // 
            // panelStationContent
            // 
            this.panelStationContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelStationContent.Location = new System.Drawing.Point(0, 0);
            this.panelStationContent.Name = "panelStationContent";
            this.panelStationContent.Size = new System.Drawing.Size(240, 246);
            // 
            // panelStationButtons
            // 
            this.panelStationButtons.Controls.Add(this.ctrlButtonStationMenu);
            this.panelStationButtons.Controls.Add(this.ctrlButtonStationUpdate);
            this.panelStationButtons.Controls.Add(this.ctrlButtonStationCountDown);
            this.panelStationButtons.Controls.Add(this.ctrlButtonStationDepartures);
            this.panelStationButtons.Controls.Add(this.ctrlButtonStationBack);
            this.panelStationButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelStationButtons.Location = new System.Drawing.Point(0, 246);
            this.panelStationButtons.Name = "panelStationButtons";
            this.panelStationButtons.Size = new System.Drawing.Size(240, 48);
            // 
            // ctrlButtonStationMenu
            // 
            this.ctrlButtonStationMenu.Location = new System.Drawing.Point(192, 0);
            this.ctrlButtonStationMenu.Name = "ctrlButtonStationMenu";
            this.ctrlButtonStationMenu.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonStationMenu.TabIndex = 9;
            this.ctrlButtonStationMenu.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonStationUpdate
            // 
            this.ctrlButtonStationUpdate.Location = new System.Drawing.Point(144, 0);
            this.ctrlButtonStationUpdate.Name = "ctrlButtonStationUpdate";
            this.ctrlButtonStationUpdate.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonStationUpdate.TabIndex = 7;
            this.ctrlButtonStationUpdate.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonStationCountDown
            // 
            this.ctrlButtonStationCountDown.Location = new System.Drawing.Point(96, 0);
            this.ctrlButtonStationCountDown.Name = "ctrlButtonStationCountDown";
            this.ctrlButtonStationCountDown.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonStationCountDown.TabIndex = 6;
            this.ctrlButtonStationCountDown.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonStationDepartures
            // 
            this.ctrlButtonStationDepartures.Location = new System.Drawing.Point(48, 0);
            this.ctrlButtonStationDepartures.Name = "ctrlButtonStationDepartures";
            this.ctrlButtonStationDepartures.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonStationDepartures.TabIndex = 8;
            this.ctrlButtonStationDepartures.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            // 
            // ctrlButtonStationBack
            // 
            this.ctrlButtonStationBack.Location = new System.Drawing.Point(0, 0);
            this.ctrlButtonStationBack.Name = "ctrlButtonStationBack";
            this.ctrlButtonStationBack.Size = new System.Drawing.Size(48, 48);
            this.ctrlButtonStationBack.TabIndex = 5;
            this.ctrlButtonStationBack.OnButtonClicked += new ctrlButton.ButtonClickedEventHandler(this.ctrlButton_OnButtonClicked);
            //
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.panelMainView);
            this.Controls.Add(this.panelStationView);
            this.KeyPreview = true;
            this.Name = "frmMain";
            this.Text = "Departure";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.GotFocus += new System.EventHandler(this.frmMain_GotFocus);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            this.panelMainButtons.ResumeLayout(false);
            this.panelMainContent.ResumeLayout(false);
            this.panelMainView.ResumeLayout(false);
            this.panelStationView.ResumeLayout(false);
            this.panelStationButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
