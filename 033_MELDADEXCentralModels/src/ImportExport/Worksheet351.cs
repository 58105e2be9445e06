/*
 * Describes a pricing worksheet laid out like the 251 one, but with a nullable Cost and no profit
 * margin field. Entry351 holds price, cost, three price levels, sale window, bounds and buydown
 * values. Worksheet351Contents wraps a named list of these entries under a WorksheetContents root.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    [XmlRoot(ElementName="Entry")]
    public class Entry351 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("Description")]
        public string Description { get; set; }
        /// <summary>
        /// Every numeric value here is nullable, so an element left out of the XML stays null
        /// instead of becoming 0.
        /// </summary>
        [XmlElement(ElementName="Price")]
        [HeaderContent("Price")]
        public double? Price { get; set; }
        [XmlElement(ElementName="Cost")]
        [HeaderContent("Cost")]
        public double? Cost { get; set; }
        [XmlElement(ElementName="PriceA")]
        [HeaderContent("PriceLevelA")]
        public double? PriceA { get; set; }
        [XmlElement(ElementName="PriceB")]
        [HeaderContent("PriceLevelB")]
        public double? PriceB { get; set; }
        [XmlElement(ElementName="PriceC")]
        [HeaderContent("PriceLevelC")]
        public double? PriceC { get; set; }
        /// <summary>
        /// MSRP, LowerBound and UpperBound are strings and are carried as text without numeric
        /// parsing.
        /// </summary>
        [XmlElement(ElementName="MSRP")]
        [HeaderContent("MSRP")]
        public string MSRP { get; set; }
        [XmlElement(ElementName="SalePrice")]
        [HeaderContent("SalePrice")]
        public double? SalePrice { get; set; }
        /// <summary>
        /// Sale dates must be in XML dateTime form for deserialization; an absent element leaves
        /// them null.
        /// </summary>
        [XmlElement(ElementName="SaleStartDate")]
        [HeaderContent("SaleStartDate")]
        public DateTime? SaleStartDate { get; set; }
        [XmlElement(ElementName="SaleEndDate")]
        [HeaderContent("SaleEndDate")]
        public DateTime? SaleEndDate { get; set; }
        [XmlElement(ElementName="LowerBound")]
        [HeaderContent("LowerBound")]
        public string LowerBound { get; set; }
        [XmlElement(ElementName="UpperBound")]
        [HeaderContent("UpperBound")]
        public string UpperBound { get; set; }
        [XmlElement(ElementName="BuydownPrice")]
        [HeaderContent("BuydownPrice")]
        public double? BuydownPrice { get; set; }
        [XmlElement(ElementName="BuydownQuantity")]
        [HeaderContent("BuydownQuantity")]
        public double? BuydownQuantity { get; set; }
    }
    
    [XmlRoot(ElementName="WorksheetContents")]
    public class Worksheet351Contents : WorksheetContents<Entry351>
    {
        /// <summary>
        /// Entries serialize as repeated Entry elements directly under the root, and Name becomes a
        /// root attribute.
        /// </summary>
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry351))]
        public override List<Entry351> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
