/*
 * Builds input masks and format strings for numbers, percentages and currency from the current
 * culture's decimal-digit settings. Each method reads CultureInfo.CurrentCulture on every call, so
 * results follow the culture in effect. Each mask is eight 'n' placeholders, a dot, then one 'n'
 * per decimal digit.
 */
using System;
using System.Text;
using System.Globalization;

namespace MELDADEX.Central.Manager.WinBase {
  public static class WinUtils {
    public static string GetWindowSetting_NumberMask() {
      var numdetail = CultureInfo.CurrentCulture;
      var formatMask = new StringBuilder();
      formatMask.Append(String.Empty.PadRight(8, 'n'));
      // With 2 number decimal digits the mask is "nnnnnnnn.nn"; with 0 it ends in a bare dot.
      formatMask.Append("." + String.Empty.PadRight(numdetail.NumberFormat.NumberDecimalDigits, 'n'));
      return formatMask.ToString();
    }
    public static string GetWindowSetting_PercentMask() {
      var numdetail = CultureInfo.CurrentCulture;
      var formatMask = new StringBuilder();
      formatMask.Append(String.Empty.PadRight(8, 'n'));
      formatMask.Append("." + String.Empty.PadRight(numdetail.NumberFormat.NumberDecimalDigits, 'n'));
      formatMask.Append("%");
      return formatMask.ToString();
    }
    public static string GetWindowSetting_PercentMask(bool negative) {
      var numdetail = CultureInfo.CurrentCulture;
      var formatMask = new StringBuilder();
      if (negative) {
        formatMask.Append(@"-");
      }

      formatMask.Append(String.Empty.PadRight(8, 'n'));
      var decimalPlaces = numdetail.NumberFormat.NumberDecimalDigits;
      // Percent masks keep at least three decimals: a culture with 2 digits and negative true
      // gives "-nnnnnnnn.nnn%".
      if (decimalPlaces < 3) {
        decimalPlaces = 3;
      }

      formatMask.Append("." + String.Empty.PadRight(decimalPlaces, 'n'));
      formatMask.Append("%");
      return formatMask.ToString();
    }
    public static string GetWindowSetting_DisplayCurrencyNumber() {
      var numdetail = CultureInfo.CurrentCulture;
      var formatMask = new StringBuilder();
      formatMask.Append(String.Empty.PadRight(8, 'n'));
      formatMask.Append("." + String.Empty.PadRight(numdetail.NumberFormat.CurrencyDecimalDigits, 'n'));
      return formatMask.ToString();
    }
    public static string GetDoubleFormat(int decpoint) {
      // The result follows the culture's NumberDecimalDigits, so 2 gives "f2".
      decpoint = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits;
      if (decpoint < 0) {
        decpoint = 0;
      }
      return String.Format("f{0}", decpoint);
    }
    public static string GetCurrencyMaskForCost(bool negative = true) {
      var cultureinfo = CultureInfo.CurrentCulture;
      int decimaldigit;
      // Cost masks use two more decimals than the culture's currency digits, never fewer than 4: 2
      // digits gives 4, 3 gives 5.
      decimaldigit = (cultureinfo.NumberFormat.CurrencyDecimalDigits <= 2) ? 4 : cultureinfo.NumberFormat.CurrencyDecimalDigits + 2;
      if (decimaldigit <= 0) {
        decimaldigit = 1;
      }
      if (negative) {
        // Doubled braces escape to literal ones, so 4 decimals yields "{currency:-11.4}".
        return string.Format("{{currency:-11.{0}}}", decimaldigit);
      } else {
        return string.Format("{{currency:11.{0}}}", decimaldigit);
      }

    }

  }
}
