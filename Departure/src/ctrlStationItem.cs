/*
 * A departure-board row drawn inside a KListControl, together with the application's general
 * settings. ctrlStationItem stores the departure fields as strings. In Render it paints the skin
 * background, a train icon looked up by id, the time line and a train, direction and platform
 * block, taking images, colours, fonts and icons from its parent. Its brushes and background
 * source rectangles are built in the parameterised constructor, and its fonts only in
 * SetFontStyle, which has to run before the first Render. GeneralSettings keeps thirteen persisted
 * options, reads or writes them as one set in the Main section of settings.xml in the application
 * folder, and reads a device id once at construction.
 */
#region Using directives

using System;
using System.Drawing;

using KListControl;
using GarnoRen.Utils;
using Microsoft.WindowsCE.Forms;


#endregion

namespace Departure
{
    public class ctrlStationItem : IKListItem, IDisposable
    {

        public delegate void CountdownEventDelegate(string time, string train, string direction, string platform, string later, string fullDateTime);
        /// <summary>
        /// Raised by mniCountdown_Click, whose (object, EventArgs) signature matches a menu click
        /// handler.
        /// </summary>
        public event CountdownEventDelegate OnCountdown;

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
        /// This holds the text of the item
        /// </summary>
        private string m_text;

        /// <summary>
        /// This holds the value of the item. This value can also rendered
        /// as text, but this all depends on the implementation of the item
        /// </summary>
        private object m_value;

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

		/// <summary>
		/// Departure fields, all kept as display strings and empty by default. later decides both
		/// the text and the colour of the time line in Render.
		/// </summary>
		private string time = string.Empty;
		private string train = string.Empty;
		private string icon = string.Empty;
		private string direction = string.Empty;
		private string platform = string.Empty;
		private string later = string.Empty;
		private string fullDateTime = string.Empty;
        /// <summary>
        /// Scratch text rebuilt on each Render from time and later.
        /// </summary>
        private string timeLater = "";
		private string key = string.Empty;
		/// <summary>
		/// Created only by SetFontStyle; Render draws with both.
		/// </summary>
		private Font fontTime;
		private Font fontTrain;
		/// <summary>
		/// Layout box for the train block, recomputed on every Render.
		/// </summary>
		private Rectangle textBounds;
		/// <summary>
		/// Source rectangles covering the whole skin images, built once in the constructor; the
		/// images are stretched into each row's bounds.
		/// </summary>
		private Rectangle rectangleBackGroundItem;
		private Rectangle rectangleBackGroundItemSelected;
		/// <summary>
		/// Brushes for normal text and for the later time, built from the skin colours in the
		/// constructor and freed in Dispose.
		/// </summary>
		private SolidBrush solidBrushFontColor;
		private SolidBrush solidBrushLaterColor;
        /// <summary>
        /// Selects the doubled layout in Render.
        /// </summary>
        private bool vga;

        #endregion

		/// <summary>
		/// Leaves parent, brushes and source rectangles unset; those are built only by the other
		/// constructor.
		/// </summary>
		public ctrlStationItem()
		{
			m_stringFormat.Alignment = StringAlignment.Near;
			m_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
		}
		/// <summary>
		/// parent must be non-null with its SkinSettings loaded, because the brushes and source
		/// rectangles are read from it right away. Fonts are not created here, so SetFontStyle
		/// still has to be called.
		/// </summary>
		public ctrlStationItem(KListControl parent, string time, string train, string icon, string direction, string platform, string later, string fullDateTime, bool vga)
        {
			this.time = time;
			this.train = train;
			this.icon = icon;
			this.direction = direction;
			this.platform = platform;
			this.later = later;
			this.fullDateTime = fullDateTime;
            this.vga = vga;
            m_parent = parent;
            m_stringFormat.Alignment = StringAlignment.Near;
            m_stringFormat.FormatFlags = StringFormatFlags.NoWrap;
			solidBrushFontColor = new SolidBrush(m_parent.SkinSettings.FontColor);
			solidBrushLaterColor = new SolidBrush(m_parent.SkinSettings.LaterColor);
			rectangleBackGroundItemSelected = new Rectangle(0, 0, m_parent.SkinSettings.BackGroundItemSelected.Width, m_parent.SkinSettings.BackGroundItemSelected.Height);
			rectangleBackGroundItem = new Rectangle(0, 0, m_parent.SkinSettings.BackGroundItem.Width, m_parent.SkinSettings.BackGroundItem.Height);
		}

        /// <summary>
        /// Disposing drops the parent reference and frees the brushes and fonts. After that Render
        /// becomes a no-op, but the item still holds its values.
        /// </summary>
        public virtual void Dispose()
        {
            m_parent = null;
            // Both brushes are made together in the constructor, so testing one covers both; the
            // fonts are paired the same way by SetFontStyle.
            if (solidBrushFontColor != null)
            {
                solidBrushFontColor.Dispose();
                solidBrushLaterColor.Dispose();
            }
            if (fontTime != null)
            {
                fontTime.Dispose();
                fontTrain.Dispose();
            }
        }
		public void SetFontStyle()
		{
			// Both fonts copy the parent font's name and size; the skin only decides bold, and 0
			// means the regular style. Each call creates new fonts.
			fontTime = new Font(m_parent.Font.Name, m_parent.Font.Size, (m_parent.SkinSettings.BoldTime ? FontStyle.Bold: 0));
			fontTrain = new Font(m_parent.Font.Name, m_parent.Font.Size, (m_parent.SkinSettings.BoldTrain ? FontStyle.Bold: 0));
		}
        /// <summary>
        /// This renders the list item 
        /// </summary>
        public void Render(Graphics g, Rectangle bounds)
        {
			// A disposed or detached item has no parent and draws nothing.
			if(m_parent != null)
			{
                // The VGA and non-VGA branches draw the same layout. Every offset in the VGA
                // branch is double the other one (4/2, 24/12, 56/28, 28/14, 36/18), so change both
                // branches together.
                if (vga)
                {
                    // The selected state only swaps the background image.
                    if (m_selected)
                    {
                        g.DrawImage(m_parent.SkinSettings.BackGroundItemSelected, bounds, rectangleBackGroundItemSelected, GraphicsUnit.Pixel);
                    }
                    else
                    {
                        g.DrawImage(m_parent.SkinSettings.BackGroundItem, bounds, rectangleBackGroundItem, GraphicsUnit.Pixel);
                    }
                    // For time "14:05" and later "", the result is "14:05" in the font colour. A
                    // non-empty later such as "3" gives "14:05 - 3" in the later colour. The test
                    // is against "" exactly, so a null later takes the second branch and yields
                    // "14:05 - ".
                    if (later == "")
                    {
                        timeLater = time;
                    }
                    else
                    {
                        timeLater = time + " - " + later;
                    }
                    // TrainIcons is indexed by the icon id; an empty or null id skips the icon.
                    if (!String.IsNullOrEmpty(icon))
                    {
                        try
                        {
                            // Drawn at natural size with its top 24 pixels above the row's middle,
                            // which centers an icon 48 pixels high. For bounds (0, 100, 240, 80)
                            // the icon goes to (4, 116).
                            g.DrawImage(m_parent.TrainIcons[icon], bounds.X + 4, bounds.Y + bounds.Height / 2 - 24);
                        }
                        catch
                        {
                            //For lagacy comaptibilities were icon ids can not be found
                        }
                    }
                    if (later == "")
                    {
                        // The time line starts right of the icon column, at the top of the row.
                        g.DrawString(timeLater, fontTime, solidBrushFontColor, bounds.X + 56, bounds.Y);
                    }
                    else
                    {
                        g.DrawString(timeLater, fontTime, solidBrushLaterColor, bounds.X + 56, bounds.Y);
                    }
                    // The train block sits below the time line; for bounds (0, 100, 240, 80) this
                    // gives (56, 128, 176, 44). NoWrap keeps a long line from wrapping onto a
                    // third one.
                    textBounds = new Rectangle(bounds.X + 56, bounds.Y + 28, bounds.Width - 64, bounds.Height - 36);
                    // The "\r\n" puts the platform on a second line under train and direction.
                    g.DrawString(train + " - " + direction + "\r\n" + platform, fontTrain, solidBrushFontColor, textBounds, m_stringFormat);
                }
                else
                {
                    if (m_selected)
                    {
                        g.DrawImage(m_parent.SkinSettings.BackGroundItemSelected, bounds, rectangleBackGroundItemSelected, GraphicsUnit.Pixel);
                    }
                    else
                    {
                        g.DrawImage(m_parent.SkinSettings.BackGroundItem, bounds, rectangleBackGroundItem, GraphicsUnit.Pixel);
                    }
                    if (later == "")
                    {
                        timeLater = time;
                    }
                    else
                    {
                        timeLater = time + " - " + later;
                    }
                    if (!String.IsNullOrEmpty(icon))
                    {
                        try
                        {
                            // For bounds (0, 50, 120, 40) the icon goes to (2, 58), which centers
                            // an icon 24 pixels high.
                            g.DrawImage(m_parent.TrainIcons[icon], bounds.X + 2, bounds.Y + bounds.Height / 2 - 12);
                        }
                        catch
                        {
                            //For lagacy comaptibilities were icon ids can not be found
                        }
                    }
                    if (later == "")
                    {
                        g.DrawString(timeLater, fontTime, solidBrushFontColor, bounds.X + 28, bounds.Y);
                    }
                    else
                    {
                        g.DrawString(timeLater, fontTime, solidBrushLaterColor, bounds.X + 28, bounds.Y);
                    }
                    // For bounds (0, 50, 120, 40) this gives (28, 64, 88, 22).
                    textBounds = new Rectangle(bounds.X + 28, bounds.Y + 14, bounds.Width - 32, bounds.Height - 18);
                    g.DrawString(train + " - " + direction + "\r\n" + platform, fontTrain, solidBrushFontColor, textBounds, m_stringFormat);
                }
			}
        }

        /// <summary>
        /// Forwards the stored strings unchanged; nothing happens when no listener is attached.
        /// </summary>
        private void mniCountdown_Click(object sender, EventArgs e)
        {
            if (OnCountdown != null)
                OnCountdown(time, train, direction, platform, later, fullDateTime);
        }

        #region Properties
        /// <summary>
        /// None of the property setters repaints, so the owning list has to redraw the item to show
        /// a change.
        /// </summary>
        public bool VGA
        {
            get
            {
                return vga;
            }
            set
            {
                vga = value;
            }
        }
		public string Time
		{
			get
			{
				return time;
			}
			set
			{
				time = value;
			}
		}
		public string Train
		{
			get
			{
				return train;
			}
			set
			{
				train = value;
			}
		}
		public string Icon
		{
			get
			{
				return icon;
			}
			set
			{
				icon = value;
			}
		}
		public string Direction
		{
			get
			{
				return direction;
			}
			set
			{
				direction = value;
			}
		}
		public string Platform
		{
			get
			{
				return platform;
			}
			set
			{
				platform = value;
			}
		}
		public string Later
		{
			get
			{
				return later;
			}
			set
			{
				later = value;
			}
		}
		public string FullDateTime
		{
			get
			{
				return fullDateTime;
			}
			set
			{
				fullDateTime = value;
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
        public KListControl Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        /// <summary>
        /// XIndex and YIndex start at -1 until they are assigned.
        /// </summary>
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

        /// <summary>
        /// Render reads this to pick the background image.
        /// </summary>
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

        /// <summary>
        /// Value, Bounds, Text and FastAccessValue are only stored; Render draws from its bounds
        /// argument, not from Bounds.
        /// </summary>
        public object Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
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
	/// <summary>
	/// Holds the working values in memory; only saveSettings and getSettings touch the file.
	/// </summary>
	public class GeneralSettings
	{
		/// <summary>
		/// Must be non-null, since saveSettings and getSettings both use it without a check.
		/// </summary>
		private Settings settings = null;

		/// <summary>
		/// String fields stay null and the others keep their field defaults until getSettings or a
		/// setter fills them.
		/// </summary>
		private string stations = null;
		private bool autoUpdate = false;
		private double updateInterval = 0;
		private bool useWebService = false;
		private bool autoConnect = false;
		private string httpHeader = null;
		private string userAgent = null;
		private bool removePastDepartures = false;
		private string countdownTrainFormat = null;
		/// <summary>
		/// Read once when the object is built; it is neither saved nor loaded.
		/// </summary>
		private string deviceID = GarnoRen.Utils.Utilities.GetDeviceID();

		private string webServiceURL = null;
		private bool fullScreen = false;
		private string skin = null;
        private bool sortAlphabetically = false;

		public string Stations
		{
			get
			{
				return stations;
			}
			set
			{
				stations = value;
			}

		}
		public bool AutoUpdate
		{
			get
			{
				return autoUpdate;
			}
			set
			{
				autoUpdate = value;
			}

		}
		public double UpdateInterval
		{
			get
			{
				return updateInterval;
			}
			set
			{
				updateInterval = value;
			}

		}
		public bool UseWebService
		{
			get
			{
				return useWebService;
			}
			set
			{
				useWebService = value;
			}

		}

		public bool AutoConnect
		{
			get
			{
				return autoConnect;
			}
			set
			{
				autoConnect = value;
			}

		}
		public string HTTPHeader
		{
			get
			{
				return httpHeader;
			}
			set
			{
				httpHeader = value;
			}

		}
		public string UserAgent
		{
			get
			{
				return userAgent;
			}
			set
			{
				userAgent = value;
			}

		}
		public bool RemovePastDepartures
		{
			get
			{
				return removePastDepartures;
			}
			set
			{
				removePastDepartures = value;
			}

		}
		public string CountdownTrainFormat
		{
			get
			{
				return countdownTrainFormat;
			}
			set
			{
				countdownTrainFormat = value;
			}

		}

		public GeneralSettings(Settings settings)
		{
			this.settings = settings;
		}

		/// <summary>
		/// Points the Settings object at settings.xml in the application folder, writes every
		/// option under Main and then saves once. DeviceID is not written.
		/// </summary>
		public void saveSettings()
		{
			settings.Filename = GarnoRen.Utils.Utilities.AppPath() + @"\settings.xml";
			settings.WriteString("Main", "Stations", this.stations);
			settings.WriteBool("Main", "AutoUpdate", this.autoUpdate);
			settings.WriteDouble("Main", "UpdateInterval", this.updateInterval);
			settings.WriteBool("Main", "UseWebService", this.useWebService);
			settings.WriteBool("Main", "AutoConnect", this.autoConnect);
			settings.WriteString("Main", "HTTPHeader", this.httpHeader);
			settings.WriteString("Main", "UserAgent", this.userAgent);
			settings.WriteBool("Main", "RemovePastDepartures", this.removePastDepartures);
			settings.WriteString("Main", "CountdownTrainFormat", this.countdownTrainFormat);
			settings.WriteString("Main", "WebServiceURL", this.webServiceURL);
			settings.WriteBool("Main", "FullScreen", this.fullScreen);
			settings.WriteString("Main", "Skin", this.skin);
            settings.WriteBool("Main", "SortAlphabetically", this.sortAlphabetically);
			settings.Save();
		}

		/// <summary>
		/// Sets the filename first as well, so loading and saving use the same file regardless of
		/// what Filename held before. Each read supplies a default for a missing key.
		/// </summary>
		public void getSettings()
		{
			settings.Filename = GarnoRen.Utils.Utilities.AppPath() + @"\settings.xml";
			stations = settings.ReadString("Main", "Stations", "");
			autoUpdate = settings.ReadBool("Main", "AutoUpdate", false);
			// A missing interval reads as 10, while the field itself starts at 0.
			updateInterval = settings.ReadDouble("Main", "UpdateInterval", 10);
			useWebService = settings.ReadBool("Main", "UseWebService", false);
			autoConnect = settings.ReadBool("Main", "AutoConnect", false);
			httpHeader = settings.ReadString("Main", "HTTPHeader", "");
			userAgent = settings.ReadString("Main", "UserAgent", "");
			removePastDepartures = settings.ReadBool("Main", "RemovePastDepartures", false);
			countdownTrainFormat = settings.ReadString("Main", "CountdownTrainFormat", "%TR% - %DI%");
			webServiceURL = settings.ReadString("Main", "WebServiceURL", "http://");
			fullScreen = settings.ReadBool("Main", "FullScreen", false);
            // The default here is true but the field starts false, so SortAlphabetically is false
            // before getSettings and true after it when the key is missing.
            sortAlphabetically = settings.ReadBool("Main", "SortAlphabetically", true);
			skin = settings.ReadString("Main", "Skin", "siena");
		}

		/// <summary>
		/// Read-only; its only value comes from the field initializer.
		/// </summary>
		public string DeviceID
		{
			get
			{
				return deviceID;
			}
		}
		public string WebServiceURL
		{
			get
			{
				return webServiceURL;
			}
			set
			{
				webServiceURL = value;
			}
		}
		public bool FullScreen
		{
			get
			{
				return fullScreen;
			}
			set
			{
				fullScreen = value;
			}
		}
		public string Skin
		{
			get
			{
				return skin;
			}
			set
			{
				skin = value;
			}
		}
        public bool SortAlphabetically
        {
            get
            {
                return sortAlphabetically;
            }
            set
            {
                sortAlphabetically = value;
            }
        }
	}
}
