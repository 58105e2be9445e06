/*
 * Evaluates a formula by recursive descent over _text, with _pos as the cursor that all the
 * methods share. ParseSum handles + and -, ParseProduct handles * and /, and ParseFactor handles
 * signs, parentheses, names and numbers. As a result, * and / bind tighter than + and -, and
 * operators of the same level group left to right. Constants and the decimal point persist between
 * calls, while each ParseExpression resets _text and _pos, so one instance parses one formula at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MELDADEX.APP.Core.Shared
{
    /// <summary>
    /// Works out an arithmetic formula such as "(C + 2) * 1.5 - U1": numbers, named constants
    /// (case-insensitive), + - * /, unary minus and parentheses. The decimal point is the one set
    /// with SetDecimalPoint ("." by default).
    /// </summary>
    public class ExpressionParser
    {
        /// <summary>
        /// Names are matched case-insensitively, and AddConstant with an existing name replaces its
        /// value.
        /// </summary>
        private readonly Dictionary<string, double> _constants = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
        private string _decimalPoint = ".";
        private string _text;
        private int _pos;

        public void SetDecimalPoint(string decimalPoint)
        {
            _decimalPoint = decimalPoint;
        }

        public void AddConstant(string name, double value)
        {
            _constants[name] = value;
        }

        public double ParseExpression(string expression)
        {
            _text = expression ?? string.Empty;
            _pos = 0;
            var value = ParseSum();
            SkipBlanks();
            // Text left after a complete expression is an error. For example, "2 3" parses 2 and
            // then throws at "3".
            if (_pos < _text.Length)
            {
                throw new FormatException("Unexpected '" + _text[_pos] + "' in " + _text);
            }
            return value;
        }

        private double ParseSum()
        {
            var value = ParseProduct();
            while (true)
            {
                SkipBlanks();
                // The loop makes operators group left to right: "8 - 3 - 2" works out as (8 - 3) -
                // 2 = 3.
                if (Take('+')) value += ParseProduct();
                else if (Take('-')) value -= ParseProduct();
                else return value;
            }
        }

        private double ParseProduct()
        {
            var value = ParseFactor();
            while (true)
            {
                SkipBlanks();
                // Division by zero is not checked, so it follows double rules and yields Infinity
                // or NaN rather than throwing.
                if (Take('*')) value *= ParseFactor();
                else if (Take('/')) value /= ParseFactor();
                else return value;
            }
        }

        private double ParseFactor()
        {
            SkipBlanks();
            // A sign is handled by recursion, so "--2" gives 2. A sign binds tighter than *, so
            // "-2*3" is (-2)*3.
            if (Take('-')) return -ParseFactor();
            if (Take('+')) return ParseFactor();
            if (Take('('))
            {
                var value = ParseSum();
                SkipBlanks();
                if (!Take(')')) throw new FormatException("Missing ')' in " + _text);
                return value;
            }
            var start = _pos;
            // A name starts with a letter or underscore and continues with letters, digits or
            // underscores, so "U1" is read as one name.
            if (_pos < _text.Length && (char.IsLetter(_text[_pos]) || _text[_pos] == '_'))
            {
                while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_')) _pos++;
                var name = _text.Substring(start, _pos - start);
                double constant;
                if (!_constants.TryGetValue(name, out constant)) throw new FormatException("Unknown name " + name);
                return constant;
            }
            // Digits and the configured decimal point are scanned and then swapped to "." for an
            // invariant parse. With "," set, "1,5" gives 1.5 and ",5" gives 0.5. Text such as
            // "1.2.3" is consumed here, and double.Parse then throws a FormatException.
            while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || string.CompareOrdinal(_text, _pos, _decimalPoint, 0, _decimalPoint.Length) == 0))
            {
                _pos += char.IsDigit(_text[_pos]) ? 1 : _decimalPoint.Length;
            }
            // This is reached when no value is found where one belongs, as at the end of "2 *" or
            // at ")" in "()".
            if (start == _pos) throw new FormatException("Number expected in " + _text);
            return double.Parse(_text.Substring(start, _pos - start).Replace(_decimalPoint, "."), CultureInfo.InvariantCulture);
        }

        private bool Take(char c)
        {
            if (_pos < _text.Length && _text[_pos] == c)
            {
                _pos++;
                return true;
            }
            return false;
        }

        private void SkipBlanks()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos])) _pos++;
        }
    }
}
