/*
 * Edits one station's settings: station name and id, an abbreviation, which of nine transport
 * kinds to include, three text filters with an AND/OR switch, and whether to show platforms. The
 * caller sets GeneralSettings and StationSettings; setting StationSettings reloads it and copies
 * it into the controls through setControls, and Save copies the controls back through
 * setStationSettings before saving. A station search either starts an asynchronous web service
 * call, whose callback updates controls through the Invoking helpers, or fetches a board page over
 * HTTP and parses it with regular expressions. A single hit sets stationID directly; several hits
 * fill the stations list and the combo box for the user to pick from. Every transport toggle
 * rebuilds transfers and transfersSelected from the nine check boxes, so both stay in step with
 * what is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Net;
using System.Text.RegularExpressions;

using GarnoRen.Utils;
using Departure.Webservice;

namespace Departure
{
    public partial class frmStationSettings : Form
    {
        /// <summary>
        /// Used only by the direct HTTP search; each search creates a new request and replaces this
        /// one.
        /// </summary>
        private HttpWebRequest request;
        private StationSettings stationSettings;
        private GeneralSettings generalSettings;
        /// <summary>
        /// Query-string fragment of the checked transports, for example
        /// "&amp;GUIREQProduct_0=on&amp;GUIREQProduct_4=on" for chkICE and chkSBahn; it is null
        /// until TransportsCheckStateChanged first runs.
        /// </summary>
        private string transfers;
        /// <summary>
        /// Maps station id (key) to display name (value) from the last search with several hits;
        /// SortedList keeps the entries ordered by id, and Add throws if the same id comes twice.
        /// </summary>
        private SortedList<string, string> stations;

        /// <summary>
        /// The getter hands out the same object that Save changes and saves, so the caller sees the
        /// edits on it.
        /// </summary>
        public StationSettings StationSettings
        {
            get { return stationSettings; }
            // getSettings runs before setControls, so the controls always show the stored values,
            // not whatever the passed object held in memory.
            set
            {
                stationSettings = value;
                stationSettings.getSettings();
                setControls();
            }
        }
        /// <summary>
        /// Write-only; btnSearch_Click reads it, so it must be set before the user can search.
        /// </summary>
        public GeneralSettings GeneralSettings
        {
            set { generalSettings = value; }
        }

        /// <summary>
        /// The input panel is created only when the device is not a Smartphone, so on a Smartphone
        /// inputPanel stays null and its handler is never wired. The form opens on the Station
        /// page.
        /// </summary>
        public frmStationSettings()
        {
            InitializeComponent();
            if (Platform.GetDeviceType() != "Smartphone")
                InitializeComponentPPC();
            buttonStation_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// TransfersSelected must hold at least nine characters; a '1' at a position checks the
        /// matching box, in the order chkICE, chkECIC, chkIR, chkRERB, chkSBahn, chkBus, chkBoat,
        /// chkUBahn, chkTram. For example "100010000" checks only chkICE and chkSBahn.
        /// </summary>
        private void setControls()
        {
            txtStation.Text = stationSettings.Station;
            stationID = stationSettings.StationID;
            txtAbbreviation.Text = stationSettings.Abbreviation;

            string selected = stationSettings.TransfersSelected;

            if (selected[0].ToString() == "1")
                chkICE.Checked = true;
            else
                chkICE.Checked = false;

            if (selected[1].ToString() == "1")
                chkECIC.Checked = true;
            else
                chkECIC.Checked = false;

            if (selected[2].ToString() == "1")
                chkIR.Checked = true;
            else
                chkIR.Checked = false;

            if (selected[3].ToString() == "1")
                chkRERB.Checked = true;
            else
                chkRERB.Checked = false;

            if (selected[4].ToString() == "1")
                chkSBahn.Checked = true;
            else
                chkSBahn.Checked = false;

            if (selected[5].ToString() == "1")
                chkBus.Checked = true;
            else
                chkBus.Checked = false;

            if (selected[6].ToString() == "1")
                chkBoat.Checked = true;
            else
                chkBoat.Checked = false;

            if (selected[7].ToString() == "1")
                chkUBahn.Checked = true;
            else
                chkUBahn.Checked = false;

            if (selected[8].ToString() == "1")
                chkTram.Checked = true;
            else
                chkTram.Checked = false;

            // With init true the boxes are not toggled; each call only colours its tile and,
            // through TransportsCheckStateChanged, rebuilds transfers and transfersSelected from
            // the boxes just set.
            setCheckAndBGColor(chkICE, panelICE, true);
            setCheckAndBGColor(chkECIC, panelECIC, true);
            setCheckAndBGColor(chkIR, panelIR, true);
            setCheckAndBGColor(chkRERB, panelRERB, true);
            setCheckAndBGColor(chkSBahn, panelSBahn, true);
            setCheckAndBGColor(chkBus, panelBus, true);
            setCheckAndBGColor(chkBoat, panelBoat, true);
            setCheckAndBGColor(chkUBahn, panelUBahn, true);
            setCheckAndBGColor(chkTram, panelTram, true);

            chkTrainsFilter.Checked = stationSettings.UseTrainsFilter;
            txtTrainsFilter.Text = stationSettings.TrainsFilter;
            chkDirectionsFilter.Checked = stationSettings.UseDirectionsFilter;
            txtDirectionsFilter.Text = stationSettings.DirectionsFilter;
            chkPlatformsFilter.Checked = stationSettings.UsePlatformsFilter;
            txtPlatformsFilter.Text = stationSettings.PlatformsFilter;
            rbtFilterLogicAND.Checked = stationSettings.UseAndFilter;
            // OR is set to the opposite of AND, so exactly one of the two radio buttons ends up
            // checked.
            rbtFilterLogicOR.Checked = !rbtFilterLogicAND.Checked;

            chkShowPlatform.Checked = stationSettings.UseShowPlatform;
        }
        /// <summary>
        /// The station id comes from stationID, which only a search, a combo choice or setControls
        /// changes, so editing the station name by hand keeps the previous id.
        /// </summary>
        private void setStationSettings()
        {
            stationSettings.Station = txtStation.Text;
            stationSettings.StationID = stationID;
            stationSettings.Abbreviation = txtAbbreviation.Text;
            stationSettings.Transfers = transfers;
            stationSettings.TransfersSelected = transfersSelected;

            stationSettings.UseTrainsFilter = chkTrainsFilter.Checked;
            stationSettings.TrainsFilter = txtTrainsFilter.Text;
            stationSettings.UseDirectionsFilter = chkDirectionsFilter.Checked;
            stationSettings.DirectionsFilter = txtDirectionsFilter.Text;
            stationSettings.UsePlatformsFilter = chkPlatformsFilter.Checked;
            stationSettings.PlatformsFilter = txtPlatformsFilter.Text;
            stationSettings.UseAndFilter = rbtFilterLogicAND.Checked;

            stationSettings.UseShowPlatform = chkShowPlatform.Checked;
        }

        /// <summary>
        /// Hiding the combo box and clearing its label means the next opening does not show a stale
        /// search result.
        /// </summary>
        private void mniSave_Click(object sender, EventArgs e)
        {
            setStationSettings();
            stationSettings.saveSettings();
            cboChoose.Visible = false;
            lblChoose.Text = "";
            this.Close();
        }
        /// <summary>
        /// Reloading the stored settings and pushing them into the controls drops unsaved edits,
        /// including the cached stationID, transfers and transfersSelected, before the form closes.
        /// </summary>
        private void mniCancel_Click(object sender, EventArgs e)
        {
            stationSettings.getSettings();
            setControls();
            cboChoose.Visible = false;
            lblChoose.Text = "";
            this.Close();
        }

        /// <summary>
        /// When the soft keyboard appears, the settings panel shrinks by the keyboard's height so
        /// the bottom buttons stay above it; when it goes away the panel is set back to the full
        /// client height.
        /// </summary>
        private void inputPanel_EnabledChanged(object sender, EventArgs e)
        {
            if (inputPanel.Enabled)
                panelSettings.Height -= inputPanel.Bounds.Height;
            else
                panelSettings.Height = this.ClientSize.Height;
        }

        /// <summary>
        /// Does nothing at all unless a connection exists or AutoConnect is on. The web service
        /// path returns at once and leaves the cursor reset to FindStationCallback; the HTTP path
        /// blocks until the page has been read and parsed.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                if (Utilities.Connected() || generalSettings.AutoConnect)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    lblChoose.Text = "Searching...";
                    lblChoose.Refresh();
                    cboChoose.Items.Clear();
                    // Lets the label and the emptied combo box repaint before the blocking request
                    // starts.
                    Application.DoEvents();

                    if (generalSettings.UseWebService)
                    {
                        ws.setURL(generalSettings.WebServiceURL);
                        // ws is passed as the async state, and FindStationCallback reads it back
                        // from there to end the call.
                        ws.BeginFindStation(generalSettings.DeviceID, txtStation.Text, FindStationCallback, ws);
                    }
                    else
                    {
                        // The name is escaped, so characters such as '&', '#' and '+' stay in it.
                        request = (HttpWebRequest)HttpWebRequest.Create("http://mobile.bahn.de/bin/mobil/bhftafel.exe/en?input=" +
                            Uri.EscapeDataString(txtStation.Text) + "&time=actual&boardType=dep&productsFilter=0000001000000000&start=Suchen&boardType=Abfahrt&ao=yes");
                        request.Credentials = CredentialCache.DefaultCredentials;
                        request.KeepAlive = true;
                        request.Method = "GET";
                        // The user agent and the extra header are applied only when they are not
                        // empty; Headers.Add(string) expects the header in "Name: value" form.
                        if (generalSettings.UserAgent != "")
                            request.UserAgent = generalSettings.UserAgent;
                        if (generalSettings.HTTPHeader != "")
                            request.Headers.Add(generalSettings.HTTPHeader);

                        // The response is closed however the read ends.
                        string html;
                        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                        {
                            System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());

                            html = sr.ReadToEnd();
                            sr.Close();
                        }

                        // This text in the page marks a name that matched several stations. Their
                        // list is the select element with id rplc0, and each option's value
                        // attribute holds "name#id". After ClearText, the two Replace calls cut
                        // away everything up to value=" and everything from the next quote on, so
                        // "Name#123" gives the key "123" and the value "Name".
                        if (html.IndexOf("Your input is ambiguous.") >= 0)
                        {
                            Regex regExpStartInfo = new Regex("<select class=\"error\" id=\"rplc0\".*?</select>",
                                (RegexOptions.Singleline | RegexOptions.IgnoreCase));

                            stations = new SortedList<string, string>();
                            Match matchMultipleStations = regExpStartInfo.Match(html);
                            if (matchMultipleStations.Success)
                            {
                                regExpStartInfo = new Regex("<option.*?>.*?</option>", RegexOptions.IgnoreCase);
                                MatchCollection matchStation = regExpStartInfo.Matches(matchMultipleStations.Value);

                                string buff;
                                foreach (Match stationListItem in matchStation)
                                {
                                    buff = Regex.Replace(Utilities.ClearText(stationListItem.Value), "<option value=\"", "");
                                    buff = Regex.Replace(buff, "\".*", "");
                                    stations.Add(buff.Split('#')[1], buff.Split('#')[0]);
                                    // The combo box lists names in page order, while stations is
                                    // ordered by id; cboChoose_SelectedIndexChanged bridges the
                                    // two by looking up the name.
                                    cboChoose.Items.Add(buff.Split('#')[0]);
                                }
                                lblChoose.Text = "Multiple Stations found:";
                                // Setting the index raises SelectedIndexChanged, so the first
                                // station's name and id are taken at once, before the user picks
                                // anything.
                                cboChoose.SelectedIndex = 0;
                                cboChoose.Visible = true;
                            }
                            else
                                lblChoose.Text = "Error.";
                        }
                        else
                        {
                            // A single match leads straight to the station's board; the link in
                            // the page title carries the station in its input parameter as the
                            // name, "%23" (an encoded '#') and the id. For example "Name%23123"
                            // gives the name "Name" and the id "123".
                            Regex regExpStartStationInfo = new Regex("<h1 class=\"pagetitle\"><a.*?input=(?<Name>.*?)\\&.*?</h1>",
                                (RegexOptions.Singleline | RegexOptions.IgnoreCase));
                            Match matchStartStation = regExpStartStationInfo.Match(html);
                            if (matchStartStation.Success)
                            {
                                txtStation.Text = Utilities.ClearText(matchStartStation.Groups["Name"].Value.Replace("%23", "#").Split('#')[0]);
                                stationID = matchStartStation.Groups["Name"].Value.Replace("%23", "#").Split('#')[1];
                                lblChoose.Text = "Station found.";
                            }
                            else
                                lblChoose.Text = "Error.";
                        }


                        // The cursor is reset here only on the HTTP path; the web service path
                        // resets it in FindStationCallback.
                        Cursor.Current = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                // An HTTP error status comes with a response of its own, which is closed too.
                WebException webException = ex as WebException;
                if (webException != null && webException.Response != null)
                {
                    webException.Response.Close();
                }
                Cursor.Current = Cursors.Default;
                MessageBox.Show(ex.Message, "An error occured");
            }
        }
        /// <summary>
        /// One wrapper is shared by every search; FindStationCallback reassigns it from the async
        /// state.
        /// </summary>
        private WebserviceWrapper ws = new WebserviceWrapper();
        /// <summary>
        /// Each item in the result is "name#id". More than one item fills the stations list and the
        /// combo box, exactly one sets the name and stationID directly, and none shows "Error.".
        /// The cursor is reset on every path, including after an exception.
        /// </summary>
        private void FindStationCallback(IAsyncResult asyncResult)
        {
            try
            {
                ws = (WebserviceWrapper)asyncResult.AsyncState;
                List<string> foundStations = ws.EndFindStation(asyncResult);

                stations = new SortedList<string, string>();
                if (foundStations.Count > 1)
                {
                    string station;
                    foreach (string stationListItem in foundStations)
                    {
                        station = Utilities.ClearText(stationListItem);
                        stations.Add(station.Split('#')[1], station.Split('#')[0]);
                        Invoking.AddComboBoxItem(cboChoose, station.Split('#')[0]);
                    }
                    Invoking.SetText(lblChoose, "Multiple Stations found:");
                    Invoking.SetSelectedIndex(cboChoose, 0);
                    Invoking.SetControlVisible(cboChoose, true);
                }
                else if (foundStations.Count == 1)
                {
                    Invoking.SetText(txtStation, Utilities.ClearText(foundStations[0].Split('#')[0]));
                    stationID = foundStations[0].Split('#')[1];
                    Invoking.SetText(lblChoose, "Station found.");
                }
                else
                    Invoking.SetText(lblChoose, "Error.");
            }
            catch (Exception ex)
            {
                Invoking.SetCursor(this, Cursors.Default);
                MessageBox.Show(ex.Message, "An error occured");
            }
            Invoking.SetCursor(this, Cursors.Default);
        }
        /// <summary>
        /// Empty until setControls copies it from the settings or a search sets it.
        /// </summary>
        private string stationID = "";
        /// <summary>
        /// Looks the id up by display name; with two stations of the same name, the one with the
        /// lower id wins. A new search clears the list, which leaves no selection and changes
        /// nothing.
        /// </summary>
        private void cboChoose_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboChoose.SelectedItem != null)
            {
                txtStation.Text = cboChoose.SelectedItem.ToString();
                stationID = stations.Keys[stations.IndexOfValue(cboChoose.SelectedItem.ToString())];
            }
        }

        /// <summary>
        /// Nine '0'/'1' characters in the same order that setControls reads; all zero until the
        /// first rebuild.
        /// </summary>
        private string transfersSelected = "000000000";

        /// <summary>
        /// Both values are rebuilt from scratch on every call, so the order of clicks has no
        /// effect. For example, with only chkICE and chkBus checked, transfers becomes
        /// "&amp;GUIREQProduct_0=on&amp;GUIREQProduct_5=on" and transfersSelected "100001000".
        /// Adding an int to a string appends its digit.
        /// </summary>
        private void TransportsCheckStateChanged()
        {
            transfers = "";
            if (chkICE.Checked)
                transfers += "&GUIREQProduct_0=on";
            if (chkECIC.Checked)
                transfers += "&GUIREQProduct_1=on";
            if (chkIR.Checked)
                transfers += "&GUIREQProduct_2=on";
            if (chkRERB.Checked)
                transfers += "&GUIREQProduct_3=on";
            if (chkSBahn.Checked)
                transfers += "&GUIREQProduct_4=on";
            if (chkBus.Checked)
                transfers += "&GUIREQProduct_5=on";
            if (chkBoat.Checked)
                transfers += "&GUIREQProduct_6=on";
            if (chkUBahn.Checked)
                transfers += "&GUIREQProduct_7=on";
            if (chkTram.Checked)
                transfers += "&GUIREQProduct_8=on";

            transfersSelected = "";

            if (chkICE.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkECIC.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkIR.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkRERB.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkSBahn.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkBus.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkBoat.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkUBahn.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
            if (chkTram.Checked)
                transfersSelected += 1;
            else
                transfersSelected += 0;
        }

        /// <summary>
        /// init false toggles the box, for clicks on the tile, which do not change the box on their
        /// own. init true keeps the box as it is, for setControls and for clicks on the box, which
        /// has already toggled itself. A checked box gives a green tile, an unchecked one a red
        /// tile.
        /// </summary>
        private void setCheckAndBGColor(System.Windows.Forms.CheckBox checkbox, System.Windows.Forms.Panel panel, bool init)
        {
            if (!init)
                checkbox.Checked = !checkbox.Checked;

            if (checkbox.Checked)
                panel.BackColor = Color.Green;
            else
                panel.BackColor = Color.Red;

            TransportsCheckStateChanged();
        }
        /// <summary>
        /// The tile panel, its inner panel and its picture all share this handler, so a click
        /// anywhere on the tile toggles the transport once.
        /// </summary>
        private void panelICE_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkICE, panelICE, false);
        }
        private void panelECIC_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkECIC, panelECIC, false);
        }
        private void panelIR_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkIR, panelIR, false);
        }
        private void panelRERB_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkRERB, panelRERB, false);
        }
        private void panelSBahn_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkSBahn, panelSBahn, false);
        }
        private void panelUBahn_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkUBahn, panelUBahn, false);
        }
        private void panelTram_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkTram, panelTram, false);
        }
        private void panelBus_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkBus, panelBus, false);
        }
        private void panelBoat_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkBoat, panelBoat, false);
        }

        /// <summary>
        /// Centres the 156 by 156 tile grid when there is room, or pins it to the top or left edge
        /// so AutoScroll can reach all of it. For example, a height of 228 gives a top of 228/2 -
        /// 156/2 = 114 - 78 = 36.
        /// </summary>
        private void panelSettingsTransports_Resize(object sender, EventArgs e)
        {
            if (panelSettingsTransports.Height > panelTransports.Height)
                panelTransports.Top = panelSettingsTransports.Height / 2 - panelTransports.Height / 2;
            else panelTransports.Top = 0;

            if (panelSettingsTransports.Width > panelTransports.Width)
                panelTransports.Left = panelSettingsTransports.Width / 2 - panelTransports.Width / 2;
            else panelTransports.Left = 0;
        }

        /// <summary>
        /// The three pages are all docked to fill the same parent, so exactly one is made visible
        /// and the other two are hidden.
        /// </summary>
        private void buttonStation_Click(object sender, EventArgs e)
        {
            panelSettingsStation.Visible = true;
            panelSettingsTransports.Visible = false;
            panelSettingsFilter.Visible = false;
        }
        private void buttonTransports_Click(object sender, EventArgs e)
        {
            panelSettingsTransports.Visible = true;
            panelSettingsFilter.Visible = false;
            panelSettingsStation.Visible = false;
        }
        private void buttonFilter_Click(object sender, EventArgs e)
        {
            panelSettingsFilter.Visible = true;
            panelSettingsTransports.Visible = false;
            panelSettingsStation.Visible = false;
        }

        /// <summary>
        /// The check boxes are zero-sized, so they are reached only through focus; by the time
        /// Click fires the box has already changed, hence init true.
        /// </summary>
        private void chkICE_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkICE, panelICE, true);
        }
        private void chkECIC_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkECIC, panelECIC, true);
        }
        private void chkIR_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkIR, panelIR, true);
        }
        private void chkRERB_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkRERB, panelRERB, true);
        }
        private void chkSBahn_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkSBahn, panelSBahn, true);
        }
        private void chkUBahn_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkUBahn, panelUBahn, true);
        }
        private void chkTram_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkTram, panelTram, true);
        }
        private void chkBus_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkBus, panelBus, true);
        }
        private void chkBoat_Click(object sender, EventArgs e)
        {
            setCheckAndBGColor(chkBoat, panelBoat, true);
        }

        /// <summary>
        /// The check box's parent is its tile panel, so focus shows as the tile colour: checked
        /// gives (0,128,0), unchecked gives dark red (128,0,0) instead of Red.
        /// </summary>
        private void chk_GotFocus(object sender, EventArgs e)
        {
            if ((sender as System.Windows.Forms.CheckBox).Checked)
                (sender as System.Windows.Forms.CheckBox).Parent.BackColor = System.Drawing.Color.FromArgb(0, 128, 0);
            else
                (sender as System.Windows.Forms.CheckBox).Parent.BackColor = System.Drawing.Color.FromArgb(128, 0, 0);
        }
        /// <summary>
        /// Restores the same Green or Red that setCheckAndBGColor uses, so an unfocused tile
        /// matches its checked state.
        /// </summary>
        private void chk_LostFocus(object sender, EventArgs e)
        {
            if ((sender as System.Windows.Forms.CheckBox).Checked)
                (sender as System.Windows.Forms.CheckBox).Parent.BackColor = System.Drawing.Color.Green;
            else
                (sender as System.Windows.Forms.CheckBox).Parent.BackColor = System.Drawing.Color.Red;
        }
    }
}
