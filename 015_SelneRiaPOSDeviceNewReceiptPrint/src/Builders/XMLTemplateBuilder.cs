/*
 * Parses an XML receipt template into nodes and evaluates its text values against ReceiptData. It
 * adds IF, CONDITION, THEN, ELSE, FOR and ROW node types to the base builder. While serializing,
 * it stores each SET node's value in ReceiptData, so later values can use that name.
 * OnProcessValue reads a value as a variable name, then as a dotted property path. When the value
 * contains an operator character, it is instead treated as an expression: variable values are
 * substituted in and the result is run through System.Linq.Dynamic.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptNode;
using SelneRia.POS.Device.NewReceiptPrinter.Models.Variables;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Linq.Expressions;
using System.Xml;
using System.Linq.Dynamic;
using System.Globalization;

namespace SelneRia.POS.Device.NewReceiptPrinter.Builders
{
    public class XMLTemplateBuilder : XMLReceiptBuilder
    {

        /// <summary>
        /// Characters that make IsExpression treat a value as an expression, and on which
        /// ReplaceVariable splits out the operands.
        /// </summary>
        public static readonly string[] Operators = new string[] { "<", ">", "+", "-", "*", "/", "=", "(", ")", "|", "&" };

        public XMLTemplateBuilder(IReceiptData receiptData)
        {
            ReceiptData = receiptData;
        }


        /// <summary>
        /// Receipt Data
        /// </summary>
        public IReceiptData ReceiptData { get; private set; }

        /// <summary>
        /// Build 
        /// </summary>
        public INode Build(string template)
        {
            var node = SerializeDocument(template);
            return Build(node);
        }



        public INode Build(INode template)
        {
            return template;
        }

        /// <summary>
        /// Splits on double quotes and alternates: unquoted segments are trimmed, evaluated and
        /// passed through GetStringValue, while quoted ones are kept literally. For the input
        /// "Total: " amount, the leading quote is dropped, giving the literal "Total: " followed by
        /// the value of amount.
        /// </summary>
        public string ProcessStringValue(string value)
        {
            var result = string.Empty;

            var isQualifiedString = true;

            // Dropping the opening quote and starting in literal mode keeps each quoted section on
            // the literal side.
            if (value.StartsWith(@""""))
            {
                isQualifiedString = false;
                value = value.Remove(0, 1);
            }

            foreach(var valueItem in value.Split('"'))
            {
                if (isQualifiedString)
                {
                    result += GetStringValue(ProcessValue(valueItem.Trim(), null));
                }
                else
                {
                    result += valueItem;
                }
                isQualifiedString = !isQualifiedString;
            }

            return result;
        }


        protected override void RegisterReceiptNodes()
        {
            base.RegisterReceiptNodes();

            RegisterType("IF", typeof(IfNode));
            RegisterType("CONDITION", typeof(ConditionNode));

            RegisterType("THEN", typeof(ThenNode));
            RegisterType("ELSE", typeof(ElseNode));

            RegisterType("FOR", typeof(ForNode));

            RegisterType("ROW", typeof(TemplateRowNode));
        }


        protected override INode OnSerialize(XmlNode node)
        {
            var newNode = base.OnSerialize(node);

            // SET values are stored as soon as the node is built, so values processed afterwards
            // can resolve the SET name.
            if (newNode.NodeType == "SET")
            {
                var setNode = newNode as SetNode;
                ReceiptData.AddParameter(setNode.Name, setNode.RealValue);
            }

            return newNode;
        }

        protected override void OnRegisterSetValue(string key, object value)
        {
            ReceiptData.AddParameter(key, value);
        }

        protected override object OnProcessValue(string value, Type returnType)
        {
            // Adds 0 before bare decimals, so ' .5' becomes ' 0.5'.
            value = QualifyTemplate(value);

            var culture = Thread.CurrentThread.CurrentCulture;
            var expression = value;

            // A value with no operator characters, or with quotes at both ends, is looked up whole
            // as a name.
            if (!IsExpression(value))
            {
                var parameter = GetParameter(value, returnType, ref culture);
                if (parameter != null)
                {

                    // Decimals come back money-formatted in the variable's culture, whatever
                    // returnType asks for.
                    if (parameter is Decimal)
                    {
                        return ReceiptHelper.MoneyFormat((Decimal)parameter, culture);
                    }

                    return parameter;
                }

                if (value.Contains(@""""))
                {
                    return ProcessStringValue(value);
                }
            }
            else
            {
                try
                {
                    expression = ReplaceVariable(value, ref culture);

                    // Parses with no parameters and no declared result type, wraps the result in a
                    // parameterless lambda and runs it once.
                    var result = Expression.Lambda(System.Linq.Dynamic.DynamicExpression.Parse(null, expression, null)).Compile().DynamicInvoke();

                    if (result is decimal)
                    {
                        return ReceiptHelper.MoneyFormat(result, culture);
                    }
                    else if (returnType != null)
                    {
                        // Convert.ChangeType cannot target Nullable<T>, so for example bool? is
                        // converted to bool instead.
                        if (returnType.IsGenericType && returnType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                        {
                            return Convert.ChangeType(result, Nullable.GetUnderlyingType(returnType));
                        }

                        return Convert.ChangeType(result, returnType);
                    }

                    return result;
                }
                catch (Exception)
                {

                }
            }

            // Reached when a name resolves to nothing and holds no quotes, or when the expression
            // throws; the text itself is then converted to returnType.
            return DataParser.ConvertTo(returnType, value);
        }

        /// <summary>
        /// Null, DateTime.MinValue and DateTime.MaxValue print as empty text; other dates use
        /// DateTime.ToString in the current culture.
        /// </summary>
        protected virtual string GetStringValue(object parameter)
        {
            if (parameter == null)
            {
                return string.Empty;
            }

            if (parameter is DateTime)
            {
                var datetime = ((DateTime)parameter);

                if (datetime == DateTime.MinValue || datetime == DateTime.MaxValue)
                {
                    return string.Empty;
                }
                return datetime.ToString();
            }

            return StringVariableHelper.FormatString(parameter.ToString());

        }

        /// <summary>
        /// Looks up the lower-cased name in TemporaryVariables, then in Variables, and hands back
        /// that variable's culture. The raw value is returned when returnType is null or matches
        /// exactly; bool and string targets get special conversions.
        /// </summary>
        private object GetParameter(string value, Type returnType, ref CultureInfo culture)
        {
            var compareValue = value.ToLower();

            if (ReceiptData.TemporaryVariables.ContainsKey(compareValue))
            {
                var variable = ReceiptData.TemporaryVariables[compareValue];
                culture = variable.Culture;
                
                if (returnType == null || returnType == variable.RealValue.GetType())
                {
                    return variable.RealValue;
                }

                if (variable.RealValue is decimal && returnType == typeof(string))
                {
                    return ReceiptHelper.MoneyFormat(variable.RealValue, culture);
                }

                // Numbers count as true only when positive, so -1 is false.
                if (variable.RealValue is double && returnType == typeof(bool))
                {
                    return ((double)variable.RealValue) > 0;
                }

                if (variable.RealValue is int && returnType == typeof(bool))
                {
                    return ((int)variable.RealValue) > 0;
                }

                if (variable.RealValue is decimal && returnType == typeof(bool))
                {
                    return ((decimal)variable.RealValue) > 0;
                }

                // Text that DataParser.ToDecimal reads as a number is true when non-zero; other
                // text is true unless it is empty or 'false', in any case and ignoring padding.
                if (variable.RealValue is string && returnType == typeof(bool))
                {
                    var strValue = variable.RealValue.ToString().Trim().ToLower();
                    var decimalValue = DataParser.ToDecimal(strValue);
                    if (decimalValue == null)
                    {
                        return strValue != "false" && strValue.Length > 0;
                    }
                    else
                    {
                        return decimalValue != 0;
                    }

                }

                return DataParser.ConvertTo(returnType, DataParser.ToString(variable.RealValue));
            }
            else if (ReceiptData.Variables.ContainsKey(compareValue))
            {
                var variable = ReceiptData.Variables[compareValue];

                culture = variable.Culture;

                if (returnType == null || returnType == variable.RealValue.GetType())
                {
                    return variable.RealValue;
                }

                if (variable.RealValue is decimal && returnType == typeof(string))
                {
                    return ReceiptHelper.MoneyFormat(variable.RealValue, culture);
                }

                if (variable.RealValue is decimal && returnType == typeof(bool))
                {
                    return ((decimal)variable.RealValue) > 0;
                }

                if (variable.RealValue is string && returnType == typeof(bool))
                {
                    var strValue = variable.RealValue.ToString().Trim().ToLower();
                    var decimalValue = DataParser.ToDecimal(strValue);
                    if (decimalValue == null)
                    {
                        return strValue != "false" && strValue.Length > 0;
                    }
                    else
                    {
                        return decimalValue != 0;
                    }
                   
                }

                return DataParser.ConvertTo(returnType, DataParser.ToString(variable.RealValue));

            }
            else
            {
                // Not a variable: culture becomes null, which ReplaceVariable treats as keeping
                // its current culture.
                culture = null;

                var dynamicResult = TryGetDynamicParameter(value, returnType);
                // An unresolved Session path prints as empty text instead of falling back to the
                // literal text in OnProcessValue.
                if(dynamicResult == null && value.StartsWith("Session.")) return string.Empty;

                return dynamicResult;
            }
        }


        /// <summary>
        /// Tries the longest dotted prefix first and reads the rest as a property chain: for
        /// 'Order.Customer.Name' it checks 'order.customer', then 'order'. Only the prefix is
        /// lower-cased, so the property names must match their case. A single segment never
        /// matches. The first matching variable ends the search, even when it is not an
        /// ObjectVariable.
        /// </summary>
        private object TryGetDynamicParameter(string value, Type returnType)
        {
            var keyItems = value.Split('.');
            List<string> propertyKeys = null;
            ObjectVariable rootVariable = null;

            for(var index = keyItems.Length - 1; index > 0; --index)
            {
                var tempKey = string.Join(".", keyItems.Take(index)).ToLower();

                if(ReceiptData.TemporaryVariables.ContainsKey(tempKey))
                {
                    rootVariable = ReceiptData.TemporaryVariables[tempKey] as ObjectVariable;
                    propertyKeys = keyItems.Skip(index).Take(keyItems.Length - index).ToList();
                    break;
                }
                else if(ReceiptData.Variables.ContainsKey(tempKey))
                {
                    rootVariable = ReceiptData.Variables[tempKey] as ObjectVariable;
                    propertyKeys = keyItems.Skip(index).Take(keyItems.Length - index).ToList();
                    break;
                }
            }

            if (rootVariable == null) return null;

            return TryToGetPropertyValue(rootVariable.RealValue, propertyKeys);
        }


        /// <summary>
        /// Recurses down the chain, consuming the list; a missing property or a null object along
        /// the way gives null.
        /// </summary>
        private object TryToGetPropertyValue(object obj, List<string> properties)
        {
            if (obj == null || properties.Count == 0) return null;

            var propertyInfo = obj.GetType().GetProperty(properties[0]);

            if (propertyInfo == null) return null;

            if (properties.Count > 1)
            {
                properties.RemoveAt(0);
                return TryToGetPropertyValue(propertyInfo.GetValue(obj), properties);
            }


            return propertyInfo.GetValue(obj);
        }


        /// <summary>
        /// Matches run last to first so earlier indexes stay valid: 'a * .5 + .25' gets a 0 at
        /// index 9, then at 4, giving 'a * 0.5 + 0.25'. A dot at the very start has no whitespace
        /// before it and is left alone.
        /// </summary>
        private string QualifyTemplate(string template)
        {
            var regex = new Regex("\\s\\.(\\d)*");
            var matches = regex.Matches(template);

            foreach(var match in matches.Cast<Match>().Reverse())
            {
                template = template.Insert(((Match)match).Index + 1, "0");
            }

            return template;
        }

        private bool IsExpression(string exp)
        {
            if (exp.StartsWith(@"""") && exp.EndsWith(@""""))
            {
                return false;
            }

            foreach (var item in Operators)
            {
                if (exp.Contains(item))
                {
                    return true;
                }
            }

            return false;

        }


        /// <summary>
        /// Tokens are replaced longest first, so a name inside a longer one is not hit early. In
        /// 'subtotal-total' with values printing as 10 and 8, 'subtotal' goes first giving
        /// '10-total', then '10-8'; shorter first would yield 'sub8-8'. Tokens are looked up
        /// trimmed but replaced untrimmed, spaces included.
        /// </summary>
        private string ReplaceVariable(string expression, ref CultureInfo culture)
        {
            var items = expression.Split(Operators, StringSplitOptions.RemoveEmptyEntries);
            var result = expression;
            var renewLen = false;

            result = result.Replace("|", "||");
            result = result.Replace("&", "&&");

            foreach(var key in items.OrderByDescending(o => o.Length).Distinct())
            {

                var searchKey = key.Trim();

                if (searchKey.ToLower() == "len")
                {
                    renewLen = true;
                }
                else
                {
                    CultureInfo tempCulture = null;

                    var value = GetParameter(searchKey, null, ref tempCulture);
                    
                    // The last token to resolve, in that length order, sets the culture.
                    culture = tempCulture ?? culture;

                    if (value != null)
                    {
                        result = result.Replace(key, DataParser.ToString(value));
                    }
                }
            }

            if (renewLen)
            {
                result = ProcessLenFunction(result);
            }

            return result;
        }


        /// <summary>
        /// An argument made only of whitespace, commas, zeros and dots, as in len() or len(0.00),
        /// becomes False; any other, as in len(10), becomes True. The False pass must run first,
        /// since the second pattern matches every len call.
        /// </summary>
        string ProcessLenFunction(string expression)
        {
            string result = expression;

            var emptyLen = new Regex(@"len\(([\s,0,.])*\)", RegexOptions.IgnoreCase);

            result = emptyLen.Replace(result, "False");

            var hasLen = new Regex(@"len\(((.|\r|\n)+?)\)", RegexOptions.IgnoreCase);

            result = hasLen.Replace(result, "True");

            return result;


        }

    }
}
