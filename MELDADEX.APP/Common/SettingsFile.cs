using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// A user's settings file (window positions and sizes of the forms): an XML file
    /// &lt;appname&gt;.xml in the data folder, one element per key.
    /// </summary>
    public class SettingsFile
    {
        private const string ROOT = "Settings";
        private readonly string _path;
        private XDocument _doc;

        private SettingsFile(string path)
        {
            _path = path;
            _doc = new XDocument(new XElement(ROOT));
        }

        public static SettingsFile Create(string datapath, string appname)
        {
            return new SettingsFile(Path.Combine(datapath, appname + ".xml"));
        }

        public string FileName
        {
            get { return _path; }
        }

        /// <summary>
        /// Reads the file; a file not yet written reads as empty. A file that is not a settings
        /// file throws.
        /// </summary>
        public void Open()
        {
            if (!File.Exists(_path)) return;
            XDocument doc = XDocument.Load(_path);
            if (doc.Root == null || doc.Root.Name != ROOT)
            {
                throw new InvalidDataException(_path);
            }
            _doc = doc;
        }

        /// <summary>
        /// Starts an empty file in place of any earlier one.
        /// </summary>
        public void Create()
        {
            _doc = new XDocument(new XElement(ROOT));
            Save();
        }

        public void Save()
        {
            string dir = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            _doc.Save(_path);
        }

        public SettingsKeys Settings
        {
            get { return new SettingsKeys(this); }
        }

        /// <summary>
        /// The keys of the file, each made on first use.
        /// </summary>
        public class SettingsKeys
        {
            private readonly SettingsFile _file;

            internal SettingsKeys(SettingsFile file)
            {
                _file = file;
            }

            public SettingsKey this[string key]
            {
                get
                {
                    XElement root = _file._doc.Root;
                    XElement element = root.Elements("Key").FirstOrDefault(e => (string)e.Attribute("name") == key);
                    if (element == null)
                    {
                        element = new XElement("Key", new XAttribute("name", key));
                        root.Add(element);
                    }
                    return new SettingsKey(_file, element);
                }
            }
        }
    }
}
