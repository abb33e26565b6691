/*
 * Drives the station list's KListControl the way the main form and a finger do. Items are added,
 * sorted, reordered and removed through ctrlStationList. Taps, double taps, keys, drags and
 * presses in the fast-access strip go straight to the control's protected Control handlers through
 * reflection. Tests that need layout or timers first host the list in a shown 240 by 268 form, so
 * that rows get bounds and the message loop can be pumped. KeysInOrder reads the rows back as a
 * comma-joined key string and checks along the way that each row's YIndex equals its position.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Departure.Tests
{
    /// <summary>
    /// The station list as frmMain drives it, and taps, keys, drags and the fast-access strip on
    /// its KListControl through the control's own mouse and key handlers.
    /// </summary>
    public class KListControlTests
    {
        /// <summary>
        /// The handlers are instance members of Control and are not public, so GetMethod needs both
        /// flags to find them.
        /// </summary>
        const BindingFlags Protected = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Calls the named handler (OnMouseDown, OnMouseMove or OnMouseUp) with one left-button
        /// click at client point (x, y). The method is looked up on Control, but Invoke dispatches
        /// virtually, so the list's own override is the one that runs.
        /// </summary>
        static void Mouse(Control c, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, Protected, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Raises a double-click without any position; callers place it between a press and a
        /// release on the target row.
        /// </summary>
        static void DoubleClick(Control c)
        {
            typeof(Control).GetMethod("OnDoubleClick", Protected, null, new[] { typeof(System.EventArgs) }, null)
                .Invoke(c, new object[] { System.EventArgs.Empty });
        }

        /// <summary>
        /// Sends one key down with no modifiers to the handler of the control passed in.
        /// </summary>
        static void Key(Control c, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", Protected, null, new[] { typeof(KeyEventArgs) }, null)
                .Invoke(c, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>The keys in row order, checking that YIndex runs 0..n-1 with them.</summary>
        static string KeysInOrder(KListControl list)
        {
            List<string> keys = new List<string>();
            // Count(0) is taken as the row count. Each row must report its own position as YIndex,
            // so moving items without renumbering them fails the assert.
            for (int i = 0; i < list.Count(0); i++)
            {
                Assert.Equal(i, list[i].YIndex);
                keys.Add(list[i].Key);
            }
            return string.Join(",", keys.ToArray());
        }

        /// <summary>
        /// Gives the i-th name the key "K" + i, so K0 is always the first name passed, whatever the
        /// order becomes later.
        /// </summary>
        static ctrlStationList NewStationList(params string[] names)
        {
            ctrlStationList stationList = new ctrlStationList();
            stationList.SkinSettings = new SkinSettings();
            stationList.VGA = false;
            for (int i = 0; i < names.Length; i++)
            {
                stationList.AddStationItem(names[i], "K" + i);
            }
            return stationList;
        }

        /// <summary>
        /// Rows only get bounds once the list is docked in a shown form. DoEvents lets pending
        /// layout and paint messages run before anything is measured. The caller disposes the form.
        /// </summary>
        static Form Host(Control c)
        {
            Form form = new Form();
            form.ClientSize = new Size(240, 268);
            c.Dock = DockStyle.Fill;
            form.Controls.Add(c);
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void AddsSortsOrdersAndRemovesStations()
        {
            // In insertion order the keys are K0 Koeln, K1 Berlin, K2 aachen and K3 Dresden.
            ctrlStationList stationList = NewStationList("Koeln", "Berlin", "aachen", "Dresden");
            KListControl list = stationList.KListControlStation;

            Assert.Equal("K0,K1,K2,K3", KeysInOrder(list));
            Assert.Equal("Berlin", ((ctrlStationListItem)list.GetItemByKey("K1")).StationName);
            Assert.Equal("Berlin", list.GetItemByKey("K1").Text);

            // Lower-case aachen sorts first, so the order is not by character code: aachen,
            // Berlin, Dresden, Koeln gives K2,K1,K3,K0.
            stationList.SortStations();
            Assert.Equal("K2,K1,K3,K0", KeysInOrder(list));

            stationList.OrderStations(new List<string> { "K3", "K0", "K2", "K1" });
            Assert.Equal("K3,K0,K2,K1", KeysInOrder(list));

            stationList.RemoveStationItem("K0");
            // An unknown key is ignored without an error and leaves the rows as they were.
            stationList.RemoveStationItem("unknown");
            Assert.Equal("K3,K2,K1", KeysInOrder(list));
            Assert.Null(list.GetItemByKey("K0"));

            // frmMain renames a station through Text and StationName, then sorts again.
            ctrlStationListItem item = (ctrlStationListItem)list.GetItemByKey("K3");
            // After the rename the rows hold aachen, Berlin and Zwickau, so sorting moves K3 from
            // first to last.
            item.Text = item.StationName = "Zwickau";
            stationList.SortStations();
            Assert.Equal("K2,K1,K3", KeysInOrder(list));

            // Selecting by key sets both the list's SelectedItem and the item's own Selected flag.
            stationList.SelectStationItem("K1");
            Assert.Same(list.GetItemByKey("K1"), list.SelectedItem);
            Assert.True(list.SelectedItem.Selected);
        }

        [Fact]
        public void DoubleTapAndEnterReachOnStationDblClicked()
        {
            ctrlStationList stationList = NewStationList("Aachen", "Berlin", "Dresden");
            using (Form form = Host(stationList))
            {
                KListControl list = stationList.KListControlStation;
                string selected = null;
                string opened = null;
                stationList.OnStationSelected += delegate(string key) { selected = key; };
                stationList.OnStationDblClicked += delegate(string key) { opened = key; };

                // Aims at the vertical middle of the second row, so the press hits K1 whatever the
                // row height.
                int y = list[1].Bounds.Y + list.ItemHeight / 2;
                // A press and release in one place is a tap: it reports the selection but does not
                // open the station.
                Mouse(list, "OnMouseDown", 50, y);
                Mouse(list, "OnMouseUp", 50, y);
                Assert.Equal("K1", selected);
                Assert.Null(opened);

                // The double-click arrives between the second press and release, and this opens
                // the tapped station.
                Mouse(list, "OnMouseDown", 50, y);
                DoubleClick(list);
                Mouse(list, "OnMouseUp", 50, y);
                Assert.Equal("K1", opened);

                // Keys reach the list only while it is focused.
                opened = null;
                Key(stationList, Keys.Down);
                Key(stationList, Keys.Enter);
                Assert.Null(opened);
                // Once the list is focused, Down moves the selection from K1 to K2 and Enter opens
                // that row.
                stationList.IsFocused = true;
                Key(stationList, Keys.Down);
                Assert.Equal("K2", selected);
                Key(stationList, Keys.Enter);
                Assert.Equal("K2", opened);
            }
        }

        [Fact]
        public void DragFlickAndFastAccessScrollWithinTheRows()
        {
            string[] names = new string[20];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = "Station " + i.ToString("00");
            }
            ctrlStationList stationList = NewStationList(names);
            using (Form form = Host(stationList))
            {
                KListControl list = stationList.KListControlStation;
                int height = list.ClientSize.Height;
                int last = list.Count(0) - 1;
                // Twenty rows are more than the form shows; the assert checks this rather than
                // assuming it.
                Assert.True(list.Count(0) * list.ItemHeight > height);

                // The rows follow the finger; a drag selects nothing.
                Mouse(list, "OnMouseDown", 100, 200);
                // A press at y 200, followed by moves to 190 and then 100, scrolls the rows by the
                // full 100 pixels.
                Mouse(list, "OnMouseMove", 100, 190);
                Mouse(list, "OnMouseMove", 100, 100);
                Assert.Equal(-100, list[0].Bounds.Y);
                Mouse(list, "OnMouseUp", 100, 100);
                Assert.Null(list.SelectedItem);

                // Released at speed it flicks on, slows down and stops.
                Assert.True(TestSupport.Pump(() => list[0].Bounds.Y < -100, 2000));
                int y = list[0].Bounds.Y;
                // The flick counts as stopped once the first row's top has not changed for 300 ms,
                // within five seconds at most. The last row must still end at or below the visible
                // height.
                Stopwatch still = Stopwatch.StartNew();
                Assert.True(TestSupport.Pump(delegate
                {
                    if (list[0].Bounds.Y != y)
                    {
                        y = list[0].Bounds.Y;
                        still.Restart();
                    }
                    return still.ElapsedMilliseconds > 300;
                }, 5000));
                Assert.True(list[last].Bounds.Bottom >= height);

                // Never past the last row, nor the first.
                Mouse(list, "OnMouseDown", 100, 200);
                // Drags far past either end are clamped. The last row's bottom stops at the client
                // height, the first row's top stops at 0, and releasing there leaves it at 0.
                Mouse(list, "OnMouseMove", 100, -2000);
                Assert.Equal(height, list[last].Bounds.Bottom);
                Mouse(list, "OnMouseMove", 100, 3000);
                Assert.Equal(0, list[0].Bounds.Y);
                Mouse(list, "OnMouseUp", 100, 3000);
                Assert.Equal(0, list[0].Bounds.Y);

                // A press in the strip brings the row at that relative height into view.
                int x = list.ClientSize.Width - list.FastAccessWidth / 2;
                Mouse(list, "OnMouseDown", x, height / 2);
                AssertRowInView(list, list.Count(0) / 2, height);
                Mouse(list, "OnMouseMove", x, height - 1);
                AssertRowInView(list, last, height);
                Mouse(list, "OnMouseUp", x, height - 1);
                // Presses in the strip only scroll and select nothing.
                Assert.Null(list.SelectedItem);
            }
        }

        /// <summary>
        /// A row is in view when it lies wholly between 0 and the client height. On failure the
        /// message names the row and its bounds.
        /// </summary>
        static void AssertRowInView(KListControl list, int row, int height)
        {
            Assert.True(list[row].Bounds.Y >= 0 && list[row].Bounds.Bottom <= height, "row " + row + " at " + list[row].Bounds);
        }
    }
}
