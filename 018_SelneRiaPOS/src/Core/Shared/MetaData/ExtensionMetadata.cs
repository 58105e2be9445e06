using System;
using System.ComponentModel.Composition;


namespace SelneRia.POS.Core.Shared.MetaData
{
    [MetadataAttribute]
    public class ExtensionMetadata : Attribute, IExtensionMetadata
    {
        public ExtensionMetadata(string name, string description, string publisher = null, string guid = null, int major = 0, int minor = 0, int patch = 0)
        {
            Name = name;
            Description = description;
            Publisher = publisher;
            GUID = guid;
            Major = major;
            Minor = minor;
            Patch = patch;
        }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Publisher { get; set; }
        public string GUID { get; set; }
        public string UniqueId { get => GUID; set => GUID = value; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Patch { get; set; }
    }
}
