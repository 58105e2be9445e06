/*
 * Supplies the editable numeric fields for each kind of data source and rounds prices by
 * configured price bands. FillFieldList returns name and caption pairs as PriceField objects.
 * Calculate finds the band holding a price among the first five PriceRoundingModel entries. It
 * hands the price to CalculateByRule, which applies the multiple-of rule and then the ends-in rule
 * through the helper functions below. Throughout, Method 1 rounds up, 2 rounds down and any other
 * value rounds to nearest.
 */
using Microsoft.VisualBasic;
using MELDADEX.APP.Common;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Pairs a column name with the caption shown for it.
    /// </summary>
    public class PriceField
    {
        public string _Name;
        public string _Caption;
    }
    public class boPriceFields
    {
        public boPriceFields()
        {

        }
        /// <summary>
        /// strColumn is read only for the three line kinds. A column containing BuydownQuantity
        /// yields ProfitMargin and BuydownQuantity; anything else yields the ten price fields.
        /// Vendor items expose SL_Cost captioned Cost, and kinds not listed get Qty, Price and
        /// TaxRate. Each call builds a new list.
        /// </summary>
        public List<PriceField> FillFieldList(DataSourceKind dataSourceKind, string strColumn)
        {
            PriceField _PriceFields;
            List<PriceField> oList = new List<PriceField>();

            switch (dataSourceKind)
            {
                case DataSourceKind.ReceivingLines:
                case DataSourceKind.ChargeSaleLines:
                case DataSourceKind.OrderLines:

                    if (strColumn.Contains("BuydownQuantity"))
                    {
                        _PriceFields = new PriceField { _Name = "ProfitMargin", _Caption = "Profit Margin" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "BuydownQuantity", _Caption = "Buydown Quantity" };
                        oList.Add(_PriceFields);
                    }
                    else
                    {
                        _PriceFields = new PriceField { _Name = "Price", _Caption = "Price" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "Cost", _Caption = "Cost" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "PriceLevelA", _Caption = "Price Level A" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "PriceLevelB", _Caption = "Price Level B" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "PriceLevelC", _Caption = "Price Level C" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "MSRP", _Caption = "MSRP" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "SalePrice", _Caption = "Sale Price" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "LowerBound", _Caption = "Lower Bound" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "UpperBound", _Caption = "Upper Bound" };
                        oList.Add(_PriceFields);
                        _PriceFields = new PriceField { _Name = "BuydownPrice", _Caption = "Buydown Price" };
                        oList.Add(_PriceFields);
                    }
                    break;
                case DataSourceKind.VendorItems:
                    _PriceFields = new PriceField { _Name = "SL_Cost", _Caption = "Cost" };
                    oList.Add(_PriceFields);
                    break;
                case DataSourceKind.ItemAndService:
                    _PriceFields = new PriceField { _Name = "Price", _Caption = "Price" };
                    oList.Add(_PriceFields);
                    _PriceFields = new PriceField { _Name = "NewPrice", _Caption = "New Price" };
                    oList.Add(_PriceFields);
                    _PriceFields = new PriceField { _Name = "Cost", _Caption = "Cost" };
                    oList.Add(_PriceFields);
                    _PriceFields = new PriceField { _Name = "MSRP", _Caption = "MSRP" };
                    oList.Add(_PriceFields);
                    break;
                case DataSourceKind.MasterInventory:
                    _PriceFields = new PriceField { _Name = "ReorderPoint", _Caption = "Reorder Point" };
                    oList.Add(_PriceFields);
                    _PriceFields = new PriceField { _Name = "RestockLevel", _Caption = "Restock Level" };
                    oList.Add(_PriceFields);
                    break;
                default:
                    _PriceFields = new PriceField { _Name = "Qty", _Caption = "Quantity" };
                    oList.Add(_PriceFields);
                    _PriceFields = new PriceField { _Name = "Price", _Caption = "Price" };
                    oList.Add(_PriceFields);
                    _PriceFields = new PriceField { _Name = "TaxRate", _Caption = "TaxRate" };
                    oList.Add(_PriceFields);
                    break;
            }

            return oList;
        }

        /// <summary>
        /// Keeps the value but gives it at least two decimals. The digits after the first '.' or
        /// ',' of the culture text are padded to two and joined to the truncated whole part in
        /// invariant form, so 12.3 becomes 12.30 and 12 becomes 12.00. Both separators are tried
        /// because the current culture decides which one ToString produces.
        /// </summary>
        private decimal RoundUpToCultureDecimal(decimal cVal)
        {
            string strCulDecimal = "";
            Regex rgx = new Regex(@"(?<=[\.\,])[0-9]+");
            if (rgx.IsMatch(cVal.ToString()))
            {
                strCulDecimal = rgx.Match(cVal.ToString()).Value;
            }
            return Convert.ToDecimal(Microsoft.VisualBasic.Conversion.Fix(cVal).ToString(System.Globalization.CultureInfo.InvariantCulture) + "." + strCulDecimal.PadRight(2, '0'), System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Zero entries mark empty candidate slots and are ignored. With exactly one non-zero
        /// entry, the first slot is returned, which is where calculateEndPrice stores its first
        /// candidate.
        /// </summary>
        private decimal FindCloserValue(decimal cVal, decimal[] matchVal, Int32 Method)
        {
            decimal dRetVal = default(decimal);
            if (matchVal.Where(i => i != decimal.Zero).Count() == 1)
            {
                return matchVal[0];
            }
            switch (Method)
            {
                case 1:
                    // Round Up
                    if (matchVal.Select(item => item < cVal).Count() > 1)
                    {
                        dRetVal = matchVal.OrderByDescending(item => cVal - item).Where(item => item != decimal.Zero).First();
                    }
                    else
                    {
                        dRetVal = matchVal.OrderBy(item => cVal - item).Where(item => item != decimal.Zero).Last();
                    }
                    break;
                case 2:
                    // Round Down
                    dRetVal = matchVal.Where(item => item != decimal.Zero).OrderBy(item => cVal - item).Last();
                    break;
                default:
                    // Round Nearest
                    dRetVal = matchVal.OrderBy(item => Math.Abs(cVal - item)).Where(item => item != decimal.Zero).First();
                    break;
            }

            return dRetVal;
        }
        /// <summary>
        /// Returns 0 for an empty table or a price of zero or less. The price comes back unchanged
        /// when it lies below the first band's PriceFrom, in a band with neither rule, or in no
        /// band at all.
        /// </summary>
        public async Task<decimal> Calculate(decimal cVal, Int32 Method, PriceRoundingModel[] _priceRounding)
        {
            if (_priceRounding.Count() == 0) { return default(decimal); }
            PriceRoundingModel oEntry;
            Int32 intIdx;
            decimal lPriceFrom = default(decimal);
            decimal dRoundVal = default(decimal);
            decimal _incDec = 0.1M;
            if (cVal <= decimal.Zero)
            {
                return dRoundVal;
            }

            dRoundVal = cVal;
            // Entries 0 to 4 are read by index, so unless the loop leaves early the array needs at
            // least five entries. Only entry 0's PriceFrom is read; each later band starts at the
            // previous PriceTo plus 0.1, held in lPriceFrom.
            for (intIdx = 0; intIdx < 5; intIdx++)
            {
                oEntry = _priceRounding[intIdx];

                if (intIdx == 0)
                {
                    if (cVal < oEntry.PriceFrom)
                    {
                        break;
                    }
                    lPriceFrom = oEntry.PriceFrom;
                }

                // A band counts only if its PriceTo is non-zero and not below the running start.
                // Example: bands 1-10 and 10.1-50 with price 12.30. Entry 0 moves the start to
                // 10.1, but 12.30 is above 10; entry 1 moves it to 50.1, and 12.30 <= 50 selects
                // it.
                if (oEntry.PriceTo != decimal.Zero & oEntry.PriceTo >= lPriceFrom)
                {
                    lPriceFrom = oEntry.PriceTo + _incDec;
                    if (cVal <= oEntry.PriceTo)
                    {
                        if (oEntry.UseMultipleOfRule || oEntry.UseEndsInRule)
                        {
                            return CalculateByRule(cVal, oEntry, Method);
                        }
                        break;
                    }
                }
            }
            return dRoundVal;
        }

        /// <summary>
        /// Multiple-of runs before ends-in. Take MultipleOf 5 and price 12.30: the quotient 2.46
        /// becomes 3 (up), 2 (down) or 2 (nearest), giving 15, 10 or 10. An EndsIn of 0.99 is then
        /// added: 15.99, 10.99 or 10.99.
        /// </summary>
        public decimal CalculateByRule(decimal cVal, PriceRoundingModel oEntry, Int32 Method)
        {
            decimal preVal = default(decimal);

            preVal = RoundUpToCultureDecimal(cVal);

            if (oEntry.UseMultipleOfRule & oEntry.MultipleOf != decimal.Zero)
            {
                preVal = preVal / oEntry.MultipleOf;
                switch (Method)
                {
                    case 1:
                        preVal = Convert.ToDecimal(SymUp(Convert.ToDouble(preVal), 1d));
                        break;
                    case 2:
                        // The quotient is reduced by one before truncation when it is itself a
                        // multiple of MultipleOf. With MultipleOf 5 and price 50, the quotient 10
                        // becomes 9 and the result 45; price 15 gives quotient 3 and stays 15.
                        if ((preVal % oEntry.MultipleOf) == decimal.Zero)
                        {
                            preVal = preVal - 1;
                        }
                        preVal = Convert.ToDecimal(SymDown(Convert.ToDouble(preVal), 1d));
                        break;
                    default:
                        preVal = Convert.ToDecimal(SymArith(Convert.ToDouble(preVal), 1d));
                        break;
                }
                preVal = preVal * oEntry.MultipleOf;

            }

            // EndsIn is rounded to two places for the digit-matching helpers. When the multiple-of
            // rule is active, those helpers add the unrounded EndsIn to the price directly.
            if (oEntry.UseEndsInRule)
            {
                switch (Method)
                {
                    case 1: // Round Up
                        preVal = CalculateEndPriceForRoundUp(preVal, Math.Round(oEntry.EndsIn, 2), oEntry);
                        break;
                    case 2: // Round Down
                        preVal = CalculateEndPriceForRoundDown(preVal, Math.Round(oEntry.EndsIn, 2), oEntry);
                        break;
                    default:    // Round Nearest
                        preVal = CalculateEndPriceForRoundNearest(preVal, Math.Round(oEntry.EndsIn, 2), oEntry);
                        break;
                }
            }

            return preVal;
        }

        /// <summary>
        /// Calculate end rounding part of price on the basis of round up method.
        /// </summary>
        /// <returns>decimal value</returns>
        private decimal CalculateEndPriceForRoundUp(decimal price, decimal priceEnd, PriceRoundingModel oEntry)
        {
            if (oEntry.UseMultipleOfRule & oEntry.MultipleOf != decimal.Zero)
            {
                return price = price + oEntry.EndsIn;
            }

            // n is the count of digits after the separator in priceEnd's text, and decInc is one
            // unit in the n-th decimal place; priceEnd 0.99 gives n = 2 and decInc 0.01.
            string strPriceEnd = string.Empty;
            Regex rgx = new Regex(@"(?<=[\.\,])[0-9]+");
            if (rgx.IsMatch(priceEnd.ToString()))
            {
                strPriceEnd = rgx.Match(priceEnd.ToString()).Value.ToString();
            }

            string strDecimal = "1";
            if (strPriceEnd.Length > 0)
            {
                strDecimal = strDecimal + new string('0', strPriceEnd.Length);
            }

            decimal decInc = decimal.One / Convert.ToDecimal(strDecimal);

            // Math.Round uses banker's rounding by default. When priceEnd's text has no fractional
            // digits, n is 0 and every text ends with the empty string, so the price comes back
            // rounded to a whole number, e.g. 12.5 to 12.
            decimal cRoundVal = Math.Round(price, strPriceEnd.Length);

            int count = 1;
            string lastpart = strPriceEnd;
            // Steps upward until the text ends with the wanted digits, leading zeros included.
            // For example, 12.34 with EndsIn 0.99 reaches 12.99 after 65 steps. If nothing matches
            // within about 10^n steps, the original unrounded price is returned.
            while (!cRoundVal.ToString().EndsWith(lastpart.ToString()))
            {

                count++;

                if (count > Convert.ToDecimal(strDecimal))
                {
                    return price;
                }
                cRoundVal += decInc;
            }
            return cRoundVal;
        }

        /// <summary>
        /// Calculate end rounding part of price on the basis of round down method.
        /// </summary>
        /// <returns>decimal value</returns>
        private decimal CalculateEndPriceForRoundDown(decimal price, decimal priceEnd, PriceRoundingModel oEntry)
        {
            if (oEntry.UseMultipleOfRule & oEntry.MultipleOf != decimal.Zero)
            {
                return price = price + oEntry.EndsIn;
            }

            string strPriceEnd = string.Empty;
            Regex rgx = new Regex(@"(?<=[\.\,])[0-9]+");
            if (rgx.IsMatch(priceEnd.ToString()))
            {
                strPriceEnd = rgx.Match(priceEnd.ToString()).Value.ToString();
            }

            string strDecimal = "1";
            if (strPriceEnd.Length > 0)
            {
                strDecimal = strDecimal + new string('0', strPriceEnd.Length);
            }

            decimal decInc = decimal.One / Convert.ToDecimal(strDecimal);

            decimal cRoundVal = Math.Round(price, strPriceEnd.Length);

            int count = 1;
            string lastpart = strPriceEnd;
            // Mirrors the round-up search but steps downward: 12.34 with 0.99 reaches 11.99 after
            // 35 steps, and the same step limit returns the unrounded price.
            while (!cRoundVal.ToString().EndsWith(lastpart.ToString()))
            {
                count++;

                if (count > Convert.ToDecimal(strDecimal))
                {
                    return price;
                }
                cRoundVal -= decInc;
            }
            return cRoundVal;
        }

        /// <summary>
        /// Calculate end rounding part of price on the basis of round nearest method.
        /// </summary>
        /// <returns>decimal value</returns>
        private decimal CalculateEndPriceForRoundNearest(decimal price, decimal priceEnd, PriceRoundingModel oEntry)
        {
            decimal valDown = CalculateEndPriceForRoundDown(price, priceEnd, oEntry);
            decimal valUp = CalculateEndPriceForRoundUp(price, priceEnd, oEntry);

            // The closer result wins, and a tie goes to the round-up result. If either helper gave
            // up and returned the price itself, its zero distance makes the unchanged price the
            // answer.
            if (Math.Abs(price - valDown) < Math.Abs(price - valUp))
            {
                return valDown;
            }
            else
            {
                return valUp;
            }
        }

        /// <summary>
        /// Collects up to 30 candidate prices near cVal that end in EndPrice, then lets
        /// FindCloserValue pick one by Method. A whole part of EndPrice above zero selects the
        /// first branch, which matches endings such as 9.99; otherwise the second branch matches
        /// fractional endings such as 0.99. Unused slots of Value stay zero.
        /// </summary>
        private decimal calculateEndPrice(decimal cVal, decimal EndPrice, Int32 Method, PriceRoundingModel oEntry)
        {
            decimal[] Value = new decimal[30];
            string strLow;
            string strHigh;
            int intIdx = 0;
            int intCLen;
            int intELen;
            string strFactor2;
            String strFactor;
            decimal intLowValue;
            decimal intHighValue;
            Int32 intFactor;
            int intIdx1;
            String strDecimal = "00";

            if (Microsoft.VisualBasic.Conversion.Fix(EndPrice) > decimal.Zero)
            {
                intCLen = Convert.ToString(Microsoft.VisualBasic.Conversion.Fix(cVal)).Length;
                intELen = Convert.ToString(Microsoft.VisualBasic.Conversion.Fix(EndPrice)).Length;

                // strLow and strHigh bound the scan in units of 10 to the power intELen. Example:
                // cVal 123.45 and EndPrice 9.99 have whole-part lengths 3 and 1, giving strLow 12
                // and strHigh 14. Equal lengths use 0 and 2, and a shorter price uses 0 and 1.
                if (intCLen < intELen)
                {
                    strLow = "0";
                    strHigh = "1";
                }
                else if (intCLen == intELen)
                {
                    strLow = Convert.ToString(Math.Abs(intCLen - intELen));
                    strHigh = Convert.ToString(Convert.ToInt16(strLow) + 2);
                }
                else
                {
                    strLow = Microsoft.VisualBasic.Conversion.Fix(cVal).ToString().Substring(0, intCLen - intELen);
                    strHigh = Convert.ToString(Convert.ToInt16(Convert.ToInt16(strLow) + 2));
                }

                // Convert.ToInt16 caps strLow, strHigh and this factor at 32767, so both the
                // leading digits taken from cVal and the factor must fit in that range.
                strFactor = "1";
                for (intIdx1 = 0; intIdx1 < intELen; intIdx1++)
                {
                    strFactor += "0";
                }

                // A whole EndPrice such as 9 becomes 9.00, parsed with '.', so its text always has
                // a separator and a fraction for the steps below.
                if ((EndPrice.ToString().IndexOf('.') < 0) && (EndPrice.ToString().IndexOf(',') < 0))
                {
                    EndPrice = Convert.ToDecimal(EndPrice + ".00", new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." });
                }

                int intStartIndex1;

                if (!EndPrice.ToString().Contains(','))
                {
                    intStartIndex1 = EndPrice.ToString().IndexOf('.');
                }
                else
                {
                    intStartIndex1 = EndPrice.ToString().IndexOf(',');
                }

                int intDLen = intStartIndex1;
                strDecimal = EndPrice.ToString().Substring(intDLen, EndPrice.ToString().Length - intDLen);

                // Continuing the example, the factor is 10 and the fraction .99, parsed in the
                // current culture. The scan runs from 120.99 to 140.99 in steps of one, records
                // 129.99 and 139.99, and jumps 9 further after each hit.
                intLowValue = (Convert.ToInt16(strLow) * Convert.ToInt16(strFactor)) + Convert.ToDecimal(strDecimal);
                intHighValue = (Convert.ToInt16(strHigh) * Convert.ToInt16(strFactor)) + Convert.ToDecimal(strDecimal);
                do
                {
                    if (intLowValue.ToString().EndsWith(EndPrice.ToString()))
                    {
                        Value[intIdx] = intLowValue;
                        intLowValue = intLowValue + Convert.ToDecimal(9);
                        intIdx = intIdx + 1;
                    }
                    intLowValue = intLowValue + Convert.ToDecimal(1);
                } while (!(intLowValue > intHighValue));
                return FindCloserValue(cVal, Value, Method);
            }
            else
            {
                if (oEntry.UseMultipleOfRule & oEntry.MultipleOf != decimal.Zero)
                {
                    return cVal = cVal + oEntry.EndsIn;
                }


                Regex rgx = new Regex(@"(?<=[\.\,])[0-9]+");
                if (rgx.IsMatch(cVal.ToString()))
                {
                    strDecimal = rgx.Match(cVal.ToString()).Value.ToString();
                }
                int intStart = 0; strFactor = "1";

                for (int intDigit = 0; intDigit < strDecimal.Count(); intDigit++)
                {
                    strFactor = strFactor + "0";
                }
                // cVal is scaled to an integer by 10 to the number of its decimals, or by 100 when
                // it has none, from the "00" default. Convert.ToInt32 throws if the result leaves
                // Int32 range.
                intStart = Convert.ToInt32(cVal * Convert.ToInt32(strFactor));

                strFactor2 = "";

                rgx = new Regex(@"(?<=[\.\,])[0-9]+");
                if (rgx.IsMatch(EndPrice.ToString()))
                {
                    strFactor2 = rgx.Match(EndPrice.ToString()).Value.ToString();
                    // The ending digits are padded with zeros to cVal's decimal count, so 0.9
                    // against 12.34 is matched as 90.
                    for (intIdx1 = strFactor2.Count(); intIdx1 < strDecimal.Count(); intIdx1++)
                    {
                        strFactor2 = strFactor2 + "0";
                    }
                }

                string I = "1";

                for (int intDigit = 0; intDigit < strFactor2.ToString().Count(); intDigit++)
                {
                    I = I + "0";
                }

                intFactor = intStart - Convert.ToInt32(I);

                int intEnd = intStart + Convert.ToInt32(I);
                do
                {
                    if (intFactor.ToString().EndsWith(strFactor2.ToString()))
                    {
                        Value[intIdx] = Convert.ToDecimal(intFactor) / Convert.ToInt32(strFactor);
                        intIdx++;
                    }
                    intFactor++;
                } while (intFactor <= intEnd);

                int intNonZeroCount = Value.OrderBy(item => Math.Abs(cVal - item)).Where(item => item != decimal.Zero).Count();

                if (intNonZeroCount == 0)
                {
                    // With no non-zero candidate, the price is rounded to a whole number, and
                    // EndsIn is added when the ends-in rule is on.
                    decimal _val = Math.Round(cVal);

                    //Add Multi of price and end rule to rounded price 
                    if (oEntry.UseMultipleOfRule & oEntry.MultipleOf != decimal.Zero)
                    {
                        _val = _val / oEntry.MultipleOf;
                        switch (Method)
                        {
                            case 1:
                                _val = Convert.ToDecimal(SymUp(Convert.ToDouble(_val), 1d));
                                break;
                            case 2:
                                if ((_val % oEntry.MultipleOf) == decimal.Zero)
                                {
                                    _val = _val - 1;
                                }
                                _val = Convert.ToDecimal(SymDown(Convert.ToDouble(_val), 1d));
                                break;
                            default:
                                _val = Convert.ToDecimal(SymArith(Convert.ToDouble(_val), 1d));
                                break;
                        }
                        _val = _val * oEntry.MultipleOf;
                    }
                    if (oEntry.UseEndsInRule)
                    {
                        _val = _val + oEntry.EndsIn;
                    }
                    return _val;
                }
                else
                {
                    return FindCloserValue(cVal, Value, Method);
                }

            }
        }
        /// <summary>
        /// Truncates toward zero: 2.46 gives 2 and -2.46 gives -2. Every shown call passes Factor
        /// 1.
        /// </summary>
        private double SymDown(double X, double Factor)
        {
            return Microsoft.VisualBasic.Conversion.Fix(X * Factor) / Factor;
        }

        /// <summary>
        /// Moves any fractional value away from zero and leaves whole values alone: 2.46 gives 3,
        /// -2.46 gives -3, and 3 stays 3.
        /// </summary>
        private double SymUp(double X, double Factor)
        {
            double retVal = Microsoft.VisualBasic.Conversion.Fix(X * Factor);
            var val = X == retVal ? 0 : Math.Sign(X);
            return (retVal + val) / Factor;
        }
        /// <summary>
        /// Values below 1, negatives included, round away from zero like SymUp, so 0.2 gives 1.
        /// From 1 upward, halves round away from zero, so 2.5 gives 3 and 2.46 gives 2.
        /// </summary>
        private double SymArith(double X, double Factor)
        {
            if (X < 1)
            {
                double retVal = Microsoft.VisualBasic.Conversion.Fix(X * Factor);
                var val = X == retVal ? 0 : Math.Sign(X);
                return (retVal + val) / Factor;
            }
            else
            {
                return Microsoft.VisualBasic.Conversion.Fix((X * Factor) + (0.5 * Math.Sign(X))) / Factor;
            }
        }
    }
}
