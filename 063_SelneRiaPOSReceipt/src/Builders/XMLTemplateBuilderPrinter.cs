using SelneRia.POS.Receipt.Framework.Models.ReceiptData;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.Models.Variables;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.Variables;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Dynamic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;

namespace SelneRia.POS.Receipt.Builders
{
    /// <summary>
    /// Resolves template values against ReceiptData variables and evaluates simple expressions with
    /// System.Linq.Dynamic while the template is serialized.
    /// </summary>
    class XMLTemplateBuilderPrinter : XMLReceiptBuilder
    {
        /// <summary>
        /// A value containing any of these is treated as an expression, and expressions are split
        /// on them to find variable names. So text such as "Item-Name" or "1/2" takes the
        /// expression path.
        /// </summary>
        public static readonly string[] Operators = new string[] { "<", ">", "+", "-", "*", "/", "=", "(", ")", "|", "&" };

        /// <summary>
        /// The base constructor has already registered the node types, and ReceiptData was still
        /// null while that ran.
        /// </summary>
        public XMLTemplateBuilderPrinter(IReceiptData receiptData)
        {
            this.ReceiptData = receiptData;
        }

        public IReceiptData ReceiptData
        {
            get;
            private set;
        }

        public INode Build(string template)
        {
            INode templateNode = SerializeDocument(template);

            return this.Build(templateNode);
        }
        /// <summary>
        /// Returns the tree unchanged. All resolving happens in OnSerialize and OnProcessValue
        /// during SerializeDocument.
        /// </summary>
        public INode Build(INode template)
        {
            return template;
        }

        /// <summary>
        /// Tratamento para quando tiver string e paramentro na mesma linha, exemplo: Result: "Sourcing:" Sourec-Country (item macro)
        /// </summary>
        public string ProcessStringValue(string value)
        {

            var StringResult = string.Empty;
            var processString = true;
            // Sections between quotes alternate between resolved and literal. A leading quote
            // makes the first section literal, e.g. "\"Total:\" Amount" gives the literal "Total:"
            // followed by the resolved value of "Amount". Quotes cannot be escaped.
            if (value.StartsWith("\""))
            {
                processString = false;
                value = value.Remove(0, 1);
            }
            //Fazendo um split dos caracteres separados por "" para previnir que flags como <IF contenham caracteres de expressao
            var sections = value.Split(new char[] { '\"' });
            //Percorrendo secoes do split
            foreach (var section in sections)
            {
                //Processando caso seja true
                if (processString)
                {
                    // ProcessValue is the virtual entry point, so each section gets the full
                    // variable and expression handling, with no target type.
                    StringResult +=
                          this.GetStringValue(
                              this.ProcessValue(section.Trim(), null));
                }
                else //Resultado sem o destaque que tinha no documento, exemplo value = Sourcing: result: Sourcing
                {
                    StringResult += section;
                }
                processString = !processString;
            }
            return StringResult;
        }

        protected override void RegisterReceiptNodes()
        {
            base.RegisterReceiptNodes();

            // Flow-control nodes exist only in the template builder. ROW is registered again so
            // that TemplateRowNode replaces RowNode.
            this.RegisterType("IF", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.IfNode));
            this.RegisterType("THEN", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.ThenNode));
            this.RegisterType("ELSE", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.ElseNode));
            this.RegisterType("FOR", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.ForNode));

            this.RegisterType("ROW", typeof(SelneRia.POS.Receipt.Models.ReceiptNode.TemplateRowNode));
        }

        protected override INode OnSerialize(XmlNode node)
        {
            INode nodeSerialized = base.OnSerialize(node);
            // A SET adds its parameter as soon as it is serialized, so only values processed after
            // it can read it.
            if (nodeSerialized.NodeType == "SET")
            {
                SelneRia.POS.Receipt.Models.ReceiptNode.SetNode setnode = nodeSerialized as SelneRia.POS.Receipt.Models.ReceiptNode.SetNode;
                this.ReceiptData.AddParameter(setnode.Name, setnode.RealValue);
            }
            return nodeSerialized;
        }

        protected override object OnProcessValue(string value, Type returnType)
        {
            // Runs first so that " .5" becomes " 0.5" before operator detection and parsing.
            value = this.QualifyTemplate(value);

            // Starts from the thread culture. A resolved variable's culture replaces it for money
            // formatting.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;

            var exp = value;
            if (!this.IsExpression(value))
            {
                var parameter = this.GetParameter(value, returnType, ref culture);
                if (parameter != null)
                {
                    // Any decimal comes back as a currency string, whatever returnType asked for.
                    if (parameter is decimal)
                    {
                        return ReceiptHelper.MoneyFormat((decimal)parameter, culture);
                    }
                    return parameter;
                }

                // Not a variable, so quoted text is split into literal and resolved sections.
                if (value.Contains("\""))
                {
                    return ProcessStringValue(value);
                }
            }
            else
            {
                try
                {
                    // Variables are substituted as text before parsing, so the parsed text holds
                    // their string forms.
                    exp = this.ReplaceVariable(value, ref culture);
                    var value2 = System.Linq.Expressions.Expression.Lambda(System.Linq.Dynamic.DynamicExpression.Parse(null, exp)).Compile().DynamicInvoke();
                    if (value2 is decimal)
                    {
                        return ReceiptHelper.MoneyFormat(value2, culture);
                    }
                    if (returnType != null)
                    {
                        // Convert.ChangeType cannot target Nullable<T>, so the underlying type is
                        // used.
                        if (returnType.IsGenericType && returnType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                        {
                            return Convert.ChangeType(value2, Nullable.GetUnderlyingType(returnType));
                        }
                        return Convert.ChangeType(value2, returnType);
                    }
                    return value2;
                }
                catch (Exception)
                {
                }
            }
            return DataParser.ConvertTo(returnType, value);
        }

        /// <summary>
        /// Null gives empty text, and DateTime.MinValue and MaxValue print blank. Other values are
        /// HTML-decoded before FormatString.
        /// </summary>
        protected virtual string GetStringValue(object parameter)
        {
            if (parameter == null)
                return string.Empty;
            if (parameter is DateTime)
            {
                var dateTime = (DateTime)parameter;
                if (dateTime != System.DateTime.MinValue && dateTime != System.DateTime.MaxValue)
                {
                    return dateTime.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            return StringVariable.FormatString(
                HttpUtility.HtmlDecode(parameter.ToString()));
        }

        /// <summary>
        /// Names are matched lower-cased. Temporary variables shadow regular ones with the same
        /// name.
        /// </summary>
        private object GetParameter(string value, Type returnType, ref CultureInfo culture)
        {
            string realValue = value.ToLower();

            if (this.ReceiptData.TemporaryVariables.ContainsKey(realValue))
            {
                var parameterTemporary = this.ReceiptData.TemporaryVariables[realValue];
                culture = parameterTemporary.Culture;

                // A null RealValue is only allowed when returnType is null, otherwise GetType
                // throws.
                if (returnType == null || returnType == parameterTemporary.RealValue.GetType())
                {
                    return parameterTemporary.RealValue;
                }
                if (parameterTemporary.RealValue is decimal && returnType == typeof(string))
                {
                    return ReceiptHelper.MoneyFormat(parameterTemporary.RealValue, culture);
                }
                if (parameterTemporary.RealValue is decimal && returnType == typeof(bool))
                {
                    // Negative amounts count as false.
                    return (decimal)parameterTemporary.RealValue > 0;
                }
                if (parameterTemporary.RealValue is string && returnType == typeof(bool))
                {
                    // Numeric text is true when nonzero, e.g. "0.00" is false. Other text is true
                    // unless it is empty or "false", so "no" is true.
                    var stringValue = parameterTemporary.RealValue.ToString().Trim().ToLower();
                    var number = DataParser.ToDecimal(stringValue);
                    if (!number.HasValue)
                    {
                        return stringValue != "false" && stringValue.Length > 0;
                    }
                    else
                    {
                        return number != 0;
                    }
                }
                // Remaining combinations round-trip through the string form.
                return DataParser.ConvertTo(
                    returnType,
                    DataParser.ToString(parameterTemporary.RealValue));
            }
            if (this.ReceiptData.Variables.ContainsKey(realValue))
            {
                IVariable parameter = this.ReceiptData.Variables[realValue];
                culture = parameter.Culture;

                if (returnType == null || returnType == parameter.RealValue.GetType())
                {
                    return parameter.RealValue;
                }
                if (parameter.RealValue is decimal && returnType == typeof(string))
                {
                    return ReceiptHelper.MoneyFormat(parameter.RealValue, culture);
                }
                if (parameter.RealValue is decimal && returnType == typeof(bool))
                {
                    return (decimal)parameter.RealValue > 0;
                }
                if (parameter.RealValue is string && returnType == typeof(bool))
                {
                    var stringValue = parameter.RealValue.ToString().Trim().ToLower();
                    var number = DataParser.ToDecimal(stringValue);
                    if (!number.HasValue)
                    {
                        return stringValue != "false" && stringValue.Length > 0;
                    }
                    else
                    {
                        return number != 0;
                    }
                }
                return DataParser.ConvertTo(
                    returnType,
                    DataParser.ToString(parameter.RealValue));
            }
            else
            {
                // Not a direct variable, so culture is cleared and formatting falls back to the
                // thread culture.
                culture = null;
                var value2 = this.TryGetDynamicParameter(value, returnType);
                // Unresolved names starting with "Session." (case-sensitive) yield empty text
                // instead of null, so they don't print as the raw name.
                if (value2 == null && value.StartsWith("Session."))
                {
                    return string.Empty;
                }
                return value2;
            }
        }

        /// <summary>
        /// Finds the longest dotted prefix that names a variable and reads the rest as a property
        /// path, e.g. "order.customer.name" tries "order.customer", then "order". A name without a
        /// dot never matches. At each length, temporary variables win. The search stops at the
        /// first matching name even when that variable is not an ObjectVariable, and then returns
        /// null.
        /// </summary>
        private object TryGetDynamicParameter(string value, Type returnType)
        {
            string[] vars = value.Split(new char[] { '.' });
            List<string> properties = null;
            ObjectVariable dynamicVariable = null;
            for (int i = vars.Length - 1; i > 0; i--)
            {
                string varName = string.Join(".", vars.Take(i).ToArray()).ToLower();
                if (this.ReceiptData.TemporaryVariables.ContainsKey(varName))
                {
                    dynamicVariable = this.ReceiptData.TemporaryVariables[varName] as ObjectVariable;
                    properties = vars.Skip(i).Take(vars.Length - i).ToList();
                    break;
                }
                if (this.ReceiptData.Variables.ContainsKey(varName))
                {
                    dynamicVariable = this.ReceiptData.Variables[varName] as ObjectVariable;
                    properties = vars.Skip(i).Take(vars.Length - i).ToList();
                    break;

                }
            }

            if (dynamicVariable == null)
            {
                return null;
            }
            return this.TryToGetPropertyValue(dynamicVariable.RealValue, properties);
        }

        private object TryToGetPropertyValue(object obj, List<string> properties)
        {
            if (obj == null || properties.Count == 0)
            {
                return null;
            }
            // GetProperty is case-sensitive and finds public properties only. A null value along
            // the path gives null.
            var prop = obj.GetType().GetProperty(properties[0]);
            if (prop == null)
            {
                return null;
            }
            if (properties.Count > 1)
            {
                // The list comes from ToList in TryGetDynamicParameter, so removing the head
                // affects no caller.
                properties.RemoveAt(0);
                return this.TryToGetPropertyValue(prop.GetValue(obj), properties);
            }
            return prop.GetValue(obj);
        }

        private string QualifyTemplate(string template)
        {
            // Matches whitespace, a dot and digits, and puts "0" after the whitespace, e.g. "a *
            // .5" becomes "a * 0.5". Each insert shifts later match positions by one, hence the
            // offset. A dot at the very start or right after "(" is not matched.
            var regex = new Regex(@"\s\.(\d)*");
            var offset = 0;
            foreach (var match in regex.Matches(template))
            {
                template = template.Insert(((Match)match).Index + 1 + offset, "0");
                offset++;
            }
            return template;
        }

        private bool IsExpression(string exp)
        {
            foreach (string str1 in Operators)
            {
                if (exp.Contains(str1))
                {
                    return true;
                }
            }
            return false;
        }

        private string ReplaceVariable(string expression, ref CultureInfo culture)
        {
            // Tokens keep their surrounding spaces. They are trimmed for lookup but replaced
            // untrimmed.
            var vars = expression.Split(Operators, StringSplitOptions.RemoveEmptyEntries);
            var exp = expression;

            bool hasLen = false;

            // The template's "|" and "&" become the C# operators the parser expects.
            exp = exp.Replace("|", "||"); // Or
            exp = exp.Replace("&", "&&"); // And

            // Longest names go first, so a name contained in a longer one, like "Total" in
            // "TotalTax", doesn't replace part of the longer name.
            foreach (var var in vars.OrderByDescending(o => o.Length).Distinct())
            {
                var realVar = var.Trim();
                // len is a function name, not a variable, and is rewritten after substitution.
                if (realVar.ToLower() == "len")
                {
                    hasLen = true;
                    continue;
                }

                CultureInfo newCulture = null;
                var parameter = this.GetParameter(realVar, null, ref newCulture);
                // The last resolved variable that carries a culture decides the culture for the
                // whole expression.
                culture = newCulture ?? culture;
                if (parameter != null)
                {
                    // Unresolved tokens, such as numeric literals, stay as written.
                    exp = exp.Replace(var, DataParser.ToString(parameter));
                }
            }

            if (hasLen)
            {
                exp = this.ProcessLenFunction(exp);
            }

            return exp;
        }

        /// <summary>
        /// Metodo criado para processar o caso da string len(20) gerar erro caso o execute encontre o 0 sozinho sem o operador ponto
        /// </summary>
        /// <param name="expression">Expressão</param>
        private string ProcessLenFunction(string expression)
        {
            var expressionResult = expression;
            // Runs before the general rule. A len() holding only whitespace, commas, zeros and
            // dots becomes False, e.g. len(0.00) or len(). Without this step the next pattern
            // would turn these into True.
            var regexlen = new Regex(@"len\(([\s,0,.])*\)", RegexOptions.IgnoreCase);
            expressionResult = regexlen.Replace(expressionResult, "False");

            // Any other len(...) becomes True. The lazy match stops at the first ")", so nested
            // parentheses are cut short.
            var regex2 = new Regex(@"len\(((.|\r|\n)+?)\)", RegexOptions.IgnoreCase);
            expressionResult = regex2.Replace(expressionResult, "True");

            return expressionResult;
        }
    }
}
