namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    #endregion

    /// <summary>
    /// Factory Interface for Coupon
    /// </summary>
    [InterfaceMetadata(
            Name: "ICouponFactory",
            DisplayName: "ICouponFactory",
            ID: "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Factory")]
    public interface ICouponFactory : IFactory<ICoupon>, IReadOnlyFactory<ICoupon>
    {
        /// <summary>
        /// Validates the coupon number.
        /// </summary>
        /// <param name="couponNumber">The coupon number.</param>
        /// <returns></returns>
        bool ValidateNumber(string couponNumber);

        /// <summary>
        /// Gets a coupon by coupon number
        /// </summary>
        /// <param name="couponNumber"></param>
        /// <returns>ICoupon if found otherwise null</returns>
        ICoupon GetByNumber(string couponNumber);
    }
}
