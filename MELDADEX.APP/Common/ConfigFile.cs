using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// An application's configuration file: an XML document whose root &lt;configuration&gt; holds
    /// one element for each section, found by the element's name. Elements other programs keep in
    /// the same file stay as they are.
    /// </summary>
    public class ConfigFile
    {
        private const string ROOT = "configuration";
        private readonly string _fileName;
        private XDocument _doc = new XDocument(new XElement(ROOT));

        public ConfigFile(string fileName)
        {
            _fileName = fileName;
        }

        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Reads the file; false when there is none yet (the sections then read as empty).
        /// </summary>
        public bool Open()
        {
            if (!File.Exists(_fileName)) return false;
            _doc = XDocument.Load(_fileName);
            if (_doc.Root == null) _doc = new XDocument(new XElement(ROOT));
            return true;
        }

        /// <summary>
        /// Starts an empty file in place of any earlier one.
        /// </summary>
        public bool Create()
        {
            _doc = new XDocument(new XElement(ROOT));
            Update();
            return true;
        }

        /// <summary>
        /// Writes the file, making its folder if need be.
        /// </summary>
        public void Update()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(_fileName));
            Directory.CreateDirectory(dir);
            _doc.Save(_fileName);
        }

        /// <summary>
        /// The section's element as text, or null when the file has none.
        /// </summary>
        public string Read(string name)
        {
            XElement e = _doc.Root.Elements(name).FirstOrDefault();
            return e == null ? null : e.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Puts the section (an element as text) in place of the one of the same name.
        /// </summary>
        public void Write(string data)
        {
            XElement section = XElement.Parse(data);
            Remove(section.Name.LocalName);
            _doc.Root.Add(section);
        }

        public void Remove(string name)
        {
            _doc.Root.Elements(name).Remove();
        }

        /// <summary>
        /// Gives everyone (the World SID) full control of the folder and what it holds, so that
        /// every user of the machine can write the files the programs keep there.
        /// </summary>
        public static void AddDirectoryPermissions(string path)
        {
            var security = Directory.GetAccessControl(path);
            var everyone = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
            security.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(everyone, System.Security.AccessControl.FileSystemRights.FullControl,
                System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow));
            Directory.SetAccessControl(path, security);
        }
    }
}
