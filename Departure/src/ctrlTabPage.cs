/*
 * A blank user control that keeps its Text in its own field, set by the constructor or the
 * property. The tab control labels each column with the Text of the page in TabPages, so for pages
 * of this type that field is the name shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Departure {
    /// <summary>
    /// Tabbed view for existing controls.
    /// </summary>
    public class ctrlTabPage : UserControl {
        protected override void Dispose(bool disposing) {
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
            // ctrlTabPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ctrlTabPage";
            this.Size = new System.Drawing.Size(216, 261);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private string text;

        /// <summary>
        /// Reads and writes only the private field, not the base control's text.
        /// </summary>
        public override string Text {
            get {
                return text;
            }
            set {
                text = value;
            }
        }

        public ctrlTabPage() {
            InitializeComponent();
        }

        public ctrlTabPage( string text ) {
            InitializeComponent();
            this.text = text;
        }
    }
}
