using System.Windows.Forms;

namespace GarnoRen.Utils {
    /// <summary>
    /// Each helper re-enters itself through Control.Invoke when called off the thread that created
    /// the control, so the control is only touched on its own thread. Invoke blocks the caller
    /// until the UI thread runs the call and rethrows its exceptions.
    /// </summary>
    public static class Invoking {
        private delegate ListViewItem AddItemCallback(ListView co, ListViewItem item);
        public static ListViewItem AddItem(ListView co, ListViewItem item) {
            if (co.InvokeRequired) {
                AddItemCallback d = new AddItemCallback(AddItem);
                // Invoke returns object, so the result is cast back; the recursive call sees
                // InvokeRequired false and takes the direct path.
                return (ListViewItem)co.Invoke(d, co, item);
            }
            return co.Items.Add(item);
        }

        private delegate void RemoveItemCallback(ListView co, int index);
        public static void RemoveItem(ListView co, int index) {
            if (co.InvokeRequired) {
                RemoveItemCallback d = new RemoveItemCallback(RemoveItem);
                // The return is needed so the removal is not run a second time on the calling
                // thread.
                co.Invoke(d, co, index);
                return;
            }
            // An index outside the list throws on the UI thread, which Invoke passes back to the
            // caller.
            co.Items.Remove(co.Items[index]);
        }

        private delegate bool GetCheckedCallback(CheckBox co);
        public static bool GetChecked(CheckBox co) {
            if (co.InvokeRequired) {
                GetCheckedCallback d = new GetCheckedCallback(GetChecked);
                return (bool)co.Invoke(d, co);
            }
            return co.Checked;
        }

        private delegate bool GetRadioButtonCheckedCallback(RadioButton co);
        public static bool GetRadioButtonChecked(RadioButton co) {
            if (co.InvokeRequired) {
                GetRadioButtonCheckedCallback d = new GetRadioButtonCheckedCallback(GetRadioButtonChecked);
                return (bool)co.Invoke(d, co);
            }
            return co.Checked;
        }

        private delegate string GetTextCallback(Control co);
        public static string GetText(Control co) {
            if (co.InvokeRequired) {
                GetTextCallback d = new GetTextCallback(GetText);
                return (string)co.Invoke(d, co);
            }
            return co.Text;
        }

        private delegate decimal GetValueCallback(NumericUpDown co);

        public static decimal GetValue(NumericUpDown co) {
            if (co.InvokeRequired) {
                GetValueCallback d = new GetValueCallback(GetValue);
                return (decimal)co.Invoke(d, co);
            }
            return co.Value;
        }
    }
}
