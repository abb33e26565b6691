using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarnoRen.Utils;
using Xunit;

namespace Departure.Tests
{
    public class FrmMainTests
    {
        static frmMain StartWithStations()
        {
            TestSupport.ClearProgramFiles();
            TestSupport.WriteStation("A", "Berlin Hbf", "8011160", "Berlin");
            TestSupport.WriteStation("B", "Aachen Hbf", "8000001", "Aachen");
            GeneralSettings general = new GeneralSettings(new Settings());
            general.getSettings();
            general.Stations = "A|B";
            general.saveSettings();

            frmMain form = new frmMain();
            form.Show();
            KListControl list = TestSupport.Get<ctrlStationList>(form, "ctrlStationList").KListControlStation;
            Assert.True(TestSupport.Pump(() => list.Count(0) == 2));
            return form;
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
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void RemoveStationDropsItFromTheListAndSettingsXml()
        {
            frmMain form = StartWithStations();
            try
            {
                File.WriteAllText(Utilities.AppPath() + "\\stations\\A.xml", "<DocumentElement />");
                // Removed from its own open view; the station opened next must show alone.
                TestSupport.Call(form, "ctrlStationList_OnStationDblClicked", "A");
                TestSupport.AnswerMessageBox(DialogResult.Yes);
                TestSupport.Call(form, "mniRemoveStation_Click", form, System.EventArgs.Empty);
                TestSupport.Call(form, "ctrlStationList_OnStationDblClicked", "B");
                Panel content = TestSupport.Get<Panel>(form, "panelStationContent");
                Assert.Equal(new[] { "B" }, content.Controls.OfType<ctrlStation>().Where(c => c.Visible).Select(c => c.Name));

                KListControl list = TestSupport.Get<ctrlStationList>(form, "ctrlStationList").KListControlStation;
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
    }
}
