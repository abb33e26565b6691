#region Using directives

using System.Drawing;

using KListControl;


#endregion

namespace Departure
{
    /// <summary>
    /// One row of the station list, drawn by the KListControl that owns it: the skin's item
    /// background and the station name.
    /// </summary>
    public class ctrlStationListItem : IKListItem
    {
        #region Members
        /// <summary>
        /// This holds the parent of the actual item
        /// </summary>
        private KListControl m_parent;

        /// <summary>
        /// This holds the bounds (size) of the item. This size is given
        /// by the parent control
        /// </summary>
        private Rectangle m_bounds;

        /// <summary>
        /// This holds the text of the item. SortItems orders the rows by it
        /// </summary>
        private string m_text;

        /// <summary>
        /// This holds the info if this item is actually selected
        /// </summary>
        private bool m_selected;

        /// <summary>
        /// This holds the value that is used to fast access the
        /// listitem
        /// </summary>
        private string fastAccessValue;

        /// <summary>
        /// This StringFormat Class holds formatting settings about rendering
        /// strings
        /// </summary>
        private StringFormat m_stringFormat = new StringFormat();

        /// <summary>
        /// This holds the X position within a KListControl
        /// </summary>
        private int m_x = -1;

        /// <summary>
        /// This holds the Y position within a KListControl
        /// </summary>
        private int m_y = -1;

        private string stationName = string.Empty;
        private string key = string.Empty;
        private Rectangle textBounds;
        private Rectangle rectangleBackGroundItem;
        private Rectangle rectangleBackGroundItemSelected;
        private SolidBrush solidBrushFontColor;
        private bool vga;

        #endregion

        /// <summary>
        /// Text starts as the station name. The skin is read when the row is drawn, so the parent
        /// may get its SkinSettings later.
        /// </summary>
        public ctrlStationListItem(KListControl parent, string stationName, string key, bool vga)
        {
            this.stationName = stationName;
            this.key = key;
            this.vga = vga;
            m_text = stationName;
            m_parent = parent;
            m_stringFormat.Alignment = StringAlignment.Near;
            m_stringFormat.LineAlignment = StringAlignment.Center;
            m_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
            m_stringFormat.Trimming = StringTrimming.EllipsisCharacter;
        }

        /// <summary>
        /// This renders the list item
        /// </summary>
        public void Render(Graphics g, Rectangle bounds)
        {
            if (m_parent == null || m_parent.SkinSettings == null)
            {
                return;
            }

            SkinSettings skin = m_parent.SkinSettings;

            // The source rectangles cover the whole skin image, so it is stretched over the row.
            // They are taken from the images on every call because the skin can be changed.
            if (m_selected)
            {
                rectangleBackGroundItemSelected = new Rectangle(0, 0, skin.BackGroundItemSelected.Width, skin.BackGroundItemSelected.Height);
                g.DrawImage(skin.BackGroundItemSelected, bounds, rectangleBackGroundItemSelected, GraphicsUnit.Pixel);
            }
            else
            {
                rectangleBackGroundItem = new Rectangle(0, 0, skin.BackGroundItem.Width, skin.BackGroundItem.Height);
                g.DrawImage(skin.BackGroundItem, bounds, rectangleBackGroundItem, GraphicsUnit.Pixel);
            }

            if (solidBrushFontColor == null)
            {
                solidBrushFontColor = new SolidBrush(skin.FontColor);
            }
            else if (solidBrushFontColor.Color != skin.FontColor)
            {
                solidBrushFontColor.Color = skin.FontColor;
            }

            // The name is centred vertically with a margin left and right: 8 px in VGA, 4 px
            // otherwise.
            if (vga)
            {
                textBounds = new Rectangle(bounds.X + 8, bounds.Y, bounds.Width - 16, bounds.Height);
            }
            else
            {
                textBounds = new Rectangle(bounds.X + 4, bounds.Y, bounds.Width - 8, bounds.Height);
            }
            g.DrawString(stationName, m_parent.Font, solidBrushFontColor, textBounds, m_stringFormat);
        }

        #region Properties
        /// <summary>
        /// The name drawn in the row. Changing it does not change Text.
        /// </summary>
        public string StationName
        {
            get
            {
                return stationName;
            }
            set
            {
                stationName = value;
            }
        }

        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public int XIndex
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        public int YIndex
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }

        public bool Selected
        {
            get
            {
                return m_selected;
            }
            set
            {
                m_selected = value;
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return m_bounds;
            }
            set
            {
                m_bounds = value;
            }
        }

        public string Text
        {
            get
            {
                return m_text;
            }
            set
            {
                m_text = value;
            }
        }

        public string FastAccessValue
        {
            get
            {
                return fastAccessValue;
            }
            set
            {
                fastAccessValue = value;
            }
        }

        #endregion
    }
}
