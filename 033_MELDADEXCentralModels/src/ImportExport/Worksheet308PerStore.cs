/*
 * Extends the reorder worksheet so that each row carries both the existing and the new reorder
 * point and restock level. Worksheet308PerStoreContents wraps a named list of these rows.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    [XmlRoot(ElementName="Entry")]
    public class Entry308PerStore : Entry308
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("Description")]
        public override string Description { get; set; }
        /// <summary>
        /// The overrides move the plain header names onto the new values. The inherited
        /// ReorderPoint and RestockLevel become OldReorderPoint and OldRestockLevel, while
        /// NewReorderPoint and NewRestockLevel take ReorderPoint and RestockLevel. The XML element
        /// names stay distinct.
        /// </summary>
        [XmlElement(ElementName="ReorderPoint")]
        [HeaderContent("OldReorderPoint")]
        public override double ReorderPoint { get; set; }
        [XmlElement(ElementName="NewReorderPoint")]
        [HeaderContent("ReorderPoint")]
        public double NewReorderPoint { get; set; }
        [XmlElement(ElementName="RestockLevel")]
        [HeaderContent("OldRestockLevel")]
        public override double RestockLevel { get; set; }
        [XmlElement(ElementName="NewRestockLevel")]
        [HeaderContent("RestockLevel")]
        public double NewRestockLevel { get; set; }
    }
    
    [XmlRoot(ElementName="WorksheetContents")]
    public class Worksheet308PerStoreContents : WorksheetContents<Entry308PerStore>
    {
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry308PerStore))]
        public override List<Entry308PerStore> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
