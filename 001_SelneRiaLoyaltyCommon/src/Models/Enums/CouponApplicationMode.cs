namespace SelneRia.Loyalty.Common.Models.Enums
{
    /// <summary>
    /// Coupon Application Mode
    /// </summary>
    public enum CouponApplicationMode
    {
        /// <summary>
        /// The discount option
        /// </summary>
        Discount = 1,
        /// <summary>
        /// The reward item charge option
        /// </summary>
        RewardItemCharge = 2
    }
}
