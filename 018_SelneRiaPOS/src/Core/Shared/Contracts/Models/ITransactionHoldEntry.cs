/*
 * Describes one held line: item and detail ids, description and comment, several double
 * quantities, decimal Price and FullPrice with a PriceSource, serial and voucher data, reason-code
 * ids and a tax id. Besides IModel and INotifyPropertyChanged it implements
 * IExtendableModel<ITransactionHoldEntryExt>. TransactionHoldID is an int like
 * ITransactionHold.ID, and EntryKey is a string that sits next to the int ID marked [Key].
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("ITransactionHoldEntry", "ITransactionHoldEntry", "D5FF50D2-5247-4E5D-9716-F145FF7FC05D", true, false, "Model")]
    public interface ITransactionHoldEntry : IModel, IExtendableModel<ITransactionHoldEntryExt>, INotifyPropertyChanged
    {
        #region member description comments

        /// <summary>
        /// Gets or sets ID as Key.
        /// </summary>
        [Key]
        int ID { get; set; }

        string EntryKey { get; set; }

        int StoreID { get; set; }

        int TransactionHoldID { get; set; }

        int RecallID { get; set; }

        string Description { get; set; }

        /// <summary>
        /// Quantities here are double, while ITransactionItem.QuantityPurchased is decimal, so
        /// moving values between the two needs an explicit conversion.
        /// </summary>
        double QuantityPurchased { get; set; }

        double QuantityOnOrder { get; set; }

        double QuantityRTD { get; set; }

        double QuantityReserved { get; set; }

        decimal Price { get; set; }

        decimal FullPrice { get; set; }

        PriceSource PriceSource { get; set; }

        string Comment { get; set; }

        int DetailID { get; set; }

        bool Taxable { get; set; }

        int ItemID { get; set; }

        int SalesRepID { get; set; }

        string SerialNumber1 { get; set; }

        string SerialNumber2 { get; set; }

        string SerialNumber3 { get; set; }

        string VoucherNumber { get; set; }

        /// <summary>
        /// VoucherExpirationDate and TransactionTime are nullable here, unlike
        /// ITransactionHold.TransactionTime, so null is a valid value that readers must handle.
        /// </summary>
        DateTime? VoucherExpirationDate { get; set; }

        int DiscountReasonCodeID { get; set; }

        int ReturnReasonCodeID { get; set; }

        int TaxChangeReasonCodeID { get; set; }

        int ItemTaxID { get; set; }

        double ComponentQuantityReserved { get; set; }

        DateTime? TransactionTime { get; set; }

        bool IsAddMoney { get; set; }

        int VoucherID { get; set; }

        string ExtendedDescription { get; set; }
        #endregion
    }
}
