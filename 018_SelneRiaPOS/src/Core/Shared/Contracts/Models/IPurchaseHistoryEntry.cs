/*
 * Sold line of a transaction: item, description and lookup code, cost, and full, base and final
 * price with PriceSource. It also holds quantities, tax data, reason codes, serial and voucher
 * details, and extension data through IExtendableModel<IPurchaseHistoryEntryExt>.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using BaseClasses;
    using Enumerations;
    using MetaData;

    [InterfaceMetadata("IPurchaseHistoryEntry",
                       "IPurchaseHistoryEntry",
                       "3b43d9dd-68d6-495d-9855-21466d7ee730",
                       true,
                       false,
                       "Model")]
    public interface IPurchaseHistoryEntry : IModel, IExtendableModel<IPurchaseHistoryEntryExt>
    {
        ITransactionItem TransactionItem { get; set; }
        decimal Commission { get; set; }
        decimal Cost { get; set; }
        decimal FullPrice { get; set; }
        int StoreID { get; set; }
        /// <summary>
        /// ID alone carries the data-annotation Key.
        /// </summary>
        [Key]
        int ID { get; set; }
        int TransactionNumber { get; set; }
        string ReferenceNumber { get; set; }
        int ItemID { get; set; }
        decimal Price { get; set; }
        PriceSource PriceSource { get; set; }
        /// <summary>
        /// Quantity is a double and ComputedQuantity a nullable double, while QuantityOnOrder,
        /// QuantityRTD and QuantityPurchased are decimal, so mixing them needs explicit conversion.
        /// </summary>
        double Quantity { get; set; }
        int SalesRepID { get; set; }
        /// <summary>
        /// Taxable is a bool here, unlike the int Taxable on IOrderEntry.
        /// </summary>
        bool Taxable { get; set; }
        int DetailID { get; set; }
        string Comment { get; set; }
        int DiscountReasonCodeID { get; set; }
        int ReturnReasonCodeID { get; set; }
        int TaxChangeReasonCodeID { get; set; }
        decimal SalesTax { get; set; }
        /// <summary>
        /// This is an id only; the matching quantity discount is not exposed as an object here.
        /// </summary>
        int QuantityDiscountID { get; set; }
        ItemType ItemType { get; set; }
        double? ComputedQuantity { get; set; }
        DateTime? TransactionTime { get; set; }
        bool IsAddMoney { get; set; }
        int VoucherID { get; set; }
        decimal QuantityOnOrder { get; set; }
        decimal QuantityRTD { get; set; }
        decimal QuantityPurchased { get; set; }
        IReasonCode DiscountReasonCode { get; set; }
        IReasonCode ReturnReasonCode { get; set; }
        IReasonCode TaxChangeReason { get; set; }
        ISalesRep SalesRep { get; set; }
        IItem Item { get; set; }
        ObservableCollection<ITaxEntry> TaxEntryCollection { get; set; }
        /// <summary>
        /// Serial holds an ISerial object, while SerialNumber1 to 3 hold plain strings; the
        /// contract keeps them separately.
        /// </summary>
        ISerial Serial { get; set; }
        string SerialNumber1 { get; set; }
        string SerialNumber2 { get; set; }
        string SerialNumber3 { get; set; }
        string ItemLookupCode { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Voucher is the object form next to VoucherID and IsAddMoney above.
        /// </summary>
        IVoucher Voucher { get; set; }
        decimal BasePrice { get; set; }
        int ItemTaxID { get; set; }

        string ExtendedDescription { get; set; }
    }
}
