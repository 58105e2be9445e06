/*
 * Holds rounding settings as static members shared by the whole process, and offers helpers that
 * truncate numbers to a count of decimal places and count the digits after a decimal point. Any
 * caller can change the properties and static fields and the change is seen everywhere; the two
 * constants cannot change.
 */
using System;
using System.Globalization;
using System.Linq;

namespace SelneRia.POS.Models.Transaction
{
    public static class GlobalParameters
    {
        public static int PriceDecimalRound { get; set; }
        public static int WeighedDecimalPoints { get; set; }
        public static int DefaultQuantityDecimalPoints { get; set; }
        public static bool IsWAMEnabled { get; set; }
        public static int EffectivePriceDecimalRound = 4;
        public static int TenderDecimalRound = 2;
        public static int PriceOnDiscoutingDecimalRound = 4;
        public static int QuantityOfGasolineItemDecimalRound_FromExtendedPrice = 4;
        public static string BlankSerialNumber = " ";
        public const double MaximumQuantity = 1000000;
        public const int TaxDecimalRound = 7;

        #region Public Methods
        
        /// <summary>
        /// Goes through decimal, so a double outside decimal's range makes the cast throw
        /// OverflowException.
        /// </summary>
        public static    double             SignificantTruncate_Double(double num, int significantDigits)
        {
            return (double)SignificantTruncate_Decimal((decimal)num, significantDigits);
        }


        /// <summary>
        /// Multiplies by 10 to the power significantDigits, drops the fraction toward zero and
        /// divides back, so the argument counts decimal places: 3.14159 with 2 gives 314.159, then
        /// 314, then 3.14.
        /// </summary>
        public static decimal SignificantTruncate_Decimal(decimal num, int significantDigits)
        {
            double multiplicator = Math.Pow(10, significantDigits);
            return Math.Truncate(num * (decimal)multiplicator) / (decimal)multiplicator;
        }

        /// <summary>
        /// Counts characters after the first '.' of the invariant-culture string; decimal keeps
        /// trailing zeros, so 1.50m gives 2 and 3m gives 0.
        /// </summary>
        public static int CountDecimalDigits(decimal value)
        {  
             return value.ToString(CultureInfo.InvariantCulture).SkipWhile(
              c => c != '.').Skip(1).Count();
        }

        /// <summary>
        /// A double printed in exponent form, such as 0.00001 as "1E-05", has no '.' and gives 0.
        /// </summary>
        public static int CountDoubleDigits(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture).SkipWhile(
             c => c != '.').Skip(1).Count();
        }
        #endregion Public Methods
    }
}
