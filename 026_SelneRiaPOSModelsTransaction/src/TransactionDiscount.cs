/*
 * Holds one discount on a transaction as a type plus an amount, and derives read-only flags from
 * the type. Callers can then ask whether Discount is a percentage or a price-level choice without
 * testing each enum member themselves.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class TransactionDiscount : BaseModel, ITransactionDiscountMethod
    {
        #region Properties

        public TransactionDiscountType DiscountType { get; set; }
        /// <summary>
        /// Computed on every read from the enum member's name, so renaming a
        /// TransactionDiscountType member changes this text.
        /// </summary>
        public string DiscountName { get { return DiscountType.ToString(); } }
        public decimal Discount { get; set; }

        public bool IsPercentDiscount
        {
            get
            {
                // True for exactly these four types; every other type gives false.
                if (DiscountType == TransactionDiscountType.DISCOUNT_PERCENT
                    || DiscountType == TransactionDiscountType.FIXED_PERCENT
                    || DiscountType == TransactionDiscountType.RETURN_PERCENT
                    || DiscountType == TransactionDiscountType.DISCOUNTED_PRICE_PERCENT)
                    return true;

                return false;
            }
        }
        public bool IsPriceLevelDiscount
        {
            get
            {
                // No type is in both this set and the percent set, so at most one of the two flags
                // is true.
                if (DiscountType == TransactionDiscountType.RETAILPRICELEVEL
                    || DiscountType == TransactionDiscountType.WHOLESALELEVEL
                    || DiscountType == TransactionDiscountType.DISCOUNTEDPRICELEVEL)
                    return true;
                return false;
            }
        }

        #endregion
    }
}
