using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;

namespace GarnoRen.Utils {
    /// <summary>
    /// A settings file of named sections holding key/value entries:
    /// &lt;settings&gt;&lt;section name="Main"&gt;&lt;entry key="Skin" value="siena" /&gt;&lt;/section&gt;&lt;/settings&gt;.
    /// Writes change only the copy in memory; Save puts it on disk.
    /// </summary>
    public class Settings {
        private string filename;
        private XmlDocument document;

        public Settings() {
            document = EmptyDocument();
        }

        public Settings(string filename) {
            Filename = filename;
        }

        /// <summary>
        /// Setting it points the store at that file and loads it, dropping unsaved writes. A file
        /// that does not exist loads as an empty store.
        /// </summary>
        public string Filename {
            get { return filename; }
            set {
                filename = value;
                if (File.Exists(filename)) {
                    document = new XmlDocument();
                    // Opened through System.IO, which takes the program's backslash paths.
                    using (FileStream stream = File.OpenRead(filename))
                        document.Load(stream);
                } else {
                    document = EmptyDocument();
                }
            }
        }

        public string ReadString(string section, string key, string defaultValue) {
            XmlElement entry = FindEntry(section, key);
            if (entry == null)
                return defaultValue;
            return entry.GetAttribute("value");
        }

        public bool ReadBool(string section, string key, bool defaultValue) {
            XmlElement entry = FindEntry(section, key);
            if (entry == null)
                return defaultValue;
            return bool.Parse(entry.GetAttribute("value"));
        }

        public double ReadDouble(string section, string key, double defaultValue) {
            XmlElement entry = FindEntry(section, key);
            if (entry == null)
                return defaultValue;
            return double.Parse(entry.GetAttribute("value"), CultureInfo.InvariantCulture);
        }

        public Color ReadColor(string section, string key, Color defaultValue) {
            XmlElement entry = FindEntry(section, key);
            if (entry == null)
                return defaultValue;
            return ColorTranslator.FromHtml(entry.GetAttribute("value"));
        }

        public void WriteString(string section, string key, string value) {
            XmlElement entry = FindEntry(section, key);
            if (entry == null) {
                XmlElement sectionElement = FindSection(section);
                if (sectionElement == null) {
                    sectionElement = document.CreateElement("section");
                    sectionElement.SetAttribute("name", section);
                    document.DocumentElement.AppendChild(sectionElement);
                }
                entry = document.CreateElement("entry");
                entry.SetAttribute("key", key);
                sectionElement.AppendChild(entry);
            }
            entry.SetAttribute("value", value ?? "");
        }

        public void WriteBool(string section, string key, bool value) {
            WriteString(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteDouble(string section, string key, double value) {
            // "R" keeps every digit, so the value reads back unchanged.
            WriteString(section, key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public void WriteColor(string section, string key, Color value) {
            // Named colours are stored by name (Navy), others as #RRGGBB.
            WriteString(section, key, ColorTranslator.ToHtml(value));
        }

        public void RemoveSection(string section) {
            XmlElement sectionElement = FindSection(section);
            if (sectionElement != null)
                document.DocumentElement.RemoveChild(sectionElement);
        }

        public void Save() {
            using (FileStream stream = File.Create(filename))
                document.Save(stream);
        }

        private static XmlDocument EmptyDocument() {
            XmlDocument empty = new XmlDocument();
            empty.AppendChild(empty.CreateElement("settings"));
            return empty;
        }

        // Names are compared in code rather than through XPath, so any section or key name works.
        private XmlElement FindSection(string section) {
            foreach (XmlNode node in document.DocumentElement.ChildNodes) {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == "section" && element.GetAttribute("name") == section)
                    return element;
            }
            return null;
        }

        private XmlElement FindEntry(string section, string key) {
            XmlElement sectionElement = FindSection(section);
            if (sectionElement == null)
                return null;
            foreach (XmlNode node in sectionElement.ChildNodes) {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == "entry" && element.GetAttribute("key") == key)
                    return element;
            }
            return null;
        }
    }
}
