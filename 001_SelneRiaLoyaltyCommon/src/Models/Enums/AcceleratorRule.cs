using System.ComponentModel;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models.Helper;

namespace SelneRia.Loyalty.Common.Models.Enums
{
    /// <summary>
    /// An enumerator to set the accelerator rules
    /// </summary>
    public enum AcceleratorRule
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
        [Rule(Types = new[] { (int)AcceleratorType.HappyHour }, ValueType = typeof(HappyHour), DefaultValue = "Sunday/0/0/0", IsMultiple = true, IsMandatory = true)]
        HappyHour = 1,

        /// <summary>
        /// The Promos
        /// </summary>
        [Description("Promo")]
        [LocalizedDescription("Promo_Description")]
        [Rule(Types = new[] { (int)AcceleratorType.Promo }, ValueType = typeof(Promo), IsMultiple = true, IsMandatory = true)]
        Promo = 2,

        /// <summary>
        /// The Sales
        /// </summary>
        [Description("Sales")]
        [LocalizedDescription("Sales_Description")]
        [Rule(Types = new[] { (int)AcceleratorType.Sales }, ValueType = typeof(Sales), DefaultValue = "0/0", IsMultiple = true, IsMandatory = true)]
        Sales = 3,

        /// <summary>
        /// The Clubs
        /// </summary>
        [Description("Club")]
        [LocalizedDescription("Club_Description")]
        [Rule(Types = new[] { (int)AcceleratorType.Club }, ValueType = typeof(Club), DefaultValue = "00000000-0000-0000-0000-000000000000/0", IsMultiple = true, IsMandatory = true)]
        Club = 4,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        Customer,
        Promotional,
        Recurring,
        SpendLevel,
        [Description("Club")]
        [LocalizedDescription("Club_Description")]
        [Rule(Types = new[] { (int)AcceleratorType.Club }, ValueType = typeof(Club), DefaultValue = "00000000-0000-0000-0000-000000000000/0", IsMultiple = true, IsMandatory = true)]
        ClubIncentive = Club,
        [Description("Sales")]
        [LocalizedDescription("Sales_Description")]
        [Rule(Types = new[] { (int)AcceleratorType.Sales }, ValueType = typeof(Sales), DefaultValue = "0/0", IsMultiple = true, IsMandatory = true)]
        SalesIncentive = Sales
    }
}
