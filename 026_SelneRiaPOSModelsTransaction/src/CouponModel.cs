/*
 * Describes one coupon: its number and owning account, how and where it applies through the coupon
 * enumerations, its value and discount type, issue and redemption details, validity window and use
 * limits. Most of the details are nullable, so an unissued or unredeemed coupon leaves them null
 * rather than zero.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class CouponModel : BaseModel, ICoupon
    {
        [Key]
        // Explicitly defined
        public int ID { get; set; }
        public string AccountNumber { get; set; }
        public string ApplicationCode { get; set; }
        public CouponApplicationMethod ApplicationMethod { get; set; }
        public CouponApplicationScope ApplicationScope { get; set; }
        public string CouponNumber { get; set; }
        public decimal? CouponValue { get; set; }
        public CouponDiscountType DiscountType { get; set; }
        public bool? IsRedeemed { get; set; }
        public int? IssuedAtStoreID { get; set; }
        public DateTime? IssuedOn { get; set; }
        public DateTime? LastUpdate { get; set; }
        /// <summary>
        /// MaxCount and MultiUse are not nullable, so they always hold a value, which is 0 or false
        /// when never set.
        /// </summary>
        public int MaxCount { get; set; }
        public bool MultiUse { get; set; }
        public int? RedeemedAtStoreID { get; set; }
        public DateTime? RedeemedOn { get; set; }
        public int? RedeemedTransactionNumber { get; set; }
        public int? TransactionNumber { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidThrough { get; set; }

    }
}
