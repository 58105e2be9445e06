using System;
using MELDADEX.Central.Communication.Helpers;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// This is the PurchaseOrder header. The constructor gives it a new SyncGuid, which then
    /// identifies the order across the pending and final versions.
    /// </summary>
    [JobTableMapping(Table="PurchaseOrder")]
    public class WorksheetOrderHeaderModel : WorksheetModelBase, IWorksheetOrderModelBase, ISynchronizableModel
    {
        public WorksheetOrderHeaderModel()
        {
            SyncGuid = SyncGuidHelpers.GenerateSyncGuid();
        }


        [JobFieldMapping]
        public string PONumber { get; set; }
        [JobFieldMapping]
        public DateTime DateCreated { get; set; }
        [JobFieldMapping]
        public string To { get; set; }
        [JobFieldMapping]
        public string ShipTo { get; set; }
        [JobFieldMapping]
        public string Requisitioner { get; set; }
        [JobFieldMapping]
        public string ShipVia { get; set; }
        [JobFieldMapping]
        public string FOBPoint { get; set; }
        [JobFieldMapping]
        public string Terms { get; set; }
        [JobFieldMapping]
        public double TaxRate { get; set; }
        [JobFieldMapping]
        public decimal Shipping { get; set; }
        [JobFieldMapping]
        public string Freight { get; set; }
        [JobFieldMapping]
        public DateTime RequiredDate { get; set; }
        [JobFieldMapping]
        public string ConfirmingTo { get; set; }

        /// <summary>
        /// These three IDs have no mapping on this model. The PurchaseOrder row carries ShipVia and
        /// Terms as text instead, while the POD_Order header maps the IDs.
        /// </summary>
        public int PurchaserID { get; set; }
        public int ShipViaID { get; set; }
        public int PayTermID { get; set; }
        /// <summary>
        /// SupplierID will change before confirmation, need to use SupplierSyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "SupplierID")]
        public int SupplierID { get; set; }
        /// <summary>
        /// SupplierSyncGuid is nullable, so a missing supplier reference shows up as null and not
        /// as an empty guid.
        /// </summary>
        public Guid? SupplierSyncGuid { get; set; }

        [JobFieldMapping]
        public string Remarks { get; set; }

        /// <summary>
        /// CurrencyID will change before confirmation, need to use CurrencySyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping(Field = "CurrencyID")]
        public int CurrencyID { get; set; }
        public Guid? CurrencySyncGuid { get; set; }

        [JobFieldMapping]
        public double ExchangeRate { get; set; }

        /// <summary>
        /// Only used for X reference
        /// </summary>
        [JobFieldMapping]
        public decimal OtherFees { get; set; }

        /// <summary>
        /// for POA
        /// </summary>
        public int MasterPOID { get; set; }
        /// <summary>
        /// Only the MasterPO text is mapped. MasterPOID above has no mapping and is not read from
        /// the table.
        /// </summary>
        [JobFieldMapping]
        public string MasterPO { get; set; }
        /// <summary>
        /// SyncGuid wont be changed between pending orders and final version POs
        /// </summary>
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid SyncGuid { get; set; }
        [JobFieldMapping]
        public int StoreID { get; set; }

        [JobFieldMapping]
        public short POType { get; set; }

        /// <summary>
        /// OtherStoreID is nullable, so a NULL column maps to null and not to store 0.
        /// </summary>
        [JobFieldMapping(Field = "OtherStoreID")]
        public Int32? OtherStoreID { get; set; }

        /// <summary>
        /// ID will change before confirmation, need to use SyncGuid to query after confirmation
        /// </summary>
        [JobFieldMapping]
        public int ID { get; set; }
        
        /// <summary>
        /// WorksheetID ties this header back to the worksheet that produced it.
        /// </summary>
        [JobFieldMapping]
        public int WorksheetID { get; set; }
    }
}
