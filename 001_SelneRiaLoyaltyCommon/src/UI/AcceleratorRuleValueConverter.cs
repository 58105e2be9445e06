/*
 * Turns an accelerator entry into display text for one-way WPF bindings: the entry's rule selects
 * a value type, and when that type derives directly from ConvertableValueModel the stored string
 * is parsed into a new instance of it and shown through its ToString.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.Models.Helper;
using SelneRia.Loyalty.Common.Transactions;

namespace SelneRia.Loyalty.Common.UI
{
    public class AcceleratorRuleValueConverter : IValueConverter
    {
        private LoyaltyTransactionModel loyaltyTransactionModel;
        public LoyaltyTransactionModel LoyaltyTransactionModel => loyaltyTransactionModel ??
                    (loyaltyTransactionModel = ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)) ?
                    ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel :
                    throw new Exception($"The {nameof(LoyaltyTransactionModel)} have not registered yet."));

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than an AcceleratorEntryModel, including null, shows as an empty
            // string.
            if (!(value is AcceleratorEntryModel model))
                return string.Empty;
            var type = RuleEnumHelper<AcceleratorRule>.GetType(model.AcceleratorRule);
            // Only direct subclasses match; a deeper subclass or any other type falls through to
            // the raw stored Value, which may be null.
            if (type.BaseType == typeof(ConvertableValueModel))
            {
                var target = System.Activator.CreateInstance(type) as ConvertableValueModel;
                // A null Value is passed as an empty string so ConvertFrom always receives text.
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
