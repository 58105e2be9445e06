/*
 * Formats a loyalty entry's stored string for display in one-way bindings. The entry's rule
 * selects a value type. Types that derive directly from ConvertableValueModel are parsed and
 * rendered through ToString. Collection and redemption schedule IDs are replaced by the schedule's
 * Name. Everything else, including IDs with no match, shows the raw Value.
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

namespace SelneRia.Loyalty.Common.UI
{
    public class LoyaltyRuleValueConverter : IValueConverter
    {
        private LoyaltyTransactionModel loyaltyTransactionModel;
        /// <summary>
        /// Resolved lazily and cached. Only the schedule lookups touch it, so entries of other
        /// types still convert when the model is not registered.
        /// </summary>
        public LoyaltyTransactionModel LoyaltyTransactionModel => loyaltyTransactionModel ??
                    (loyaltyTransactionModel = ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)) ?
                    ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel :
                    throw new Exception($"The {nameof(LoyaltyTransactionModel)} have not registered yet."));
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-entry inputs, including null, display as empty text.
            if (!(value is LoyaltyEntryModel model))
                return string.Empty;
            var type = RuleEnumHelper<LoyaltyRule>.GetType(model.LoyaltyRule);

            if (type.BaseType == typeof(ConvertableValueModel))
            {
                var target = System.Activator.CreateInstance(type) as ConvertableValueModel;
                target.ConvertFrom(model.Value ?? string.Empty);
                return target.ToString();
            }

            if (type == typeof(CollectionScheduleModel))
            {
                // Matches by comparing each schedule ID's ToString text with Value exactly; when
                // nothing matches, control falls through to the raw Value.
                var collectionSchedule = LoyaltyTransactionModel.GetItems<CollectionScheduleModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (collectionSchedule != null)
                    return collectionSchedule.Name;
            }

            if (type == typeof(RedemptionScheduleModel))
            {
                var redemptionSchedule = LoyaltyTransactionModel.GetItems<RedemptionScheduleModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (redemptionSchedule != null)
                    return redemptionSchedule.Name;
            }

            return model.Value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
