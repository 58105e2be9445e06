/*
 * Static helpers for building receipt text. They look up localized strings with a fallback, blank
 * out default dates and cut each line to a width. They also format money and classify transaction
 * types. One helper decides whether a sales tax is listed on a receipt for an item's tax setup.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Resources;

#endregion

namespace SelneRia.POS.Device.NewReceiptPrinter.Helpers
{
  public static class ReceiptHelper
  {
    public static string GetByLanguage(string key)
    {
      // The key is uppercased and prefixed, so "transactionSale" becomes
      // RECEIPT_STRINGS_TRANSACTIONSALE. ResourceManager.GetString returns null when no such
      // resource exists.
      return Strings.ResourceManager.GetString(string.Format("RECEIPT_STRINGS_{0}", key.ToUpper()));
    }

    public static string GetTransactionNumberCaptionByTransactionType(TransactionType transactionType, string transactionTypeInTemplate)
    {
      // When the lookup is null or empty, the caption falls back to the enum member name, for
      // example "OrderIn".
      if (string.IsNullOrEmpty(GetByLanguage(transactionTypeInTemplate)))
        return Enum.GetName(typeof (TransactionType), transactionType);

      return GetByLanguage(transactionTypeInTemplate);
    }

    public static string CheckDateOnReceipt(DateTime dateTime)
    {
      // The default DateTime (1/1/0001) prints as an empty string, so unset times leave the
      // receipt field blank.
      return dateTime != new DateTime(1, 1, 1) ? dateTime.ToShortDateString() : string.Empty;
    }

    public static string CheckTimeOnReceipt(DateTime dateTime)
    {
      return dateTime != new DateTime(1, 1, 1) ? dateTime.ToShortTimeString() : string.Empty;
    }

    /// <summary>
    /// Each CRLF-separated line is cut on its own. With length 3, "abcdef\r\nxy" becomes
    /// "abc\r\nxy". A bare "\n" is not treated as a line break.
    /// </summary>
    public static string TruncateStrings(string textValue, int length)
    {
      var str = "";

      if (textValue.Contains("\r\n"))
      {
        var splitText = textValue.Split(new[] {"\r\n"}, StringSplitOptions.None);
        var strList = new List<string>();
        foreach (var text in splitText)
        {
          strList.Add(text.Length > length ? text.Substring(0, length) : text);
        }

        str = string.Join("\r\n", strList);
      }
      else
      {
        str = textValue.Length > length ? textValue.Substring(0, length) : textValue;
      }

      return str;
    }

    public static string MoneyFormat(decimal value)
    {
      // The current thread culture decides the currency symbol and the decimal separators.
      return string.Format("{0:C}", value);
    }

    public static string MoneyFormat(decimal value, CultureInfo culture)
    {
      // A null culture falls back to the current-culture overload.
      return culture == null ? MoneyFormat(value) : string.Format(culture,"{0:C}", value);
    }

    public static string MoneyFormat(object value)
    {
      // Only formattable numeric values get currency formatting. Other objects are written with
      // their plain string form.
      return string.Format("{0:C}", value);
    }

    public static string MoneyFormat(object value, CultureInfo culture)
    {
      return culture == null ? MoneyFormat(value) : string.Format(culture,"{0:C}", value);
    }


    public static bool IsOrderType(TransactionType transactionType)
    {
      return transactionType == TransactionType.OrderIn ||
             transactionType == TransactionType.OrderOnAccount ||
             transactionType == TransactionType.OrderOut ||
             transactionType == TransactionType.PrePayment;
    }

    public static bool IsReport(TransactionType transactionType)
    {
      return transactionType == TransactionType.XReport ||
             transactionType == TransactionType.ZReport ||
             transactionType == TransactionType.OZReport ||
             transactionType == TransactionType.OXReport;
    }

    public static bool CheckTaxShowOnReceipt(IItemTax itemTax, ISalesTax salesTax)
    {
      // An item tax has ten numbered slots, TaxID01 to TaxID10, each with a matching ShowOnReceipt
      // flag. The first slot whose nonzero ID equals salesTax.ID and whose flag is set returns
      // true. A zero ID never matches.
      for (var i = 1; i <= 10; i++)
      {
        var salesTaxIDPropertyName = "TaxID" + i.ToString("00");
        var showOnReceiptPropertyName = "ShowOnReceipt" + i.ToString("00");
        var salesTaxID = (int) itemTax.GetPropertyValue(salesTaxIDPropertyName);
        var showOnReceipt = (bool) itemTax.GetPropertyValue(showOnReceiptPropertyName);

        if (salesTaxID > 0 && salesTax.ID == salesTaxID && showOnReceipt)
          return true;
      }

      return false;
    }
  }
}
