using System;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.Central.Communication.Helpers;
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// OrderEntry comes from table [PurchaseOrderEntry] by Worksheet Head ID
    /// </summary>
    [JobTableMapping(Table = "PurchaseOrderEntry")]
    public class WorksheetOrderEntryModel : WorksheetModelBase, IWorksheetOrderModelBase, ISynchronizableModel
    {

        /// <summary>
        /// Each new entry gets its own SyncGuid here. That value stays the same between the pending
        /// order and the final PO, so it must be set before the model is mapped or saved.
        /// </summary>
        public WorksheetOrderEntryModel()
        {
            SyncGuid = SyncGuidHelpers.GenerateSyncGuid();
        }


        [JobFieldMapping]
        public int ID { get; set; }
        [JobFieldMapping]
        public string ItemDescription { get; set; }
        [JobFieldMapping]
        public double QuantityOrdered { get; set; }

        /// <summary>
        /// ItemID will change before confirmation, need to use ItemSyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "ItemID")]
        public int ItemID { get; set; }
        /// <summary>
        /// This property has no JobFieldMapping, so table mapping neither reads nor writes it. Per
        /// the ItemID note, it is the key for finding the item after confirmation.
        /// </summary>
        public Guid ItemSyncGuID { get; set; }
        /// <summary>
        /// DetailID has no JobFieldMapping and stays outside table mapping.
        /// </summary>
        public int DetailID { get; set; }
        [JobFieldMapping]
        public string OrderNumber { get; set; }
        [JobFieldMapping]
        public decimal Price { get; set; }
        [JobFieldMapping]
        public int StoreID { get; set; }
        [JobFieldMapping]
        public double TaxRate { get; set; }

        [JobFieldMapping]
        public int ItemTaxID { get; set; }
        /// <summary>
        /// ItemTaxSyncGuid has no mapping, unlike the mapped ItemTaxID above it.
        /// </summary>
        public Guid ItemTaxSyncGuid { get; set; }
        /// <summary>
        /// SyncGuid wont be changed between pending orders and final version POs
        /// </summary>
        [JobFieldMapping(Field="SyncGuid")]
        public Guid SyncGuid { get; set; }
        /// <summary>
        /// PurchaseOrderID will change before confirmation, need to use PurchaseOrderSyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "PurchaseOrderID")]
        public int PurchaseOrderID { get; set; }
        /// <summary>
        /// PurchaseOrderSyncGuid has no mapping. Per the note above, it is the key for finding the
        /// parent order after confirmation.
        /// </summary>
        public Guid PurchaseOrderSyncGuid { get; set; }

    }

    /// <summary>
    /// This is the extended header in POD_Order. Unlike WorksheetOrderHeaderModel, it maps
    /// PurchaserID, ShipViaID and PayTermID as IDs instead of text.
    /// </summary>
    [JobTableMapping(Table = "POD_Order")]
    public class WorksheetOrderHeaderExtended : WorksheetModelBase, IWorksheetOrderModelBase, ISynchronizableModel
    {
        public WorksheetOrderHeaderExtended()
        {
            SyncGuid = SyncGuidHelpers.GenerateSyncGuid();
        }

        [JobFieldMapping]
        public string Comment { get; set; }
        [JobFieldMapping]
        public DateTime DateCreated { get; set; }
        [JobFieldMapping]
        public DateTime OrderDate { get; set; }
        [JobFieldMapping]
        public DateTime RequiredDate { get; set; }

        /// <summary>
        /// PODOrderId will change before confirmation, need to use RmsOrderSyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "ID")]
        public int PODOrderId { get; set; }
        /// <summary>
        /// RmsOrderSyncGuid has no mapping, so it is never filled from the ID or RmsID columns.
        /// </summary>
        public Guid RmsOrderSyncGuid { get; set; }
        [JobFieldMapping(Field = "RmsID")]
        public int RmsID { get; set; }

        [JobFieldMapping]
        public int DocType { get; set; }
        [JobFieldMapping]
        public int DocSource { get; set; }
        [JobFieldMapping]
        public int DocOption { get; set; }
        [JobFieldMapping]
        public string Number { get; set; }

        /// <summary>
        /// The supplier and currency sync guids are nullable, so a header can exist without either
        /// reference resolved.
        /// </summary>
        public Guid? SupplierSyncGuid { get; set; }
        [JobFieldMapping(Field = "SupplierID")]
        public int SupplierID { get; set; }
        [JobFieldMapping]
        public string AddrTo { get; set; }
        [JobFieldMapping]
        public string ShipTo { get; set; }
        [JobFieldMapping(Field = "PurchaserID")]
        public int PurchaserID { get; set; }
        [JobFieldMapping(Field = "ShipViaID")]
        public int ShipViaID { get; set; }
        [JobFieldMapping(Field = "PayTermID")]
        public int PayTermID { get; set; }
        [JobFieldMapping]
        public string Requisitioner { get; set; }
        [JobFieldMapping]
        public string FOBPoint { get; set; }
        [JobFieldMapping]
        public string Freight { get; set; }
        [JobFieldMapping]
        public decimal TotalAmount { get; set; }
        [JobFieldMapping]
        public decimal TotalTax { get; set; }
        /// <summary>
        /// SyncGuid wont be changed between pending orders and final version POs
        /// </summary>
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid SyncGuid { get; set; }
        [JobFieldMapping]
        public int StoreID { get; set; }
        [JobFieldMapping(Field = "CurrencyID")]
        public int CurrencyID { get; set; }
        public Guid? CurrencySyncGuid { get; set; }
        [JobFieldMapping]
        public double ExchangeRate { get; set; }
    }

    [JobTableMapping(Table = "POD_OrderEntry")]
    public class WorksheetOrderEntryExtended : WorksheetModelBase, IWorksheetOrderModelBase, ISynchronizableModel
    {
        public WorksheetOrderEntryExtended()
        {
            SyncGuid = SyncGuidHelpers.GenerateSyncGuid();
            // A parameterless entry is an ordinary line: EntryType 2, and LineType left at its
            // default 0 (sale). This matches new WorksheetOrderEntryExtended(false).
            EntryType = 2;
        }
        public WorksheetOrderEntryExtended(bool isCharge)
        {
            SyncGuid = SyncGuidHelpers.GenerateSyncGuid();
            // EntryType and LineType must change together. A charge gets EntryType 3 with LineType
            // 1, and any other line gets EntryType 2 with LineType 0.
            EntryType = isCharge ? 3 : 2;
            LineType = isCharge ? 1 : 0;
        }
        /// <summary>
        /// SyncGuid wont be changed between pending orders and final version POs
        /// </summary>
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid SyncGuid { get; set; }
        [JobFieldMapping]
        public int ID { get; set; }
        [JobFieldMapping]
        public int StoreID { get; set; }

        /// <summary>
        /// RmsID will change before confirmation, need to use RmsSyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "RmsID")]
        public int RmsID { get; set; }
        /// <summary>
        /// RmsSyncGuid, OrderSyncGuid and EntrySyncGuid have no mapping. They hold the stable keys
        /// for the matching int IDs, which change before confirmation.
        /// </summary>
        public Guid RmsSyncGuid { get; set; }

        /// <summary>
        /// OrderID will change before confirmation, need to use OrderSyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "OrderID")]
        public int OrderID { get; set; }
        public Guid OrderSyncGuid { get; set; }

        /// <summary>
        /// EntryID will change before confirmation, need to use EntrySyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "EntryID")]
        public int EntryID { get; set; }
        public Guid EntrySyncGuid { get; set; }

        /// <summary>
        /// 1 = charge, 0 = sale
        /// </summary>
        [JobFieldMapping]
        public int LineType { get; set; }

        [JobFieldMapping]
        public int EntryType { get; set; }
        [JobFieldMapping]
        public string OrderNumber { get; set; }
        [JobFieldMapping]
        public string Description { get; set; }
        [JobFieldMapping]
        public double Quantity { get; set; }
        [JobFieldMapping]
        public decimal UnitCost { get; set; }
        [JobFieldMapping]
        public double TaxRate { get; set; }

        [JobFieldMapping(Field = "ItemTaxID")]
        public int ItemTaxID { get; set; }
        /// <summary>
        /// ItemTaxSyncGuid has no mapping, while ItemTaxID is mapped to its column.
        /// </summary>
        public Guid ItemTaxSyncGuid { get; set; }
    }



}
