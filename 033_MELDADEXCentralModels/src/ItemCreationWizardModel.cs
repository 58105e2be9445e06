/*
 * Collects every field of an item the wizard is building as plain settable properties, from lookup
 * code and descriptions through prices, supplier, tax and reorder figures to attributes and user
 * fields. It takes part in store-group association through IEntityStoreGroupAssociatedStores:
 * Stores supplies the store IDs on demand, and the entity reports itself as primary. Money values
 * are decimal and quantities are double, so mixing them needs an explicit conversion.
 */
using MELDADEX.Central.Models.Enums;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item being made by the item creation wizard.
    /// </summary>
    public class ItemCreationWizardModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        /// <summary>
        /// Stores is a delegate, not a list: the store IDs are produced only when it is invoked,
        /// afresh each time, and it is null until a caller assigns it.
        /// </summary>
        public System.Func<System.Collections.Generic.IEnumerable<int>> Stores { get; set; }
        /// <summary>
        /// Implemented explicitly, so the value true is reached only through the interface, not
        /// through an ItemCreationWizardModel reference.
        /// </summary>
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;
        public int ID { get; set; }
        public string Alias { get; set; }
        public string Attribute0 { get; set; }
        public string Attribute1 { get; set; }
        public string Attribute2 { get; set; }
        public string Attribute3 { get; set; }
        public int AttributeID { get; set; }
        /// <summary>
        /// Kept as a plain int rather than the BarcodeFormat enum, so any number can be stored, and
        /// comparing it with an enum member needs a cast.
        /// </summary>
        public int BarcodeFormat { get; set; }
        public string BinLocation { get; set; }
        public string CategoryCode { get; set; }
        public int CategoryID { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// Cost, ReplacementCost and SupplierCost are three separate values; none is derived from
        /// another here.
        /// </summary>
        public decimal Cost { get; set; }
        public string DepartmentCode { get; set; }
        public int DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string Description { get; set; }
        public int Existed { get; set; }
        public string ExtendedDescription { get; set; }
        public int FormModeID { get; set; }
        public bool Inactive { get; set; }
        public bool Include { get; set; }
        public string ItemClassDetail1 { get; set; }
        public string ItemClassDetail2 { get; set; }
        public string ItemClassDetail3 { get; set; }
        public int ItemClassID { get; set; }
        public string ItemLookupCode { get; set; }
        public bool ItemNotDiscountable { get; set; }
        public ItemType ItemType { get; set; }
        public int MasterPackQuantity { get; set; }
        public int MaxNo { get; set; }
        public string Notes { get; set; }
        public int ParentItem { get; set; }
        public double ParentQuantity { get; set; }
        public string PictureName { get; set; }
        public decimal Price { get; set; }
        public decimal PriceA { get; set; }
        public decimal PriceB { get; set; }
        public decimal PriceC { get; set; }
        public double Quantity { get; set; }
        public string ReorderNumber { get; set; }
        public double ReorderPoint { get; set; }
        public decimal ReplacementCost { get; set; }
        public double RestockLevel { get; set; }
        public int SequenceNo { get; set; }
        public int StoreID { get; set; }
        public string SubDescription1 { get; set; }
        public string SubDescription2 { get; set; }
        public string SubDescription3 { get; set; }
        public decimal SupplierCost { get; set; }
        public int SupplierID { get; set; }
        public string SupplierName { get; set; }
        public int TagAlongItem { get; set; }
        public double TagAlongQuantity { get; set; }
        public int TaxID { get; set; }
        public decimal TaxRate { get; set; }
        /// <summary>
        /// UserCode is an array that starts null; nothing here sizes or fills it.
        /// </summary>
        public string[] UserCode { get; set; }
        public string UserField1 { get; set; }
        public string UserField2 { get; set; }
        public string UserField3 { get; set; }
        public string UserField4 { get; set; }
        public string UserField5 { get; set; }
        public int UserFieldID { get; set; }
        public double Weight { get; set; }
    }
}
