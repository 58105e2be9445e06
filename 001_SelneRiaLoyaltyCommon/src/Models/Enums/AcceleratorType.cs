using System.ComponentModel;

using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.Common.Helpers;

namespace SelneRia.Loyalty.Common.Models.Enums
{
    /// <summary>
    /// An enumerator to set the accelerator types
    /// </summary>
    public enum AcceleratorType
    {
        /// <summary>
        /// The None
        /// </summary>
        [Description("")]
        [LocalizedDescription("")]
        None = 0,

        /// <summary>
        /// The Happy Hours
        /// </summary>
        [Description("Happy Hour")]
        [LocalizedDescription("HappyHour_Description")]
        HappyHour = 1,

        /// <summary>
        /// The Promos
        /// </summary>
        [Description("Promo")]
        [LocalizedDescription("Promo_Description")]
        Promo = 2,

        /// <summary>
        /// The Sales
        /// </summary>
        [Description("Sales")]
        [LocalizedDescription("Sales_Description")]
        Sales = 3,

        /// <summary>
        /// The Clubs
        /// </summary>
        [Description("Club")]
        [LocalizedDescription("Club_Description")]
        Club = 4,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        Customer,
        Promotional,
        Recurring,
        SpendLevel
    }
}
