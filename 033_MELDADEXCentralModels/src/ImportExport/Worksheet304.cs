/*
 * Describes a price-change worksheet in which each Entry304 holds an item's MSRP, cost, current
 * price and new price, all nullable. Worksheet304Contents wraps a named list of these entries.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName="Entry")]
    public class Entry304 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("Description")]
        public string Description { get; set; }
        [XmlElement(ElementName="MSRP")]
        [HeaderContent("MSRP")]
        public double? MSRP { get; set; }
        [XmlElement(ElementName="Cost")]
        [HeaderContent("Cost")]
        public double? Cost { get; set; }
        /// <summary>
        /// Element and header names cross here: Price is labelled OldPrice and NewPrice is labelled
        /// Price. Matching on header text and matching on element names therefore pick different
        /// properties for the word Price.
        /// </summary>
        [XmlElement(ElementName="Price")]
        [HeaderContent("OldPrice")]
        public double? Price { get; set; }
        [XmlElement(ElementName="NewPrice")]
        [HeaderContent("Price")]
        public double? NewPrice { get; set; }
    }
    
    [XmlRoot(ElementName="WorksheetContents")]
    public class Worksheet304Contents : WorksheetContents<Entry304>
    {
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry304))]
        public override List<Entry304> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
