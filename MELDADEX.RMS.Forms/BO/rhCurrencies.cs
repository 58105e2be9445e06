// Stand-in for the legacy RMS currency texts: the captions of the currency fields.
namespace MELDADEX.RMS.BO
{
    public static class rhCurrencies
    {
        public static class Field
        {
            public static string Code => "Code";
            public static string Description => "Description";
            public static string ExchangeRate => "Exchange rate";
            public static string ConversionRate => "Conversion rate";
            public static string LocaleID => "Locale";
        }
    }
}
