// Stand-in for Telerik UI for WPF: the barcode symbologies (Code 39, 93, 128, EAN/UPC, Codabar, MSI, 2 of 5, Postnet).
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls.Barcode;

namespace Telerik.Windows.Controls
{
    public class RadBarcode39 : BarcodeBase
    {
        private const string Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. *$/+%";

        private static readonly string[] Patterns =
        {
            "nnnwwnwnn", "wnnwnnnnw", "nnwwnnnnw", "wnwwnnnnn", "nnnwwnnnw", "wnnwwnnnn", "nnwwwnnnn", "nnnwnnwnw", "wnnwnnwnn", "nnwwnnwnn",
            "wnnnnwnnw", "nnwnnwnnw", "wnwnnwnnn", "nnnnwwnnw", "wnnnwwnnn", "nnwnwwnnn", "nnnnnwwnw", "wnnnnwwnn", "nnwnnwwnn", "nnnnwwwnn",
            "wnnnnnnww", "nnwnnnnww", "wnwnnnnwn", "nnnnwnnww", "wnnnwnnwn", "nnwnwnnwn", "nnnnnnwww", "wnnnnnwwn", "nnwnnnwwn", "nnnnwnwwn",
            "wwnnnnnnw", "nwwnnnnnw", "wwwnnnnnn", "nwnnwnnnw", "wwnnwnnnn", "nwwnwnnnn", "nwnnnnwnw", "wwnnnnwnn", "nwwnnnwnn", "nwnnwnwnn",
            "nwnwnwnnn", "nwnwnnnwn", "nwnnnwnwn", "nnnwnwnwn",
        };

        protected virtual string Prepare(string text)
        {
            return text.ToUpperInvariant();
        }

        protected override IList<bool> Encode(string text)
        {
            var modules = new List<bool>();
            foreach (var c in "*" + Prepare(text).Replace("*", string.Empty) + "*")
            {
                var index = Chars.IndexOf(c);
                if (index < 0)
                {
                    throw new ArgumentException("Not a Code 39 character: " + c, nameof(text));
                }
                AddNarrowWide(modules, Patterns[index]);
                modules.Add(false);
            }
            return modules;
        }
    }

    /// <summary>Code 39 for all of ASCII: other characters become two Code 39 characters.</summary>
    public class RadBarcode39Extended : RadBarcode39
    {
        protected override string Prepare(string text)
        {
            return string.Concat(text.Select(Code39Extended.Map));
        }
    }

    internal static class Code39Extended
    {
        /// <summary>The full-ASCII pair of a character, shared by Code 39 and Code 93 extended.</summary>
        public static string Map(char c)
        {
            if (c >= 'A' && c <= 'Z' || c >= '0' && c <= '9' || c == ' ' || c == '-' || c == '.')
            {
                return c.ToString();
            }
            if (c >= 'a' && c <= 'z')
            {
                return "+" + (char)(c - 32);
            }
            if (c >= 1 && c <= 26)
            {
                return "$" + (char)('A' + c - 1);
            }
            if (c >= '!' && c <= ',')
            {
                return "/" + (char)('A' + c - '!');
            }
            switch (c)
            {
                case '\0': return "%U";
                case '/': return "/O";
                case ':': return "/Z";
                case '@': return "%V";
                case '`': return "%W";
                case (char)127: return "%T";
            }
            if (c >= 27 && c <= 31)
            {
                return "%" + (char)('A' + c - 27);
            }
            if (c >= ';' && c <= '?')
            {
                return "%" + (char)('F' + c - ';');
            }
            if (c >= '[' && c <= '_')
            {
                return "%" + (char)('K' + c - '[');
            }
            if (c >= '{' && c <= '~')
            {
                return "%" + (char)('P' + c - '{');
            }
            throw new ArgumentException("Not an ASCII character: " + c, nameof(c));
        }
    }

    public class RadBarcode93 : BarcodeBase
    {
        // The 43 characters, then the four shift characters ($) (%) (/) (+) written as \u0001..\u0004.
        private const string Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%\u0001\u0002\u0003\u0004";

        private static readonly string[] Patterns =
        {
            "131112", "111213", "111312", "111411", "121113", "121212", "121311", "111114", "131211", "141111",
            "211113", "211212", "211311", "221112", "221211", "231111", "112113", "112212", "112311", "122112",
            "132111", "111123", "111222", "111321", "121122", "131121", "212112", "212211", "211122", "211221",
            "221121", "222111", "112122", "112221", "122121", "123111", "121131", "311112", "311211", "321111",
            "112131", "113121", "211131", "121221", "312111", "311121", "122211",
        };

        protected virtual string Prepare(string text)
        {
            return text.ToUpperInvariant();
        }

        protected override IList<bool> Encode(string text)
        {
            var values = new List<int>();
            foreach (var c in Prepare(text))
            {
                var index = Chars.IndexOf(c);
                if (index < 0)
                {
                    throw new ArgumentException("Not a Code 93 character: " + c, nameof(text));
                }
                values.Add(index);
            }
            values.Add(CheckValue(values, 20));
            values.Add(CheckValue(values, 15));
            var modules = new List<bool>();
            AddWidths(modules, "111141");
            foreach (var value in values)
            {
                AddWidths(modules, Patterns[value]);
            }
            AddWidths(modules, "1111411");
            return modules;
        }

        private static int CheckValue(List<int> values, int maxWeight)
        {
            var sum = 0;
            for (var i = 0; i < values.Count; i++)
            {
                sum += values[values.Count - 1 - i] * (i % maxWeight + 1);
            }
            return sum % 47;
        }
    }

    /// <summary>Code 93 for all of ASCII, through its shift characters.</summary>
    public class RadBarcode93Extended : RadBarcode93
    {
        protected override string Prepare(string text)
        {
            return string.Concat(text.Select(c =>
            {
                var pair = "$%/+".IndexOf(c) >= 0 ? c.ToString() : Code39Extended.Map(c);
                return pair.Length == 2 ? (char)(1 + "$%/+".IndexOf(pair[0])) + pair.Substring(1) : pair;
            }));
        }
    }

    /// <summary>Code 128; this one picks code set C for an even run of digits and B otherwise.</summary>
    public class RadBarcode128 : BarcodeBase
    {
        private static readonly string[] Patterns =
        {
            "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
            "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
            "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
            "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
            "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
            "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
            "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
            "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
            "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
            "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
            "114131", "311141", "411131", "211412", "211214", "211232",
        };

        protected const int CodeA = 0;
        protected const int CodeB = 1;
        protected const int CodeC = 2;

        /// <summary>The code set to start in.</summary>
        protected virtual int CodeSet(string text)
        {
            return text.Length >= 2 && text.Length % 2 == 0 && text.All(char.IsDigit) ? CodeC : CodeB;
        }

        protected override IList<bool> Encode(string text)
        {
            var set = CodeSet(text);
            var values = new List<int> { 103 + set };
            if (set == CodeC)
            {
                if (text.Length % 2 != 0 || !text.All(char.IsDigit))
                {
                    throw new ArgumentException("Code 128 C takes an even number of digits.", nameof(text));
                }
                for (var i = 0; i < text.Length; i += 2)
                {
                    values.Add((text[i] - '0') * 10 + text[i + 1] - '0');
                }
            }
            else
            {
                foreach (var c in text)
                {
                    if (set == CodeA && c < 32)
                    {
                        values.Add(c + 64);
                    }
                    else if (c >= 32 && c <= (set == CodeA ? 95 : 127))
                    {
                        values.Add(c - 32);
                    }
                    else
                    {
                        throw new ArgumentException("Not a character of this code set: " + c, nameof(text));
                    }
                }
            }
            var check = values[0];
            for (var i = 1; i < values.Count; i++)
            {
                check += values[i] * i;
            }
            values.Add(check % 103);
            var modules = new List<bool>();
            foreach (var value in values)
            {
                AddWidths(modules, Patterns[value]);
            }
            AddWidths(modules, "2331112");
            return modules;
        }
    }

    public class RadBarcode128A : RadBarcode128
    {
        protected override int CodeSet(string text)
        {
            return CodeA;
        }
    }

    public class RadBarcode128B : RadBarcode128
    {
        protected override int CodeSet(string text)
        {
            return CodeB;
        }
    }

    public class RadBarcode128C : RadBarcode128
    {
        protected override int CodeSet(string text)
        {
            return CodeC;
        }
    }

    /// <summary>The EAN and UPC family: digit patterns and check digits.</summary>
    public abstract class EanBarcode : BarcodeBase
    {
        protected static readonly string[] L = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };

        protected static string R(int digit)
        {
            return new string(L[digit].Select(b => b == '0' ? '1' : '0').ToArray());
        }

        protected static string G(int digit)
        {
            return new string(R(digit).Reverse().ToArray());
        }

        /// <summary>The check digit: from the right, weights 3 and 1 in turn.</summary>
        protected static int CheckDigit(IList<int> digits)
        {
            var sum = 0;
            for (var i = 0; i < digits.Count; i++)
            {
                sum += digits[digits.Count - 1 - i] * (i % 2 == 0 ? 3 : 1);
            }
            return (10 - sum % 10) % 10;
        }

        /// <summary>The data digits with the check digit; a text that already holds it keeps it.</summary>
        protected static List<int> WithCheck(string text, int dataLength)
        {
            var digits = Digits(text).ToList();
            if (digits.Count == dataLength + 1)
            {
                digits.RemoveAt(dataLength);
            }
            if (digits.Count != dataLength)
            {
                throw new ArgumentException($"{dataLength} digits are needed.", nameof(text));
            }
            digits.Add(CheckDigit(digits));
            return digits;
        }
    }

    public class RadBarcodeEAN13 : EanBarcode
    {
        private static readonly string[] Parity = { "LLLLLL", "LLGLGG", "LLGGLG", "LLGGGL", "LGLLGG", "LGGLLG", "LGGGLL", "LGLGLG", "LGLGGL", "LGGLGL" };

        protected override IList<bool> Encode(string text)
        {
            return Encode13(WithCheck(text, 12));
        }

        internal static IList<bool> Encode13(List<int> digits)
        {
            var modules = new List<bool>();
            AddBits(modules, "101");
            var parity = Parity[digits[0]];
            for (var i = 1; i <= 6; i++)
            {
                AddBits(modules, parity[i - 1] == 'L' ? L[digits[i]] : G(digits[i]));
            }
            AddBits(modules, "01010");
            for (var i = 7; i <= 12; i++)
            {
                AddBits(modules, R(digits[i]));
            }
            AddBits(modules, "101");
            return modules;
        }
    }

    /// <summary>UPC-A: EAN-13 with a leading zero.</summary>
    public class RadBarcodeUPCA : EanBarcode
    {
        protected override IList<bool> Encode(string text)
        {
            var digits = WithCheck(text, 11);
            digits.Insert(0, 0);
            return RadBarcodeEAN13.Encode13(digits);
        }
    }

    public class RadBarcodeEAN8 : EanBarcode
    {
        protected override IList<bool> Encode(string text)
        {
            var digits = WithCheck(text, 7);
            var modules = new List<bool>();
            AddBits(modules, "101");
            for (var i = 0; i < 4; i++)
            {
                AddBits(modules, L[digits[i]]);
            }
            AddBits(modules, "01010");
            for (var i = 4; i < 8; i++)
            {
                AddBits(modules, R(digits[i]));
            }
            AddBits(modules, "101");
            return modules;
        }
    }

    /// <summary>UPC-E: six digits of number system 0; the check digit of the expanded UPC-A sets the parity.</summary>
    public class RadBarcodeUPCE : EanBarcode
    {
        private static readonly string[] Parity = { "EEEOOO", "EEOEOO", "EEOOEO", "EEOOOE", "EOEEOO", "EOOEEO", "EOOOEE", "EOEOEO", "EOEOOE", "EOOEOE" };

        protected override IList<bool> Encode(string text)
        {
            var digits = Digits(text).ToList();
            if (digits.Count >= 7)
            {
                digits = digits.Skip(1).Take(6).ToList();
            }
            if (digits.Count != 6)
            {
                throw new ArgumentException("Six digits are needed.", nameof(text));
            }
            var d = digits;
            int[] upcA;
            switch (d[5])
            {
                case 0:
                case 1:
                case 2:
                    upcA = new[] { 0, d[0], d[1], d[5], 0, 0, 0, 0, d[2], d[3], d[4] };
                    break;
                case 3:
                    upcA = new[] { 0, d[0], d[1], d[2], 0, 0, 0, 0, 0, d[3], d[4] };
                    break;
                case 4:
                    upcA = new[] { 0, d[0], d[1], d[2], d[3], 0, 0, 0, 0, 0, d[4] };
                    break;
                default:
                    upcA = new[] { 0, d[0], d[1], d[2], d[3], d[4], 0, 0, 0, 0, d[5] };
                    break;
            }
            var parity = Parity[CheckDigit(upcA)];
            var modules = new List<bool>();
            AddBits(modules, "101");
            for (var i = 0; i < 6; i++)
            {
                AddBits(modules, parity[i] == 'O' ? L[d[i]] : G(d[i]));
            }
            AddBits(modules, "010101");
            return modules;
        }
    }

    public class RadBarcodeCodebar : BarcodeBase
    {
        private const string Chars = "0123456789-$:/.+ABCD";

        private static readonly string[] Patterns =
        {
            "nnnnnww", "nnnnwwn", "nnnwnnw", "wwnnnnn", "nnwnnwn", "wnnnnwn", "nwnnnnw", "nwnnwnn", "nwwnnnn", "wnnwnnn",
            "nnnwwnn", "nnwwnnn", "wnnnwnw", "wnwnnnw", "wnwnwnn", "nnwnwnw", "nnwwnwn", "nwnwnnw", "nnnwnww", "nnnwwwn",
        };

        protected override IList<bool> Encode(string text)
        {
            text = text.ToUpperInvariant();
            if (text.Length == 0 || "ABCD".IndexOf(text[0]) < 0)
            {
                text = "A" + text + "B";
            }
            var modules = new List<bool>();
            foreach (var c in text)
            {
                var index = Chars.IndexOf(c);
                if (index < 0)
                {
                    throw new ArgumentException("Not a Codabar character: " + c, nameof(text));
                }
                if (modules.Count > 0)
                {
                    modules.Add(false);
                }
                AddNarrowWide(modules, Patterns[index]);
            }
            return modules;
        }
    }

    /// <summary>MSI Plessey with a modulo 10 check digit.</summary>
    public class RadBarcodeMSI : BarcodeBase
    {
        protected override IList<bool> Encode(string text)
        {
            var digits = Digits(text).ToList();
            var sum = 0;
            for (var i = 0; i < digits.Count; i++)
            {
                var value = digits[digits.Count - 1 - i] * (i % 2 == 0 ? 2 : 1);
                sum += value / 10 + value % 10;
            }
            digits.Add((10 - sum % 10) % 10);
            var modules = new List<bool>();
            AddBits(modules, "110");
            foreach (var digit in digits)
            {
                for (var bit = 3; bit >= 0; bit--)
                {
                    AddBits(modules, (digit >> bit & 1) == 1 ? "110" : "100");
                }
            }
            AddBits(modules, "1001");
            return modules;
        }
    }

    /// <summary>Standard (industrial) 2 of 5: every digit in five bars.</summary>
    public class RadBarcode25Standard : BarcodeBase
    {
        internal static readonly string[] Patterns = { "nnwwn", "wnnnw", "nwnnw", "wwnnn", "nnwnw", "wnwnn", "nwwnn", "nnnww", "wnnwn", "nwnwn" };

        protected override IList<bool> Encode(string text)
        {
            var modules = new List<bool>();
            AddWidths(modules, "31311");
            foreach (var digit in Digits(text))
            {
                foreach (var element in Patterns[digit])
                {
                    AddWidths(modules, element == 'w' ? "31" : "11");
                }
            }
            AddWidths(modules, "31113");
            return modules;
        }
    }

    /// <summary>Interleaved 2 of 5: digits in pairs, the first in the bars and the second in the spaces.</summary>
    public class RadBarcode25Interleaved : BarcodeBase
    {
        protected override IList<bool> Encode(string text)
        {
            var digits = Digits(text).ToList();
            if (digits.Count % 2 != 0)
            {
                digits.Insert(0, 0);
            }
            var modules = new List<bool>();
            AddWidths(modules, "1111");
            for (var i = 0; i < digits.Count; i += 2)
            {
                var bars = RadBarcode25Standard.Patterns[digits[i]];
                var spaces = RadBarcode25Standard.Patterns[digits[i + 1]];
                for (var k = 0; k < 5; k++)
                {
                    AddWidths(modules, (bars[k] == 'w' ? "3" : "1") + (spaces[k] == 'w' ? "3" : "1"));
                }
            }
            AddWidths(modules, "311");
            return modules;
        }
    }

    /// <summary>Postnet: five bars a digit, two of them tall, between tall frame bars, with a check digit.</summary>
    public class RadBarcodePostnet : BarcodeBase
    {
        private static readonly string[] Patterns = { "11000", "00011", "00101", "00110", "01001", "01010", "01100", "10001", "10010", "10100" };

        private readonly List<bool> tall = new List<bool>();

        protected override IList<bool> Encode(string text)
        {
            var digits = Digits(text).ToList();
            digits.Add((10 - digits.Sum() % 10) % 10);
            tall.Clear();
            tall.Add(true);
            foreach (var digit in digits)
            {
                tall.AddRange(Patterns[digit].Select(b => b == '1'));
            }
            tall.Add(true);
            var modules = new List<bool>();
            foreach (var bar in tall)
            {
                modules.Add(true);
                modules.Add(false);
            }
            return modules;
        }

        protected override double BarTop(int barIndex)
        {
            return barIndex < tall.Count && !tall[barIndex] ? 0.5 : 0;
        }
    }
}
