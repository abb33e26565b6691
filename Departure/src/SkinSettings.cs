/*
 * Holds the colors, fonts and background bitmaps that a skin is drawn with. Colors start at
 * built-in defaults and can be changed through setters. The three fonts are built once in the
 * constructor and are read-only. The bitmaps stay null until one of the Load methods runs. Each
 * parameterless Load overload builds a default path and passes it to its filename overload.
 * ctrlStationList reads BackGround's width and height when a skin is assigned and on every resize,
 * so LoadBackGround must have run before the skin reaches that control.
 */
using System.Drawing;
using System.Drawing.Text;

namespace Departure
{
    /// <summary>
    /// Diese Klasse steht für eigenen Einstellungen wie Farben und Schrift bereit
    /// </summary>
    public class SkinSettings
    {
        #region Private Members

        private Color ctrlBGColor = Color.WhiteSmoke;
        private Color kListBGColor = Color.WhiteSmoke;
        
        /// <summary>
        /// List item backgrounds come as S1/S2 pairs for the normal and the selected state. The
        /// Later block below repeats the set with grey defaults, while the plain selected pair
        /// defaults to DodgerBlue.
        /// </summary>
        private Color kListItemBGColorNormalS1 = Color.WhiteSmoke;
        private Color kListItemBGColorNormalS2 = Color.AliceBlue;
        private Color kListItemBGColorSelectedS1 = Color.DodgerBlue;
        private Color kListItemBGColorSelectedS2 = Color.DodgerBlue;
        
        private Color kListItemBGColorNormalS1Later = Color.LightGray;
        private Color kListItemBGColorNormalS2Later = Color.Gainsboro;
        private Color kListItemBGColorSelectedS1Later = Color.LightGray;
        private Color kListItemBGColorSelectedS2Later = Color.Gainsboro;
        
        /// <summary>
        /// Only Normal2 and Selected have a Later counterpart; Normal1 has none.
        /// </summary>
        private Color kListItemFontColorNormal1 = Color.Black;
        private Color kListItemFontColorNormal2 = Color.Blue;
        private Color kListItemFontColorSelected = Color.WhiteSmoke;
        private Color kListItemFontColorNormal2Later = Color.DodgerBlue;
        private Color kListItemFontColorSelectedLater = Color.WhiteSmoke;

        private Color fontColor = Color.Navy;
        private Color laterColor = Color.Firebrick;

        /// <summary>
        /// These have no setters, so the only way to get other fonts is a new SkinSettings.
        /// </summary>
        private Font normalFont;
        private Font normalItalicFont;
        private Font largeFont;
        /// <summary>
        /// Each bitmap is null until its Load method runs; code that reads Width or Height before
        /// then throws NullReferenceException.
        /// </summary>
        private Bitmap backGround = null;
        private Bitmap backGroundHeader = null;
        private Bitmap backGroundStatus = null;
        #endregion

        public SkinSettings()
        {
            // All three fonts share one family: 9 regular, 9 italic and 11 bold, in points, the
            // Font constructor's default unit.
            FontFamily fontFamily = FontCollection.GetNormal();
            normalFont = new Font(fontFamily, 9, FontStyle.Regular);
            normalItalicFont = new Font(fontFamily, 9, FontStyle.Italic);
            largeFont = new Font(fontFamily, 11, FontStyle.Bold);
        }
        #region Set/Get Propeties

        public Color CtrlBGColor
        {
            get { return ctrlBGColor; }
            set { ctrlBGColor = value; }
        }
        public Color KListBGColor
        {
            get { return kListBGColor; }
            set { kListBGColor = value; }
        }
        public Color KListItemBGColorNormalS1
        {
            get { return kListItemBGColorNormalS1; }
            set { kListItemBGColorNormalS1 = value; }
        }
        public Color KListItemBGColorNormalS2
        {
            get { return kListItemBGColorNormalS2; }
            set { kListItemBGColorNormalS2 = value; }
        }
        public Color KListItemBGColorSelectedS1
        {
            get { return kListItemBGColorSelectedS1; }
            set { kListItemBGColorSelectedS1 = value; }
        }
        public Color KListItemBGColorSelectedS2
        {
            get { return kListItemBGColorSelectedS2; }
            set { kListItemBGColorSelectedS2 = value; }
        }
        public Color KListItemFontColorNormal1
        {
            get { return kListItemFontColorNormal1; }
            set { kListItemFontColorNormal1 = value; }
        }
        public Color KListItemFontColorNormal2
        {
            get { return kListItemFontColorNormal2; }
            set { kListItemFontColorNormal2 = value; }
        }

        public Color KListItemFontColorSelected
        {
            get { return kListItemFontColorSelected; }
            set { kListItemFontColorSelected = value; }
        }

        public Color FontColor
        {
            get { return fontColor; }
            set { fontColor = value; }
        }

        public Color KListItemBGColorNormalS1Later
        {
            get { return kListItemBGColorNormalS1Later; }
            set { kListItemBGColorNormalS1Later = value; }
        }
        public Color KListItemBGColorNormalS2Later
        {
            get { return kListItemBGColorNormalS2Later; }
            set { kListItemBGColorNormalS2Later = value; }
        }
        public Color KListItemBGColorSelectedS1Later
        {
            get { return kListItemBGColorSelectedS1Later; }
            set { kListItemBGColorSelectedS1Later = value; }
        }
        public Color KListItemBGColorSelectedS2Later
        {
            get { return kListItemBGColorSelectedS2Later; }
            set { kListItemBGColorSelectedS2Later = value; }
        }

        public Color KListItemFontColorNormal2Later
        {
            get { return kListItemFontColorNormal2Later; }
            set { kListItemFontColorNormal2Later = value; }
        }
        public Color KListItemFontColorSelectedLater
        {
            get { return kListItemFontColorSelectedLater; }
            set { kListItemFontColorSelectedLater = value; }
        }

        public Color LaterColor
        {
            get { return laterColor; }
            set { laterColor = value; }
        }

        /// <summary>
        /// The same Font instance is returned on every read, so disposing it through one reader
        /// affects every other reader.
        /// </summary>
        public Font NormalFont
        {
            get { return normalFont; }
        }

        public Font NormalItalicFont
        {
            get { return normalItalicFont; }
        }

        public Font LargeFont
        {
            get { return largeFont; }
        }

        public Bitmap BackGround
        {
            get { return backGround; }
        }

        public Bitmap BackGroundHeader
        {
            get { return backGroundHeader; }
        }

        public Bitmap BackGroundStatus
        {
            get { return backGroundStatus; }
        }

        #endregion

        #region Methods

        public void LoadBackGround()
        {
            // The directory and the constant are joined by plain string concatenation, so one of
            // them must supply the path separator.
            LoadBackGround(FileTools.GetProgramDirectory() + SettingsContainer.BITMAP_DEFAULT_BACKGROUND );
        }

        /// <summary>
        /// The old bitmap is disposed once the new one has loaded; if new Bitmap throws, the field
        /// keeps the old bitmap.
        /// </summary>
        public void LoadBackGround(string filename)
        {
            Bitmap bitmap = new Bitmap(filename);

            if (backGround != null)
            {
                // A Bitmap loaded from a file keeps that file locked until it is disposed, so a
                // reload frees the old file here.
                backGround.Dispose();
            }

            // Readers that fetched the old bitmap earlier now hold a disposed object.
            // ctrlStationList reads BackGround again on every paint, but passes the header and
            // status bitmaps to its labels only in its SkinSettings setter.
            backGround = bitmap;
        }

        public void LoadBackGroundHeader()
        {
            // Uses the same concatenated default path pattern as LoadBackGround, with the header
            // constant.
            LoadBackGroundHeader(FileTools.GetProgramDirectory() + SettingsContainer.BITMAP_DEFAULT_HEADER);
        }

        /// <summary>
        /// Replaces the header bitmap the same way as LoadBackGround.
        /// </summary>
        public void LoadBackGroundHeader(string filename)
        {
            Bitmap bitmap = new Bitmap(filename);

            if (backGroundHeader != null)
            {
                backGroundHeader.Dispose();
            }

            backGroundHeader = bitmap;
        }

        public void LoadBackGroundStatus()
        {
            // Uses the same concatenated default path pattern, with the status constant.
            LoadBackGroundStatus(FileTools.GetProgramDirectory() + SettingsContainer.BITMAP_DEFAULT_STATUS);
        }

        /// <summary>
        /// Replaces the status bitmap the same way as LoadBackGround.
        /// </summary>
        public void LoadBackGroundStatus(string filename)
        {
            Bitmap bitmap = new Bitmap(filename);

            if (backGroundStatus != null)
            {
                backGroundStatus.Dispose();
            }

            backGroundStatus = bitmap;
        }

        #endregion
    }

}
