/*
 * Maps a locale id to a CultureInfo and converts amounts by a currency's exchange rate.
 * GetCultureInfo maps -2 to fr-FR and 0 to the current culture; any other id goes to
 * CultureInfo.GetCultureInfo, which throws CultureNotFoundException for an unknown id. With a rate
 * of 1.25, ExchangeCostFCtoLC turns 100 into 80 and ExchangeCostLCtoFC turns 80 back into 100. A
 * null currency, an ID of 0, or a null or zero rate returns the amount unchanged, which also
 * avoids dividing by zero.
 */
using System.Globalization;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers.Helper
{
    public static class GlobalUtils
    {
        public static CultureInfo GetCultureInfo(int localeId)
        {
            CultureInfo culture;
            if (localeId == -2)
            {
                culture = new CultureInfo("fr-FR");
            }
            else
            {
                culture = (localeId == 0) ?
                    CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(localeId);
            }

            return culture;
        }

        public static decimal ExchangeCostFCtoLC(CurrencyModel CurrentCurrency, decimal iValue)
        {
            decimal Result = 0;

            if (CurrentCurrency != null && CurrentCurrency.ID != 0 && CurrentCurrency.ExchangeRate.GetValueOrDefault() != 0)
            {
                Result = iValue / System.Convert.ToDecimal(CurrentCurrency.ExchangeRate);
            }
            else
                Result = iValue;

            return Result;
        }

        public static decimal ExchangeCostLCtoFC(CurrencyModel CurrentCurrency, decimal iValue)
        {
            decimal Result = 0;

            if (CurrentCurrency != null && CurrentCurrency.ID != 0 && CurrentCurrency.ExchangeRate.GetValueOrDefault() != 0)
            {
                Result = iValue * System.Convert.ToDecimal(CurrentCurrency.ExchangeRate);
            }
            else
                Result = iValue;

            return Result;
        }
    }
}
