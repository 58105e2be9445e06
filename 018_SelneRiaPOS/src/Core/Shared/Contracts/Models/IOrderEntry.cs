/*
 * Order line contract: the item and description, cost, and full, base and final price with their
 * PriceSource. It also holds quantities on order and ready, reason code ids with their objects,
 * tax entries, and extension data through IExtendableModel<IOrderEntryExt>.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using BaseClasses;
    using Enumerations;

    public interface IOrderEntry : IModel, IExtendableModel<IOrderEntryExt>
    {
        decimal Cost { get; set; }
        int StoreID { get; set; }
        /// <summary>
        /// ID alone carries the data-annotation Key; StoreID and OrderID are not part of it.
        /// </summary>
        [Key]
        int ID { get; set; }
        int OrderID { get; set; }
        int ItemID { get; set; }
        decimal FullPrice { get; set; }
        decimal BasePrice { get; set; }
        PriceSource PriceSource { get; set; }
        decimal Price { get; set; }
        /// <summary>
        /// Quantities are double while prices are decimal, so multiplying them needs an explicit
        /// conversion.
        /// </summary>
        double QuantityOnOrder { get; set; }
        int SalesRepID { get; set; }
        /// <summary>
        /// Taxable is an int here, while IOrder.Taxable and IPurchaseHistoryEntry.Taxable are bool,
        /// so values do not copy across without conversion.
        /// </summary>
        int Taxable { get; set; }
        int DetailID { get; set; }
        string Description { get; set; }
        double QuantityRTD { get; set; }
        DateTime LastUpdated { get; set; }
        string Comment { get; set; }
        int DiscountReasonCodeID { get; set; }
        int ReturnReasonCodeID { get; set; }
        int TaxChangeReasonCodeID { get; set; }
        DateTime? TransactionTime { get; set; }
        bool IsAddMoney { get; set; }
        int VoucherID { get; set; }
        IReasonCode DiscountReasonCode { get; set; }
        IReasonCode ReturnReasonCode { get; set; }
        IReasonCode TaxChangeReason { get; set; }
        ISalesRep SalesRep { get; set; }
        IItem Item { get; set; }
        ObservableCollection<ITaxEntry> TaxEntryCollection { get; set; }
        bool IsRecallWorkOrder { get; set; }
        ITransactionItem TransactionItem { get; set; }

        string ExtendedDescription { get; set; }
    }
}
