/*
 * Formats a redemption schedule entry's stored string for display in one-way bindings. The entry's
 * rule selects a value type, checked in this order: decimals as two-decimal numbers, doubles as
 * percentages, customer and incentive group IDs as names, reason codes and reward items as "code -
 * description", enum indexes as descriptions, and ConvertableValueModel subclasses through
 * ToString. A failed parse or lookup falls through to the later checks and finally to the raw
 * Value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Models.Helper;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.Loyalty.Common.UI
{
    public class RedemptionRuleValueConverter : IValueConverter
    {
        private LoyaltyTransactionModel loyaltyTransactionModel;
        /// <summary>
        /// Resolved only when a lookup branch is reached, then cached; a missing registration
        /// throws at that point.
        /// </summary>
        public LoyaltyTransactionModel LoyaltyTransactionModel => loyaltyTransactionModel ??
                    (loyaltyTransactionModel = ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)) ?
                    ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel :
                    throw new Exception($"The {nameof(LoyaltyTransactionModel)} have not registered yet."));
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-entry inputs, including null, display as empty text.
            if (!(value is RedemptionScheduleEntryModel model))
                return string.Empty;
            var type = RuleEnumHelper<RedemptionRule>.GetType(model.RedemptionRule);

            if (type == typeof(decimal))
            {
                decimal decValue = 0;
                if (decimal.TryParse(model.Value, out decValue))
                    return $"{decValue:n2}";
            }

            if (type == typeof(double))
            {
                double dblValue = 0;
                // The p2 format multiplies by 100, so a stored "0.15" shows as 15.00 percent in
                // the culture's percent pattern.
                if (double.TryParse(model.Value, out dblValue))
                    return $"{dblValue:p2}";
            }

            if (type == typeof(CustomerGroupModel))
            {
                var customerGroup = LoyaltyTransactionModel.GetItems<CustomerGroupModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (customerGroup != null)
                    return customerGroup.Name;
            }

            if (type == typeof(IncentiveGroupModel))
            {
                var incentiveGroup = LoyaltyTransactionModel.GetItems<IncentiveGroupModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (incentiveGroup != null)
                    return incentiveGroup.Name;
            }

            if (type == typeof(ReasonCodeModel))
            {
                // Reason codes are matched on Code, not ID, and shown as the code followed by its
                // description.
                var reasonCode = LoyaltyTransactionModel.GetItems<ReasonCodeModel>().FirstOrDefault(o => o.Code.ToString().Equals(model.Value));
                if (reasonCode != null)
                    return $"{reasonCode.Code} - {reasonCode.Description}";
            }

            if (type == typeof(ItemModel))
            {
                // Reward items are matched by ID but shown by ItemLookupCode and description.
                var rewardItem = LoyaltyTransactionModel.GetItems<ItemModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (rewardItem != null)
                    return $"{rewardItem.ItemLookupCode} - {rewardItem.Description}";
            }

            if (type.BaseType == typeof(Enum))
            {
                int rankingValue = 0;
                // Value is an integer index into the enum; non-integer text skips to the remaining
                // checks.
                if (int.TryParse(model.Value, out rankingValue))
                {
                    var item = EnumHelpes.GetEnumByIndex(type.AssemblyQualifiedName, rankingValue, type.Assembly);
                    return EnumHelpes.GetEnumDescription((Enum)item);
                }
            }

            // Only direct subclasses match; a null Value is passed as empty text.
            if (type.BaseType == typeof(ConvertableValueModel))
            {
                var target = System.Activator.CreateInstance(type) as ConvertableValueModel;
                target.ConvertFrom(model.Value ?? string.Empty);
                return target.ToString();
            }

            return model.Value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
