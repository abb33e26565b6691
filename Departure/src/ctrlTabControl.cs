/*
 * Draws a touch-driven tab strip along the bottom 64 pixels of the control and picks a page from a
 * list of controls by horizontal position. A press inside the strip records the point, a
 * left-button drag updates it, and lifting the finger maps its X to a column index and sets
 * SelectedIndex, which raises SelectedIndexChanged. Repaints go through an off-screen bitmap that
 * shows dividers between equal columns and, while a press that began in the strip is held, the
 * name of the column under the finger in large text. The control shows or hides none of the pages
 * itself; handlers of SelectedIndexChanged act on the new index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Departure {

    /// <summary>
    /// Tabbed view for existing controls.
    /// </summary>
    public class ctrlTabControl : UserControl {

        /// <summary>
        /// Starts at -1; OnMouseUp assigns only indexes that lie within TabPages.
        /// </summary>
        public int SelectedIndex {
            get {
                return selectedIndex;
            }
            set {
                // Subscribers hear of each change of the selected page.
                if (selectedIndex != value) {
                    selectedIndex = value;
                    if (SelectedIndexChangedEvent != null)
                        SelectedIndexChangedEvent(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Pages in left-to-right column order; a page's position is its column and its Text is its
        /// preview label.
        /// </summary>
        List<Control> ctrlTabPageCollection;

        /// <summary>
        /// Returns the list itself, so callers add or remove pages on it directly.
        /// </summary>
        public List<Control> TabPages {
            get {
                return this.ctrlTabPageCollection;
            }
        }

        /// <summary>
        /// Press position; its Y is set to -1 on release so the strip test fails and no preview is
        /// drawn until the next press.
        /// </summary>
        Point mouseDown = new Point(-1, -1);
        /// <summary>
        /// Height of the bottom strip in pixels, used by the constructor and Reset to place
        /// tabRect.
        /// </summary>
        int tabHeight = 64;
        /// <summary>
        /// Latest finger position during a press that began in the strip; its X picks the column.
        /// </summary>
        Point mouseTab = new Point(-1, -1);
        Rectangle tabRect = new Rectangle();
        string tabName = "";
        /// <summary>
        /// Column from the last getTabNameString call; tabName keeps its previous value when this
        /// index falls outside the list.
        /// </summary>
        int tabItem;
        int selectedIndex = -1;
        private EventHandler SelectedIndexChangedEvent;

        /// <summary>
        /// SelectedIndexChanged event.
        /// </summary>
        public event EventHandler SelectedIndexChanged {
            add {
                SelectedIndexChangedEvent += value;
            }
            remove {
                SelectedIndexChangedEvent -= value;
            }
        }

        /// <summary>
        /// With the designer size of 240x268 the strip becomes (0, 204, 240, 64); OnResize rebuilds
        /// it for later sizes.
        /// </summary>
        public ctrlTabControl() {
            InitializeComponent();
            this.CreateBackBuffer();
            ctrlTabPageCollection = new List<Control>();
            tabRect = new Rectangle(0, this.ClientRectangle.Height - tabHeight, this.ClientRectangle.Width, tabHeight);
        }

        /// <summary>
        /// Disposes the bitmap and its Graphics together and nulls both, so OnPaint falls back to
        /// base painting when no buffer exists.
        /// </summary>
        private void CleanupBackBuffer() {
            if ( this.backBufferBitmap != null ) {
                this.backBufferBitmap.Dispose();
                this.backBufferBitmap = null;
                this.backBuffer.Dispose();
                this.backBuffer = null;
            }
        }

        /// <summary>
        /// Replaces the buffer at the current size; Math.Max keeps each side at least 1 because a
        /// Bitmap cannot be created with a zero size.
        /// </summary>
        private void CreateBackBuffer() {
            this.CleanupBackBuffer();
            this.backBufferBitmap = new System.Drawing.Bitmap(Math.Max(1, this.Bounds.Width), Math.Max(1, this.Bounds.Height));
            this.backBuffer = System.Drawing.Graphics.FromImage(this.backBufferBitmap);
        }

        /// <summary>
        /// Capturing keeps move and up events arriving if the finger leaves the control; only a
        /// press inside the strip starts a preview.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseDown(e);
            this.Capture = true;
            mouseDown.X = e.X;
            mouseDown.Y = e.Y;
            if (tabRect.Contains(mouseDown)) {
                mouseTab.X = e.X;
                mouseTab.Y = e.Y;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Tracks the finger only for presses that began in the strip, but repaints on any
        /// left-button drag.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseMove(e);
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                if (tabRect.Contains(mouseDown)) {
                    mouseTab.X = e.X;
                    mouseTab.Y = e.Y;
                }
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {
            base.OnMouseUp(e);
            // The release point, not the press point, decides which column is selected.
            if (tabRect.Contains(mouseDown)) {
                mouseTab.X = e.X;
                mouseTab.Y = e.Y;
                // The finger is lifted over the tab that the preview shows, which selects it.
                if (ctrlTabPageCollection.Count > 0) {
                    getTabNameString();
                    if (tabItem >= 0 && ctrlTabPageCollection.Count > tabItem)
                        this.SelectedIndex = tabItem;
                }
            }
            // Done after selection so the test above still sees the press; afterwards OnPaint
            // draws no preview.
            mouseDown.Y = -1;
            this.Capture = false;
            this.Invalidate();
        }

        /// <summary>
        /// The buffer is rebuilt at the new size before Reset moves the strip to the new bottom
        /// edge.
        /// </summary>
        protected override void OnResize(System.EventArgs e) {
            base.OnResize(e);
            this.CreateBackBuffer();
            this.Reset();
        }

        /// <summary>
        /// Left empty because OnPaint copies the full buffer over the control, so no separate
        /// background pass is needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            if ( this.backBuffer != null ) {
                this.backBuffer.Clear(System.Drawing.Color.Black);
                // Tab Divider
                int controlWidth = 0;
                // Integer division: 240 pixels and 3 pages give columns of 80 with dividers at x =
                // 80 and 160; the Count check avoids dividing by zero.
                if (ctrlTabPageCollection.Count > 0)
                    controlWidth = this.ClientRectangle.Width / ctrlTabPageCollection.Count;
                using (Pen pen = new Pen(Color.WhiteSmoke))
                    for (int i = 1; i < ctrlTabPageCollection.Count; ++i)
                        this.backBuffer.DrawLine(pen, i * controlWidth, tabRect.Y, i * controlWidth, tabRect.Y + tabRect.Height);

                // The Count check also meets getTabNameString's need for a non-empty list.
                if (tabRect.Contains(mouseDown) && ctrlTabPageCollection.Count > 0)
                    this.drawTabPreview(this.backBuffer, this.Bounds);

                // Buffer auf den Screen zeichnen
                e.Graphics.DrawImage(this.backBufferBitmap, 0, 0);
            } else
                base.OnPaint(e);
        }

        /// <summary>
        /// Fits the tab name into the whole control between 5 and 200 points and centres it using
        /// the measured extent.
        /// </summary>
        private void drawTabPreview(Graphics g, Rectangle bounds) {
            SizeF extent;

            // Selected tab name
            using (Font f = GarnoRen.Utils.Utilities.AppropriateFont(g, 5f, 200f, new Size(bounds.Width, bounds.Height), getTabNameString(), this.Font, out extent))
            using (SolidBrush brush = new SolidBrush(Color.WhiteSmoke))
                g.DrawString(getTabNameString(), f, brush, (bounds.Width - extent.Width) / 2f, (bounds.Height - extent.Height) / 2f);
        }

        //Determines an appropriately size font for drawing a string.  
        private Font AppropriateFont(Graphics g, float minFontSize, float maxFontSize, Size layoutSize, string s, Font f, out SizeF extent) {
            // Equal limits mean a fixed size, so the font is rebuilt at that size and only
            // measured.
            if (maxFontSize == minFontSize)
                f = new Font(f.Name, minFontSize, f.Style);

            extent = g.MeasureString(s, f);

            // Equal or inverted limits skip fitting; with inverted unequal limits the passed font
            // is returned as it is.
            if (maxFontSize <= minFontSize)
                return f;

            //We need to adjust the font size so the text fits in the layoutSize.  Take the difference ratios of the current 
            // size to the desired sizes and multiply by the old pointSize to get the new pointSize.  Then take the min of that 
            // and the height ratio for our new size. The min ratio is necessary because MeasureString is not giving exact results.

            float hRatio = layoutSize.Height / extent.Height;
            float wRatio = layoutSize.Width / extent.Width;
            // The smaller ratio makes the text fit both ways, e.g. layout 240x268 and extent 60x20
            // at 10 points give ratios 13.4 and 4, so 40 points.
            float ratio = (hRatio < wRatio) ? hRatio : wRatio;

            float newSize = f.Size * ratio;

            // Clamping keeps the result within the given limits even when the ratio overshoots.
            if (newSize < minFontSize)
                newSize = minFontSize;
            else if (newSize > maxFontSize)
                newSize = maxFontSize;

            f = new Font(f.Name, newSize, f.Style);
            // Measured again so the caller centres the text with the final size.
            extent = g.MeasureString(s, f);

            return f;
        }

        /// <summary>
        /// Callers must ensure TabPages is non-empty; with width 240 and 3 pages, X = 170 gives 170
        /// / 80 = column 2.
        /// </summary>
        private string getTabNameString() {
            int controlWidth = this.ClientRectangle.Width / ctrlTabPageCollection.Count;
            this.tabItem = mouseTab.X / controlWidth;
            if (tabItem >= 0 && ctrlTabPageCollection.Count > tabItem)
                this.tabName = ctrlTabPageCollection[tabItem].Text;
            return this.tabName;
        }

        /// <summary>
        /// Keeps the strip full width and flush with the bottom edge after a size change.
        /// </summary>
        private void Reset() {
            tabRect = new Rectangle(0, this.ClientRectangle.Height - tabHeight, this.ClientRectangle.Width, tabHeight);
            this.Invalidate();
        }

        /// <summary>
        /// Releases the back buffer on either dispose path, and designer components only when
        /// disposing.
        /// </summary>
        protected override void Dispose(bool disposing) {
            this.CleanupBackBuffer();

            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ctrlStationTabView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "ctrlStationTabView";
            this.Size = new System.Drawing.Size(240, 268);
            this.ResumeLayout(false);

        }

        #endregion

        private bool vga;
        private System.Drawing.Bitmap backBufferBitmap;
        private System.Drawing.Graphics backBuffer;
        private System.ComponentModel.IContainer components;
    }
}
