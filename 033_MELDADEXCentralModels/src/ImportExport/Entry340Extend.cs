/*
 * XML-serializable row that extends Entry and is still written under the element name Entry; each
 * property maps to an element and, through HeaderContent, to a column header. Quantity, price and
 * total stay strings, so values pass through unparsed.
 */
using System.Xml.Serialization;

namespace MELDADEX.Central.Models.ImportExport
{
    [XmlRoot(ElementName = "Entry")]
    public class Entry340Extend : Entry
    {
        [XmlElement(ElementName = "ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }

        [XmlElement(ElementName = "OrderNumber")]
        [HeaderContent("OrderNumber")]
        public string OrderNumber { get; set; }

        /// <summary>
        /// The element is Description but the header is ItemDescription.
        /// </summary>
        [XmlElement(ElementName = "Description")]
        [HeaderContent("ItemDescription")]
        public string Description { get; set; }

        [XmlElement(ElementName = "Qty")]
        [HeaderContent("Quantity")]
        public string Qty { get; set; }

        [XmlElement(ElementName = "Price")]
        [HeaderContent("Price")]
        public string Price { get; set; }

        [XmlElement(ElementName = "Extended")]
        [HeaderContent("Extended")]
        public string Extended { get; set; }

        [XmlElement(ElementName = "TaxDescription")]
        [HeaderContent("TaxDescription")]
        public string TaxDescription { get; set; }
    }
}
