namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using System;
    using SelneRia.POS.Core.Shared.Enumerations;
    using MetaData;
    #endregion

    /// <summary>
    ///     Model Interface for Coupon
    /// </summary>
    [InterfaceMetadata(
             Name : "ICoupon",
             DisplayName : "ICoupon",
             ID : "5B7DFF48-1C68-49F4-A5DC-E9CF2838321E",
             Singleton : true,
             DoSortProperties : false,
             CategoryName : "Model")]
    public interface ICoupon : IModel
    {
        /// <summary>
        ///     Gets or sets the coupon ID.
        /// </summary>
        /// <value>The coupon ID.</value>
        int ID { get; set; }

        /// <summary>
        ///     Gets or sets the coupon number.
        /// </summary>
        /// <value>The coupon number.</value>
        string CouponNumber { get; set; }

        /// <summary>
        ///     Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        string AccountNumber { get; set; }

        /// <summary>
        ///     Gets or sets the transaction number.
        /// </summary>
        /// <value>The transaction number.</value>
        Nullable<int> TransactionNumber { get; set; }

        /// <summary>
        ///     Gets or sets the coupon value.
        /// </summary>
        /// <value>The coupon value.</value>
        Nullable<decimal> CouponValue { get; set; }

        /// <summary>
        ///     Gets or sets the type of the discount.
        /// </summary>
        /// <value>The type of the discount.</value>
        CouponDiscountType DiscountType { get; set; }

        /// <summary>
        ///     Gets or sets the issued on.
        /// </summary>
        /// <value>The issued on.</value>
        Nullable<DateTime> IssuedOn { get; set; }

        /// <summary>
        ///     Gets or sets the issued at store ID.
        /// </summary>
        /// <value>The issued at store ID.</value>
        Nullable<int> IssuedAtStoreID { get; set; }

        /// <summary>
        ///     Gets or sets the valid from.
        /// </summary>
        /// <value>The valid from.</value>
        Nullable<DateTime> ValidFrom { get; set; }

        /// <summary>
        ///     Gets or sets the valid through.
        /// </summary>
        /// <value>The valid through.</value>
        Nullable<DateTime> ValidThrough { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [multi use].
        /// </summary>
        /// <value><c>true</c> if [multi use]; otherwise, <c>false</c>.</value>
        bool MultiUse { get; set; }

        /// <summary>
        ///     Gets or sets the is redeemed.
        /// </summary>
        /// <value>The is redeemed.</value>
        Nullable<bool> IsRedeemed { get; set; }

        /// <summary>
        ///     Gets or sets the redeemed on.
        /// </summary>
        /// <value>The redeemed on.</value>
        Nullable<DateTime> RedeemedOn { get; set; }

        /// <summary>
        ///     Gets or sets the redeemed at store ID.
        /// </summary>
        /// <value>The redeemed at store ID.</value>
        Nullable<int> RedeemedAtStoreID { get; set; }

        /// <summary>
        ///     Gets or sets the redeemed transaction number.
        /// </summary>
        /// <value>The redeemed transaction number.</value>
        Nullable<int> RedeemedTransactionNumber { get; set; }

        /// <summary>
        ///     Gets or sets the application method.
        /// </summary>
        /// <value>The application method.</value>
        CouponApplicationMethod ApplicationMethod { get; set; }

        /// <summary>
        ///     Gets or sets the application scope.
        /// </summary>
        /// <value>The application scope.</value>
        CouponApplicationScope ApplicationScope { get; set; }

        /// <summary>
        ///     Gets or sets the application code.
        /// </summary>
        /// <value>The application code.</value>
        string ApplicationCode { get; set; }

        /// <summary>
        ///     Gets or sets the maximum count.
        /// </summary>
        /// <value>The maximum count.</value>
        int MaxCount { get; set; }

        /// <summary>
        ///     Gets or sets the last update.
        /// </summary>
        /// <value>The last update.</value>
        Nullable<System.DateTime> LastUpdate { get; set; }
    }
}
