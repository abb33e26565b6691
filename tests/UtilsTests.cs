/*
 * Checks the Settings store and two Utilities helpers. Each SettingsStoreTests instance uses its
 * own temp file, because xUnit creates a new instance per test, and Dispose deletes it. Values are
 * written by section and key, saved, and read back either through a second object or after
 * pointing Filename at the file again. UtilitiesTests cover how ClearText handles entities and
 * line breaks, and how AppropriateFont picks a size within its bounds.
 */
using System;
using System.Drawing;
using System.IO;
using GarnoRen.Utils;
using Xunit;

namespace Departure.Tests
{
    public class SettingsStoreTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name keeps the files of different tests and runs apart.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "UtilsTests-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            // File.Delete does nothing for a file that was never saved, so tests that never save
            // still dispose cleanly.
            File.Delete(file);
        }

        [Fact]
        public void ValuesSurviveSaveAndReload()
        {
            Settings s = new Settings(file);
            s.WriteString("Main", "Skin", "siena");
            // A null string is stored as empty, so it reads back as "" and not as the default x.
            s.WriteString("Main", "Empty", null);
            s.WriteBool("Main", "AutoUpdate", true);
            s.WriteDouble("Main", "UpdateInterval", 2.5);
            s.WriteColor("Main", "FontColor", Color.Navy);
            s.WriteColor("Main", "LaterColor", Color.FromArgb(30, 144, 255));
            s.Save();

            // Setting Filename on a fresh object is enough to read the saved values.
            Settings r = new Settings();
            r.Filename = file;
            Assert.Equal("siena", r.ReadString("Main", "Skin", "x"));
            Assert.Equal("", r.ReadString("Main", "Empty", "x"));
            Assert.True(r.ReadBool("Main", "AutoUpdate", false));
            Assert.Equal(2.5, r.ReadDouble("Main", "UpdateInterval", 0));
            // Colors are compared through ToArgb, because a named color and an ARGB color with the
            // same channels are not Equal as Color values.
            Assert.Equal(Color.Navy.ToArgb(), r.ReadColor("Main", "FontColor", Color.Black).ToArgb());
            Assert.Equal(Color.FromArgb(30, 144, 255).ToArgb(), r.ReadColor("Main", "LaterColor", Color.Black).ToArgb());
            // Each value is stored as an entry element with key and value attributes.
            Assert.Contains("<entry key=\"Skin\" value=\"siena\" />", File.ReadAllText(file));
        }

        [Fact]
        public void MissingKeyOrFileGivesDefault()
        {
            // The file does not exist yet, so every read returns its default.
            Settings s = new Settings(file);
            Assert.Equal("siena", s.ReadString("Main", "Skin", "siena"));
            Assert.True(s.ReadBool("Main", "SortAlphabetically", true));
            Assert.Equal(10, s.ReadDouble("Main", "UpdateInterval", 10));
            Assert.Equal(Color.Red, s.ReadColor("Main", "LaterColor", Color.Red));

            s.WriteString("Main", "Skin", "siena");
            s.Save();
            // Once the file exists, a key that is not in it still gives the default.
            Assert.Equal("none", new Settings(file).ReadString("Main", "Other", "none"));
        }

        [Fact]
        public void SectionsAreKeptApartAndRemovable()
        {
            Settings s = new Settings(file);
            s.WriteString("Station1", "Station", "Hamburg");
            s.WriteString("Station2", "Station", "Bremen");
            s.Save();

            s.Filename = file;
            Assert.Equal("Hamburg", s.ReadString("Station1", "Station", ""));
            Assert.Equal("Bremen", s.ReadString("Station2", "Station", ""));

            // Removing a section drops its key and leaves the other section as it was.
            s.RemoveSection("Station1");
            s.Save();
            s.Filename = file;
            Assert.Equal("gone", s.ReadString("Station1", "Station", "gone"));
            Assert.Equal("Bremen", s.ReadString("Station2", "Station", ""));
        }
    }

    public class UtilitiesTests
    {
        [Fact]
        public void ClearTextDecodesEntitiesAndDropsLineBreaks()
        {
            // Named, decimal and hex entities all decode: &uuml; to ü, &#246; to ö, and both
            // &#228; and &#xE4; to ä.
            Assert.Equal("M\u00fcnchen & K\u00f6ln \u00e4\u00e4", Utilities.ClearText("M&uuml;nchen &amp; K&#246;ln &#228;&#xE4;"));
            // Tags and inner double spaces are kept; only entities and line breaks change.
            Assert.Equal("<b>a  b</b>", Utilities.ClearText("<b>a  b</b>"));
            // CR, LF and tab vanish entirely instead of becoming spaces, which leaves
            // <td>12:05</td>.
            Assert.Equal("<td>12:05</td>", Utilities.ClearText("<td>\r\n\t12:05\n</td>"));
        }

        [Fact]
        public void AppropriateFontFitsWithinLimits()
        {
            // The 10 by 10 bitmap only supplies a Graphics to measure with.
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font start = new Font(FontFamily.GenericSansSerif, 9))
            {
                SizeF extent;
                // The size must stay between 5 and 200, the text must fit 240 by 32, and the
                // returned extent must equal MeasureString for the chosen font.
                using (Font f = Utilities.AppropriateFont(g, 5, 200, new Size(240, 32), "Hamburg Hbf", start, out extent))
                {
                    Assert.InRange(f.Size, 5f, 200f);
                    Assert.True(extent.Width <= 240 && extent.Height <= 32, extent.ToString());
                    Assert.Equal(g.MeasureString("Hamburg Hbf", f), extent);
                }
                // With room to spare the size rises to the maximum of 14; in a 1 by 1 box it falls
                // to the minimum of 5, even though the text cannot fit.
                using (Font f = Utilities.AppropriateFont(g, 5, 14, new Size(2000, 2000), "Hamburg", start, out extent))
                    Assert.Equal(14f, f.Size);
                using (Font f = Utilities.AppropriateFont(g, 5, 14, new Size(1, 1), "Hamburg", start, out extent))
                    Assert.Equal(5f, f.Size);
            }
        }
    }
}
