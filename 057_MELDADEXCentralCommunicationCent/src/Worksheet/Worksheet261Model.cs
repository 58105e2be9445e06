/*
 * Maps a full item worksheet row onto the Item table. ItemSyncGuid is written as column SyncGuid.
 * Every other attributed property uses its own name as the column name. Equality is defined by
 * item GUID and store, not by field values.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "Item")]
    public class Worksheet261Model : WorksheetModelBase
    {
        /// <summary>
        /// Has no attribute, so it is left out of the mapping and of any generated job.
        /// </summary>
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid ItemSyncGuid { get; set; }

        /// <summary>
        /// From here on the attributes carry no Field or Table. GetFieldMapping fills them with the
        /// property name and "Item", so renaming a property here also renames the column it
        /// targets.
        /// </summary>
        [JobFieldMapping]
        public bool IsScaleItem { get; set; }
        [JobFieldMapping]
        public string BinLocation { get; set; }
        [JobFieldMapping]
        public decimal BuydownPrice { get; set; }
        [JobFieldMapping]
        public double BuydownQuantity { get; set; }
        [JobFieldMapping]
        public decimal CommissionAmount { get; set; }
        [JobFieldMapping]
        public decimal CommissionMaximum { get; set; }
        [JobFieldMapping]
        public int CommissionMode { get; set; }
        /// <summary>
        /// The commission percentages are single-precision, while the money amounts are decimal and
        /// the quantities are double.
        /// </summary>
        [JobFieldMapping]
        public Single CommissionPercentProfit { get; set; }
        [JobFieldMapping]
        public Single CommissionPercentSale { get; set; }
        [JobFieldMapping]
        public string Description { get; set; }
        [JobFieldMapping]
        public bool FoodStampable { get; set; }
        [JobFieldMapping]
        public int HQID { get; set; }
        [JobFieldMapping]
        public bool ItemNotDiscountable { get; set; }
        /// <summary>
        /// Nullable dates can carry "no value", unlike LastUpdated and DateCreated, which always
        /// hold a DateTime.
        /// </summary>
        [JobFieldMapping]
        public DateTime? LastReceived { get; set; }
        [JobFieldMapping]
        public DateTime LastUpdated { get; set; }
        [JobFieldMapping]
        public string Notes { get; set; }
        [JobFieldMapping]
        public double QuantityCommitted { get; set; }
        [JobFieldMapping]
        public int SerialNumberCount { get; set; }
        [JobFieldMapping]
        public double TareWeightPercent { get; set; }
        [JobFieldMapping]
        public string ItemLookupCode { get; set; }
        [JobFieldMapping]
        public int DepartmentID { get; set; }
        [JobFieldMapping]
        public int CategoryID { get; set; }
        [JobFieldMapping]
        public int MessageID { get; set; }
        [JobFieldMapping]
        public decimal Price { get; set; }
        [JobFieldMapping]
        public decimal PriceA { get; set; }
        [JobFieldMapping]
        public decimal PriceB { get; set; }
        [JobFieldMapping]
        public decimal PriceC { get; set; }
        [JobFieldMapping]
        public decimal SalePrice { get; set; }
        [JobFieldMapping]
        public DateTime? SaleStartDate { get; set; }
        [JobFieldMapping]
        public DateTime? SaleEndDate { get; set; }
        [JobFieldMapping]
        public int QuantityDiscountID { get; set; }

        [JobFieldMapping]
        public int TaxID { get; set; }
        [JobFieldMapping]
        public int ItemType { get; set; }
        [JobFieldMapping]
        public decimal Cost { get; set; }
        [JobFieldMapping]
        public double Quantity { get; set; }
        [JobFieldMapping]
        public double ReorderPoint { get; set; }
        [JobFieldMapping]
        public double RestockLevel { get; set; }
        [JobFieldMapping]
        public double TareWeight { get; set; }
        [JobFieldMapping]
        public int SupplierID { get; set; }
        [JobFieldMapping]
        public int TagAlongItem { get; set; }
        [JobFieldMapping]
        public double TagAlongQuantity { get; set; }
        [JobFieldMapping]
        public int ParentItem { get; set; }
        [JobFieldMapping]
        public double ParentQuantity { get; set; }
        [JobFieldMapping]
        public int BarcodeFormat { get; set; }
        [JobFieldMapping]
        public decimal PriceLowerBound { get; set; }
        [JobFieldMapping]
        public decimal PriceUpperBound { get; set; }
        [JobFieldMapping]
        public string PictureName { get; set; }
        [JobFieldMapping]
        public DateTime? LastSold { get; set; }
        [JobFieldMapping]
        public string ExtendedDescription { get; set; }
        [JobFieldMapping]
        public string SubDescription1 { get; set; }
        [JobFieldMapping]
        public string SubDescription2 { get; set; }
        [JobFieldMapping]
        public string SubDescription3 { get; set; }
        /// <summary>
        /// Typed as string here, while POA_ItemModel holds UnitOfMeasure as an int.
        /// </summary>
        [JobFieldMapping]
        public string UnitOfMeasure { get; set; }
        [JobFieldMapping]
        public int SubCategoryID { get; set; }
        [JobFieldMapping]
        public bool QuantityEntryNotAllowed { get; set; }
        [JobFieldMapping]
        public bool PriceMustBeEntered { get; set; }
        /// <summary>
        /// BlockSalesType is an int in this model but an enum in Worksheet321Model, although both
        /// map to the same Item column name.
        /// </summary>
        [JobFieldMapping]
        public string BlockSalesReason { get; set; }
        [JobFieldMapping]
        public DateTime? BlockSalesAfterDate { get; set; }
        [JobFieldMapping]
        public double Weight { get; set; }
        [JobFieldMapping]
        public bool Taxable { get; set; }
        [JobFieldMapping]
        public DateTime? BlockSalesBeforeDate { get; set; }
        [JobFieldMapping]
        public decimal LastCost { get; set; }
        [JobFieldMapping]
        public decimal ReplacementCost { get; set; }
        [JobFieldMapping]
        public bool WebItem { get; set; }
        [JobFieldMapping]
        public int BlockSalesType { get; set; }
        [JobFieldMapping]
        public int BlockSalesScheduleID { get; set; }
        [JobFieldMapping]
        public int SaleType { get; set; }
        [JobFieldMapping]
        public int SaleScheduleID { get; set; }
        [JobFieldMapping]
        public bool Consignment { get; set; }
        [JobFieldMapping]
        public bool Inactive { get; set; }
        [JobFieldMapping]
        public DateTime? LastCounted { get; set; }
        [JobFieldMapping]
        public bool DoNotOrder { get; set; }
        [JobFieldMapping]
        public decimal MSRP { get; set; }
        [JobFieldMapping]
        public DateTime DateCreated { get; set; }
        [JobFieldMapping]
        public string Content { get; set; }
        [JobFieldMapping]
        public string UsuallyShip { get; set; }
        [JobFieldMapping]
        public string NumberFormat { get; set; }
        /// <summary>
        /// Nullable bools allow a third, unset state alongside true and false.
        /// </summary>
        [JobFieldMapping]
        public bool? ItemCannotBeRet { get; set; }
        [JobFieldMapping]
        public bool? ItemCannotBeSold { get; set; }
        [JobFieldMapping]
        public bool? IsAutogenerated { get; set; }
        [JobFieldMapping]
        public bool IsGlobalvoucher { get; set; }
        [JobFieldMapping]
        public bool? DeleteZeroBalanceEntry { get; set; }
        [JobFieldMapping]
        public int TenderID { get; set; }

        /// <summary>
        /// Two instances count as equal when they share ItemSyncGuid and StoreID, even if every
        /// other field differs. List methods that rely on Equals, such as Contains, IndexOf and
        /// Remove, therefore treat them as the same entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for any other type, including Worksheet251Model, which also
            // maps to Item. Such comparisons return false.
            var result = (obj as Worksheet261Model);
            if (result == null)
            {
                return false;
            }
            return ItemSyncGuid == result.ItemSyncGuid && StoreID == result.StoreID;
        }
    }
}
