/*
 * Defines the enumerations for a loyalty program's point collection and redemption: the kind of
 * collection, the rules a collection can carry, the kind of redemption, the rules a redemption can
 * carry, and rounding modes. Members carry a Description text and a LocalizedDescription resource
 * key. Most members of the two rule enums also carry a Rule attribute; its arguments can give a
 * value type, a default text, mandatory and multiple flags, a maximum, and a Types list of integer
 * values from the matching type enum. Those integer lists tie each rule enum to its type enum, so
 * the numbers of the type members are part of the rules' data. Many names are extra names for an
 * existing number and repeat the attributes of the member they share it with.
 */
using System;
using System.ComponentModel;
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models.Helper;
using SelneRia.Loyalty.Common.PosModels;

namespace SelneRia.Loyalty.Common.Models.Enums
{
    /// <summary>
    /// Members without an initializer number on from the one before: None is 0, PricePoints 1,
    /// BasketPoints 2, QuantityPoints 3, then Action 4 through PurchaseIncentive 7. Every member
    /// after those is set to 1, 2 or 3 and adds no new number.
    /// </summary>
    public enum PointCollectionType
    {
        /// <summary>
        /// None has a LocalizedDescription but no Description attribute, so a lookup of the
        /// Description text finds none for it.
        /// </summary>
        [LocalizedDescription("")]
        None,

        /// <summary>
        /// The Rule attributes in PointCollectionRule refer to this member as (int)PricePoints,
        /// that is 1, so renumbering it would change which collection types those rules list.
        /// </summary>
        [Description("Price Points")]
        [LocalizedDescription("PricePoints_Description")]
        PricePoints,

        /// <summary>
        /// BasketPoints (2) is listed on its own only by PointsPerBasketValue and its alias
        /// BasketRule; the other lists that hold 2 pair it with 1.
        /// </summary>
        [Description("Basket Points")]
        [LocalizedDescription("BasketPoints_Description")]
        BasketPoints,

        /// <summary>
        /// QuantityPoints (3) appears with PricePoints in the PointsPerUnit Types list, but not in
        /// the Exclude-for rules, whose lists hold { 1, 2 }.
        /// </summary>
        [Description("Quantiy Points")]
        [LocalizedDescription("QuantityPoints_Description")]
        QuantityPoints,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        Action,
        /// <summary>
        /// Complex, Default and PurchaseIncentive, like Action, get numbers of their own (5, 6, 7)
        /// and carry no attributes, so neither text lookup finds anything for them and no Rule
        /// Types list in this file names them.
        /// </summary>
        Complex,
        Default,
        PurchaseIncentive,
        /// <summary>
        /// Percentual equals PricePoints (1), so the two are one value at run time: a variable
        /// holding either compares equal to both, and Enum.ToString or Enum.GetName may return
        /// either name; with the attributes repeated, the texts read from whichever field comes
        /// back are the same.
        /// </summary>
        [Description("Price Points")]
        [LocalizedDescription("PricePoints_Description")]
        Percentual = PricePoints,
        [Description("Basket Points")]
        [LocalizedDescription("BasketPoints_Description")]
        BasketPercentual = BasketPoints,
        [Description("Quantiy Points")]
        [LocalizedDescription("QuantityPoints_Description")]
        FixedQuantity = QuantityPoints,
        /// <summary>
        /// Items is a third name for 1, after PricePoints and Percentual; Cash and Visits below do
        /// the same for 2 and 3, so each of those numbers has three names in this enum.
        /// </summary>
        [Description("Price Points")]
        [LocalizedDescription("PricePoints_Description")]
        Items = PricePoints,
        [Description("Basket Points")]
        [LocalizedDescription("BasketPoints_Description")]
        Cash = BasketPoints,
        [Description("Quantiy Points")]
        [LocalizedDescription("QuantityPoints_Description")]
        Visits = QuantityPoints
    }

    /// <summary>
    /// Members number from 0 in declaration order up to PointsPerBasketValue at 24. The eight
    /// members without attributes after it take 25 to 32 by position, from ExcludeLoyaltyReward 25
    /// to BeverageSubTotalInTicket 32, and every member after those is an explicit alias of one of
    /// 1 to 24.
    /// </summary>
    public enum PointCollectionRule
    {
        /// <summary>
        /// None is 0, the value of a PointCollectionRule field that was never set, and has no Rule
        /// attribute.
        /// </summary>
        [Description("None")]
        [LocalizedDescription("None_Description")]
        None,

        /// <summary>
        /// This rule sets no Types list and is marked IsMultiple; its ValueType,
        /// IncentiveGroupModel, is shared with ExcludeItemIncentiveGroup, so the two differ only in
        /// member and texts.
        /// </summary>
        [Description("Include item incentive group(s)")]
        [LocalizedDescription("IncludeItemIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        IncludeItemIncentiveGroup,

        [Description("Include customer group(s)")]
        [LocalizedDescription("IncludeCustomerGroup_Description")]
        [Rule(ValueType = typeof(CustomerGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        IncludeCustomerGroup,

        [Description("Exclude item incentive group(s)")]
        [LocalizedDescription("ExcludeItemIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ExcludeItemIncentiveGroup,

        [Description("Exclude customer group(s)")]
        [LocalizedDescription("ExcludeCustomerGroup_Description")]
        [Rule(ValueType = typeof(CustomerGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ExcludeCustomerGroup,

        /// <summary>
        /// Types casts the collection-type members to int, giving { 1, 3 }; since Percentual,
        /// Items, FixedQuantity and Visits share those numbers, this list covers them too. With
        /// PointsPerBasketValue, this is one of two original members here marked IsMandatory.
        /// </summary>
        [Description("Points per unit")]
        [LocalizedDescription("PointsPerUnit_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.QuantityPoints }, DefaultValue = "1.00", IsMandatory = true)]
        PointsPerUnit,

        /// <summary>
        /// In typeof(Rounding) the name resolves to the Rounding enum at the end of this file,
        /// because typeof only looks up types; the bare Rounding in PointsRounding = Rounding
        /// further down is this enum's own member, 6.
        /// </summary>
        [Description("Rounding")]
        [LocalizedDescription("Rounding_Description")]
        [Rule(ValueType = typeof(Rounding), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints }, DefaultValue = "1.00")]
        Rounding,

        /// <summary>
        /// MinimumPurchase lists only PricePoints (1), the narrowest Types list among the
        /// decimal-valued rules here.
        /// </summary>
        [Description("Minimum purchase")]
        [LocalizedDescription("MinimumPurchase_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints }, DefaultValue = "0.00")]
        MinimumPurchase,

        [Description("New Customer Bonus Points")]
        [LocalizedDescription("NewCustomerBonusPoints_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints }, DefaultValue = "0.00")]
        NewCustomerBonusPoints,

        /// <summary>
        /// Maximum = 4 is set together with IsMultiple; only this member and its alias Accelerator
        /// set a Maximum in this file.
        /// </summary>
        [Description("Include accelerators")]
        [LocalizedDescription("IncludeAccelerators_Description")]
        [Rule(ValueType = typeof(AcceleratorModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true, Maximum = 4)]
        IncludeAccelerators,

        /// <summary>
        /// The Exclude-for rules from ExcludeForDiscounted to ExcludeForWorkOrders (10 to 18) carry
        /// a Rule with Types { 1, 2 } and no ValueType. The exception is ExcludeForRedemption (15),
        /// whose Rule() sets no arguments.
        /// </summary>
        [Description("Exclude for Discounted")]
        [LocalizedDescription("ExcludeForDiscounted_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForDiscounted,

        [Description("Exclude for Non-inventory")]
        [LocalizedDescription("ExcludeForNonInventory_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForNonInventory,

        [Description("Exclude for Charges")]
        [LocalizedDescription("ExcludeForCharges_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForCharges,

        [Description("Exclude for not priced")]
        [LocalizedDescription("ExcludeForNotPriced_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForNotPriced,

        [Description("Exclude for vouchers")]
        [LocalizedDescription("ExcludeForVouchers_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForVouchers,

        [Description("Exclude for Redemption")]
        [LocalizedDescription("ExcludeForRedemption_Description")]
        [Rule()]
        ExcludeForRedemption,

        [Description("Exclude for layaways")]
        [LocalizedDescription("ExcludeForLayaways_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForLayaways,

        [Description("Exclude for backorders")]
        [LocalizedDescription("ExcludeForBackorders_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForBackorders,

        [Description("Exclude for work orders")]
        [LocalizedDescription("ExcludeForWorkOrders_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeForWorkOrders,

        /// <summary>
        /// ExcludeCustomersWithDiscounts (19), ExcludeCustomersWithPriceLevels (20) and
        /// ExcludeEmployees (21) use Rule() with no arguments, so they set no ValueType, Types list
        /// or DefaultValue.
        /// </summary>
        [Description("Exclude customers with Discounts")]
        [LocalizedDescription("ExcludeCustomersWithDiscounts_Description")]
        [Rule()]
        ExcludeCustomersWithDiscounts,

        [Description("Exclude customers with Price levels")]
        [LocalizedDescription("ExcludeCustomersWithPriceLevels_Description")]
        [Rule()]
        ExcludeCustomersWithPriceLevels,

        [Description("Exclude employees")]
        [LocalizedDescription("ExcludeEmployees_Description")]
        [Rule()]
        ExcludeEmployees,

        /// <summary>
        /// SaveCollectedPointsAsItemComment (22) lists only PricePoints (1);
        /// ShowCollectedPointsDetail (23) after it uses a bare Rule().
        /// </summary>
        [Description("Save collected points as item comment")]
        [LocalizedDescription("SaveCollectedPointsAsItemComment_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints })]
        SaveCollectedPointsAsItemComment,

        [Description("Show collected points detail")]
        [LocalizedDescription("ShowCollectedPointsDetail_Description")]
        [Rule()]
        ShowCollectedPointsDetail,

        /// <summary>
        /// PointsPerBasketValue (24) is both IsMandatory and IsMultiple. As with Rounding,
        /// typeof(PointsPerBasketValue) names a type of that name, not this member, since typeof
        /// only resolves types.
        /// </summary>
        [Description("Points per Basket Value")]
        [LocalizedDescription("PointsPerBasketValue_Description")]
        [Rule(ValueType = typeof(PointsPerBasketValue), Types = new[] { (int)PointCollectionType.BasketPoints }, IsMandatory = true, IsMultiple = true, DefaultValue = "10/1")]
        PointsPerBasketValue,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        ExcludeLoyaltyReward,
        /// <summary>
        /// These members take their numbers from their position after PointsPerBasketValue, so
        /// ExcludeManualPriceItem is 26. Inserting a rule above or between them shifts each later
        /// one by one, and any value held as a number would then name a different member.
        /// </summary>
        ExcludeManualPriceItem,
        ExcludeMixAndMatch,
        SalesTransaction,
        SalesInvoice,
        Return,
        FoodSubTotalInTicket,
        BeverageSubTotalInTicket,
        /// <summary>
        /// IncentiveGroup is 1, the number of IncludeItemIncentiveGroup; IncentiveGroupId and
        /// ActionIncentiveGroup further down are also 1, so four names share that number and
        /// casting 1 to PointCollectionRule gives a value equal to all of them.
        /// </summary>
        [Description("Include item incentive group(s)")]
        [LocalizedDescription("IncludeItemIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        IncentiveGroup = IncludeItemIncentiveGroup,
        [Description("Include customer group(s)")]
        [LocalizedDescription("IncludeCustomerGroup_Description")]
        [Rule(ValueType = typeof(CustomerGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        CustomerGroup = IncludeCustomerGroup,
        /// <summary>
        /// IncentiveGroupExclusion and ExceptIncentiveGroup are both 3, the number of
        /// ExcludeItemIncentiveGroup; ExceptCustomerGroup does the same for ExcludeCustomerGroup
        /// (4).
        /// </summary>
        [Description("Exclude item incentive group(s)")]
        [LocalizedDescription("ExcludeItemIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        IncentiveGroupExclusion = ExcludeItemIncentiveGroup,
        /// <summary>
        /// Point and PercentValue, at the end of the enum, are both 5, the number of PointsPerUnit,
        /// and repeat its Types { 1, 3 } and its IsMandatory flag.
        /// </summary>
        [Description("Points per unit")]
        [LocalizedDescription("PointsPerUnit_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.QuantityPoints }, DefaultValue = "1.00", IsMandatory = true)]
        Point = PointsPerUnit,
        [Description("New Customer Bonus Points")]
        [LocalizedDescription("NewCustomerBonusPoints_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints }, DefaultValue = "0.00")]
        DynamicReward = NewCustomerBonusPoints,
        [Description("Include accelerators")]
        [LocalizedDescription("IncludeAccelerators_Description")]
        [Rule(ValueType = typeof(AcceleratorModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true, Maximum = 4)]
        Accelerator = IncludeAccelerators,
        /// <summary>
        /// ExcnclusdeOnDiscount and ExcludeDiscounted are both 10, the number of
        /// ExcludeForDiscounted, so that member has three names.
        /// </summary>
        [Description("Exclude for Discounted")]
        [LocalizedDescription("ExcludeForDiscounted_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcnclusdeOnDiscount = ExcludeForDiscounted,
        /// <summary>
        /// ExcludeCoupon is 12, the number of ExcludeForCharges, and so carries that member's
        /// "Exclude for Charges" texts and its Types { 1, 2 }.
        /// </summary>
        [Description("Exclude for Charges")]
        [LocalizedDescription("ExcludeForCharges_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeCoupon = ExcludeForCharges,
        [Description("Exclude for Redemption")]
        [LocalizedDescription("ExcludeForRedemption_Description")]
        [Rule()]
        ExcludeRedemption = ExcludeForRedemption,
        /// <summary>
        /// FullPriceOnly (19) and CustomerPriceLevelZero (20) share numbers with the two customer
        /// exclusion rules and, like them, use a Rule() with no arguments.
        /// </summary>
        [Description("Exclude customers with Discounts")]
        [LocalizedDescription("ExcludeCustomersWithDiscounts_Description")]
        [Rule()]
        FullPriceOnly = ExcludeCustomersWithDiscounts,
        [Description("Exclude customers with Price levels")]
        [LocalizedDescription("ExcludeCustomersWithPriceLevels_Description")]
        [Rule()]
        CustomerPriceLevelZero = ExcludeCustomersWithPriceLevels,
        /// <summary>
        /// ExcludeEmployee and ExcludeCustomersEmployees are both 21, so ExcludeEmployees has three
        /// names.
        /// </summary>
        [Description("Exclude employees")]
        [LocalizedDescription("ExcludeEmployees_Description")]
        [Rule()]
        ExcludeEmployee = ExcludeEmployees,
        /// <summary>
        /// DetailShown is 22 and SummaryShown 23, the numbers of SaveCollectedPointsAsItemComment
        /// and ShowCollectedPointsDetail respectively.
        /// </summary>
        [Description("Save collected points as item comment")]
        [LocalizedDescription("SaveCollectedPointsAsItemComment_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints })]
        DetailShown = SaveCollectedPointsAsItemComment,
        [Description("Show collected points detail")]
        [LocalizedDescription("ShowCollectedPointsDetail_Description")]
        [Rule()]
        SummaryShown = ShowCollectedPointsDetail,
        /// <summary>
        /// BasketRule is 24 and repeats the full Rule of PointsPerBasketValue, including
        /// IsMandatory, IsMultiple and the Types list holding only BasketPoints.
        /// </summary>
        [Description("Points per Basket Value")]
        [LocalizedDescription("PointsPerBasketValue_Description")]
        [Rule(ValueType = typeof(PointsPerBasketValue), Types = new[] { (int)PointCollectionType.BasketPoints }, IsMandatory = true, IsMultiple = true, DefaultValue = "10/1")]
        BasketRule = PointsPerBasketValue,
        [Description("Exclude customer group(s)")]
        [LocalizedDescription("ExcludeCustomerGroup_Description")]
        [Rule(ValueType = typeof(CustomerGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ExceptCustomerGroup = ExcludeCustomerGroup,
        [Description("Exclude item incentive group(s)")]
        [LocalizedDescription("ExcludeItemIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ExceptIncentiveGroup = ExcludeItemIncentiveGroup,
        [Description("Include item incentive group(s)")]
        [LocalizedDescription("IncludeItemIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        IncentiveGroupId = IncludeItemIncentiveGroup,
        [Description("Include item incentive group(s)")]
        [LocalizedDescription("IncludeItemIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ActionIncentiveGroup = IncludeItemIncentiveGroup,
        /// <summary>
        /// ExcludeBackOrders (17), ExcludeLayaways (16), ExcludeNoninventory (11), ExcludeNotPriced
        /// (13) and ExcludeVouchers (14) each share a number with an Exclude-for rule and repeat
        /// its Types { 1, 2 }.
        /// </summary>
        [Description("Exclude for backorders")]
        [LocalizedDescription("ExcludeForBackorders_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeBackOrders = ExcludeForBackorders,
        [Description("Exclude employees")]
        [LocalizedDescription("ExcludeEmployees_Description")]
        [Rule()]
        ExcludeCustomersEmployees = ExcludeEmployees,
        [Description("Exclude for Discounted")]
        [LocalizedDescription("ExcludeForDiscounted_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeDiscounted = ExcludeForDiscounted,
        [Description("Exclude for layaways")]
        [LocalizedDescription("ExcludeForLayaways_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeLayaways = ExcludeForLayaways,
        [Description("Exclude for Non-inventory")]
        [LocalizedDescription("ExcludeForNonInventory_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeNoninventory = ExcludeForNonInventory,
        [Description("Exclude for not priced")]
        [LocalizedDescription("ExcludeForNotPriced_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeNotPriced = ExcludeForNotPriced,
        [Description("Exclude for vouchers")]
        [LocalizedDescription("ExcludeForVouchers_Description")]
        [Rule(Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints })]
        ExcludeVouchers = ExcludeForVouchers,
        /// <summary>
        /// MinimumPurchaseAmount is 7 and keeps the Types { 1 } of MinimumPurchase.
        /// </summary>
        [Description("Minimum purchase")]
        [LocalizedDescription("MinimumPurchase_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints }, DefaultValue = "0.00")]
        MinimumPurchaseAmount = MinimumPurchase,
        /// <summary>
        /// PointsRounding is 6. WelcomeBonusPoints below is 8, as is DynamicReward above, so both
        /// share the number of NewCustomerBonusPoints.
        /// </summary>
        [Description("Rounding")]
        [LocalizedDescription("Rounding_Description")]
        [Rule(ValueType = typeof(Rounding), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints }, DefaultValue = "1.00")]
        PointsRounding = Rounding,
        [Description("New Customer Bonus Points")]
        [LocalizedDescription("NewCustomerBonusPoints_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.BasketPoints }, DefaultValue = "0.00")]
        WelcomeBonusPoints = NewCustomerBonusPoints,
        [Description("Points per unit")]
        [LocalizedDescription("PointsPerUnit_Description")]
        [Rule(ValueType = typeof(decimal), Types = new[] { (int)PointCollectionType.PricePoints, (int)PointCollectionType.QuantityPoints }, DefaultValue = "1.00", IsMandatory = true)]
        PercentValue = PointsPerUnit
    }

    /// <summary>
    /// With no initializers, None is 0, CashDiscount 1, PercentDiscount 2, Offset 3, CashCoupon 4,
    /// PercentCoupon 5, OffsetCoupon 6 and RewardItem 7. The members after RewardItem run from Buy
    /// 8 to Value 26. This enum declares no alias names, so each number has one name.
    /// </summary>
    public enum RedemptionType
    {
        [Description("")]
        [LocalizedDescription("")]
        None,

        [Description("$ Discount")]
        [LocalizedDescription("CashDiscount_Description")]
        CashDiscount,

        [Description("% Discount")]
        [LocalizedDescription("PercentDiscount_Description")]
        PercentDiscount,

        [Description("Offset")]
        [LocalizedDescription("Offset_Description")]
        Offset,

        [Description("$ Coupon")]
        [LocalizedDescription("CashCoupon_Description")]
        CashCoupon,

        [Description("% Coupon")]
        [LocalizedDescription("PercentCoupon_Description")]
        PercentCoupon,

        [Description("Offset Coupon")]
        [LocalizedDescription("OffsetCoupon_Description")]
        OffsetCoupon,

        /// <summary>
        /// RewardItem (7) is the only type listed by ItemRewardValuePerPoint and by
        /// OptionalReasonCode.
        /// </summary>
        [Description("Reward Item")]
        [LocalizedDescription("RewardItem_Description")]
        RewardItem,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        Buy,
        /// <summary>
        /// These members are numbered by position after RewardItem, from DiscountRuleDiscount 9 to
        /// Value 26, so adding or removing one before the end renumbers those after it. They have
        /// no attributes, and no Rule Types list in this file names any of them.
        /// </summary>
        DiscountRuleDiscount,
        ItemDiscountAmount,
        ItemDiscountPercent,
        LineItem,
        Mixed,
        Percent,
        PointToImmediateDiscount,
        PointToImmediateFreeCoupon,
        PointToItemDiscount,
        PointToItemDiscountOffset,
        PointToNextVisitFreeCoupon,
        Points,
        SaleDiscountAmount,
        SaleDiscountPercent,
        SaleDiscountPercentByLine,
        Serving,
        SpendGet,
        Value
    }

    /// <summary>
    /// ReasonCode is 4, OptionalReasonCode is set to 18, and
    /// AppliesToTheSameIncentiveGroupAsCollection goes back to 5. The members from there to
    /// OffsetItemChargeCode therefore take 5 to 17 and end just below 18. Adding a member in that
    /// run would push OffsetItemChargeCode to 18, which C# accepts without error, making the two
    /// names one value.
    /// </summary>
    public enum RedemptionRule
    {
        /// <summary>
        /// None (0) is the value of an unset RedemptionRule and has no Rule attribute.
        /// </summary>
        [Description("")]
        [LocalizedDescription("")]
        None,

        /// <summary>
        /// Types casts the redemption types to int, giving { 1, 3, 4, 6 } (CashDiscount, Offset,
        /// CashCoupon, OffsetCoupon). PercentRewardValuePerPoint takes { 2, 5 } and
        /// ItemRewardValuePerPoint { 7 }, so each of the types 1 to 7 appears in exactly one of
        /// these three reward-per-point lists.
        /// </summary>
        [Description("Reward value per point")]
        [LocalizedDescription("CashRewardValuePerPoint_Description")]
        [Rule(ValueType = typeof(CashRewardValuePerPoint), Types = new[] { (int)RedemptionType.CashDiscount, (int)RedemptionType.Offset, (int)RedemptionType.CashCoupon, (int)RedemptionType.OffsetCoupon }, DefaultValue = "10/100", IsMultiple = true, IsMandatory = true)]
        CashRewardValuePerPoint,

        /// <summary>
        /// This rule has the same Description text as the other two reward-per-point rules; only
        /// its LocalizedDescription key and value type differ.
        /// </summary>
        [Description("Reward value per point")]
        [LocalizedDescription("PercentRewardValuePerPoint_Description")]
        [Rule(ValueType = typeof(PercentRewardValuePerPoint), Types = new[] { (int)RedemptionType.PercentDiscount, (int)RedemptionType.PercentCoupon }, DefaultValue = "0.1/100", IsMultiple = true, IsMandatory = true)]
        PercentRewardValuePerPoint,

        [Description("Reward value per point")]
        [LocalizedDescription("ItemRewardValuePerPoint_Description")]
        [Rule(ValueType = typeof(ItemRewardValuePerPoint), Types = new[] { (int)RedemptionType.RewardItem }, DefaultValue = "10/100", IsMultiple = true, IsMandatory = true)]
        ItemRewardValuePerPoint,

        /// <summary>
        /// ReasonCode (4) is mandatory for types { 4, 5, 1, 2, 3 }, while OptionalReasonCode (18)
        /// covers RewardItem (7) with IsMandatory = false. OffsetCoupon (6) appears in neither
        /// list, and both rules share the "Reason code" Description.
        /// </summary>
        [Description("Reason code")]
        [LocalizedDescription("ReasonCode_Description")]
        [Rule(ValueType = typeof(ReasonCodeModel), DefaultValue = "0", Types = new[] { (int)RedemptionType.CashCoupon, (int)RedemptionType.PercentCoupon, (int)RedemptionType.CashDiscount, (int)RedemptionType.PercentDiscount, (int)RedemptionType.Offset }, IsMandatory = true)]
        ReasonCode,

        [Description("Reason code")]
        [LocalizedDescription("OptionalReasonCode_Description")]
        [Rule(ValueType = typeof(ReasonCodeModel), DefaultValue = "0", Types = new[] { (int)RedemptionType.RewardItem }, IsMandatory = false)]
        OptionalReasonCode = 18,

        /// <summary>
        /// Without = 5 this member would follow OptionalReasonCode as 19, and the run after it
        /// would move to 20 to 31, colliding with the explicit 19 to 33 members further down.
        /// </summary>
        [Description("Applies to the same incentive group as Collection")]
        [LocalizedDescription("AppliesToTheSameIncentiveGroupAsCollection_Description")]
        [Rule()]
        AppliesToTheSameIncentiveGroupAsCollection = 5,

        /// <summary>
        /// IncludeIncentiveGroup (6) through ExcludeCustomerGroup (9) set no Types list; the two
        /// incentive-group rules take IncentiveGroupModel and the two customer-group rules take
        /// CustomerGroupModel.
        /// </summary>
        [Description("Include incentive group(s)")]
        [LocalizedDescription("IncludeIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        IncludeIncentiveGroup,

        [Description("Exclude incentive group(s)")]
        [LocalizedDescription("ExcludeIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ExcludeIncentiveGroup,

        [Description("Include customer group(s)")]
        [LocalizedDescription("IncludeCustomerGroup_Description")]
        [Rule(ValueType = typeof(CustomerGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        IncludeCustomerGroup,

        [Description("Exclude customer group(s)")]
        [LocalizedDescription("ExcludeCustomerGroup_Description")]
        [Rule(ValueType = typeof(CustomerGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ExcludeCustomerGroup,

        /// <summary>
        /// RedeemOnBackorders to RedeemOnRefunds (10 to 13) and RedeemInTheSameTransaction (15) use
        /// Rule() with no arguments.
        /// </summary>
        [Description("Redeem on Backorders")]
        [LocalizedDescription("RedeemOnBackorders_Description")]
        [Rule()]
        RedeemOnBackorders,

        [Description("Redeem on Layaways")]
        [LocalizedDescription("RedeemOnLayaways_Description")]
        [Rule()]
        RedeemOnLayaways,

        [Description("Redeem on Work Orders")]
        [LocalizedDescription("RedeemOnWorkOrders_Description")]
        [Rule()]
        RedeemOnWorkOrders,

        [Description("Redeem on Refunds")]
        [LocalizedDescription("RedeemOnRefunds_Description")]
        [Rule()]
        RedeemOnRefunds,

        /// <summary>
        /// MaximumDiscount (14) declares double as its ValueType, while the numeric collection
        /// rules use decimal; it sets no Types list.
        /// </summary>
        [Description("Maximum discount")]
        [LocalizedDescription("MaximumDiscount_Description")]
        [Rule(ValueType = typeof(double), DefaultValue = "0.00")]
        MaximumDiscount,

        [Description("Redeem in the same transaction")]
        [LocalizedDescription("RedeemInTheSameTransaction_Description")]
        [Rule()]
        RedeemInTheSameTransaction,

        /// <summary>
        /// CouponTimeLimits (16) lists only the coupon types { 4, 5, 6 } and is mandatory for them.
        /// </summary>
        [Description("Coupon Time Limits")]
        [LocalizedDescription("CouponTimeLimits_Description")]
        [Rule(ValueType = typeof(CouponTimeLimit), Types = new[] { (int)RedemptionType.CashCoupon, (int)RedemptionType.PercentCoupon, (int)RedemptionType.OffsetCoupon }, DefaultValue = "1/30", IsMandatory = true)]
        CouponTimeLimits,

        /// <summary>
        /// OffsetItemChargeCode (17) is mandatory for Offset (3) and OffsetCoupon (6) and, unlike
        /// every other valued rule here, gives no DefaultValue.
        /// </summary>
        [Description("Offset Item / Charge Code")]
        [LocalizedDescription("OffsetItemChargeCode_Description")]
        [Rule(ValueType = typeof(ItemCharge), Types = new[] { (int)RedemptionType.Offset, (int)RedemptionType.OffsetCoupon }, IsMandatory = true)]
        OffsetItemChargeCode,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        // New rules are numbered on from OptionalReasonCode (18).
        ApplyBeverageSubTotalInTicket = 19,
        /// <summary>
        /// These members take explicit numbers 19 to 33, so reordering them does not change their
        /// values; they carry no attributes.
        /// </summary>
        ApplyFoodSubTotalInTicket = 20,
        ApplyPointForRemainingAmount = 21,
        Discount = 22,
        DiscountEntry = 23,
        ExcludeReturnItem = 24,
        ExcludeSaleInvoiceTransaction = 25,
        ExcludeSalesTransaction = 26,
        ItemCode = 27,
        ReasonCodeQuantity = 28,
        RedemptionLimitPercent = 29,
        ReportItemDiscountToReasonCode = 30,
        ReportTransactionDiscountToReasonCode = 31,
        SameTransactionFlag = 32,
        System = 33,
        /// <summary>
        /// CashRewardToPithRatio, PercentageRewardToPointRatio and ItemRewardToPointRatio are 1, 2
        /// and 3, and they repeat the reward-per-point Rules with the same Types lists.
        /// </summary>
        [Description("Reward value per point")]
        [LocalizedDescription("CashRewardValuePerPoint_Description")]
        [Rule(ValueType = typeof(CashRewardValuePerPoint), Types = new[] { (int)RedemptionType.CashDiscount, (int)RedemptionType.Offset, (int)RedemptionType.CashCoupon, (int)RedemptionType.OffsetCoupon }, DefaultValue = "10/100", IsMultiple = true, IsMandatory = true)]
        CashRewardToPithRatio = CashRewardValuePerPoint,
        [Description("Reward value per point")]
        [LocalizedDescription("PercentRewardValuePerPoint_Description")]
        [Rule(ValueType = typeof(PercentRewardValuePerPoint), Types = new[] { (int)RedemptionType.PercentDiscount, (int)RedemptionType.PercentCoupon }, DefaultValue = "0.1/100", IsMultiple = true, IsMandatory = true)]
        PercentageRewardToPointRatio = PercentRewardValuePerPoint,
        [Description("Reward value per point")]
        [LocalizedDescription("ItemRewardValuePerPoint_Description")]
        [Rule(ValueType = typeof(ItemRewardValuePerPoint), Types = new[] { (int)RedemptionType.RewardItem }, DefaultValue = "10/100", IsMultiple = true, IsMandatory = true)]
        ItemRewardToPointRatio = ItemRewardValuePerPoint,
        /// <summary>
        /// ValidIncentiveGroup is 6 and ValidCustomerGroup is 8; no alias is declared for the
        /// exclusion rules 7 and 9.
        /// </summary>
        [Description("Include incentive group(s)")]
        [LocalizedDescription("IncludeIncentiveGroup_Description")]
        [Rule(ValueType = typeof(IncentiveGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ValidIncentiveGroup = IncludeIncentiveGroup,
        [Description("Include customer group(s)")]
        [LocalizedDescription("IncludeCustomerGroup_Description")]
        [Rule(ValueType = typeof(CustomerGroupModel), DefaultValue = "00000000-0000-0000-0000-000000000000", IsMultiple = true)]
        ValidCustomerGroup = IncludeCustomerGroup,
        /// <summary>
        /// ItemMaxDiscount (14), CouponUseTimeLimit (16) and BillingOffsetDiscountItem (17) each
        /// share the number and the full attribute set of the member they are assigned from.
        /// </summary>
        [Description("Maximum discount")]
        [LocalizedDescription("MaximumDiscount_Description")]
        [Rule(ValueType = typeof(double), DefaultValue = "0.00")]
        ItemMaxDiscount = MaximumDiscount,
        [Description("Coupon Time Limits")]
        [LocalizedDescription("CouponTimeLimits_Description")]
        [Rule(ValueType = typeof(CouponTimeLimit), Types = new[] { (int)RedemptionType.CashCoupon, (int)RedemptionType.PercentCoupon, (int)RedemptionType.OffsetCoupon }, DefaultValue = "1/30", IsMandatory = true)]
        CouponUseTimeLimit = CouponTimeLimits,
        [Description("Offset Item / Charge Code")]
        [LocalizedDescription("OffsetItemChargeCode_Description")]
        [Rule(ValueType = typeof(ItemCharge), Types = new[] { (int)RedemptionType.Offset, (int)RedemptionType.OffsetCoupon }, IsMandatory = true)]
        BillingOffsetDiscountItem = OffsetItemChargeCode,
        /// <summary>
        /// RedeemOnCollectionItems is 5 because AppliesToTheSameIncentiveGroupAsCollection was set
        /// to 5 explicitly, not by position.
        /// </summary>
        [Description("Applies to the same incentive group as Collection")]
        [LocalizedDescription("AppliesToTheSameIncentiveGroupAsCollection_Description")]
        [Rule()]
        RedeemOnCollectionItems = AppliesToTheSameIncentiveGroupAsCollection,
        /// <summary>
        /// EarnOnRedeem is 15, ExcludeReturnTransaction 13 and RedeemOnBackOrders 10.
        /// RedeemOnBackOrders differs from RedeemOnBackorders only in letter case, which C# treats
        /// as a separate name for the same value.
        /// </summary>
        [Description("Redeem in the same transaction")]
        [LocalizedDescription("RedeemInTheSameTransaction_Description")]
        [Rule()]
        EarnOnRedeem = RedeemInTheSameTransaction,
        [Description("Redeem on Refunds")]
        [LocalizedDescription("RedeemOnRefunds_Description")]
        [Rule()]
        ExcludeReturnTransaction = RedeemOnRefunds,
        [Description("Redeem on Backorders")]
        [LocalizedDescription("RedeemOnBackorders_Description")]
        [Rule()]
        RedeemOnBackOrders = RedeemOnBackorders
    }

    /// <summary>
    /// NoRouding is 0, Nearest 1, Down 2 and Up 3, and Normal is a second name for 1; an unset
    /// Rounding value is 0, NoRouding.
    /// </summary>
    public enum Rounding
    {
        [Description("No Rounding")]
        [LocalizedDescription("NoRounding_Description")]
        NoRouding,

        [Description("Nearest")]
        [LocalizedDescription("Nearest_Description")]
        Nearest,

        [Description("Down")]
        [LocalizedDescription("Down_Description")]
        Down,

        [Description("Up")]
        [LocalizedDescription("Up_Description")]
        Up,

        // The names the loyalty engine (061) and managers (075, 095) use: members of their own, then
        // other names for members above (with their attributes, so that either name describes them).
        [Description("Nearest")]
        [LocalizedDescription("Nearest_Description")]
        Normal = Nearest
    }
}
