/*
 * Lists the kinds of rule a loyalty program can have. Each kind carries a display description, a
 * key for the localized description, and a Rule attribute. The Rule attribute gives the value type
 * and may also give a default value and say whether the rule is mandatory or can occur more than
 * once. The later members give a second name to the same numeric values. Each of these repeats its
 * target's attributes, and the set must stay identical for the two names to describe a rule the
 * same way.
 */
using System;
using System.ComponentModel;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models.Helper;

namespace SelneRia.Loyalty.Common.Models.Enums
{
    /// <summary>
    /// An enumerator to set the loyalty rules
    /// </summary>
    public enum LoyaltyRule
    {
        /// <summary>
        /// The None
        /// </summary>
        [Description("")]
        [LocalizedDescription("")]
        None = 0,

        /// <summary>
        /// The Effective Date
        /// </summary>
        [Description("Effective Date")]
        [LocalizedDescription("EffectiveDate_Description")]
        [Rule(ValueType = typeof(EffectiveDate))]
        EfectiveDate = 1,

        /// <summary>
        /// The Collection Schedule
        /// </summary>
        [Description("Collection Schedule")]
        [LocalizedDescription("CollectionSchedule_Description")]
        [Rule(ValueType = typeof(CollectionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true, IsMultiple = true)]
        CollectionSchedule = 2,

        /// <summary>
        /// The Redemption Schedule
        /// </summary>
        [Description("Redemption Schedule")]
        [LocalizedDescription("RedemptionSchedule_Description")]
        [Rule(ValueType = typeof(RedemptionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true)]
        RedemptionSchedule = 3,

        /// <summary>
        /// The Require Confirmation
        /// </summary>
        [Description("Require Confirmation")]
        [LocalizedDescription("RequireConfirmation_Description")]
        [Rule(ValueType = typeof(Boolean))]
        RequireConfirmation = 4,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        Schedule,
        /// <summary>
        /// Has the same value as EfectiveDate, which is 1. When a value maps to more than one name,
        /// .NET does not say which name ToString returns, so the attributes here must match
        /// EfectiveDate's.
        /// </summary>
        [Description("Effective Date")]
        [LocalizedDescription("EffectiveDate_Description")]
        [Rule(ValueType = typeof(EffectiveDate))]
        GroupName = EfectiveDate,
        /// <summary>
        /// Keeps IsMultiple = true like CollectionSchedule, so a program may have more than one
        /// collection schedule under either name.
        /// </summary>
        [Description("Collection Schedule")]
        [LocalizedDescription("CollectionSchedule_Description")]
        [Rule(ValueType = typeof(CollectionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true, IsMultiple = true)]
        CollectionScheduleId = CollectionSchedule,
        /// <summary>
        /// Has no IsMultiple, matching RedemptionSchedule, which limits a program to one redemption
        /// schedule.
        /// </summary>
        [Description("Redemption Schedule")]
        [LocalizedDescription("RedemptionSchedule_Description")]
        [Rule(ValueType = typeof(RedemptionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true)]
        RedeemScheduleId = RedemptionSchedule,
        /// <summary>
        /// Shares value 4 with RequireConfirmation, whose value type is Boolean.
        /// </summary>
        [Description("Require Confirmation")]
        [LocalizedDescription("RequireConfirmation_Description")]
        [Rule(ValueType = typeof(Boolean))]
        RequiredConfirm = RequireConfirmation,
        /// <summary>
        /// A second alias of EfectiveDate, so value 1 has three names that carry identical
        /// attributes.
        /// </summary>
        [Description("Effective Date")]
        [LocalizedDescription("EffectiveDate_Description")]
        [Rule(ValueType = typeof(EffectiveDate))]
        ProgramPeriod = EfectiveDate,
        /// <summary>
        /// One of three aliases of CollectionSchedule, with value 2; all must keep the same
        /// mandatory, multiple and default settings.
        /// </summary>
        [Description("Collection Schedule")]
        [LocalizedDescription("CollectionSchedule_Description")]
        [Rule(ValueType = typeof(CollectionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true, IsMultiple = true)]
        Collection = CollectionSchedule,
        /// <summary>
        /// Its value is 2, the same as CollectionSchedule, despite the different naming style.
        /// </summary>
        [Description("Collection Schedule")]
        [LocalizedDescription("CollectionSchedule_Description")]
        [Rule(ValueType = typeof(CollectionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true, IsMultiple = true)]
        POINT_COLLECTION = CollectionSchedule,
        /// <summary>
        /// One of three names for value 3, along with RedeemScheduleId and RedemptionScheduleId.
        /// </summary>
        [Description("Redemption Schedule")]
        [LocalizedDescription("RedemptionSchedule_Description")]
        [Rule(ValueType = typeof(RedemptionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true)]
        Redemption = RedemptionSchedule,
        /// <summary>
        /// Ends the enum. Schedule, which has no explicit value, follows RequireConfirmation = 4
        /// and so gets 5, and none of the aliases collide with it.
        /// </summary>
        [Description("Redemption Schedule")]
        [LocalizedDescription("RedemptionSchedule_Description")]
        [Rule(ValueType = typeof(RedemptionScheduleModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMandatory = true)]
        RedemptionScheduleId = RedemptionSchedule
    }
}
