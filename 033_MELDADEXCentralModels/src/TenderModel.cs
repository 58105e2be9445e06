/*
 * Holds one tender type's settings, from limits, fees and rounding to validation lines and
 * verification options. It also carries the tender's denominations and joins store-group
 * association through Stores and an IsPrimaryEntity that always returns true.
 */
using System;
using MELDADEX.Central.Models.Enums;
using System.Collections.Generic;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A tender type (the Tender table).
    /// </summary>
    public class TenderModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        /// <summary>
        /// CurrencyID and the Currency text are stored separately and are not kept in step here.
        /// </summary>
        public int CurrencyID { get; set; }
        public string Currency { get; set; }
        public int HQID { get; set; }
        public bool PrinterValidation { get; set; }
        public int ID { get; set; }
        /// <summary>
        /// The denomination list starts null and is not created here. Each entry carries its own
        /// TenderID, and nothing here checks that it matches ID.
        /// </summary>
        public List<TenderDenominationsModel> tenderDenomination { get; set; }
        public AdditionalDetailType AdditionalDetailType { get; set; }
        public bool AllowMultipleEntries { get; set; }
        public decimal CashBackFee { get; set; }
        public decimal CashBackLimit { get; set; }
        public string Code { get; set; }
        public decimal DebitSurcharge { get; set; }
        public string Description { get; set; }
        public int DisplayOrder { get; set; }
        public bool DoNotPopCashDrawer { get; set; }
        public string GLAccount { get; set; }
        public bool Inactive { get; set; }
        public decimal MaximumAmount { get; set; }
        public bool PreventOverTendering { get; set; }
        public decimal RoundToValue { get; set; }
        public short ScanCode { get; set; }
        public bool SignatureRequired { get; set; }
        public bool SupportCashBack { get; set; }
        public string ValidationLine1 { get; set; }
        public string ValidationLine2 { get; set; }
        public string ValidationLine3 { get; set; }
        public string ValidationMask { get; set; }
        public int VerificationType { get; set; }
        public bool VerifyViaEDC { get; set; }
        /// <summary>
        /// Stores is a delegate invoked to get the IDs; it is null until assigned.
        /// </summary>
        public Func<IEnumerable<int>> Stores { get; set; }
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;
    }
}
