/*
 * Sets up the shared bases for worksheet rows and their containers, and an attribute that tags a
 * property with a header name string. The base members are XmlIgnore, and each concrete subclass
 * overrides them with its own XML mapping.
 */
using System.Xml.Serialization;

namespace MELDADEX.Central.Models.ImportExport
{
    using System;

    [AttributeUsage(AttributeTargets.Property)]
    public class HeaderContent : Attribute
    {
        public string Name { get; set; }

        public HeaderContent(string name ) { Name = name; }
    }

    public abstract class Entry : IEntry
    {
        [XmlIgnore]
        public virtual string ItemLookupCode { get; set; }
    }

    public abstract class WorksheetContents<T> : IWorksheetContents<T> where T : Entry
    {
        [XmlIgnore]
        public virtual System.Collections.Generic.List<T> Entry { get; set; }
        [XmlIgnore]
        public virtual string Name { get; set; }
    }
}
