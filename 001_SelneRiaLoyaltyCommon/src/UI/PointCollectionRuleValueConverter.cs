/*
 * Formats a point collection schedule entry's stored string for display. The static Convert does
 * the work, so it can be called outside bindings with an explicit transaction model; the
 * IValueConverter method passes in the lazily resolved model. The rule selects a value type, and
 * the checks run in a fixed order: decimals, customer groups, incentive groups, enums,
 * accelerators, then ConvertableValueModel subclasses. A failed parse or lookup falls through to
 * the later checks and finally to the raw Value.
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
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.Loyalty.Common.UI
{
    public class PointCollectionRuleValueConverter : IValueConverter
    {
        private LoyaltyTransactionModel loyaltyTransactionModel;
        public LoyaltyTransactionModel LoyaltyTransactionModel => loyaltyTransactionModel ??
                    (loyaltyTransactionModel = ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)) ?
                    ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel :
                    throw new Exception($"The {nameof(LoyaltyTransactionModel)} have not registered yet."));

        public static string Convert(CollectionScheduleEntryModel model, LoyaltyTransactionModel loyaltyTransactionModel)
        {
            if (model == null)
                return string.Empty;
            var type = RuleEnumHelper<PointCollectionRule>.GetType(model.CollectionRule);

            if (type == typeof(decimal))
            {
                decimal value = 0;
                // Parses and formats with the current culture; for example, "1234.5" shows as
                // "1,234.50" under an en-US culture.
                if (decimal.TryParse(model.Value, out value))
                    return $"{value:n2}";
            }

            if (type == typeof(CustomerGroupModel))
            {
                // IDs are matched by exact equality of their ToString text with Value, so Value
                // must be stored in that same text form.
                var customerGroup = loyaltyTransactionModel.GetItems<CustomerGroupModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (customerGroup != null)
                    return customerGroup.Name;
            }

            if (type == typeof(IncentiveGroupModel))
            {
                var incentiveGroup = loyaltyTransactionModel.GetItems<IncentiveGroupModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (incentiveGroup != null)
                    return incentiveGroup.Name;
            }

            // True for every enum type. Value holds an integer index, which EnumHelpes turns into
            // the enum member whose description is shown; a non-integer Value falls through.
            if (type.BaseType == typeof(Enum))
            {
                int rankingValue = 0;
                if (int.TryParse(model.Value, out rankingValue))
                {
                    var item = EnumHelpes.GetEnumByIndex(type.AssemblyQualifiedName, rankingValue, type.Assembly);
                    return EnumHelpes.GetEnumDescription((Enum)item);
                }
            }

            if (type == typeof(AcceleratorModel))
            {
                var acceleratorGroup = loyaltyTransactionModel.GetItems<AcceleratorModel>().FirstOrDefault(o => o.ID.ToString().Equals(model.Value));
                if (acceleratorGroup != null)
                    return acceleratorGroup.Name;
            }

            if (type.BaseType == typeof(ConvertableValueModel))
            {
                var target = System.Activator.CreateInstance(type) as ConvertableValueModel;
                target.ConvertFrom(model.Value ?? string.Empty);
                return target.ToString();
            }

            return model.Value;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The transaction model argument is evaluated before the static method runs, so even a
            // null or non-entry value needs the model to be registered.
            return Convert(value as CollectionScheduleEntryModel, LoyaltyTransactionModel);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
