/*
 * Maps one row to an XML Entry element, with item code, order number, description, quantity and
 * tax description. Two header names differ from their element names: Description is labelled
 * ItemDescription and Qty is labelled Quantity.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName="Entry")]
    public class Entry340 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")] 
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="OrderNumber")]
        [HeaderContent("OrderNumber")] 
        public string OrderNumber { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("ItemDescription")] 
        public string Description { get; set; }
        /// <summary>
        /// Quantity is kept as text, so XML deserialization does no numeric parsing on it.
        /// </summary>
        [XmlElement(ElementName="Qty")]
        [HeaderContent("Quantity")] 
        public string Qty { get; set; }
        [XmlElement(ElementName="TaxDescription")]
        [HeaderContent("TaxDescription")] 
        public string TaxDescription { get; set; }
    }
}
