using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using System.IO;
using GarnoRen.Utils;

namespace Departure
{
	public partial class frmSettings : Form
	{
		private GeneralSettings generalSettings;

		public GeneralSettings GeneralSettings
		{
			get { return generalSettings; }
			set { generalSettings = value; }
		}

		public frmSettings(Settings settings)
		{
			InitializeComponent();
			// The InputPanel exists only on non-Smartphone devices. Elsewhere inputPanel stays
			// null and its handler never runs.
			if (Platform.GetDeviceType() != "Smartphone")
			{
				InitializeComponentPPC();
			}
			generalSettings = new GeneralSettings(settings);
			generalSettings.getSettings();
			// Writes the just-loaded values straight back before the user edits anything.
			generalSettings.saveSettings();
			loadSkins();
			setControls();
            // All three pages fill the same panel, so exactly one is shown at a time.
            buttonMain_Click(this, EventArgs.Empty);
		}

		public void SetStationOrderListView(List<string> order, SortedList<string, ctrlStationListItem> stationItems)
		{
			listViewStationOrder.Items.Clear();
			foreach (string stationKey in order)
			{
				// Column 1 holds the station key and has width 0, so it is hidden. A key missing
				// from stationItems throws KeyNotFoundException.
				listViewStationOrder.Items.Add(new ListViewItem(new String[] { stationItems[stationKey].StationName, stationKey }));
			}
		}

		public List<string> GetStationOrderListView()
		{
			List<string> order = new List<string>();
			foreach (ListViewItem item in listViewStationOrder.Items)
			{
				// Reads the hidden key column, so it must stay at index 1 to match
				// SetStationOrderListView.
				order.Add(item.SubItems[1].Text);
			}
			return order;
		}

		private void setControls()
		{
			chkAutoUpdate.Checked = this.generalSettings.AutoUpdate;
			// The control allows 1 to 3600, and a stored interval outside that range throws here.
			numericUpDownUpdateStations.Value = (decimal)generalSettings.UpdateInterval;
			chkWebService.Checked = this.generalSettings.UseWebService;
			chkAutoConnect.Checked = this.generalSettings.AutoConnect;
			textBoxHttpHeader.Text = this.generalSettings.HTTPHeader;
			textBoxUserAgent.Text = this.generalSettings.UserAgent;
			chkRemovePastDepartures.Checked = this.generalSettings.RemovePastDepartures;
			textBoxCountdownTrainFormat.Text = this.generalSettings.CountdownTrainFormat;
			textBoxWebServiceURL.Text = this.generalSettings.WebServiceURL;
			// An empty skin falls back to the first loaded skin, which needs at least one skin
			// file. Any other value must match a loaded skin name exactly.
			if (this.generalSettings.Skin == "")
			{
				comboBoxSkin.SelectedIndex = 0;
				generalSettings.Skin = (string)comboBoxSkin.SelectedItem;
			}
			else
			{
				comboBoxSkin.SelectedItem = this.generalSettings.Skin;
			}
			checkBoxSortAlphabetically.Checked = generalSettings.SortAlphabetically;
		}

		private void setGeneralSettings()
		{
			this.generalSettings.AutoUpdate = chkAutoUpdate.Checked;
			this.generalSettings.UpdateInterval = (double)numericUpDownUpdateStations.Value;
			this.generalSettings.UseWebService = chkWebService.Checked;
			this.generalSettings.AutoConnect = chkAutoConnect.Checked;
			this.generalSettings.HTTPHeader = textBoxHttpHeader.Text;
			this.generalSettings.UserAgent = textBoxUserAgent.Text;
			this.generalSettings.RemovePastDepartures = chkRemovePastDepartures.Checked;
			this.generalSettings.CountdownTrainFormat = textBoxCountdownTrainFormat.Text;
			this.generalSettings.WebServiceURL = textBoxWebServiceURL.Text;
			this.generalSettings.Skin = (string)comboBoxSkin.SelectedItem;
			this.generalSettings.SortAlphabetically = checkBoxSortAlphabetically.Checked;
		}

		private void mniSave_Click(object sender, EventArgs e)
		{
			this.setGeneralSettings();
			generalSettings.saveSettings();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void mniCancel_Click(object sender, EventArgs e)
		{
			// Reloads the stored values so GeneralSettings holds nothing unsaved after Cancel.
			generalSettings.getSettings();
			setControls();
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void inputPanel_EnabledChanged(object sender, EventArgs e)
		{
			if (inputPanel.Enabled == true)
			{
				// Shrinks the panel by the keyboard height. Hiding the keyboard restores the full
				// client height.
				panelSettings.Height -= inputPanel.Bounds.Height;
			}
			else
			{
				panelSettings.Height = this.ClientSize.Height;
			}
		}

		private void loadSkins()
		{
			DirectoryInfo dirInfo = new DirectoryInfo(Utilities.AppPath() + @"\skins");
			foreach (FileInfo file in dirInfo.GetFiles("*.skin"))
			{
				// A file named only ".skin" would give an empty name, so it is skipped. For
				// example, "Night.skin" is listed as "Night".
				if (file.Name != ".skin")
				{
					this.comboBoxSkin.Items.Add(file.Name.Replace(".skin", ""));
				}
			}

		}

		private void buttonMain_Click(object sender, EventArgs e)
		{
			panelSettingsMain.Visible = true;
			panelSettingsUI.Visible = false;
			panelSettingsOrder.Visible = false;
		}

		private void buttonUI_Click(object sender, EventArgs e)
		{
			panelSettingsUI.Visible = true;
			panelSettingsMain.Visible = false;
			panelSettingsOrder.Visible = false;
		}

		private void buttonOrder_Click(object sender, EventArgs e)
		{
			panelSettingsOrder.Visible = true;
			panelSettingsUI.Visible = false;
			panelSettingsMain.Visible = false;
		}

		private void checkBoxSortAlphabetically_CheckStateChanged(object sender, EventArgs e)
		{
			panelOrder.Enabled = !checkBoxSortAlphabetically.Checked;
		}

		private void frmSettings_Resize(object sender, EventArgs e)
		{
			// Column 0 takes the list width minus 4 px at 192 DPI and 2 px otherwise. A 197 px
			// list at 96 DPI gives 195.
			this.listViewStationOrder.Columns[0].Width = this.listViewStationOrder.Width - (CurrentAutoScaleDimensions.Height == 192 ? 4 : 2);
		}

		/// <summary>
		/// Swaps the text of every cell with the neighbouring row instead of moving the item, then
		/// selects the neighbour so the selection follows the moved station. Only the first
		/// selected index is used.
		/// </summary>
		private void MoveListViewItem(ref ListView lv, bool moveUp)
		{
			if (lv.SelectedIndices.Count == 0)
			{
				return;
			}
			//Get the selected index/row
			int iIndex = lv.SelectedIndices[0];
			//If the selected index/row is the first row AND they are moving up, stop
			if (moveUp && iIndex == 0)
			{
				return;
			}
			//If the selected index/row is the last row AND the are moving down, stop
			else if (!moveUp && iIndex == lv.Items.Count - 1)
			{
				return;
			}

			//Get all the data points from the selected row
			string cells;
			//Set the number of cells counting starting with 0
			int iCellCount;

			if (moveUp)
			{
				//Get the amount of columns
				iCellCount = lv.Items[iIndex].SubItems.Count;
				//For every cell, move up
				for (int i = 0; i < iCellCount; i++)
				{
					//Set the current cell to a variable holder so we don't loose it
					cells = lv.Items[iIndex - 1].SubItems[i].Text;
					//Set the above cell in the current cell
					lv.Items[iIndex - 1].SubItems[i].Text = lv.Items[iIndex].SubItems[i].Text;
					//Set the current cell to the value of the above cell we stored in the variable
					lv.Items[iIndex].SubItems[i].Text = cells;
				}
				//Finally, select the updater item
				lv.Items[iIndex - 1].Selected = true;
			}
			else
			{
				//Get the amount of columns
				iCellCount = lv.Items[iIndex].SubItems.Count;
				//For every cell, move down
				for (int i = 0; i < iCellCount; i++)
				{
					//Set the current cell to a variable holder so we don't loose it
					cells = lv.Items[iIndex + 1].SubItems[i].Text;
					//Set the below cell in the current cell
					lv.Items[iIndex + 1].SubItems[i].Text = lv.Items[iIndex].SubItems[i].Text;
					//Set the current cell to the value of the below cell we stored in the variable
					lv.Items[iIndex].SubItems[i].Text = cells;
				}
				//Finally, select the updater item
				lv.Items[iIndex + 1].Selected = true;
			}

			lv.Invalidate();
		}

		private void buttonUp_Click(object sender, EventArgs e)
		{
			this.MoveListViewItem(ref this.listViewStationOrder, true);
		}

		private void buttonDown_Click(object sender, EventArgs e)
		{
			this.MoveListViewItem(ref this.listViewStationOrder, false);
		}

		private void frmSettings_Closing(object sender, CancelEventArgs e)
		{

		}
	}
}
