/*
 * A user control that stacks a header label, a KListControl of station items and a hidden status
 * label, and paints a skinned background through an off-screen back buffer. Callers add, remove,
 * select, sort and order stations by key. Clicks and double clicks on items come back through
 * OnStationSelected and OnStationDblClicked carrying the item's key. The skin and the VGA flag
 * reach the list and both labels through their setters. VGA doubles the item height, the
 * fast-access width and the list's MaxVelocity. AddStationItem and OnUpdateStatus marshal to the
 * UI thread themselves, so they can be called from other threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarnoRen.Utils;

namespace Departure
{
    public class ctrlStationList : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Has the same signature as AddStationItem(Control, string, string), so Invoke can
        /// re-enter that method on the UI thread.
        /// </summary>
        private delegate void AddStationItemCallback(Control co, string StationName, string Key);

        public delegate void StationDblClickedCallback(string key);
        private StationDblClickedCallback stationDblClickedHandler;
        /// <summary>
        /// Handlers are kept in a private delegate field; the raising code checks it for null
        /// first.
        /// </summary>
        public event StationDblClickedCallback OnStationDblClicked
        {
            add { stationDblClickedHandler += value; }
            remove { stationDblClickedHandler -= value; }
        }

        public delegate void StationSelectedCallback(string key);
        private StationSelectedCallback stationSelectedHandler;
        public event StationSelectedCallback OnStationSelected
        {
            add { stationSelectedHandler += value; }
            remove { stationSelectedHandler -= value; }
        }

        private SkinSettings skinSettings = null;
        private bool vga = false;

        /// <summary>
        /// Source rectangle covering the whole background bitmap; OnPaint stretches it onto the
        /// client rectangle.
        /// </summary>
        private Rectangle rectangleImageBG;
        /// <summary>
        /// Sized to Bounds and rebuilt on every resize; OnPaint draws into it and then copies it to
        /// the screen in one step.
        /// </summary>
        private Bitmap backBufferBitmap;
        private Graphics backBuffer;

        private System.ComponentModel.IContainer components = null;

        public SkinSettings SkinSettings
        {
            set
            {
                skinSettings = value;
                this.ForeColor = skinSettings.FontColor;
                this.kListControlStation.SkinSettings = skinSettings;
                this.ctrlLabelHeader.SkinSettings = skinSettings;
                this.ctrlLabelHeader.ImageBG = skinSettings.BackGroundHeader;
                this.ctrlLabelStatus.SkinSettings = skinSettings;
                this.ctrlLabelStatus.ImageBG = skinSettings.BackGroundStatus;

                // Throws NullReferenceException when LoadBackGround has not run, because
                // BackGround is still null.
                rectangleImageBG = new Rectangle(0, 0, skinSettings.BackGround.Width, skinSettings.BackGround.Height);

                this.Invalidate();
            }
        }

        #region Public Properties

        public bool VGA
        {
            get { return vga; }
            // Pushes the flag to the list and both labels, picks MaxVelocity 30 or 15, then
            // reapplies the item sizes. The back buffer is not rebuilt here.
            set
            {
                vga = value;
                this.kListControlStation.VGA = vga;
                this.ctrlLabelHeader.VGA = vga;
                this.ctrlLabelStatus.VGA = vga;

                if (vga)
                {
                    this.kListControlStation.MaxVelocity = 30;
                }
                else
                {
                    this.kListControlStation.MaxVelocity = 15;
                }
                SetScaleDimensions();
            }
        }

        /// <summary>
        /// Reads and writes the status label, which InitializeComponent hides. The text that
        /// OnPaint draws comes instead from the status field set through OnUpdateStatus.
        /// </summary>
        public string Status
        {
            get
            {
                return this.ctrlLabelStatus.Text;
            }

            set
            {
                this.ctrlLabelStatus.Text = value;
            }
        }

        public bool IsFocused
        {
            get { return this.kListControlStation.IsFocused; }
            set { this.kListControlStation.IsFocused = value; }
        }

        public KListControl KListControlStation
        {
            get { return kListControlStation; }
        }
        #endregion

        private System.ComponentModel.BackgroundWorker backgroundWorkerLoad;
        private KListControl kListControlStation;
        private ctrlLabel ctrlLabelHeader;
        private ctrlLabel ctrlLabelStatus;
        private string status = string.Empty;
        /// <summary>
        /// Sets no skin. Because the back buffer exists after construction, OnPaint reads
        /// skinSettings.BackGround, so SkinSettings must be assigned before the first paint.
        /// </summary>
        public ctrlStationList()
        {
            InitializeComponent();
            this.kListControlStation.HookKeyDown(this);
            this.kListControlStation.WideFastAccess = true;
            this.ctrlLabelHeader.Text = "Stations";
            this.ctrlLabelHeader.TextHorizontalAlignment = ctrlLabel.TextHAlignment.Center;
            this.ctrlLabelStatus.TextHorizontalAlignment = ctrlLabel.TextHAlignment.Left;

            SetScaleDimensions();
            CreateBackBuffer();
        }

        /// <summary>
        /// The SkinSettings setter gives the list, both labels and the background their skin, so
        /// it runs after InitializeComponent.
        /// </summary>
        public ctrlStationList(SkinSettings skinSettings, bool vga)
        {
            InitializeComponent();
 
            this.SkinSettings = skinSettings;

            // Sets the field directly, bypassing the VGA setter, so the lines below apply that
            // setter's effects by hand.
            this.vga = vga;
            this.kListControlStation.VGA = vga;
            this.kListControlStation.HookKeyDown(this);
            this.kListControlStation.WideFastAccess = true;

            if (vga)
            {
                this.kListControlStation.MaxVelocity = 30;
            }
            else
            {
                this.kListControlStation.MaxVelocity = 15;
            }

            this.ctrlLabelHeader.SkinSettings = skinSettings;
            this.ctrlLabelHeader.VGA = this.vga;
            this.ctrlLabelHeader.ImageBG = skinSettings.BackGroundHeader;
            this.ctrlLabelHeader.TextHorizontalAlignment = ctrlLabel.TextHAlignment.Center;

            this.ctrlLabelStatus.SkinSettings = skinSettings;
            this.ctrlLabelStatus.VGA = this.vga;
            this.ctrlLabelStatus.ImageBG = skinSettings.BackGroundStatus;
            this.ctrlLabelStatus.TextHorizontalAlignment = ctrlLabel.TextHAlignment.Left;

            this.ctrlLabelHeader.Text = "Stations";

            SetScaleDimensions();
            CreateBackBuffer();
        }

        /// <summary>
        /// Key presses on the hooked control are raised again as this control's KeyDown event
        /// through OnKeyDown.
        /// </summary>
        public void HookKeyDown(Control control)
        {
            control.KeyDown += new KeyEventHandler(OnKeyDown);
        }

        public void AddStationItem(string StationName, string Key)
        {
            AddStationItem(kListControlStation, StationName, Key);
        }

        /// <summary>
        /// Off the UI thread, this re-enters itself through a blocking Invoke on co. The item is
        /// always built for and added to kListControlStation, whatever co is.
        /// </summary>
        public void AddStationItem(Control co, string StationName, string Key)
        {
            if (co.InvokeRequired)
            {
                AddStationItemCallback AddStationItemClb = new AddStationItemCallback(this.AddStationItem);
                co.Invoke(AddStationItemClb, new object[] { co, StationName, Key});
            }
            else
            {
                ctrlStationListItem item = new ctrlStationListItem(kListControlStation, StationName, Key, vga);
                item.XIndex = 0;
                // Appends at the end of column 0: with three items already there, the new one gets
                // YIndex 3.
                item.YIndex = kListControlStation.Count(0);
                // Fast access matches on the station name, not on the key.
                item.FastAccessValue = item.StationName;
                kListControlStation.AddItem(item);
            }
        }

        public void RemoveStationItem(string Key)
        {
            // Whatever GetItemByKey returns for an unknown key is passed straight to RemoveItem.
            kListControlStation.RemoveItem(kListControlStation.GetItemByKey(Key));
        }

        public void SelectStationItem(string Key)
        {
            kListControlStation.SelectedItem = kListControlStation.GetItemByKey(Key);
        }

        public void SetScaleDimensions()
        {
            // The VGA sizes are exactly double the standard ones: 64/40 against 32/20.
            if (vga)
            {
                kListControlStation.ItemHeight = 64;
                kListControlStation.FastAccessWidth = 40;
            }
            else
            {
                kListControlStation.ItemHeight = 32;
                kListControlStation.FastAccessWidth = 20;
            }
        }

        public void SortStations()
        {
            kListControlStation.SortItems();
        }

        public void OrderStations(List<string> order)
        {
            kListControlStation.OrderItems(order);
        }

        /// <summary>
        /// Only raises the event when the sender is a ctrlStationList. KListControl raises it with
        /// its Parent, this control, as sender.
        /// </summary>
        private void kListControlStation_OnItemDoubleClicked(object sender, EventArgs e)
        {
            // Compares exact runtime types, so a sender that is a subclass of ctrlStationList does
            // not match.
            if (sender.GetType() == this.GetType())
            {
                ctrlStationListItem item = (ctrlStationListItem)kListControlStation.SelectedItem;
                if (item != null)
                {
                    if (stationDblClickedHandler != null)
                    {
                        stationDblClickedHandler(item.Key);
                    }
                }
            }
        }

        /// <summary>
        /// A change of selection and a click on the selected item both raise OnStationSelected, so
        /// clicking the current item reports its key again.
        /// </summary>
        private void kListControlStation_SelectedItemChanged(object sender, EventArgs e)
        {
            ctrlStationListItem item = (ctrlStationListItem)kListControlStation.SelectedItem;
            if (item != null)
            {
                if (stationSelectedHandler != null)
                {
                    stationSelectedHandler(item.Key);
                }
            }
        }

        private void kListControlStation_SelectedItemClicked(object sender, EventArgs e)
        {
            ctrlStationListItem item = (ctrlStationListItem)kListControlStation.SelectedItem;
            if (item != null)
            {
                if (stationSelectedHandler != null)
                {
                    stationSelectedHandler(item.Key);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Recalculate the layout and redraw the control.
            base.OnResize(e);

            // Items always span the full client width.
            this.kListControlStation.ItemWidth = this.ClientSize.Width;

            if (skinSettings != null)
            {
                // Skipped until a skin is set, since rectangleImageBG needs the background bitmap.
                rectangleImageBG = new Rectangle(0, 0, skinSettings.BackGround.Width, skinSettings.BackGround.Height);
            }

            CreateBackBuffer();

            this.Invalidate();
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole control from the back buffer; erasing first
        /// would only add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (backBuffer != null)
            {
                // Stretches the whole bitmap to the client area: a 240x320 image on a 240x268
                // control is squeezed vertically.
                backBuffer.DrawImage(skinSettings.BackGround, this.ClientRectangle, rectangleImageBG, GraphicsUnit.Pixel);
                
                using (SolidBrush brush = new SolidBrush(skinSettings.FontColor))
                {
                    // The status text sits 32 px above the bottom in VGA and 16 px otherwise,
                    // measured from Bounds.Height. At height 268 the standard layout draws it at y
                    // 252.
                    if (vga)
                    {
                        backBuffer.DrawString(status, 
                            this.Font, 
                            brush, 
                            1, 
                            this.Bounds.Height-32);
                    }
                    else
                    {
                        backBuffer.DrawString(status, 
                            this.Font, 
                            brush, 
                            1, 
                            this.Bounds.Height-16);
                    }
                }

                e.Graphics.DrawImage(backBufferBitmap, 0, 0);
            }
            else
            {
                // Reached only when no back buffer exists.
                base.OnPaint(e);
            }
        }

        #region Backbuffer
        private void CleanupBackBuffer()
        {
            // The bitmap and its Graphics are always created and dropped together, so checking the
            // bitmap covers both.
            if (backBufferBitmap != null)
            {
                backBufferBitmap.Dispose();
                backBufferBitmap = null;
                backBuffer.Dispose();
                backBuffer = null;
            }
        }

        /// <summary>
        /// A zero width or height, as a window shrunk to its button row gives, gets a 1 px buffer,
        /// as new Bitmap throws on zero.
        /// </summary>
        private void CreateBackBuffer()
        {
            CleanupBackBuffer();
            backBufferBitmap = new Bitmap(Math.Max(1, this.Bounds.Width), Math.Max(1, this.Bounds.Height));
            backBuffer = Graphics.FromImage(backBufferBitmap);
        }
        #endregion
        #region FormUpdate

        private delegate void OnUpdateStatusCallback(string status);
        /// <summary>
        /// Uses a blocking Invoke off the UI thread. It stores the text and invalidates, so the
        /// change appears on the next paint.
        /// </summary>
        public void OnUpdateStatus(string status)
        {
            if (this.InvokeRequired)
            {
                OnUpdateStatusCallback d = new OnUpdateStatusCallback(this.OnUpdateStatus);
                this.Invoke(d, new object[] { status });
            }
            else
            {
                this.status = status;
                this.Invalidate();
            }
        }
        #endregion
        #region Device Form Exit
        protected void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Runs on both the disposing and the finalizer path, before the components are
            // released.
            CleanupBackBuffer();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorkerLoad = new System.ComponentModel.BackgroundWorker();
            this.ctrlLabelStatus = new Departure.ctrlLabel();
            this.kListControlStation = new Departure.KListControl();
            this.ctrlLabelHeader = new Departure.ctrlLabel();
            this.SuspendLayout();
            // 
            // backgroundWorkerLoad
            // 
            this.backgroundWorkerLoad.WorkerReportsProgress = false;
            this.backgroundWorkerLoad.WorkerSupportsCancellation = false;
            // 
            // ctrlLabelStatus
            // 
            this.ctrlLabelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ctrlLabelStatus.Location = new System.Drawing.Point(0, 252);
            this.ctrlLabelStatus.Name = "ctrlLabelStatus";
            this.ctrlLabelStatus.Size = new System.Drawing.Size(240, 16);
            this.ctrlLabelStatus.TabIndex = 4;
            this.ctrlLabelStatus.Visible = false;
            // 
            // kListControlStation
            // 
            this.kListControlStation.BackColor = System.Drawing.Color.WhiteSmoke;
            this.kListControlStation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kListControlStation.ItemHeight = 45;
            this.kListControlStation.ItemWidth = 240;
            this.kListControlStation.Location = new System.Drawing.Point(0, 16);
            this.kListControlStation.Name = "kListControlStation";
            this.kListControlStation.Size = new System.Drawing.Size(240, 236);
            this.kListControlStation.TabIndex = 2;
            this.kListControlStation.SelectedItemChanged += new System.EventHandler(this.kListControlStation_SelectedItemChanged);
            this.kListControlStation.OnItemDoubleClicked += new System.EventHandler(this.kListControlStation_OnItemDoubleClicked);
            this.kListControlStation.SelectedItemClicked += new System.EventHandler(this.kListControlStation_SelectedItemClicked);
            // 
            // ctrlLabelHeader
            // 
            this.ctrlLabelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlLabelHeader.Location = new System.Drawing.Point(0, 0);
            this.ctrlLabelHeader.Name = "ctrlLabelHeader";
            this.ctrlLabelHeader.Size = new System.Drawing.Size(240, 16);
            this.ctrlLabelHeader.TabIndex = 3;
            // 
            // ctrlStationList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.kListControlStation);
            this.Controls.Add(this.ctrlLabelStatus);
            this.Controls.Add(this.ctrlLabelHeader);
            this.Name = "ctrlStationList";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
