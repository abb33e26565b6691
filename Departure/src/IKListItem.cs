#region Using directives

using System.Drawing;

#endregion

namespace KListControl
{
    /// <summary>
    /// A row of a Departure.KListControl. The list only reads Key, Text, XIndex and
    /// FastAccessValue; it sets YIndex, Selected and Bounds and calls Render to draw the row.
    /// </summary>
    public interface IKListItem
    {
        /// <summary>
        /// Identifies the row for GetItemByKey and OrderItems.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// The row's text; SortItems orders by it.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// The column of the row. Count and the indexer look at column 0.
        /// </summary>
        int XIndex { get; }

        /// <summary>
        /// The row's position within its column; the list keeps it at 0..n-1 in row order.
        /// </summary>
        int YIndex { get; set; }

        /// <summary>
        /// Shown in the fast-access strip while it points at this row.
        /// </summary>
        string FastAccessValue { get; }

        bool Selected { get; set; }

        /// <summary>
        /// The row's rectangle in the list's client area, scroll offset included.
        /// </summary>
        Rectangle Bounds { get; set; }

        /// <summary>
        /// Draws the row into bounds.
        /// </summary>
        void Render(Graphics g, Rectangle bounds);
    }
}
