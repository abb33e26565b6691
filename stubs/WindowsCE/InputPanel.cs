// Stands in for the Windows CE device's soft input panel (Microsoft.WindowsCE.Forms.InputPanel).
// A desktop has no soft keyboard: the panel only remembers whether it was asked to show.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms {
    public class InputPanel : Component {
        private bool enabled;

        public InputPanel(IContainer container) {
            container.Add(this);
        }

        public event EventHandler EnabledChanged;

        public bool Enabled {
            get { return enabled; }
            set {
                if (enabled == value)
                    return;
                enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The area the keyboard covers; without a keyboard it is empty.
        /// </summary>
        public Rectangle Bounds {
            get { return Rectangle.Empty; }
        }
    }
}
