/*
 * Describes a transfer worksheet: each Entry330 holds an item's quantity at source, quantity at
 * destination and quantity to transfer. Worksheet330Contents wraps a named list of these entries.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    [XmlRoot(ElementName="Entry")]
    public class Entry330 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("ItemDescription")]
        public string Description { get; set; }
        [XmlElement(ElementName="QtyatSource")]
        [HeaderContent("QuantityAtSource")]
        public double QtyatSource { get; set; }
        [XmlElement(ElementName="QtyatDest")]
        [HeaderContent("QuantityAtDestination")]
        public double QtyatDest { get; set; }
        /// <summary>
        /// The amount to move is labelled plain Quantity, and the two stock levels get AtSource and
        /// AtDestination header names. All three are non-nullable doubles that default to 0 when
        /// absent.
        /// </summary>
        [XmlElement(ElementName="QtytoXfer")]
        [HeaderContent("Quantity")]
        public double QtytoXfer { get; set; }
    }
    
    [XmlRoot(ElementName="WorksheetContents")]
    public class Worksheet330Contents : WorksheetContents<Entry330>
    {
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry330))]
        public override List<Entry330> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
