/*
 * Describes a MEF extension through an attribute whose public properties become its export
 * metadata. Two naming schemes share one storage: ID, UniqueID, Author and Title read and write
 * Name, GUID, Publisher and Description. Version packs Major, Minor and Patch into one string, so
 * either form of the attribute fills the same values.
 */
using System;
using System.ComponentModel.Composition;


namespace SelneRia.POS.Core.Shared.MetaData
{
    [MetadataAttribute]
    public class ExtensionMetadata : Attribute, IExtensionMetadata
    {
        /// <summary>
        /// Everything but name and description is optional; version parts left out stay 0, so
        /// Version reads "0.0.0".
        /// </summary>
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

        /// <summary>
        /// The form with named values only (ID, UniqueID, Author, Title, Version "major.minor.patch").
        /// </summary>
        public ExtensionMetadata()
        {
        }

        public string ID { get => Name; set => Name = value; }
        public string UniqueID { get => GUID; set => GUID = value; }
        public string Author { get => Publisher; set => Publisher = value; }
        public string Title { get => Description; set => Description = value; }
        public string Version
        {
            get => $"{Major}.{Minor}.{Patch}";
            set
            {
                // Null becomes an empty string, so the split always has at least one element and
                // parts[0] can be read; a failed parse of it leaves major at 0, so null or ""
                // gives 0.0.0.
                var parts = (value ?? string.Empty).Split('.');
                int.TryParse(parts[0], out var major);
                Major = major;
                // A missing or non-numeric part becomes 0 and anything after the third part is
                // ignored, e.g. "2.x.7.9" gives Major 2, Minor 0, Patch 7.
                Minor = parts.Length > 1 && int.TryParse(parts[1], out var minor) ? minor : 0;
                Patch = parts.Length > 2 && int.TryParse(parts[2], out var patch) ? patch : 0;
            }
        }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Patch { get; set; }
    }
}
