using GarnoRen.Utils;
using System;
namespace Departure
{
	partial class frmSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mnuSettings = new System.Windows.Forms.MainMenu();
			this.mniSave = new System.Windows.Forms.MenuItem();
			this.mniCancel = new System.Windows.Forms.MenuItem();
			this.panelSettingsUI = new System.Windows.Forms.Panel();
			this.labelCountdownTrainFormatDesc = new System.Windows.Forms.Label();
			this.textBoxCountdownTrainFormat = new System.Windows.Forms.TextBox();
			this.labelCountdownTrainFormat = new System.Windows.Forms.Label();
			this.labelSkin = new System.Windows.Forms.Label();
			this.comboBoxSkin = new System.Windows.Forms.ComboBox();
			this.panelSettingsButtons = new System.Windows.Forms.Panel();
			this.buttonOrder = new System.Windows.Forms.Button();
			this.buttonMain = new System.Windows.Forms.Button();
			this.buttonUI = new System.Windows.Forms.Button();
			this.panelSettingsMain = new System.Windows.Forms.Panel();
			this.textBoxHttpHeader = new System.Windows.Forms.TextBox();
			this.labelHTTPHeader = new System.Windows.Forms.Label();
			this.textBoxUserAgent = new System.Windows.Forms.TextBox();
			this.labelUserAgent = new System.Windows.Forms.Label();
			this.textBoxWebServiceURL = new System.Windows.Forms.TextBox();
			this.labelWebServiceURL = new System.Windows.Forms.Label();
			this.chkWebService = new System.Windows.Forms.CheckBox();
			this.chkRemovePastDepartures = new System.Windows.Forms.CheckBox();
			this.panelUpdateStations = new System.Windows.Forms.Panel();
			this.numericUpDownUpdateStations = new System.Windows.Forms.NumericUpDown();
			this.lblUpdateStations2 = new System.Windows.Forms.Label();
			this.lblUpdateStations1 = new System.Windows.Forms.Label();
			this.chkAutoUpdate = new System.Windows.Forms.CheckBox();
			this.chkAutoConnect = new System.Windows.Forms.CheckBox();
			this.panelSettingsOrder = new System.Windows.Forms.Panel();
			this.panelOrder = new System.Windows.Forms.Panel();
			this.listViewStationOrder = new System.Windows.Forms.ListView();
			this.columnHeaderStationName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderStationKey = new System.Windows.Forms.ColumnHeader();
			this.panelUpDown = new System.Windows.Forms.Panel();
			this.buttonDown = new System.Windows.Forms.Button();
			this.buttonUp = new System.Windows.Forms.Button();
			this.checkBoxSortAlphabetically = new System.Windows.Forms.CheckBox();
			this.panelSettings = new System.Windows.Forms.Panel();
			this.panelSettingsUI.SuspendLayout();
			this.panelSettingsButtons.SuspendLayout();
			this.panelSettingsMain.SuspendLayout();
			this.panelUpdateStations.SuspendLayout();
			this.panelSettingsOrder.SuspendLayout();
			this.panelOrder.SuspendLayout();
			this.panelUpDown.SuspendLayout();
			this.panelSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuSettings
			// 
			this.mnuSettings.MenuItems.Add(this.mniSave);
			this.mnuSettings.MenuItems.Add(this.mniCancel);
			// 
			// mniSave
			// 
			this.mniSave.Text = "Save";
			this.mniSave.Click += new System.EventHandler(this.mniSave_Click);
			// 
			// mniCancel
			// 
			this.mniCancel.Text = "Cancel";
			this.mniCancel.Click += new System.EventHandler(this.mniCancel_Click);
			// 
			// panelSettingsUI
			// 
			this.panelSettingsUI.AutoScroll = true;
			this.panelSettingsUI.Controls.Add(this.labelCountdownTrainFormatDesc);
			this.panelSettingsUI.Controls.Add(this.textBoxCountdownTrainFormat);
			this.panelSettingsUI.Controls.Add(this.labelCountdownTrainFormat);
			this.panelSettingsUI.Controls.Add(this.labelSkin);
			this.panelSettingsUI.Controls.Add(this.comboBoxSkin);
			this.panelSettingsUI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSettingsUI.Location = new System.Drawing.Point(0, 0);
			this.panelSettingsUI.Name = "panelSettingsUI";
			this.panelSettingsUI.Size = new System.Drawing.Size(240, 228);
			// 
			// labelCountdownTrainFormatDesc
			// 
			this.labelCountdownTrainFormatDesc.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelCountdownTrainFormatDesc.Location = new System.Drawing.Point(0, 41);
			this.labelCountdownTrainFormatDesc.Name = "labelCountdownTrainFormatDesc";
			this.labelCountdownTrainFormatDesc.Size = new System.Drawing.Size(240, 62);
			this.labelCountdownTrainFormatDesc.Text = "%TI% - Time\r\n%TR% - Train\r\n%DI% - Direction\r\n%PL% - Platform";
			// 
			// textBoxCountdownTrainFormat
			// 
			this.textBoxCountdownTrainFormat.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxCountdownTrainFormat.Location = new System.Drawing.Point(0, 20);
			this.textBoxCountdownTrainFormat.Name = "textBoxCountdownTrainFormat";
			this.textBoxCountdownTrainFormat.Size = new System.Drawing.Size(240, 21);
			this.textBoxCountdownTrainFormat.TabIndex = 4;
			this.textBoxCountdownTrainFormat.Text = "%TR% - %DI%";
			// 
			// labelCountdownTrainFormat
			// 
			this.labelCountdownTrainFormat.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelCountdownTrainFormat.Location = new System.Drawing.Point(0, 0);
			this.labelCountdownTrainFormat.Name = "labelCountdownTrainFormat";
			this.labelCountdownTrainFormat.Size = new System.Drawing.Size(240, 20);
			this.labelCountdownTrainFormat.Text = "Countdown format:";
			// 
			// labelSkin
			// 
			this.labelSkin.Location = new System.Drawing.Point(0, 106);
			this.labelSkin.Name = "labelSkin";
			this.labelSkin.Size = new System.Drawing.Size(81, 18);
			this.labelSkin.Text = "Choose Skin:";
			// 
			// comboBoxSkin
			// 
			this.comboBoxSkin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxSkin.Location = new System.Drawing.Point(81, 103);
			this.comboBoxSkin.Name = "comboBoxSkin";
			this.comboBoxSkin.Size = new System.Drawing.Size(159, 22);
			this.comboBoxSkin.TabIndex = 7;
			// 
			// panelSettingsButtons
			// 
			this.panelSettingsButtons.Controls.Add(this.buttonOrder);
			this.panelSettingsButtons.Controls.Add(this.buttonMain);
			this.panelSettingsButtons.Controls.Add(this.buttonUI);
			this.panelSettingsButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelSettingsButtons.Location = new System.Drawing.Point(0, 228);
			this.panelSettingsButtons.Name = "panelSettingsButtons";
			this.panelSettingsButtons.Size = new System.Drawing.Size(240, 40);
			// 
			// buttonOrder
			// 
			this.buttonOrder.Location = new System.Drawing.Point(160, 0);
			this.buttonOrder.Name = "buttonOrder";
			this.buttonOrder.Size = new System.Drawing.Size(80, 40);
			this.buttonOrder.TabIndex = 2;
			this.buttonOrder.Text = "Order";
			this.buttonOrder.Click += new System.EventHandler(this.buttonOrder_Click);
			// 
			// buttonMain
			// 
			this.buttonMain.Location = new System.Drawing.Point(0, 0);
			this.buttonMain.Name = "buttonMain";
			this.buttonMain.Size = new System.Drawing.Size(80, 40);
			this.buttonMain.TabIndex = 0;
			this.buttonMain.Text = "Main";
			this.buttonMain.Click += new System.EventHandler(this.buttonMain_Click);
			// 
			// buttonUI
			// 
			this.buttonUI.Location = new System.Drawing.Point(80, 0);
			this.buttonUI.Name = "buttonUI";
			this.buttonUI.Size = new System.Drawing.Size(80, 40);
			this.buttonUI.TabIndex = 1;
			this.buttonUI.Text = "UI";
			this.buttonUI.Click += new System.EventHandler(this.buttonUI_Click);
			// 
			// panelSettingsMain
			// 
			this.panelSettingsMain.AutoScroll = true;
			this.panelSettingsMain.Controls.Add(this.textBoxHttpHeader);
			this.panelSettingsMain.Controls.Add(this.labelHTTPHeader);
			this.panelSettingsMain.Controls.Add(this.textBoxUserAgent);
			this.panelSettingsMain.Controls.Add(this.labelUserAgent);
			this.panelSettingsMain.Controls.Add(this.textBoxWebServiceURL);
			this.panelSettingsMain.Controls.Add(this.labelWebServiceURL);
			this.panelSettingsMain.Controls.Add(this.chkWebService);
			this.panelSettingsMain.Controls.Add(this.chkRemovePastDepartures);
			this.panelSettingsMain.Controls.Add(this.panelUpdateStations);
			this.panelSettingsMain.Controls.Add(this.chkAutoUpdate);
			this.panelSettingsMain.Controls.Add(this.chkAutoConnect);
			this.panelSettingsMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSettingsMain.Location = new System.Drawing.Point(0, 0);
			this.panelSettingsMain.Name = "panelSettingsMain";
			this.panelSettingsMain.Size = new System.Drawing.Size(240, 228);
			// 
			// textBoxHttpHeader
			// 
			this.textBoxHttpHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxHttpHeader.Location = new System.Drawing.Point(0, 199);
			this.textBoxHttpHeader.Name = "textBoxHttpHeader";
			this.textBoxHttpHeader.Size = new System.Drawing.Size(240, 21);
			this.textBoxHttpHeader.TabIndex = 26;
			// 
			// labelHTTPHeader
			// 
			this.labelHTTPHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelHTTPHeader.Location = new System.Drawing.Point(0, 181);
			this.labelHTTPHeader.Name = "labelHTTPHeader";
			this.labelHTTPHeader.Size = new System.Drawing.Size(240, 18);
			this.labelHTTPHeader.Text = "Additional HTTP Header:";
			// 
			// textBoxUserAgent
			// 
			this.textBoxUserAgent.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxUserAgent.Location = new System.Drawing.Point(0, 160);
			this.textBoxUserAgent.Name = "textBoxUserAgent";
			this.textBoxUserAgent.Size = new System.Drawing.Size(240, 21);
			this.textBoxUserAgent.TabIndex = 27;
			// 
			// labelUserAgent
			// 
			this.labelUserAgent.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelUserAgent.Location = new System.Drawing.Point(0, 142);
			this.labelUserAgent.Name = "labelUserAgent";
			this.labelUserAgent.Size = new System.Drawing.Size(240, 18);
			this.labelUserAgent.Text = "User Agent:";
			// 
			// textBoxWebServiceURL
			// 
			this.textBoxWebServiceURL.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxWebServiceURL.Location = new System.Drawing.Point(0, 121);
			this.textBoxWebServiceURL.Name = "textBoxWebServiceURL";
			this.textBoxWebServiceURL.Size = new System.Drawing.Size(240, 21);
			this.textBoxWebServiceURL.TabIndex = 29;
			// 
			// labelWebServiceURL
			// 
			this.labelWebServiceURL.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelWebServiceURL.Location = new System.Drawing.Point(0, 103);
			this.labelWebServiceURL.Name = "labelWebServiceURL";
			this.labelWebServiceURL.Size = new System.Drawing.Size(240, 18);
			this.labelWebServiceURL.Text = "Webservice URL:";
			// 
			// chkWebService
			// 
			this.chkWebService.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkWebService.Location = new System.Drawing.Point(0, 83);
			this.chkWebService.Name = "chkWebService";
			this.chkWebService.Size = new System.Drawing.Size(240, 20);
			this.chkWebService.TabIndex = 24;
			this.chkWebService.Text = "Use WebService";
			// 
			// chkRemovePastDepartures
			// 
			this.chkRemovePastDepartures.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkRemovePastDepartures.Location = new System.Drawing.Point(0, 63);
			this.chkRemovePastDepartures.Name = "chkRemovePastDepartures";
			this.chkRemovePastDepartures.Size = new System.Drawing.Size(240, 20);
			this.chkRemovePastDepartures.TabIndex = 28;
			this.chkRemovePastDepartures.Text = "Remove Past Departures";
			// 
			// panelUpdateStations
			// 
			this.panelUpdateStations.Controls.Add(this.numericUpDownUpdateStations);
			this.panelUpdateStations.Controls.Add(this.lblUpdateStations2);
			this.panelUpdateStations.Controls.Add(this.lblUpdateStations1);
			this.panelUpdateStations.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelUpdateStations.Location = new System.Drawing.Point(0, 40);
			this.panelUpdateStations.Name = "panelUpdateStations";
			this.panelUpdateStations.Size = new System.Drawing.Size(240, 23);
			// 
			// numericUpDownUpdateStations
			// 
			this.numericUpDownUpdateStations.Location = new System.Drawing.Point(125, 2);
			this.numericUpDownUpdateStations.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
			this.numericUpDownUpdateStations.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownUpdateStations.Name = "numericUpDownUpdateStations";
			this.numericUpDownUpdateStations.Size = new System.Drawing.Size(45, 22);
			this.numericUpDownUpdateStations.TabIndex = 8;
			this.numericUpDownUpdateStations.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			// 
			// lblUpdateStations2
			// 
			this.lblUpdateStations2.Location = new System.Drawing.Point(176, 4);
			this.lblUpdateStations2.Name = "lblUpdateStations2";
			this.lblUpdateStations2.Size = new System.Drawing.Size(48, 18);
			this.lblUpdateStations2.Text = "minutes";
			// 
			// lblUpdateStations1
			// 
			this.lblUpdateStations1.Location = new System.Drawing.Point(0, 4);
			this.lblUpdateStations1.Name = "lblUpdateStations1";
			this.lblUpdateStations1.Size = new System.Drawing.Size(130, 18);
			this.lblUpdateStations1.Text = "Update Stations every";
			// 
			// chkAutoUpdate
			// 
			this.chkAutoUpdate.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkAutoUpdate.Location = new System.Drawing.Point(0, 20);
			this.chkAutoUpdate.Name = "chkAutoUpdate";
			this.chkAutoUpdate.Size = new System.Drawing.Size(240, 20);
			this.chkAutoUpdate.TabIndex = 23;
			this.chkAutoUpdate.Text = "Auto Update";
			// 
			// chkAutoConnect
			// 
			this.chkAutoConnect.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkAutoConnect.Location = new System.Drawing.Point(0, 0);
			this.chkAutoConnect.Name = "chkAutoConnect";
			this.chkAutoConnect.Size = new System.Drawing.Size(240, 20);
			this.chkAutoConnect.TabIndex = 25;
			this.chkAutoConnect.Text = "Auto Connect";
			// 
			// panelSettingsOrder
			// 
			this.panelSettingsOrder.AutoScroll = true;
			this.panelSettingsOrder.Controls.Add(this.panelOrder);
			this.panelSettingsOrder.Controls.Add(this.checkBoxSortAlphabetically);
			this.panelSettingsOrder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelSettingsOrder.Location = new System.Drawing.Point(0, 0);
			this.panelSettingsOrder.Name = "panelSettingsOrder";
			this.panelSettingsOrder.Size = new System.Drawing.Size(240, 228);
			// 
			// panelOrder
			// 
			this.panelOrder.Controls.Add(this.listViewStationOrder);
			this.panelOrder.Controls.Add(this.panelUpDown);
			this.panelOrder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelOrder.Location = new System.Drawing.Point(0, 20);
			this.panelOrder.Name = "panelOrder";
			this.panelOrder.Size = new System.Drawing.Size(240, 208);
			// 
			// listViewStationOrder
			// 
			this.listViewStationOrder.Columns.Add(this.columnHeaderStationName);
			this.listViewStationOrder.Columns.Add(this.columnHeaderStationKey);
			this.listViewStationOrder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewStationOrder.FullRowSelect = true;
			this.listViewStationOrder.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewStationOrder.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
            "dfhdh",
            "sdfsdfsdfsdfsdf"}, -1));
			this.listViewStationOrder.Items.Add(new System.Windows.Forms.ListViewItem(new string[] {
            "sdfsdf",
            "sdfsdfsdfsdfsdf"}, -1));
			this.listViewStationOrder.Location = new System.Drawing.Point(0, 0);
			this.listViewStationOrder.Name = "listViewStationOrder";
			this.listViewStationOrder.Size = new System.Drawing.Size(197, 208);
			this.listViewStationOrder.TabIndex = 0;
			this.listViewStationOrder.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderStationName
			// 
			this.columnHeaderStationName.Text = "StationName";
			this.columnHeaderStationName.Width = 87;
			// 
			// columnHeaderStationKey
			// 
			this.columnHeaderStationKey.Text = "StationKey";
			this.columnHeaderStationKey.Width = 0;
			// 
			// panelUpDown
			// 
			this.panelUpDown.Controls.Add(this.buttonDown);
			this.panelUpDown.Controls.Add(this.buttonUp);
			this.panelUpDown.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelUpDown.Location = new System.Drawing.Point(197, 0);
			this.panelUpDown.Name = "panelUpDown";
			this.panelUpDown.Size = new System.Drawing.Size(43, 208);
			// 
			// buttonDown
			// 
			this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.buttonDown.Location = new System.Drawing.Point(0, 104);
			this.buttonDown.Name = "buttonDown";
			this.buttonDown.Size = new System.Drawing.Size(43, 104);
			this.buttonDown.TabIndex = 1;
			this.buttonDown.Text = "Down";
			this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
			// 
			// buttonUp
			// 
			this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.buttonUp.Location = new System.Drawing.Point(0, 0);
			this.buttonUp.Name = "buttonUp";
			this.buttonUp.Size = new System.Drawing.Size(43, 104);
			this.buttonUp.TabIndex = 0;
			this.buttonUp.Text = "Up";
			this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
			// 
			// checkBoxSortAlphabetically
			// 
			this.checkBoxSortAlphabetically.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkBoxSortAlphabetically.Location = new System.Drawing.Point(0, 0);
			this.checkBoxSortAlphabetically.Name = "checkBoxSortAlphabetically";
			this.checkBoxSortAlphabetically.Size = new System.Drawing.Size(240, 20);
			this.checkBoxSortAlphabetically.TabIndex = 0;
			this.checkBoxSortAlphabetically.Text = "Sort Stations Alphabetically";
			this.checkBoxSortAlphabetically.CheckStateChanged += new System.EventHandler(this.checkBoxSortAlphabetically_CheckStateChanged);
			// 
			// panelSettings
			// 
			this.panelSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panelSettings.Controls.Add(this.panelSettingsOrder);
			this.panelSettings.Controls.Add(this.panelSettingsUI);
			this.panelSettings.Controls.Add(this.panelSettingsMain);
			this.panelSettings.Controls.Add(this.panelSettingsButtons);
			this.panelSettings.Location = new System.Drawing.Point(0, 0);
			this.panelSettings.Name = "panelSettings";
			this.panelSettings.Size = new System.Drawing.Size(240, 268);
			// 
			// frmSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.panelSettings);
			this.KeyPreview = true;
			this.Menu = this.mnuSettings;
			this.Name = "frmSettings";
			this.Text = "Settings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSettings_Closing);
			this.Resize += new System.EventHandler(this.frmSettings_Resize);
			this.panelSettingsUI.ResumeLayout(false);
			this.panelSettingsButtons.ResumeLayout(false);
			this.panelSettingsMain.ResumeLayout(false);
			this.panelUpdateStations.ResumeLayout(false);
			this.panelSettingsOrder.ResumeLayout(false);
			this.panelOrder.ResumeLayout(false);
			this.panelUpDown.ResumeLayout(false);
			this.panelSettings.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void InitializeComponentPPC()
		{
			this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
		}

		#endregion

		private System.Windows.Forms.MainMenu mnuSettings;
		private System.Windows.Forms.MenuItem mniSave;
		private System.Windows.Forms.MenuItem mniCancel;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
		private System.Windows.Forms.Panel panelSettingsUI;
		private System.Windows.Forms.Label labelCountdownTrainFormatDesc;
		private System.Windows.Forms.TextBox textBoxCountdownTrainFormat;
		private System.Windows.Forms.Label labelCountdownTrainFormat;
		private System.Windows.Forms.Panel panelSettingsButtons;
		private System.Windows.Forms.Button buttonUI;
		private System.Windows.Forms.Button buttonMain;
		private System.Windows.Forms.Panel panelSettingsMain;
		private System.Windows.Forms.Button buttonOrder;
		private System.Windows.Forms.TextBox textBoxHttpHeader;
		private System.Windows.Forms.Label labelHTTPHeader;
		private System.Windows.Forms.TextBox textBoxUserAgent;
		private System.Windows.Forms.Label labelUserAgent;
		private System.Windows.Forms.TextBox textBoxWebServiceURL;
		private System.Windows.Forms.Label labelWebServiceURL;
		private System.Windows.Forms.CheckBox chkWebService;
		private System.Windows.Forms.CheckBox chkRemovePastDepartures;
		private System.Windows.Forms.Panel panelUpdateStations;
		private System.Windows.Forms.NumericUpDown numericUpDownUpdateStations;
		private System.Windows.Forms.Label lblUpdateStations2;
		private System.Windows.Forms.Label lblUpdateStations1;
		private System.Windows.Forms.CheckBox chkAutoUpdate;
		private System.Windows.Forms.CheckBox chkAutoConnect;
		private System.Windows.Forms.Panel panelSettingsOrder;
		private System.Windows.Forms.Panel panelSettings;
		private System.Windows.Forms.Label labelSkin;
		private System.Windows.Forms.ComboBox comboBoxSkin;
		private System.Windows.Forms.CheckBox checkBoxSortAlphabetically;
		private System.Windows.Forms.Panel panelOrder;
		private System.Windows.Forms.Panel panelUpDown;
		private System.Windows.Forms.ListView listViewStationOrder;
		private System.Windows.Forms.ColumnHeader columnHeaderStationName;
		private System.Windows.Forms.ColumnHeader columnHeaderStationKey;
		private System.Windows.Forms.Button buttonDown;
		private System.Windows.Forms.Button buttonUp;
	}
}
