namespace Departure
{
    partial class frmStationSettings
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStationSettings));
            this.panelTransports = new System.Windows.Forms.Panel();
            this.panelICE = new System.Windows.Forms.Panel();
            this.pictureBoxICE = new System.Windows.Forms.PictureBox();
            this.chkICE = new System.Windows.Forms.CheckBox();
            this.panelICE2 = new System.Windows.Forms.Panel();
            this.panelBoat = new System.Windows.Forms.Panel();
            this.pictureBoxBoat = new System.Windows.Forms.PictureBox();
            this.chkBoat = new System.Windows.Forms.CheckBox();
            this.panelBoat2 = new System.Windows.Forms.Panel();
            this.panelSBahn = new System.Windows.Forms.Panel();
            this.pictureBoxSBahn = new System.Windows.Forms.PictureBox();
            this.chkSBahn = new System.Windows.Forms.CheckBox();
            this.panelSBahn2 = new System.Windows.Forms.Panel();
            this.panelBus = new System.Windows.Forms.Panel();
            this.pictureBoxBus = new System.Windows.Forms.PictureBox();
            this.chkBus = new System.Windows.Forms.CheckBox();
            this.panelBus2 = new System.Windows.Forms.Panel();
            this.panelRERB = new System.Windows.Forms.Panel();
            this.pictureBoxRERB = new System.Windows.Forms.PictureBox();
            this.chkRERB = new System.Windows.Forms.CheckBox();
            this.panelRERB2 = new System.Windows.Forms.Panel();
            this.panelTram = new System.Windows.Forms.Panel();
            this.pictureBoxTram = new System.Windows.Forms.PictureBox();
            this.chkTram = new System.Windows.Forms.CheckBox();
            this.panelTram2 = new System.Windows.Forms.Panel();
            this.panelECIC = new System.Windows.Forms.Panel();
            this.pictureBoxECIC = new System.Windows.Forms.PictureBox();
            this.chkECIC = new System.Windows.Forms.CheckBox();
            this.panelECIC2 = new System.Windows.Forms.Panel();
            this.panelUBahn = new System.Windows.Forms.Panel();
            this.pictureBoxUBahn = new System.Windows.Forms.PictureBox();
            this.chkUBahn = new System.Windows.Forms.CheckBox();
            this.panelUBahn2 = new System.Windows.Forms.Panel();
            this.panelIR = new System.Windows.Forms.Panel();
            this.pictureBoxIR = new System.Windows.Forms.PictureBox();
            this.chkIR = new System.Windows.Forms.CheckBox();
            this.panelIR2 = new System.Windows.Forms.Panel();
            this.mnuSettings = new System.Windows.Forms.MainMenu();
            this.mniSave = new System.Windows.Forms.MenuItem();
            this.mniCancel = new System.Windows.Forms.MenuItem();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.panelSettingsTransports = new System.Windows.Forms.Panel();
            this.panelSettingsStation = new System.Windows.Forms.Panel();
            this.cboChoose = new System.Windows.Forms.ComboBox();
            this.lblChoose = new System.Windows.Forms.Label();
            this.chkShowPlatform = new System.Windows.Forms.CheckBox();
            this.panelAbbreviation = new System.Windows.Forms.Panel();
            this.txtAbbreviation = new System.Windows.Forms.TextBox();
            this.lblAbbreviation = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.panelEnterStation = new System.Windows.Forms.Panel();
            this.txtStation = new System.Windows.Forms.TextBox();
            this.lblStation = new System.Windows.Forms.Label();
            this.panelSettingsFilter = new System.Windows.Forms.Panel();
            this.panelFilterLogic = new System.Windows.Forms.Panel();
            this.rbtFilterLogicAND = new System.Windows.Forms.RadioButton();
            this.rbtFilterLogicOR = new System.Windows.Forms.RadioButton();
            this.labelFilterLogic = new System.Windows.Forms.Label();
            this.txtPlatformsFilter = new System.Windows.Forms.TextBox();
            this.chkPlatformsFilter = new System.Windows.Forms.CheckBox();
            this.txtDirectionsFilter = new System.Windows.Forms.TextBox();
            this.chkDirectionsFilter = new System.Windows.Forms.CheckBox();
            this.txtTrainsFilter = new System.Windows.Forms.TextBox();
            this.chkTrainsFilter = new System.Windows.Forms.CheckBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonFilter = new System.Windows.Forms.Button();
            this.buttonTransports = new System.Windows.Forms.Button();
            this.buttonStation = new System.Windows.Forms.Button();
            this.panelTransports.SuspendLayout();
            this.panelICE.SuspendLayout();
            this.panelBoat.SuspendLayout();
            this.panelSBahn.SuspendLayout();
            this.panelBus.SuspendLayout();
            this.panelRERB.SuspendLayout();
            this.panelTram.SuspendLayout();
            this.panelECIC.SuspendLayout();
            this.panelUBahn.SuspendLayout();
            this.panelIR.SuspendLayout();
            this.panelSettings.SuspendLayout();
            this.panelSettingsTransports.SuspendLayout();
            this.panelSettingsStation.SuspendLayout();
            this.panelAbbreviation.SuspendLayout();
            this.panelEnterStation.SuspendLayout();
            this.panelSettingsFilter.SuspendLayout();
            this.panelFilterLogic.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTransports
            // 
            this.panelTransports.Controls.Add(this.panelICE);
            this.panelTransports.Controls.Add(this.panelBoat);
            this.panelTransports.Controls.Add(this.panelSBahn);
            this.panelTransports.Controls.Add(this.panelBus);
            this.panelTransports.Controls.Add(this.panelRERB);
            this.panelTransports.Controls.Add(this.panelTram);
            this.panelTransports.Controls.Add(this.panelECIC);
            this.panelTransports.Controls.Add(this.panelUBahn);
            this.panelTransports.Controls.Add(this.panelIR);
            this.panelTransports.Location = new System.Drawing.Point(42, 36);
            this.panelTransports.Name = "panelTransports";
            this.panelTransports.Size = new System.Drawing.Size(156, 156);
            // 
            // panelICE
            // 
            this.panelICE.Controls.Add(this.pictureBoxICE);
            this.panelICE.Controls.Add(this.chkICE);
            this.panelICE.Controls.Add(this.panelICE2);
            this.panelICE.Location = new System.Drawing.Point(0, 0);
            this.panelICE.Name = "panelICE";
            this.panelICE.Size = new System.Drawing.Size(48, 48);
            this.panelICE.Click += new System.EventHandler(this.panelICE_Click);
            // 
            // pictureBoxICE
            // 
            this.pictureBoxICE.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxICE.Image")));
            this.pictureBoxICE.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxICE.Name = "pictureBoxICE";
            this.pictureBoxICE.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxICE.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxICE.Click += new System.EventHandler(this.panelICE_Click);
            // 
            // chkICE
            // 
            this.chkICE.Location = new System.Drawing.Point(1, 1);
            this.chkICE.Name = "chkICE";
            this.chkICE.Size = new System.Drawing.Size(0, 0);
            this.chkICE.TabIndex = 8;
            this.chkICE.Click += new System.EventHandler(this.chkICE_Click);
            this.chkICE.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkICE.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelICE2
            // 
            this.panelICE2.Location = new System.Drawing.Point(2, 2);
            this.panelICE2.Name = "panelICE2";
            this.panelICE2.Size = new System.Drawing.Size(44, 44);
            this.panelICE2.Click += new System.EventHandler(this.panelICE_Click);
            // 
            // panelBoat
            // 
            this.panelBoat.Controls.Add(this.pictureBoxBoat);
            this.panelBoat.Controls.Add(this.chkBoat);
            this.panelBoat.Controls.Add(this.panelBoat2);
            this.panelBoat.Location = new System.Drawing.Point(108, 108);
            this.panelBoat.Name = "panelBoat";
            this.panelBoat.Size = new System.Drawing.Size(48, 48);
            this.panelBoat.Click += new System.EventHandler(this.panelBoat_Click);
            // 
            // pictureBoxBoat
            // 
            this.pictureBoxBoat.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxBoat.Image")));
            this.pictureBoxBoat.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxBoat.Name = "pictureBoxBoat";
            this.pictureBoxBoat.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxBoat.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxBoat.Click += new System.EventHandler(this.panelBoat_Click);
            // 
            // chkBoat
            // 
            this.chkBoat.Location = new System.Drawing.Point(1, 1);
            this.chkBoat.Name = "chkBoat";
            this.chkBoat.Size = new System.Drawing.Size(0, 0);
            this.chkBoat.TabIndex = 16;
            this.chkBoat.Text = "S-Bahn";
            this.chkBoat.Click += new System.EventHandler(this.chkBoat_Click);
            this.chkBoat.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkBoat.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelBoat2
            // 
            this.panelBoat2.Location = new System.Drawing.Point(2, 2);
            this.panelBoat2.Name = "panelBoat2";
            this.panelBoat2.Size = new System.Drawing.Size(44, 44);
            this.panelBoat2.Click += new System.EventHandler(this.panelBoat_Click);
            // 
            // panelSBahn
            // 
            this.panelSBahn.Controls.Add(this.pictureBoxSBahn);
            this.panelSBahn.Controls.Add(this.chkSBahn);
            this.panelSBahn.Controls.Add(this.panelSBahn2);
            this.panelSBahn.Location = new System.Drawing.Point(54, 54);
            this.panelSBahn.Name = "panelSBahn";
            this.panelSBahn.Size = new System.Drawing.Size(48, 48);
            this.panelSBahn.Click += new System.EventHandler(this.panelSBahn_Click);
            // 
            // pictureBoxSBahn
            // 
            this.pictureBoxSBahn.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxSBahn.Image")));
            this.pictureBoxSBahn.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxSBahn.Name = "pictureBoxSBahn";
            this.pictureBoxSBahn.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxSBahn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSBahn.Click += new System.EventHandler(this.panelSBahn_Click);
            // 
            // chkSBahn
            // 
            this.chkSBahn.Location = new System.Drawing.Point(1, 1);
            this.chkSBahn.Name = "chkSBahn";
            this.chkSBahn.Size = new System.Drawing.Size(0, 0);
            this.chkSBahn.TabIndex = 12;
            this.chkSBahn.Text = "S-Bahn";
            this.chkSBahn.Click += new System.EventHandler(this.chkSBahn_Click);
            this.chkSBahn.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkSBahn.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelSBahn2
            // 
            this.panelSBahn2.Location = new System.Drawing.Point(2, 2);
            this.panelSBahn2.Name = "panelSBahn2";
            this.panelSBahn2.Size = new System.Drawing.Size(44, 44);
            this.panelSBahn2.Click += new System.EventHandler(this.panelSBahn_Click);
            // 
            // panelBus
            // 
            this.panelBus.Controls.Add(this.pictureBoxBus);
            this.panelBus.Controls.Add(this.chkBus);
            this.panelBus.Controls.Add(this.panelBus2);
            this.panelBus.Location = new System.Drawing.Point(54, 108);
            this.panelBus.Name = "panelBus";
            this.panelBus.Size = new System.Drawing.Size(48, 48);
            this.panelBus.Click += new System.EventHandler(this.panelBus_Click);
            // 
            // pictureBoxBus
            // 
            this.pictureBoxBus.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxBus.Image")));
            this.pictureBoxBus.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxBus.Name = "pictureBoxBus";
            this.pictureBoxBus.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxBus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxBus.Click += new System.EventHandler(this.panelBus_Click);
            // 
            // chkBus
            // 
            this.chkBus.Location = new System.Drawing.Point(1, 1);
            this.chkBus.Name = "chkBus";
            this.chkBus.Size = new System.Drawing.Size(0, 0);
            this.chkBus.TabIndex = 15;
            this.chkBus.Text = "S-Bahn";
            this.chkBus.Click += new System.EventHandler(this.chkBus_Click);
            this.chkBus.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkBus.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelBus2
            // 
            this.panelBus2.Location = new System.Drawing.Point(2, 2);
            this.panelBus2.Name = "panelBus2";
            this.panelBus2.Size = new System.Drawing.Size(44, 44);
            this.panelBus2.Click += new System.EventHandler(this.panelBus_Click);
            // 
            // panelRERB
            // 
            this.panelRERB.Controls.Add(this.pictureBoxRERB);
            this.panelRERB.Controls.Add(this.chkRERB);
            this.panelRERB.Controls.Add(this.panelRERB2);
            this.panelRERB.Location = new System.Drawing.Point(0, 54);
            this.panelRERB.Name = "panelRERB";
            this.panelRERB.Size = new System.Drawing.Size(48, 48);
            this.panelRERB.Click += new System.EventHandler(this.panelRERB_Click);
            // 
            // pictureBoxRERB
            // 
            this.pictureBoxRERB.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxRERB.Image")));
            this.pictureBoxRERB.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxRERB.Name = "pictureBoxRERB";
            this.pictureBoxRERB.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxRERB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxRERB.Click += new System.EventHandler(this.panelRERB_Click);
            // 
            // chkRERB
            // 
            this.chkRERB.Location = new System.Drawing.Point(1, 1);
            this.chkRERB.Name = "chkRERB";
            this.chkRERB.Size = new System.Drawing.Size(0, 0);
            this.chkRERB.TabIndex = 11;
            this.chkRERB.Click += new System.EventHandler(this.chkRERB_Click);
            this.chkRERB.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkRERB.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelRERB2
            // 
            this.panelRERB2.Location = new System.Drawing.Point(2, 2);
            this.panelRERB2.Name = "panelRERB2";
            this.panelRERB2.Size = new System.Drawing.Size(44, 44);
            this.panelRERB2.Click += new System.EventHandler(this.panelRERB_Click);
            // 
            // panelTram
            // 
            this.panelTram.Controls.Add(this.pictureBoxTram);
            this.panelTram.Controls.Add(this.chkTram);
            this.panelTram.Controls.Add(this.panelTram2);
            this.panelTram.Location = new System.Drawing.Point(0, 108);
            this.panelTram.Name = "panelTram";
            this.panelTram.Size = new System.Drawing.Size(48, 48);
            this.panelTram.Click += new System.EventHandler(this.panelTram_Click);
            // 
            // pictureBoxTram
            // 
            this.pictureBoxTram.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTram.Image")));
            this.pictureBoxTram.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxTram.Name = "pictureBoxTram";
            this.pictureBoxTram.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxTram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTram.Click += new System.EventHandler(this.panelTram_Click);
            // 
            // chkTram
            // 
            this.chkTram.Location = new System.Drawing.Point(1, 1);
            this.chkTram.Name = "chkTram";
            this.chkTram.Size = new System.Drawing.Size(0, 0);
            this.chkTram.TabIndex = 14;
            this.chkTram.Text = "S-Bahn";
            this.chkTram.Click += new System.EventHandler(this.chkTram_Click);
            this.chkTram.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkTram.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelTram2
            // 
            this.panelTram2.Location = new System.Drawing.Point(2, 2);
            this.panelTram2.Name = "panelTram2";
            this.panelTram2.Size = new System.Drawing.Size(44, 44);
            this.panelTram2.Click += new System.EventHandler(this.panelTram_Click);
            // 
            // panelECIC
            // 
            this.panelECIC.Controls.Add(this.pictureBoxECIC);
            this.panelECIC.Controls.Add(this.chkECIC);
            this.panelECIC.Controls.Add(this.panelECIC2);
            this.panelECIC.Location = new System.Drawing.Point(54, 0);
            this.panelECIC.Name = "panelECIC";
            this.panelECIC.Size = new System.Drawing.Size(48, 48);
            this.panelECIC.Click += new System.EventHandler(this.panelECIC_Click);
            // 
            // pictureBoxECIC
            // 
            this.pictureBoxECIC.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxECIC.Image")));
            this.pictureBoxECIC.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxECIC.Name = "pictureBoxECIC";
            this.pictureBoxECIC.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxECIC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxECIC.Click += new System.EventHandler(this.panelECIC_Click);
            // 
            // chkECIC
            // 
            this.chkECIC.Location = new System.Drawing.Point(1, 1);
            this.chkECIC.Name = "chkECIC";
            this.chkECIC.Size = new System.Drawing.Size(0, 0);
            this.chkECIC.TabIndex = 9;
            this.chkECIC.Click += new System.EventHandler(this.chkECIC_Click);
            this.chkECIC.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkECIC.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelECIC2
            // 
            this.panelECIC2.Location = new System.Drawing.Point(2, 2);
            this.panelECIC2.Name = "panelECIC2";
            this.panelECIC2.Size = new System.Drawing.Size(44, 44);
            this.panelECIC2.Click += new System.EventHandler(this.panelECIC_Click);
            // 
            // panelUBahn
            // 
            this.panelUBahn.Controls.Add(this.pictureBoxUBahn);
            this.panelUBahn.Controls.Add(this.chkUBahn);
            this.panelUBahn.Controls.Add(this.panelUBahn2);
            this.panelUBahn.Location = new System.Drawing.Point(108, 54);
            this.panelUBahn.Name = "panelUBahn";
            this.panelUBahn.Size = new System.Drawing.Size(48, 48);
            this.panelUBahn.Click += new System.EventHandler(this.panelUBahn_Click);
            // 
            // pictureBoxUBahn
            // 
            this.pictureBoxUBahn.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxUBahn.Image")));
            this.pictureBoxUBahn.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxUBahn.Name = "pictureBoxUBahn";
            this.pictureBoxUBahn.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxUBahn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxUBahn.Click += new System.EventHandler(this.panelUBahn_Click);
            // 
            // chkUBahn
            // 
            this.chkUBahn.Location = new System.Drawing.Point(1, 1);
            this.chkUBahn.Name = "chkUBahn";
            this.chkUBahn.Size = new System.Drawing.Size(0, 0);
            this.chkUBahn.TabIndex = 13;
            this.chkUBahn.Text = "S-Bahn";
            this.chkUBahn.Click += new System.EventHandler(this.chkUBahn_Click);
            this.chkUBahn.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkUBahn.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelUBahn2
            // 
            this.panelUBahn2.Location = new System.Drawing.Point(2, 2);
            this.panelUBahn2.Name = "panelUBahn2";
            this.panelUBahn2.Size = new System.Drawing.Size(44, 44);
            this.panelUBahn2.Click += new System.EventHandler(this.panelUBahn_Click);
            // 
            // panelIR
            // 
            this.panelIR.Controls.Add(this.pictureBoxIR);
            this.panelIR.Controls.Add(this.chkIR);
            this.panelIR.Controls.Add(this.panelIR2);
            this.panelIR.Location = new System.Drawing.Point(108, 0);
            this.panelIR.Name = "panelIR";
            this.panelIR.Size = new System.Drawing.Size(48, 48);
            this.panelIR.Click += new System.EventHandler(this.panelIR_Click);
            // 
            // pictureBoxIR
            // 
            this.pictureBoxIR.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxIR.Image")));
            this.pictureBoxIR.Location = new System.Drawing.Point(12, 12);
            this.pictureBoxIR.Name = "pictureBoxIR";
            this.pictureBoxIR.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxIR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxIR.Click += new System.EventHandler(this.panelIR_Click);
            // 
            // chkIR
            // 
            this.chkIR.Location = new System.Drawing.Point(1, 1);
            this.chkIR.Name = "chkIR";
            this.chkIR.Size = new System.Drawing.Size(0, 0);
            this.chkIR.TabIndex = 10;
            this.chkIR.Click += new System.EventHandler(this.chkIR_Click);
            this.chkIR.GotFocus += new System.EventHandler(this.chk_GotFocus);
            this.chkIR.LostFocus += new System.EventHandler(this.chk_LostFocus);
            // 
            // panelIR2
            // 
            this.panelIR2.Location = new System.Drawing.Point(2, 2);
            this.panelIR2.Name = "panelIR2";
            this.panelIR2.Size = new System.Drawing.Size(44, 44);
            this.panelIR2.Click += new System.EventHandler(this.panelIR_Click);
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
            // panelSettings
            // 
            this.panelSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSettings.Controls.Add(this.panelSettingsTransports);
            this.panelSettings.Controls.Add(this.panelSettingsStation);
            this.panelSettings.Controls.Add(this.panelSettingsFilter);
            this.panelSettings.Controls.Add(this.panelButtons);
            this.panelSettings.Location = new System.Drawing.Point(0, 0);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(240, 268);
            // 
            // panelSettingsTransports
            // 
            this.panelSettingsTransports.AutoScroll = true;
            this.panelSettingsTransports.Controls.Add(this.panelTransports);
            this.panelSettingsTransports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSettingsTransports.Location = new System.Drawing.Point(0, 0);
            this.panelSettingsTransports.Name = "panelSettingsTransports";
            this.panelSettingsTransports.Size = new System.Drawing.Size(240, 228);
            this.panelSettingsTransports.Resize += new System.EventHandler(this.panelSettingsTransports_Resize);
            // 
            // panelSettingsStation
            // 
            this.panelSettingsStation.AutoScroll = true;
            this.panelSettingsStation.Controls.Add(this.cboChoose);
            this.panelSettingsStation.Controls.Add(this.lblChoose);
            this.panelSettingsStation.Controls.Add(this.chkShowPlatform);
            this.panelSettingsStation.Controls.Add(this.panelAbbreviation);
            this.panelSettingsStation.Controls.Add(this.btnSearch);
            this.panelSettingsStation.Controls.Add(this.panelEnterStation);
            this.panelSettingsStation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSettingsStation.Location = new System.Drawing.Point(0, 0);
            this.panelSettingsStation.Name = "panelSettingsStation";
            this.panelSettingsStation.Size = new System.Drawing.Size(240, 228);
            // 
            // cboChoose
            // 
            this.cboChoose.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboChoose.Location = new System.Drawing.Point(0, 122);
            this.cboChoose.Name = "cboChoose";
            this.cboChoose.Size = new System.Drawing.Size(240, 22);
            this.cboChoose.TabIndex = 7;
            this.cboChoose.Visible = false;
            this.cboChoose.SelectedIndexChanged += new System.EventHandler(this.cboChoose_SelectedIndexChanged);
            // 
            // lblChoose
            // 
            this.lblChoose.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblChoose.Location = new System.Drawing.Point(0, 102);
            this.lblChoose.Name = "lblChoose";
            this.lblChoose.Size = new System.Drawing.Size(240, 20);
            // 
            // chkShowPlatform
            // 
            this.chkShowPlatform.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkShowPlatform.Location = new System.Drawing.Point(0, 82);
            this.chkShowPlatform.Name = "chkShowPlatform";
            this.chkShowPlatform.Size = new System.Drawing.Size(240, 20);
            this.chkShowPlatform.TabIndex = 6;
            this.chkShowPlatform.Text = "Show Platform";
            // 
            // panelAbbreviation
            // 
            this.panelAbbreviation.Controls.Add(this.txtAbbreviation);
            this.panelAbbreviation.Controls.Add(this.lblAbbreviation);
            this.panelAbbreviation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAbbreviation.Location = new System.Drawing.Point(0, 52);
            this.panelAbbreviation.Name = "panelAbbreviation";
            this.panelAbbreviation.Size = new System.Drawing.Size(240, 30);
            // 
            // txtAbbreviation
            // 
            this.txtAbbreviation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAbbreviation.Location = new System.Drawing.Point(88, 4);
            this.txtAbbreviation.Name = "txtAbbreviation";
            this.txtAbbreviation.Size = new System.Drawing.Size(152, 21);
            this.txtAbbreviation.TabIndex = 5;
            // 
            // lblAbbreviation
            // 
            this.lblAbbreviation.Location = new System.Drawing.Point(0, 6);
            this.lblAbbreviation.Name = "lblAbbreviation";
            this.lblAbbreviation.Size = new System.Drawing.Size(82, 17);
            this.lblAbbreviation.Text = "Abbreviation:";
            // 
            // btnSearch
            // 
            this.btnSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSearch.Location = new System.Drawing.Point(0, 29);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(240, 23);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // panelEnterStation
            // 
            this.panelEnterStation.Controls.Add(this.txtStation);
            this.panelEnterStation.Controls.Add(this.lblStation);
            this.panelEnterStation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEnterStation.Location = new System.Drawing.Point(0, 0);
            this.panelEnterStation.Name = "panelEnterStation";
            this.panelEnterStation.Size = new System.Drawing.Size(240, 29);
            // 
            // txtStation
            // 
            this.txtStation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStation.Location = new System.Drawing.Point(89, 4);
            this.txtStation.Name = "txtStation";
            this.txtStation.Size = new System.Drawing.Size(151, 21);
            this.txtStation.TabIndex = 3;
            // 
            // lblStation
            // 
            this.lblStation.Location = new System.Drawing.Point(0, 6);
            this.lblStation.Name = "lblStation";
            this.lblStation.Size = new System.Drawing.Size(82, 17);
            this.lblStation.Text = "Enter Station:";
            // 
            // panelSettingsFilter
            // 
            this.panelSettingsFilter.AutoScroll = true;
            this.panelSettingsFilter.Controls.Add(this.panelFilterLogic);
            this.panelSettingsFilter.Controls.Add(this.txtPlatformsFilter);
            this.panelSettingsFilter.Controls.Add(this.chkPlatformsFilter);
            this.panelSettingsFilter.Controls.Add(this.txtDirectionsFilter);
            this.panelSettingsFilter.Controls.Add(this.chkDirectionsFilter);
            this.panelSettingsFilter.Controls.Add(this.txtTrainsFilter);
            this.panelSettingsFilter.Controls.Add(this.chkTrainsFilter);
            this.panelSettingsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSettingsFilter.Location = new System.Drawing.Point(0, 0);
            this.panelSettingsFilter.Name = "panelSettingsFilter";
            this.panelSettingsFilter.Size = new System.Drawing.Size(240, 228);
            // 
            // panelFilterLogic
            // 
            this.panelFilterLogic.Controls.Add(this.rbtFilterLogicAND);
            this.panelFilterLogic.Controls.Add(this.rbtFilterLogicOR);
            this.panelFilterLogic.Controls.Add(this.labelFilterLogic);
            this.panelFilterLogic.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelFilterLogic.Location = new System.Drawing.Point(0, 123);
            this.panelFilterLogic.Name = "panelFilterLogic";
            this.panelFilterLogic.Size = new System.Drawing.Size(240, 20);
            // 
            // rbtFilterLogicAND
            // 
            this.rbtFilterLogicAND.Location = new System.Drawing.Point(149, 3);
            this.rbtFilterLogicAND.Name = "rbtFilterLogicAND";
            this.rbtFilterLogicAND.Size = new System.Drawing.Size(55, 20);
            this.rbtFilterLogicAND.TabIndex = 25;
            this.rbtFilterLogicAND.TabStop = false;
            this.rbtFilterLogicAND.Text = "AND";
            // 
            // rbtFilterLogicOR
            // 
            this.rbtFilterLogicOR.Checked = true;
            this.rbtFilterLogicOR.Location = new System.Drawing.Point(104, 3);
            this.rbtFilterLogicOR.Name = "rbtFilterLogicOR";
            this.rbtFilterLogicOR.Size = new System.Drawing.Size(50, 20);
            this.rbtFilterLogicOR.TabIndex = 24;
            this.rbtFilterLogicOR.Text = "OR";
            // 
            // labelFilterLogic
            // 
            this.labelFilterLogic.Location = new System.Drawing.Point(0, 6);
            this.labelFilterLogic.Name = "labelFilterLogic";
            this.labelFilterLogic.Size = new System.Drawing.Size(112, 20);
            this.labelFilterLogic.Text = "Filter Combination:";
            // 
            // txtPlatformsFilter
            // 
            this.txtPlatformsFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtPlatformsFilter.Location = new System.Drawing.Point(0, 102);
            this.txtPlatformsFilter.Name = "txtPlatformsFilter";
            this.txtPlatformsFilter.Size = new System.Drawing.Size(240, 21);
            this.txtPlatformsFilter.TabIndex = 23;
            // 
            // chkPlatformsFilter
            // 
            this.chkPlatformsFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkPlatformsFilter.Location = new System.Drawing.Point(0, 82);
            this.chkPlatformsFilter.Name = "chkPlatformsFilter";
            this.chkPlatformsFilter.Size = new System.Drawing.Size(240, 20);
            this.chkPlatformsFilter.TabIndex = 22;
            this.chkPlatformsFilter.Text = "Filter this Platforms:";
            // 
            // txtDirectionsFilter
            // 
            this.txtDirectionsFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtDirectionsFilter.Location = new System.Drawing.Point(0, 61);
            this.txtDirectionsFilter.Name = "txtDirectionsFilter";
            this.txtDirectionsFilter.Size = new System.Drawing.Size(240, 21);
            this.txtDirectionsFilter.TabIndex = 21;
            // 
            // chkDirectionsFilter
            // 
            this.chkDirectionsFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkDirectionsFilter.Location = new System.Drawing.Point(0, 41);
            this.chkDirectionsFilter.Name = "chkDirectionsFilter";
            this.chkDirectionsFilter.Size = new System.Drawing.Size(240, 20);
            this.chkDirectionsFilter.TabIndex = 20;
            this.chkDirectionsFilter.Text = "Filter this Directions:";
            // 
            // txtTrainsFilter
            // 
            this.txtTrainsFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtTrainsFilter.Location = new System.Drawing.Point(0, 20);
            this.txtTrainsFilter.Name = "txtTrainsFilter";
            this.txtTrainsFilter.Size = new System.Drawing.Size(240, 21);
            this.txtTrainsFilter.TabIndex = 19;
            // 
            // chkTrainsFilter
            // 
            this.chkTrainsFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkTrainsFilter.Location = new System.Drawing.Point(0, 0);
            this.chkTrainsFilter.Name = "chkTrainsFilter";
            this.chkTrainsFilter.Size = new System.Drawing.Size(240, 20);
            this.chkTrainsFilter.TabIndex = 18;
            this.chkTrainsFilter.Text = "Filter this Trains:";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonFilter);
            this.panelButtons.Controls.Add(this.buttonTransports);
            this.panelButtons.Controls.Add(this.buttonStation);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 228);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(240, 40);
            // 
            // buttonFilter
            // 
            this.buttonFilter.Location = new System.Drawing.Point(160, 0);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(80, 40);
            this.buttonFilter.TabIndex = 2;
            this.buttonFilter.Text = "Filter";
            this.buttonFilter.Click += new System.EventHandler(this.buttonFilter_Click);
            // 
            // buttonTransports
            // 
            this.buttonTransports.Location = new System.Drawing.Point(80, 0);
            this.buttonTransports.Name = "buttonTransports";
            this.buttonTransports.Size = new System.Drawing.Size(80, 40);
            this.buttonTransports.TabIndex = 1;
            this.buttonTransports.Text = "Transports";
            this.buttonTransports.Click += new System.EventHandler(this.buttonTransports_Click);
            // 
            // buttonStation
            // 
            this.buttonStation.Location = new System.Drawing.Point(0, 0);
            this.buttonStation.Name = "buttonStation";
            this.buttonStation.Size = new System.Drawing.Size(80, 40);
            this.buttonStation.TabIndex = 0;
            this.buttonStation.Text = "Station";
            this.buttonStation.Click += new System.EventHandler(this.buttonStation_Click);
            // 
            // frmStationSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.panelSettings);
            this.Menu = this.mnuSettings;
            this.Name = "frmStationSettings";
            this.Text = "Station Settings";
            this.panelTransports.ResumeLayout(false);
            this.panelICE.ResumeLayout(false);
            this.panelBoat.ResumeLayout(false);
            this.panelSBahn.ResumeLayout(false);
            this.panelBus.ResumeLayout(false);
            this.panelRERB.ResumeLayout(false);
            this.panelTram.ResumeLayout(false);
            this.panelECIC.ResumeLayout(false);
            this.panelUBahn.ResumeLayout(false);
            this.panelIR.ResumeLayout(false);
            this.panelSettings.ResumeLayout(false);
            this.panelSettingsTransports.ResumeLayout(false);
            this.panelSettingsStation.ResumeLayout(false);
            this.panelAbbreviation.ResumeLayout(false);
            this.panelEnterStation.ResumeLayout(false);
            this.panelSettingsFilter.ResumeLayout(false);
            this.panelFilterLogic.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private void InitializeComponentPPC()
        {

            // 
            // inputPanel
            // 
            this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.inputPanel.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);

        }

        #endregion

        private System.Windows.Forms.MainMenu mnuSettings;
        private System.Windows.Forms.MenuItem mniSave;
        private System.Windows.Forms.MenuItem mniCancel;
        private System.Windows.Forms.Panel panelICE;
        private System.Windows.Forms.PictureBox pictureBoxICE;
        private System.Windows.Forms.CheckBox chkICE;
        private System.Windows.Forms.Panel panelECIC;
        private System.Windows.Forms.CheckBox chkECIC;
        private System.Windows.Forms.PictureBox pictureBoxECIC;
        private System.Windows.Forms.Panel panelIR;
        private System.Windows.Forms.CheckBox chkIR;
        private System.Windows.Forms.PictureBox pictureBoxIR;
        private System.Windows.Forms.Panel panelRERB;
        private System.Windows.Forms.CheckBox chkRERB;
        private System.Windows.Forms.PictureBox pictureBoxRERB;
        private System.Windows.Forms.Panel panelSBahn;
        private System.Windows.Forms.CheckBox chkSBahn;
        private System.Windows.Forms.PictureBox pictureBoxSBahn;
        private System.Windows.Forms.Panel panelUBahn;
        private System.Windows.Forms.PictureBox pictureBoxUBahn;
        private System.Windows.Forms.CheckBox chkUBahn;
        private System.Windows.Forms.Panel panelBoat;
        private System.Windows.Forms.PictureBox pictureBoxBoat;
        private System.Windows.Forms.CheckBox chkBoat;
        private System.Windows.Forms.Panel panelBus;
        private System.Windows.Forms.PictureBox pictureBoxBus;
        private System.Windows.Forms.CheckBox chkBus;
        private System.Windows.Forms.Panel panelTram;
        private System.Windows.Forms.PictureBox pictureBoxTram;
        private System.Windows.Forms.CheckBox chkTram;
        private System.Windows.Forms.Panel panelIR2;
        private System.Windows.Forms.Panel panelECIC2;
        private System.Windows.Forms.Panel panelICE2;
        private System.Windows.Forms.Panel panelRERB2;
        private System.Windows.Forms.Panel panelSBahn2;
        private System.Windows.Forms.Panel panelBoat2;
        private System.Windows.Forms.Panel panelBus2;
        private System.Windows.Forms.Panel panelTram2;
        private System.Windows.Forms.Panel panelUBahn2;
        private System.Windows.Forms.Panel panelTransports;
        private System.Windows.Forms.Panel panelSettings;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonFilter;
        private System.Windows.Forms.Button buttonTransports;
        private System.Windows.Forms.Button buttonStation;
        private System.Windows.Forms.Panel panelSettingsStation;
        private System.Windows.Forms.ComboBox cboChoose;
        private System.Windows.Forms.Label lblChoose;
        private System.Windows.Forms.CheckBox chkShowPlatform;
        private System.Windows.Forms.Panel panelAbbreviation;
        private System.Windows.Forms.TextBox txtAbbreviation;
        private System.Windows.Forms.Label lblAbbreviation;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Panel panelEnterStation;
        private System.Windows.Forms.TextBox txtStation;
        private System.Windows.Forms.Label lblStation;
        private System.Windows.Forms.Panel panelSettingsTransports;
        private System.Windows.Forms.Panel panelSettingsFilter;
        private System.Windows.Forms.Panel panelFilterLogic;
        private System.Windows.Forms.RadioButton rbtFilterLogicAND;
        private System.Windows.Forms.RadioButton rbtFilterLogicOR;
        private System.Windows.Forms.Label labelFilterLogic;
        private System.Windows.Forms.TextBox txtPlatformsFilter;
        private System.Windows.Forms.CheckBox chkPlatformsFilter;
        private System.Windows.Forms.TextBox txtDirectionsFilter;
        private System.Windows.Forms.CheckBox chkDirectionsFilter;
        private System.Windows.Forms.TextBox txtTrainsFilter;
        private System.Windows.Forms.CheckBox chkTrainsFilter;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
    }
}
