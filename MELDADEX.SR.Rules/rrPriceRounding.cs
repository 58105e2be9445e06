using System.Collections.Generic;

namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// The price rounding rules: the start of the first range, the ranges in ascending order, the
    /// rounding method, and the decimal places prices have.
    /// </summary>
    public class rrPriceRounding : List<rrPriceRoundingRule>
    {
        public rrPriceRounding(int decimalPlaces)
        {
            DecimalPlaces = decimalPlaces;
        }

        public int DecimalPlaces { get; }

        public decimal RangeFrom { get; set; }

        public rrPriceRoundingMethod Method { get; set; }
    }
}
