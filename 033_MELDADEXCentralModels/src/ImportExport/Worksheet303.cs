/*
 * Describes a supplier worksheet in which each Entry303 sets an item's current supplier values
 * beside SL_-prefixed counterparts. The current values are minimum order, cost, reorder number,
 * master pack quantity and tax rate. Worksheet303Contents wraps a named list of these entries for
 * XML reading and writing, and every HeaderContent label matches its element name.
 */
namespace MELDADEX.Central.Models.ImportExport
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(ElementName="Entry")]
    public class Entry303 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("Description")]
        public string Description { get; set; }
        [XmlElement(ElementName="SupplierName")]
        [HeaderContent("SupplierName")]
        public string SupplierName { get; set; }
        /// <summary>
        /// The Current numeric values are non-nullable, so a missing element deserializes as 0.
        /// </summary>
        [XmlElement(ElementName="CurrentMinimumOrder")]
        [HeaderContent("CurrentMinimumOrder")]
        public int CurrentMinimumOrder { get; set; }
        [XmlElement(ElementName="CurrentCost")]
        [HeaderContent("CurrentCost")]
        public double CurrentCost { get; set; }
        [XmlElement(ElementName="CurrentReorderNumber")]
        [HeaderContent("CurrentReorderNumber")]
        public string CurrentReorderNumber { get; set; }
        [XmlElement(ElementName="CurrentMasterPackQuantity")]
        [HeaderContent("CurrentMasterPackQuantity")]
        public int CurrentMasterPackQuantity { get; set; }
        /// <summary>
        /// The tax rate is an int, so its XML text must be a whole number to deserialize.
        /// </summary>
        [XmlElement(ElementName="CurrentTaxRate")]
        [HeaderContent("CurrentTaxRate")]
        public int CurrentTaxRate { get; set; }
        /// <summary>
        /// The SL_ numeric values are nullable, so an absent element stays null and can be told
        /// apart from an explicit 0.
        /// </summary>
        [XmlElement(ElementName="SL_MinimumOrder")]
        [HeaderContent("SL_MinimumOrder")]
        public int? SL_MinimumOrder { get; set; }
        [XmlElement(ElementName="SL_Cost")]
        [HeaderContent("SL_Cost")]
        public double? SL_Cost { get; set; }
        [XmlElement(ElementName="SL_ReorderNumber")]
        [HeaderContent("SL_ReorderNumber")]
        public string SL_ReorderNumber { get; set; }
        [XmlElement(ElementName="SL_MasterPackQuantity")]
        [HeaderContent("SL_MasterPackQuantity")]
        public int? SL_MasterPackQuantity { get; set; }
        [XmlElement(ElementName="TaxDescription")]
        [HeaderContent("TaxDescription")]
        public string TaxDescription { get; set; }
    }
    
    [XmlRoot(ElementName="WorksheetContents")]
    public class Worksheet303Contents : WorksheetContents<Entry303>
    {
        /// <summary>
        /// List items appear as repeated Entry elements under the root.
        /// </summary>
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry303))]
        public override List<Entry303> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
