using System;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using System.Linq;

namespace ZenvoZo
{
    /// <summary>
    /// Plain holder for one sale's values, with no logic. No constructor or initializer sets the
    /// get-only properties, so they always keep their defaults (false, null, zero). PropertyCopier
    /// skips them because CanWrite is false. The number and totals that PelvoRio compares from one
    /// sale to the next can be set.
    /// </summary>
    public class TransactionValue
    {
        #region Calculation Property

        /// <summary>
        /// Gets a value that determines whether a transaction has at least one voucher item
        /// </summary>
        public bool Transaction_HasVoucherItem { get; }

        public IShippingAddress Transaction_ShipTo { get; }

        public bool IsOrder { get; }

        public IBatch BatchCurrent { get; set; }

        public ObservableCollectionEx<ITransactionItem> TransactionItemCollection { get; set; }
        public ObservableCollectionEx<ITransactionSalesTax> TransactionSalesTaxTotalsCollection { get; set; }
        public ObservableCollectionEx<ITenderEntry> TenderEntryCollection { get; set; }
        /// <summary>
        /// Get-only, like the other totals below, so it stays at zero. Only settable values such as
        /// Transaction_Balance and Transaction_Change can be copied in.
        /// </summary>
        public decimal Transaction_SalesTaxTotal { get; }

        /// <summary>
        /// Gets/sets the TransactionType Object.
        /// </summary>
        public TransactionType Transaction_TransactionType { get; set; }

        /// <summary>
        /// Gets/sets the number of the transaction
        /// </summary>
        public int Transaction_Number { get; set; }

        /// <summary>
        /// Gets/sets the ReferenceNumber for the gift cert
        /// </summary>
        public string Transaction_ReferenceNumber { get; set; }

        /// <summary>
        /// Gets or Sets the Comment
        /// </summary>
        public string Transaction_Comment { get; set; }

        /// <summary>
        /// Gets/sets the RecallType.
        /// </summary>
        public RecallType RecallType { get; set; }

        /// <summary>
        /// Get the current tender enty on the sale screen
        /// </summary>
        public ITenderEntry SelectedTenderEntry { get; set; }

        public bool IsOnHold { get; set; }

        public decimal Transaction_Change { get; set; }
        public ITender Transaction_TenderChange { get; set; }

        public decimal Transaction_Total { get; set; }

        /// <summary>
        /// Gets/sets the RoundingError from performing tender on a tender basis.
        /// </summary>
        public decimal Transaction_TenderRoundingError { get; set; }

        public decimal Transaction_SubTotal { get; set; }
        public decimal Transaction_Commission { get; }
        public decimal Transaction_TotalTendered { get; set; }

        public decimal Transaction_RoundingError { get; }
        public decimal Transaction_DebitSurcharge { get; }
        public decimal Transaction_TotalVouchers { get; }
        public decimal Transaction_CashBackSurchargeTotal { get; }
        public decimal Transaction_COGS { get; }
        public decimal Transaction_VouchersSold { get; }
        public decimal Transaction_Balance { get; set; }
        public decimal Transaction_DiscountTotal { get; }

        public DateTime Transaction_Time { get; set; }

        /// <summary>
        /// ---------RowLevel Return-----------
        /// Gets/sets whether the transaction is a return
        /// </summary>
        public bool Transaction_IsReturn { get; set; }

        /// <summary>
        /// ---------RowLevel Return-----------
        /// Gets/sets the ReasonCode Object.
        /// </summary>
        public IReasonCode Transaction_ReturnReasonCode { get; set; }

        public decimal Order_PreviousDeposit { get; set; }
        public decimal Order_AdditionalDeposit { get; }
        public decimal Order_RemainingBalance { get; }
        public decimal Order_DepositOverride { get; set; }

        public bool Transaction_IsRecbraneNiader { get; set; }
        public OrderSaveType OrderSaveType { get; set; }
        /// <summary>
        /// Nullable, so no amount entered (null) stays distinct from an amount of zero.
        /// </summary>
        public decimal? PaymentAmount { get; set; }

        public IItemTax TransactionItemTax { get; set; }

        public decimal Transaction_Savings { get; }

        #endregion ReadOnly Property

        #region ReadWriteProperty For CalVM

        public bool IsOverrideDeposit { get; set; }
        public bool IsPreviousOverrideDeposit { get; set; }

        public decimal Transaction_TotalWillBeTendered { get; set; }


        #endregion
        public bool IsOfflineMode { get; }

        public bool Transaction_HasFoodStampItem { get; }

        public decimal Transaction_FoodStampsAmount { get; set; }
        /// <summary>
        /// This is a float while the other amounts are decimal. Copying needs an exact type match,
        /// so a decimal property with this name elsewhere is not copied here.
        /// </summary>
        public float AccountPayment_Amount { get; set; }

        public decimal AccountTender_Amount { get; }

        public double Item_QuantityMultiply { get; set; }
        public bool CanPrintReceipt { get; set; }
        public bool Transaction_IsReturnMode { get; set; }
        public int Number { get; set; }

        public bool IsCashierOverride { get; set; }
        public decimal Order_TotalPurchased { get; }
        public decimal Order_PickupTotalPurchased { get; }
        public decimal Order_PickupTotalAmountDue { get; set; }
        public decimal Order_PickupTotalDeposit { get; set; }
        public decimal TotalManuallyDiscount { get; }
        public bool Transaction_IsCancel { get; set; }

        /// <summary>
        /// No setter, so this flag is always false on this type.
        /// </summary>
        public bool Configuration_POS_PreventSaleOfInactiveItems { get; }

    }
}
