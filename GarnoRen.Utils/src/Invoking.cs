/*
 * Lets code on any thread read and change Windows Forms controls. Each public method checks
 * InvokeRequired. Off the control's thread, it wraps itself in a private delegate of the same
 * signature and passes that to Control.Invoke, which blocks the caller until the UI thread has run
 * the call. On the UI thread the repeated call finds InvokeRequired false and touches the control
 * directly. Getters cast the object that Invoke returns back to the property's type. The methods
 * share no state.
 */
using System.Windows.Forms;

namespace GarnoRen.Utils {
    public static class Invoking {
        /// <summary>
        /// The delegate's signature must match AddItem exactly so the method group can be wrapped
        /// and re-entered on the UI thread.
        /// </summary>
        private delegate ListViewItem AddItemCallback(ListView co, ListViewItem item);
        public static ListViewItem AddItem(ListView co, ListViewItem item) {
            if (co.InvokeRequired) {
                AddItemCallback d = new AddItemCallback(AddItem);
                // Invoke returns the re-entered call's result as object, so it is cast back here.
                return (ListViewItem)co.Invoke(d, co, item);
            }
            // Items.Add hands back the inserted item, so callers on either thread receive it.
            return co.Items.Add(item);
        }

        private delegate void RemoveItemCallback(ListView co, int index);
        public static void RemoveItem(ListView co, int index) {
            if (co.InvokeRequired) {
                RemoveItemCallback d = new RemoveItemCallback(RemoveItem);
                co.Invoke(d, co, index);
                // Without this return, the removal below would run again on the worker thread
                // after the UI thread had already done it.
                return;
            }
            // The item is found by position first, so an index outside 0 to Count-1 throws from
            // the indexer. When marshalled, Invoke rethrows that exception to the calling thread.
            co.Items.Remove(co.Items[index]);
        }

        private delegate bool GetCheckedCallback(CheckBox co);
        public static bool GetChecked(CheckBox co) {
            if (co.InvokeRequired) {
                GetCheckedCallback d = new GetCheckedCallback(GetChecked);
                // Invoke returns object, so the bool is unboxed here and can't be null.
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
        /// <summary>
        /// This accepts any Control, so one method serves text boxes, labels and forms alike.
        /// </summary>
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

        private delegate bool IsVisibleCallback(Control co);
        public static bool IsVisible(Control co) {
            if (co.InvokeRequired) {
                IsVisibleCallback d = new IsVisibleCallback(IsVisible);
                return (bool)co.Invoke(d, co);
            }
            // Visible reads false when any parent is hidden, even if this control's own flag was
            // set to true.
            return co.Visible;
        }

        private delegate void SetCursorCallback(Control co, Cursor cursor);
        public static void SetCursor(Control co, Cursor cursor) {
            if (co.InvokeRequired) {
                SetCursorCallback d = new SetCursorCallback(SetCursor);
                co.Invoke(d, co, cursor);
                return;
            }
            // The device has one global cursor; on the desktop Cursor.Current only lasts until
            // the mouse moves, so the control keeps the cursor as well.
            Cursor.Current = cursor;
            co.Cursor = cursor;
        }

        private delegate void SetControlVisibleCallback(Control co, bool visible);
        public static void SetControlVisible(Control co, bool visible) {
            if (co.InvokeRequired) {
                SetControlVisibleCallback d = new SetControlVisibleCallback(SetControlVisible);
                co.Invoke(d, co, visible);
                return;
            }
            co.Visible = visible;
        }

        private delegate void SetControlLayoutModeCallback(Control co, bool suspend);
        /// <summary>
        /// true suspends the control's layout logic, false resumes it and lays the control out
        /// again.
        /// </summary>
        public static void SetControlLayoutMode(Control co, bool suspend) {
            if (co.InvokeRequired) {
                SetControlLayoutModeCallback d = new SetControlLayoutModeCallback(SetControlLayoutMode);
                co.Invoke(d, co, suspend);
                return;
            }
            // SuspendLayout calls nest. Layout runs again only after as many false calls as true
            // calls, so callers must pair them.
            if (suspend)
                co.SuspendLayout();
            else
                co.ResumeLayout();
        }

        private delegate void SetTextCallback(Control co, string text);
        public static void SetText(Control co, string text) {
            if (co.InvokeRequired) {
                SetTextCallback d = new SetTextCallback(SetText);
                co.Invoke(d, co, text);
                return;
            }
            co.Text = text;
        }

        private delegate void SetSelectedIndexCallback(ComboBox co, int index);
        public static void SetSelectedIndex(ComboBox co, int index) {
            if (co.InvokeRequired) {
                SetSelectedIndexCallback d = new SetSelectedIndexCallback(SetSelectedIndex);
                co.Invoke(d, co, index);
                return;
            }
            // -1 clears the selection. Any other index outside the item range throws.
            co.SelectedIndex = index;
        }

        private delegate void AddComboBoxItemCallback(ComboBox co, string item);
        public static void AddComboBoxItem(ComboBox co, string item) {
            if (co.InvokeRequired) {
                AddComboBoxItemCallback d = new AddComboBoxItemCallback(AddComboBoxItem);
                co.Invoke(d, co, item);
                return;
            }
            // Items are not checked for duplicates, so adding the same string twice lists it
            // twice.
            co.Items.Add(item);
        }
    }
}
