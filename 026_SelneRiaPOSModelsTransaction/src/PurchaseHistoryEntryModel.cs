/*
 * One line of a stored transaction with no logic: item, price, tax, quantity, reason-code and
 * sales-rep fields, where an integer ID often sits beside a loaded object, such as
 * DiscountReasonCodeID and DiscountReasonCode. The IDs and objects are separate auto-properties,
 * so setting one never updates the other. Extra data comes through the BaseExtendableModel base,
 * typed by IPurchaseHistoryEntryExt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class PurchaseHistoryEntryModel : BaseExtendableModel<IPurchaseHistoryEntryExt>, IPurchaseHistoryEntry
    {
        public ITransactionItem TransactionItem { get; set; }
        public decimal Commission { get; set; }
        public decimal Cost { get; set; }
        public decimal FullPrice { get; set; }
        public int StoreID { get; set; }
        [Key]
        public int ID { get; set; }
        public int TransactionNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public int ItemID { get; set; }
        public decimal Price { get; set; }
        public PriceSource PriceSource { get; set; }
        public double Quantity { get; set; }
        public int SalesRepID { get; set; }
        public bool Taxable { get; set; }
        public int DetailID { get; set; }
        public string Comment { get; set; }
        public int DiscountReasonCodeID { get; set; }
        public int ReturnReasonCodeID { get; set; }
        public int TaxChangeReasonCodeID { get; set; }
        public decimal SalesTax { get; set; }
        public int QuantityDiscountID { get; set; }
        public ItemType ItemType { get; set; }
        /// <summary>
        /// Nullable, unlike Quantity, so an unset computed quantity stays distinct from zero.
        /// </summary>
        public double? ComputedQuantity { get; set; }
        /// <summary>
        /// Also nullable, so a missing time is null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? TransactionTime { get; set; }
        public bool IsAddMoney { get; set; }
        public int VoucherID { get; set; }
        public decimal QuantityOnOrder { get; set; }
        public decimal QuantityRTD { get; set; }
        public decimal QuantityPurchased { get; set; }
        public IReasonCode DiscountReasonCode { get; set; }
        public IReasonCode ReturnReasonCode { get; set; }
        /// <summary>
        /// Pairs with TaxChangeReasonCodeID, although its name drops the Code suffix.
        /// </summary>
        public IReasonCode TaxChangeReason { get; set; }
        public ISalesRep SalesRep { get; set; }
        public IItem Item { get; set; }
        /// <summary>
        /// No collection is created here; each stays null until a caller assigns one.
        /// </summary>
        public ObservableCollection<ITaxEntry> TaxEntryCollection { get; set; }
        public ISerial Serial { get; set; }
        /// <summary>
        /// The three serial number strings sit beside the Serial object and are not filled from it.
        /// </summary>
        public string SerialNumber1 { get; set; }
        public string SerialNumber2 { get; set; }
        public string SerialNumber3 { get; set; }
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public IVoucher Voucher { get; set; }
        public decimal BasePrice { get; set; }
        public int ItemTaxID { get; set; }
        public string ExtendedDescription { get; set; }
    }
}
