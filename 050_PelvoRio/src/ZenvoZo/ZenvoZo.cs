/*
 * Supplies the reflection-based copier and the flat snapshot type that the controller compares
 * between posts. PropertyCopier pairs each public property of the source's runtime type with a
 * writable public property of the target that has the same name and exact type, then assigns the
 * value. TransactionValue is the target of that copy. Its members declared with only a getter can
 * never receive a value this way, so after a copy they hold their type defaults.
 */
using System;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Enumerations;
using System.Reflection;

namespace ZenvoZo
{
    public class Helpers
    {
        /// <summary>
        /// Properties are read from the runtime types of the two instances, not from TParent and
        /// TChild, so only public properties of those concrete classes are considered.
        /// </summary>
        public class PropertyCopier<TParent, TChild> where TParent : class where TChild : class
        {
            /// <summary>
            /// Neither argument may be null, because calling GetType on a null instance throws
            /// NullReferenceException.
            /// </summary>
            public static void Copy(TParent parent, TChild child)
            {
                // The nested scan over both property lists is repeated on every copy, with no
                // caching of the reflection results.
                var parentProperties = parent.GetType().GetProperties();
                var childProperties = child.GetType().GetProperties();

                foreach (var parentProperty in parentProperties)
                {
                    foreach (var childProperty in childProperties)
                    {
                        // Matching needs the same name and the identical property type, so a
                        // decimal? source and a decimal target of the same name are not paired,
                        // and a target without a setter is skipped.
                        if (parentProperty.Name == childProperty.Name && parentProperty.PropertyType == childProperty.PropertyType && childProperty.CanWrite)
                        {
                            // The value read from the source is assigned as is, with no
                            // conversion.
                            childProperty.SetValue(child, parentProperty.GetValue(parent));
                            // Stopping at the first match means each source property fills at most
                            // one target property.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A plain property bag with no equality override; the controller compares its members one by
    /// one instead of whole instances.
    /// </summary>
    public class TransactionValue
    {
        public string Transaction_ReferenceNumber { get; set; }
        public string Transaction_Comment { get; set; }
        public IItemTax TransactionItemTax { get; set; }

        /// <summary>
        /// Getter-only auto-properties such as this one are not writable, so PropertyCopier skips
        /// them and they stay false or zero after a copy.
        /// </summary>
        public bool Transaction_HasVoucherItem { get; }
        public decimal Transaction_SalesTaxTotal { get; }
        public TransactionType Transaction_TransactionType { get; set; }
        public bool Transaction_IsCancel { get; set; }
        public IReasonCode Transaction_ReturnReasonCode { get; set; }
        public ObservableCollectionEx<ITransactionSalesTax> TransactionSalesTaxTotalsCollection { get; set; }
        /// <summary>
        /// If no matching source property is copied, this stays null, and the SequenceEqual call in
        /// the controller then throws ArgumentNullException.
        /// </summary>
        public ObservableCollectionEx<ITransactionItem> TransactionItemCollection { get; set; }
        public ObservableCollectionEx<ITenderEntry> TenderEntryCollection { get; set; }
        public IShippingAddress Transaction_ShipTo { get; }
        public bool IsOrder { get; }
        public bool IsOnHold { get; set; }
        public IBatch BatchCurrent { get; set; }

        public decimal Transaction_Change { get; set; }
        public ITender Transaction_TenderChange { get; set; }
        public decimal Transaction_Total { get; }
        public decimal Transaction_TenderRoundingError { get; set; }
        public decimal Transaction_SubTotal { get; }
        public decimal Transaction_Commission { get; }
        public decimal Transaction_TotalTendered { get; }
        public decimal Transaction_RoundingError { get; }
        public decimal Transaction_DebitSurcharge { get; }
        public decimal Transaction_TotalVouchers { get; }
        public decimal Transaction_CashBackSurchargeTotal { get; }
        public decimal Transaction_COGS { get; }
        public decimal Transaction_VouchersSold { get; }
        public decimal Transaction_Balance { get; set; }
        public decimal Transaction_DiscountTotal { get; }
        /// <summary>
        /// Two snapshots must differ here to count as duplicates, so two posts with identical times
        /// are never reported unless test mode is armed.
        /// </summary>
        public DateTime Transaction_Time { get; set; }
        public bool Transaction_IsReturn { get; set; }
        /// <summary>
        /// Zero is shown as (NONE) in the duplicate message and the log file name, and any other
        /// value n appears as (n).
        /// </summary>
        public int Transaction_Number { get; set; }

        public decimal Order_PreviousDeposit { get; set; } // Holds the prior deposit amounts
        public decimal Order_AdditionalDeposit { get; } // Holds the amount of any deposit made on a sales order
        public decimal Order_RemainingBalance { get; } // Holds the remaining balance
        public decimal Order_DepositOverride { get; set; }
        /// <summary>
        /// Starts as false, and a copy overwrites it only when the source has a bool property with
        /// exactly this name.
        /// </summary>
        public bool Transaction_IsRecbraneNiader { get; set; } = false;
        public OrderSaveType OrderSaveType { get; set; }
        public decimal? PaymentAmount { get; set; }

        public decimal Transaction_Savings { get; }
        public bool IsOverrideDeposit { get; set; }
        public bool IsPreviousOverrideDeposit { get; set; }
        public decimal Transaction_TotalWillBeTendered { get; set; }
        public bool IsOfflineMode { get;}
        public bool Transaction_HasFoodStampItem { get; }
        public decimal Transaction_FoodStampsAmount { get; set; }
        public float AccountPayment_Amount { get; set; }
        public decimal AccountTender_Amount { get; }
        public double Item_QuantityMultiply { get; set; }
        public bool CanPrintReceipt { get; set; }
        public bool Transaction_IsReturnMode { get; set; }
        public int Number { get; }
        public bool IsCashierOverride { get; set; }
        public decimal Order_TotalPurchased { get; }
        public decimal Order_PickupTotalPurchased { get; }
        public decimal Order_PickupTotalAmountDue { get; set; }
        public decimal Order_PickupTotalDeposit { get; set; }
        public decimal TotalManuallyDiscount { get; }
        public RecallType RecallType { get; set; }

        public ITenderEntry SelectedTenderEntry { get; set; }
        public bool Configuration_POS_PreventSaleOfInactiveItems { get; }
    }
}
