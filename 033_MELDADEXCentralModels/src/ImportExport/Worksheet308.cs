/*
 * Describes a reorder worksheet: each Entry308 holds an item's reorder point and restock level.
 * Worksheet308Contents wraps a named list of these entries under a WorksheetContents root.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName="Entry")]
    public class Entry308 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        /// <summary>
        /// These properties are virtual so that Entry308PerStore can override them and attach
        /// different header names.
        /// </summary>
        [XmlElement(ElementName="Description")]
        [HeaderContent("Description")]
        public virtual string Description { get; set; }
        /// <summary>
        /// This value is non-nullable, so a missing element deserializes as 0.
        /// </summary>
        [XmlElement(ElementName="ReorderPoint")]
        [HeaderContent("ReorderPoint")]
        public virtual double ReorderPoint { get; set; }
        [XmlElement(ElementName="RestockLevel")]
        [HeaderContent("RestockLevel")]
        public virtual double RestockLevel { get; set; }
    }
    
    [XmlRoot(ElementName="WorksheetContents")]
    public class Worksheet308Contents : WorksheetContents<Entry308>
    {
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry308))]
        public override List<Entry308> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
