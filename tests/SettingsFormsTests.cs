/*
 * Fills the general and station settings forms through their private controls and saves them with
 * their Save menu item. The values are then read back through fresh GeneralSettings and
 * StationSettings objects, so each one is checked after a full round trip through settings.xml.
 * Each test first deletes that file and the cached station files, so values from earlier tests
 * cannot leak in.
 */
using System;
using System.Windows.Forms;
using GarnoRen.Utils;
using Xunit;

namespace Departure.Tests
{
    public class SettingsFormsTests
    {
        [Fact]
        public void GeneralSettingsAreSavedAndReadBack()
        {
            TestSupport.ClearProgramFiles();
            frmSettings form = new frmSettings(new Settings());
            TestSupport.Get<CheckBox>(form, "chkAutoUpdate").Checked = true;
            TestSupport.Get<NumericUpDown>(form, "numericUpDownUpdateStations").Value = 42;
            TestSupport.Get<CheckBox>(form, "chkWebService").Checked = true;
            TestSupport.Get<CheckBox>(form, "chkAutoConnect").Checked = true;
            TestSupport.Get<TextBox>(form, "textBoxHttpHeader").Text = "X-Test: 1";
            TestSupport.Get<TextBox>(form, "textBoxUserAgent").Text = "Agent/1.0";
            TestSupport.Get<CheckBox>(form, "chkRemovePastDepartures").Checked = true;
            TestSupport.Get<TextBox>(form, "textBoxCountdownTrainFormat").Text = "%TI% %TR%";
            TestSupport.Get<TextBox>(form, "textBoxWebServiceURL").Text = "http://127.0.0.1:1/departure/Service.asmx";
            TestSupport.Get<CheckBox>(form, "checkBoxSortAlphabetically").Checked = false;
            // PerformClick runs the Save handler as a tap would, and the form then answers with
            // DialogResult.OK.
            TestSupport.Get<MenuItem>(form, "mniSave").PerformClick();
            Assert.Equal(DialogResult.OK, form.DialogResult);

            // A new Settings object reads what was saved, not the form's in-memory object.
            GeneralSettings read = new GeneralSettings(new Settings());
            read.getSettings();
            Assert.True(read.AutoUpdate);
            Assert.Equal(42, read.UpdateInterval);
            Assert.True(read.UseWebService);
            Assert.True(read.AutoConnect);
            Assert.Equal("X-Test: 1", read.HTTPHeader);
            Assert.Equal("Agent/1.0", read.UserAgent);
            Assert.True(read.RemovePastDepartures);
            Assert.Equal("%TI% %TR%", read.CountdownTrainFormat);
            Assert.Equal("http://127.0.0.1:1/departure/Service.asmx", read.WebServiceURL);
            // The skin is never set on the form, yet siena comes back.
            Assert.Equal("siena", read.Skin);
            Assert.False(read.SortAlphabetically);
        }

        [Fact]
        public void StationSettingsKeepTilesAndFilters()
        {
            TestSupport.ClearProgramFiles();
            // The station must already exist with an id, because the form loads it through
            // StationSettings.
            TestSupport.WriteStation("S1", "Berlin Hbf", "8011160", "Berlin");
            frmStationSettings form = new frmStationSettings();
            form.StationSettings = new StationSettings("S1", new Settings());
            // ICE by a tap on its tile, Bus by its check box.
            TestSupport.Call(TestSupport.Get<Panel>(form, "panelICE"), "OnClick", EventArgs.Empty);
            TestSupport.Call(TestSupport.Get<CheckBox>(form, "chkBus"), "OnClick", EventArgs.Empty);
            TestSupport.Get<CheckBox>(form, "chkTrainsFilter").Checked = true;
            TestSupport.Get<TextBox>(form, "txtTrainsFilter").Text = "ICE599;S1";
            TestSupport.Get<CheckBox>(form, "chkDirectionsFilter").Checked = true;
            TestSupport.Get<TextBox>(form, "txtDirectionsFilter").Text = "Hamburg";
            TestSupport.Get<RadioButton>(form, "rbtFilterLogicAND").Checked = true;
            TestSupport.Get<CheckBox>(form, "chkShowPlatform").Checked = false;
            TestSupport.Get<MenuItem>(form, "mniSave").PerformClick();

            StationSettings read = new StationSettings("S1", new Settings());
            read.getSettings();
            // Both stored forms of the product choice are checked: the flag string and the request
            // fragment, which has one entry for each of the two chosen products.
            Assert.Equal("100001000", read.TransfersSelected);
            Assert.Equal("&GUIREQProduct_0=on&GUIREQProduct_5=on", read.Transfers);
            Assert.True(read.UseTrainsFilter);
            Assert.Equal("ICE599;S1", read.TrainsFilter);
            Assert.True(read.UseDirectionsFilter);
            Assert.Equal("Hamburg", read.DirectionsFilter);
            // The platforms filter is never touched, so it stays off.
            Assert.False(read.UsePlatformsFilter);
            Assert.True(read.UseAndFilter);
            Assert.False(read.UseShowPlatform);
            // The station's own id stays, as no search was made.
            Assert.Equal("8011160", read.StationID);
        }
    }
}
