/*
 * Holds the look of the departure display: two text colours, two bold flags, nine bitmaps and
 * seven button image paths. These are read from and written to a skin file under the application's
 * skins folder through the Settings class. The constructor fills every bitmap with a blank
 * placeholder of fixed size. getSettings first reads all keys of section Main and then loads each
 * image from the folder named after the skin file, so an image that fails keeps the bitmap it had.
 * saveSettings writes the same keys back, and SkinFile must be set before either call because both
 * build the file path from it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GarnoRen.Utils;


namespace Departure
{
    public class SkinSettings
    {
        #region Properties
        /// <summary>
        /// Name of the skin file relative to the skins folder, e.g. "Blue.skin"; its image folder
        /// is that name with ".skin" replaced by a backslash, here "Blue\".
        /// </summary>
        private string skinFile = "";
        private bool hasLoadErrors = false;

        public string SkinFile
        {
            get { return skinFile; }
            set { skinFile = value; }
        }

        public bool HasLoadErrors
        {
            get { return hasLoadErrors; }
            set { hasLoadErrors = value; }
        }
        #endregion

        #region Hauptinstanz (Departure)
        /// <summary>
        /// Replaced with a fresh instance on each getSettings or saveSettings call, so it always
        /// points at the skin file named at that moment.
        /// </summary>
        private Settings settings;

        private Color fontColor;
        public Color FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        private Color laterColor;
        public Color LaterColor
        {
            get { return laterColor; }
            set { laterColor = value; }
        }

        private bool boldTime;
        public bool BoldTime
        {
            get { return boldTime; }
            set { boldTime = value; }
        }

        private bool boldTrain;
        public bool BoldTrain
        {
            get { return boldTrain; }
            set { boldTrain = value; }
        }

        /// <summary>
        /// Each *Path field holds the name as read from the skin file, relative to the skin's image
        /// folder; the bitmap next to it is the image built from that file, or its placeholder.
        /// </summary>
        private string backGroundItemPath;
        private Bitmap backGroundItem;
        public Bitmap BackGroundItem
        {
            get { return backGroundItem; }
            set { backGroundItem = value; }
        }

        private string backGroundItemSelectedPath;
        private Bitmap backGroundItemSelected;
        public Bitmap BackGroundItemSelected
        {
            get { return backGroundItemSelected; }
            set { backGroundItemSelected = value; }
        }

        private string backGroundPath;
        private Bitmap backGround;
        public Bitmap BackGround
        {
            get { return backGround; }
            set { backGround = value; }
        }

        private string fastAccessPath;
        private Bitmap fastAccess;
        public Bitmap FastAccess
        {
            get { return fastAccess; }
            set { fastAccess = value; }
        }

        private string fastAccessWidePath;
        private Bitmap fastAccessWide;
        public Bitmap FastAccessWide
        {
            get { return fastAccessWide; }
            set { fastAccessWide = value; }
        }

        private string backGroundButtonPath;
        private Bitmap backGroundButton;
        public Bitmap BackGroundButton
        {
            get { return backGroundButton; }
            set { backGroundButton = value; }
        }

        private string backGroundButtonSelectedPath;
        private Bitmap backGroundButtonSelected;
        public Bitmap BackGroundButtonSelected
        {
            get { return backGroundButtonSelected; }
            set { backGroundButtonSelected = value; }
        }

        /// <summary>
        /// Unlike the bitmap paths, the seven button paths are held as full paths, because
        /// getSettings puts the application path, skins folder and image folder in front; this
        /// class loads no image for them.
        /// </summary>
        private string buttonListPath;
        public string ButtonListPath
        {
            get { return buttonListPath; }
            set { buttonListPath = value; }
        }

        private string buttonBackPath;
        public string ButtonBackPath
        {
            get { return buttonBackPath; }
            set { buttonBackPath = value; }
        }

        private string buttonUpdatePath;
        public string ButtonUpdatePath
        {
            get { return buttonUpdatePath; }
            set { buttonUpdatePath = value; }
        }

        private string buttonStopPath;
        public string ButtonStopPath
        {
            get { return buttonStopPath; }
            set { buttonStopPath = value; }
        }

        private string buttonMenuPath;
        public string ButtonMenuPath
        {
            get { return buttonMenuPath; }
            set { buttonMenuPath = value; }
        }

        private string buttonCountdownPath;
        public string ButtonCountdownPath
        {
            get { return buttonCountdownPath; }
            set { buttonCountdownPath = value; }
        }

        private string buttonEmptyPath;
        public string ButtonEmptyPath
        {
            get { return buttonEmptyPath; }
            set { buttonEmptyPath = value; }
        }

        private string backGroundHeaderPath;
        private Bitmap backGroundHeader;
        public Bitmap BackGroundHeader
        {
            get { return backGroundHeader; }
            set { backGroundHeader = value; }
        }

        private string backGroundStatusPath;
        private Bitmap backGroundStatus;
        public Bitmap BackGroundStatus
        {
            get { return backGroundStatus; }
            set { backGroundStatus = value; }
        }


        #endregion

        #region Public Methods
        /// <summary>
        /// Placeholder sizes in pixels, e.g. 240 by 320 for the whole background and 240 by 46 for
        /// one list item; they stay in use for any image that getSettings cannot load.
        /// </summary>
        public SkinSettings()
        {
            // Standard - Skin
            backGround = new Bitmap(240, 320);
            backGroundItem = new Bitmap(240, 46);
            backGroundItemSelected = new Bitmap(240, 46);
            fastAccess = new Bitmap(80, 40);
            fastAccessWide = new Bitmap(160, 40);
            backGroundButton = new Bitmap(32, 32);
            backGroundButtonSelected = new Bitmap(32, 32);
            backGroundHeader = new Bitmap(240, 32);
            backGroundStatus = new Bitmap(240, 32);
        }

        public SkinSettings(string SkinFile)
            : this()
        {
            // Only stores the name; nothing is read until getSettings is called.
            this.skinFile = SkinFile;
        }

        public void saveSettings()
        {
            // The file path is rebuilt on every call, so changing SkinFile between calls saves to
            // the new file. Every field currently held is written; button paths without the skin
            // folder that getSettings puts in front, so that a reload builds the same paths.
            settings = new Settings(Utilities.AppPath() + "\\skins\\" + this.skinFile);
            // Colours and bold flags are written as held; on an instance never loaded these are
            // default(Color) and false, not the defaults getSettings uses.
            settings.WriteColor("Main", "FontColor", this.fontColor);
            settings.WriteColor("Main", "LaterColor", this.laterColor);
            settings.WriteBool("Main", "BoldTime", this.boldTime);
            settings.WriteBool("Main", "BoldTrain", this.boldTrain);
            settings.WriteString("Main", "BackGround", this.backGroundPath);
            settings.WriteString("Main", "BackGroundItem", this.backGroundItemPath);
            settings.WriteString("Main", "BackGroundItemSelected", this.backGroundItemSelectedPath);
            settings.WriteString("Main", "FastAccess", this.fastAccessPath);
            settings.WriteString("Main", "FastAccessWide", this.fastAccessWidePath);
            settings.WriteString("Main", "BackGroundButton", this.backGroundButtonPath);
            settings.WriteString("Main", "BackGroundButtonSelected", this.backGroundButtonSelectedPath);
            settings.WriteString("Main", "ButtonList", StoredPath(this.buttonListPath));
            settings.WriteString("Main", "ButtonBack", StoredPath(this.buttonBackPath));
            settings.WriteString("Main", "ButtonUpdate", StoredPath(this.buttonUpdatePath));
            settings.WriteString("Main", "ButtonStop", StoredPath(this.buttonStopPath));
            settings.WriteString("Main", "ButtonMenu", StoredPath(this.buttonMenuPath));
            settings.WriteString("Main", "ButtonCountdown", StoredPath(this.buttonCountdownPath));
            settings.WriteString("Main", "ButtonEmpty", StoredPath(this.buttonEmptyPath));
            settings.WriteString("Main", "BackGroundHeader", this.backGroundHeaderPath);
            settings.WriteString("Main", "BackGroundStatus", this.backGroundStatusPath);
            
            settings.Save();
        }

        public void getSettings()
        {
            settings = new Settings(Utilities.AppPath() + "\\skins\\" + this.skinFile);

            // Defaults passed here: black font colour, red LaterColor, no bold and empty paths.
            fontColor = settings.ReadColor("Main", "FontColor", Color.Black);
            laterColor = settings.ReadColor("Main", "LaterColor", Color.Red);
            boldTime = settings.ReadBool("Main", "BoldTime", false);
            boldTrain = settings.ReadBool("Main", "BoldTrain", false);
            backGroundPath = settings.ReadString("Main", "BackGround", "");
            backGroundItemPath = settings.ReadString("Main", "BackGroundItem", "");
            backGroundItemSelectedPath = settings.ReadString("Main", "BackGroundItemSelected", "");
            fastAccessPath = settings.ReadString("Main", "FastAccess", "");
            fastAccessWidePath = settings.ReadString("Main", "FastAccessWide", "");
            backGroundButtonPath = settings.ReadString("Main", "BackGroundButton", "");
            backGroundButtonSelectedPath = settings.ReadString("Main", "BackGroundButtonSelected", "");
            // Example: with application path X, skin file "Blue.skin" and stored value "list.png",
            // the path becomes X\skins\Blue\list.png; an empty value leaves only the folder path
            // ending in a backslash.
            buttonListPath = Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + settings.ReadString("Main", "ButtonList", "");
            buttonBackPath = Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + settings.ReadString("Main", "ButtonBack", "");
            buttonUpdatePath = Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + settings.ReadString("Main", "ButtonUpdate", "");
            buttonStopPath = Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + settings.ReadString("Main", "ButtonStop", "");
            buttonMenuPath = Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + settings.ReadString("Main", "ButtonMenu", "");
            buttonCountdownPath = Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + settings.ReadString("Main", "ButtonCountdown", "");
            buttonEmptyPath = Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + settings.ReadString("Main", "ButtonEmpty", "");
            backGroundHeaderPath = settings.ReadString("Main", "BackGroundHeader", "");
            backGroundStatusPath = settings.ReadString("Main", "BackGroundStatus", "");


            // Laden der Bilddateien
            // Schrittweise, sodass bei einem Fehler immer ein Standartwert eingesetzt werden kann
            backGround = LoadImage(backGroundPath, backGround);
            // Each call passes the bitmap held now, so a second getSettings that fails on an image
            // keeps the image from the earlier load instead of returning to the placeholder.
            backGroundItem = LoadImage(backGroundItemPath, backGroundItem);
            backGroundItemSelected = LoadImage(backGroundItemSelectedPath, backGroundItemSelected);
            fastAccess = LoadImage(fastAccessPath, fastAccess);
            fastAccessWide = LoadImage(fastAccessWidePath, fastAccessWide);
            backGroundButton = LoadImage(backGroundButtonPath, backGroundButton);
            backGroundButtonSelected = LoadImage(backGroundButtonSelectedPath, backGroundButtonSelected);
            backGroundHeader = LoadImage(backGroundHeaderPath, backGroundHeader);
            backGroundStatus = LoadImage(backGroundStatusPath, backGroundStatus);

        }
        #endregion

        /// <summary>
        /// One image of the skin's folder. An image that fails to load keeps the bitmap held
        /// before, which is the blank placeholder from the constructor, and sets the flag; the
        /// other images load all the same. The flag is never cleared by a later successful load,
        /// so callers must reset HasLoadErrors themselves before loading again.
        /// </summary>
        private Bitmap LoadImage(string path, Bitmap current)
        {
            try
            {
                // The file is read fully into memory and the bitmap is built from a MemoryStream,
                // so the image file is closed again once ReadAllBytes returns. An empty path names
                // the folder itself, which cannot be read as a file, so that image counts as a
                // load error.
                return new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\") + path)));
            }
            catch
            {
                this.hasLoadErrors = true;
                return current;
            }
        }

        /// <summary>
        /// A button path as the skin file holds it, without the skin folder in front.
        /// </summary>
        private string StoredPath(string path)
        {
            // Removes every occurrence of the image folder prefix, e.g. X\skins\Blue\list.png
            // becomes list.png; a path without that prefix is written unchanged, and null stays
            // null.
            return path == null ? null : path.Replace(Utilities.AppPath() + "\\skins\\" + this.skinFile.Replace(".skin", "\\"), "");
        }
    }

}
