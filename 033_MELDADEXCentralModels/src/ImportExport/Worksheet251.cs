/*
 * Describes a pricing worksheet. Entry251 holds one item's price, cost, margin, three price
 * levels, sale window, bounds and buydown values. Worksheet251Contents wraps a named list of those
 * entries under a WorksheetContents root, and XmlSerializer reads and writes them through the
 * attributes. The HeaderContent strings match the element names except for the price levels, which
 * are labelled PriceLevelA, PriceLevelB and PriceLevelC.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName="Entry")]
    public class Entry251 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("Description")]
        public string Description { get; set; }
        [XmlElement(ElementName="Price")]
        [HeaderContent("Price")]
        public double? Price { get; set; }
        /// <summary>
        /// Cost and ProfitMargin are non-nullable, so a missing element leaves them at 0 rather
        /// than null, unlike the nullable price fields.
        /// </summary>
        [XmlElement(ElementName="Cost")]
        [HeaderContent("Cost")]
        public double Cost { get; set; }
        [XmlElement(ElementName="ProfitMargin")]
        [HeaderContent("ProfitMargin")]
        public double ProfitMargin { get; set; }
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
        /// MSRP, LowerBound and UpperBound are strings, so their text passes through without
        /// parsing.
        /// </summary>
        [XmlElement(ElementName="MSRP")]
        [HeaderContent("MSRP")]
        public string MSRP { get; set; }
        [XmlElement(ElementName="SalePrice")]
        [HeaderContent("SalePrice")]
        public double? SalePrice { get; set; }
        /// <summary>
        /// Sale dates must be in XML dateTime form, not a locale-specific format, for
        /// deserialization; an absent element leaves them null.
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
    public class Worksheet251Contents : WorksheetContents<Entry251>
    {
        /// <summary>
        /// Entries are written as repeated Entry elements directly under the root, and Name is
        /// written as an attribute of the root.
        /// </summary>
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry251))]
        public override System.Collections.Generic.List<Entry251> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
