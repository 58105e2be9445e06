using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace SelneRia.POS.Receipt.Helpers
{
    public static class ReceiptHelper
    {

        /// <summary>
        /// Resource key is "RECEIPT_STRINGS_" plus the upper-cased key, e.g. "sale" looks up
        /// "RECEIPT_STRINGS_SALE". A null key throws, and a key with no resource gives null.
        /// </summary>
        public static string GetByLanguage(string key)
        {
            return Strings.ResourceManager.GetString(string.Format("RECEIPT_STRINGS_{0}", key.ToUpper()));
        }

        public static string GetTransactionNumberCaptionByTransactionType(TransactionType transactionType, string transactionTypeInTemplate)
        {
            // When there is no text for the template's type name, the enum member name of the
            // actual transaction type is used instead.
            if (string.IsNullOrEmpty(GetByLanguage(transactionTypeInTemplate)))
            {
                return Enum.GetName(typeof(TransactionType), transactionType);
            }

            return GetByLanguage(transactionTypeInTemplate);
        }

        public static string CheckDateOnReceipt(DateTime dateTime)
        {
            // DateTime(1, 1, 1) is DateTime.MinValue, the value of an unset date, so it prints
            // blank rather than as year one.
            if (dateTime != new DateTime(1, 1, 1))
            {
                // Uses the short date pattern of the current thread culture.
                return dateTime.ToShortDateString();
            }
            else
            {
                return string.Empty;
            }
        }

        public static string CheckTimeOnReceipt(DateTime dateTime)
        {
            if (dateTime != new DateTime(1, 1, 1))
            {
                return dateTime.ToShortTimeString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Each CRLF-separated line is cut on its own, e.g. "abcdef\r\nxy" with length 3 gives
        /// "abc\r\nxy". A bare "\n" is not a line break here. Null text or a negative length
        /// throws.
        /// </summary>
        public static string TruncateStrings(string textValue, int length)
        {
            var returnVal = "";
            if (textValue.Contains("\r\n"))
            {
                var split = textValue.Split(new[] { "\r\n" }, StringSplitOptions.None);
                var trunc = new List<string>();
                foreach (var txt in split)
                {
                    trunc.Add(txt.Length > length ? txt.Substring(0, length) : txt);
                }
                returnVal = string.Join("\r\n", trunc);
            }
            else
            {
                returnVal = textValue.Length > length ? textValue.Substring(0, length) : textValue;
            }

            return returnVal;
        }

        public static string MoneyFormat(decimal value)
        {
            // The C format takes symbol, separators and decimals from the current thread culture.
            return string.Format("{0:C}", value);
        }

        public static string MoneyFormat(decimal value, CultureInfo culture)
        {
            if (culture == null)
                return MoneyFormat(value);

            return string.Format(culture, "{0:C}", value);
        }

        public static string MoneyFormat(object value)
        {
            // A value that doesn't implement IFormattable ignores the C format and prints through
            // ToString.
            return string.Format("{0:C}", value);
        }

        public static string MoneyFormat(object value, CultureInfo culture)
        {
            if (culture == null)
                return MoneyFormat(value);

            return string.Format(culture, "{0:C}", value);
        }

        public static bool IsOrderType(TransactionType transactionType)
        {
            return transactionType == TransactionType.SalesOrder ||
            transactionType == TransactionType.WorkOrderOrService ||
            transactionType == TransactionType.Estimate ||
            transactionType == TransactionType.Quote;
        }

        public static bool IsReport(TransactionType transactionType)
        {
            return transactionType == TransactionType.CloseBatchRegister ||
            transactionType == TransactionType.CloseBatchDrawer ||
            transactionType == TransactionType.XReport ||
            transactionType == TransactionType.ZReport;
        }

        /// <summary>
        /// Retorma flag para mostrar ou nao todos os Impostos da peca em questao no receipt
        /// </summary>
        public static bool CheckTaxShowOnReceipt(IItemTax itemTax, ISalesTax salesTax)
        {
            // Checks tax slots 01 to 10. It returns true as soon as one slot holds a positive ID
            // equal to salesTax.ID and has its ShowOnReceipt flag set.
            for (int i = 1; i <= 10; i++)
            {
                // "00" pads to two digits, e.g. slot 3 reads TaxID03 and ShowOnReceipt03.
                var taxName = "TaxID" + i.ToString("00");
                var taxOnReceiptName = "ShowOnReceipt" + i.ToString("00");

                var Tax = (int)itemTax.GetPropertyValue(taxName);
                var TaxOnReceipt = (bool)itemTax.GetPropertyValue(taxOnReceiptName);

                if (Tax > 0 && salesTax.ID == Tax && TaxOnReceipt)
                {
                    return true;
                }
            }

            return false;
        }

    }
}
