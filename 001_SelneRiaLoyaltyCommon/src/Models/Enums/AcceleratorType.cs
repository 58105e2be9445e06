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

        // Members the loyalty engine and managers use.
        Customer,
        Promotional,
        Recurring,
        SpendLevel
    }
}
