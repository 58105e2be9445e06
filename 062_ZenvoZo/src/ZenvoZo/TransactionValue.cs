using SelneRia.POS.Contracts;
using SelneRia.POS.Contracts.CoreInterfaces;
using SelneRia.POS.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Data.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Models;
using SelneRia.POS.Core.Shared.Services.LayawayBillPayment;
using System;
using SelneRia.POS.Core.Shared.Contracts.DataAccess.Models;
namespace ZenvoZo
{
    /// <summary>
    /// Names and types mirror those on the transaction so the property copier can match them; a
    /// property whose name or type differs, even decimal against decimal?, is left at its default.
    /// </summary>
    public class TransactionValue
    {
        /// <summary>
        /// This class has no constructor or initializers, so every get-only property here, this one
        /// included, always holds its default (false, 0 or null) in the log.
        /// </summary>
        public bool Transaction_HasVoucherItem { get; }
        //
        // Summary:
        //     Gets the shipping address of the this transaction.
        public IShippingAddress Transaction_ShipTo { get; }
        /// <summary>
        /// Always false in the log for the same reason, even for orders.
        /// </summary>
        public bool IsOrder { get; }
        /// <summary>
        /// Settable reference properties hold the transaction's live objects; serializing them
        /// walks into whatever those objects expose.
        /// </summary>
        public IBatch BatchCurrent { get; set; }
        /// <summary>
        /// These collections are the transaction's own instances; an exception from any item while
        /// serializing sends the whole log to the JSON fallback.
        /// </summary>
        public ObservableCollectionEx<ITransactionItem> TransactionItemCollection { get; set; }
        public ObservableCollectionEx<ITransactionSalesTax> TransactionSalesTaxTotalsCollection { get; set; }
        public ObservableCollectionEx<ITenderEntry> TenderEntryCollection { get; set; }
        /// <summary>
        /// Get-only, so always 0 in the log. The same holds for Transaction_Total,
        /// Transaction_SubTotal, Transaction_TotalTendered and the other get-only totals below;
        /// only settable amounts such as Transaction_Balance and Transaction_Change carry real
        /// figures.
        /// </summary>
        public decimal Transaction_SalesTaxTotal { get; }
        /// <summary>
        /// Json.NET writes enums as their numeric value unless a string converter is configured.
        /// </summary>
        public TransactionType Transaction_TransactionType { get; set; }
        /// <summary>
        /// The log file name reads this number from the transaction itself, where 0 becomes
        /// "(NONE)".
        /// </summary>
        public int Transaction_Number { get; set; }
        public string Transaction_ReferenceNumber { get; set; }
        public string Transaction_Comment { get; set; }
        /// <summary>
        /// Written as a number in JSON, like the other enum properties.
        /// </summary>
        public RecallType RecallType { get; set; }
        /// <summary>
        /// Same object as the transaction's selected tender entry; null here when the transaction
        /// has none.
        /// </summary>
        public ITenderEntry SelectedTenderEntry { get; set; }
        /// <summary>
        /// Settable, so unlike IsOrder it carries the transaction's real value.
        /// </summary>
        public bool IsOnHold { get; set; }
        //
        // Summary:
        //     Gets or sets the change of the this transaction.
        public decimal Transaction_Change { get; set; }
        //
        // Summary:
        //     Gets or sets the Tender of the change of the this transaction.
        public ITender Transaction_TenderChange { get; set; }
        //
        // Summary:
        //     Gets the total of the this transaction.
        public decimal Transaction_Total { get; }
        //
        // Summary:
        //     Gets or sets the tender rounding error of the this transaction.
        public decimal Transaction_TenderRoundingError { get; set; }
        //
        // Summary:
        //     Gets the Sub Total of the this transaction.
        public decimal Transaction_SubTotal { get; }
        //
        // Summary:
        //     Gets the commission of the this transaction.
        public decimal Transaction_Commission { get; }
        //
        // Summary:
        //     Gets the amount of the total tendered of the this transaction.
        public decimal Transaction_TotalTendered { get; }
        //
        // Summary:
        //     Gets the rounding error of the this transaction.
        public decimal Transaction_RoundingError { get; }
        //
        // Summary:
        //     Gets the amount of the surcharge of the debit of the this transaction.
        public decimal Transaction_DebitSurcharge { get; }
        //
        // Summary:
        //     Gets the amount of the total Vouchers of the this transaction.
        public decimal Transaction_TotalVouchers { get; }
        //
        // Summary:
        //     Gets the amount of the surcharge of the cash back total of the this transaction.
        public decimal Transaction_CashBackSurchargeTotal { get; }
        //
        // Summary:
        //     Gets the amount of the cost of goods sold of the this transaction.
        public decimal Transaction_COGS { get; }
        //
        // Summary:
        //     Gets the amount of the vouchers sold of the this transaction.
        public decimal Transaction_VouchersSold { get; }
        //
        // Summary:
        //     Gets or sets the balance of the this transaction.
        public decimal Transaction_Balance { get; set; }
        //
        // Summary:
        //     Gets the discount total of the this transaction.
        public decimal Transaction_DiscountTotal { get; }
        //
        // Summary:
        //     Gets or sets the time that this transaction is posted/executed.
        public DateTime Transaction_Time { get; set; }
        //
        // Summary:
        //     Gets or sets a value indicating whether this transaction is a return transaction.
        public bool Transaction_IsReturn { get; set; }
        //
        // Summary:
        //     Gets or sets the reason code of the return of the this transaction.
        public IReasonCode Transaction_ReturnReasonCode { get; set; }
        //
        // Summary:
        //     Gets or sets the order's previous deposit.
        public decimal Order_PreviousDeposit { get; set; }
        //
        // Summary:
        //     Gets the order's additional deposit.
        public decimal Order_AdditionalDeposit { get; }
        //
        // Summary:
        //     Gets the order's remaining balance.
        public decimal Order_RemainingBalance { get; }
        //
        // Summary:
        //     Gets or sets the order's deposit override value.
        public decimal Order_DepositOverride { get; set; }
        //
        // Summary:
        //     Gets or sets a value indicating whether this instance is recalled order.
        public bool Transaction_IsRecbraneNiader { get; set; }
        //
        // Summary:
        //     Save with Cancel or Save with HOLD
        public OrderSaveType OrderSaveType { get; set; }
        //
        // Summary:
        //     Gets or sets the payment amount.
        public decimal? PaymentAmount { get; set; }
        //
        // Summary:
        //     (Only for JSON Serialization) Only for Json serialization for inner object.
        public IItemTax TransactionItemTax { get; set; }
        //
        // Summary:
        //     Gets the amount of the total savings of the all the items in the this transaction.
        public decimal Transaction_Savings { get; }
        //
        // Summary:
        //     Gets or sets a value indicating whether this instance is a orverride deposit.
        public bool IsOverrideDeposit { get; set; }
        //
        // Summary:
        //     Gets or sets a value indicating whether this instance has previous overrided
        //     deposit.
        public bool IsPreviousOverrideDeposit { get; set; }
        //
        // Summary:
        //     Gets or sets the amount of the total that will be tendered of the this transaction.
        public decimal Transaction_TotalWillBeTendered { get; set; }
        //
        // Summary:
        //     Gets a value indicating whether this instance is offline mode of the this transaction.
        public bool IsOfflineMode { get; }
        //
        // Summary:
        //     Gets a value indicating whether this instance has food stamp items of the this
        //     transaction.
        public bool Transaction_HasFoodStampItem { get; }
        //
        // Summary:
        //     Gets or sets the amount of the total determined for eligible food stamps products
        public decimal Transaction_FoodStampsAmount { get; set; }
        //
        // Summary:
        //     (Only for JSON Serialization) ToString issue
        public float AccountPayment_Amount { get; set; }
        //
        // Summary:
        //     (Only for JSON Serialization) DisplayValue issue.
        public decimal AccountTender_Amount { get; }
        //
        // Summary:
        //     (Only for JSON Serialization).
        public double Item_QuantityMultiply { get; set; }
        //
        // Summary:
        //     (Only for JSON Serialization)
        public bool CanPrintReceipt { get; set; }
        //
        // Summary:
        //     (Only for JSON Serialization)
        public bool Transaction_IsReturnMode { get; set; }
        //
        // Summary:
        //     (Only for JSON Serialization) Because it is a read-only property.
        public int Number { get; }
        //
        // Summary:
        //     Gets or sets whether this transaction is performed by cashier override.
        public bool IsCashierOverride { get; set; }

        /// <summary>
        /// Gets or sets the order's total purchased products.
        /// </summary>
        /// <value>The order's total purchased.</value>
        public decimal Order_TotalPurchased { get; }

        //
        // Summary:
        //     Gets total purchased products in order pickup
        public decimal Order_PickupTotalPurchased { get; }
        //
        // Summary:
        //     Gets amount due in order pickup
        public decimal Order_PickupTotalAmountDue { get; set; }
        //
        // Summary:
        //     Gets amount due in order pickup
        public decimal Order_PickupTotalDeposit { get; set; }
        //
        // Summary:
        //     (Only for JSON Serialization).
        public decimal TotalManuallyDiscount { get; }
        //
        // Summary:
        //     (Only for JSON Serialization) show Cancel button
        public bool Transaction_IsCancel { get; set; }
        //
        // Summary:
        //     Gets or sets if System will check Inactive Item when users add item to transaction
        public bool Configuration_POS_PreventSaleOfInactiveItems { get; }

    }
}
