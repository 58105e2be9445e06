/*
 * Holds the named variables a receipt template reads, and fills them lazily: the first read of
 * Variables or TemporaryVariables runs OnBuildParameter, which derived receipts override to push
 * their data through AddParameter. AddParameter stores ready-made variables as they are and hands
 * any other value to OnBuildVariable. OnBuildVariable flattens values recursively: strings become
 * StringVariable, IParameter objects expand into one dotted name per ParameterValueAttribute
 * property, sequences become a CollectionVariable, and other values become ObjectVariable. Decimal
 * properties can get a change culture, or a culture widened to show all their significant
 * decimals. Temporary variables live in a separate collection that callers add to and remove from
 * directly.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Framework;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.Variables;
using SelneRia.POS.Device.NewReceiptPrinter.Models.Variables;
using SelneRia.POS.Receipt.Helpers;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData
{
    /// <summary>
    /// 領収書データ基底クラス
    /// Base receipt data class
    /// </summary>
    public abstract class ReceiptDataBase : UIBase, IReceiptData
    {
        /// <summary>
        /// Backing store for Variables; while it is null, the next read of Variables runs the
        /// parameter build.
        /// </summary>
        private VariableCollection internalVariables;
        /// <summary>
        /// Separate backing store for temporary variables; its null state also makes
        /// TemporaryVariables run the parameter build.
        /// </summary>
        private VariableCollection internalTemporaryVariables;
        /// <summary>
        /// Cached configuration, filled on first read of Configuration.
        /// </summary>
        private IConfiguration configuration;

        /// <summary>
        /// 本次交易類型
        /// </summary>
        public TransactionType TransactionType { get; set; }

        /// <summary>
        /// 全域配置
        /// Global setting
        /// </summary>
        public IConfiguration Configuration
        {
            get
            {
                // Resolved once and cached; while IConfiguration is not registered, the field
                // stays null, each read checks again, and null is returned.
                if (this.configuration == null && ServiceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    this.configuration = (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
                }

                return this.configuration;
            }
        }

        /// <summary>
        /// 變數清單
        /// List of variables
        /// </summary>
        public VariableCollection Variables
        {
            get
            {
                // The build runs only while the backing collection is still null; once
                // AddParameter has created it, later reads return the same collection without
                // rebuilding.
                if (this.internalVariables == null)
                {
                    this.BuildParameter();
                }
                // Goes through InternalVariables so an empty collection exists even when
                // OnBuildParameter added nothing, which also keeps the build from running a second
                // time.
                return this.InternalVariables;
            }
        }

        /// <summary>
        /// 變數清單
        /// List of variables
        /// </summary>
        public VariableCollection TemporaryVariables
        {
            get
            {
                if (this.internalTemporaryVariables == null)
                {
                    // Runs the full parameter build, not a temporary-only one, so if Variables was
                    // already built and no temporary variable has been added yet, all AddParameter
                    // calls are repeated.
                    this.BuildParameter();
                }
                return this.InternalTemporaryVariables;
            }
        }

        /// <summary>
        /// 取得變數清單
        /// Get a list of variables
        /// </summary>
        protected VariableCollection InternalVariables
        {
            get
            {
                if (this.internalVariables == null)
                {
                    // Created on demand so derived classes can add parameters without any setup
                    // step.
                    this.internalVariables = new VariableCollection();
                }
                return this.internalVariables;
            }
        }

        /// <summary>
        /// 取得變數清單
        /// Get a list of variables
        /// </summary>
        protected VariableCollection InternalTemporaryVariables
        {
            get
            {
                if (this.internalTemporaryVariables == null)
                {
                    this.internalTemporaryVariables = new VariableCollection();
                }
                return this.internalTemporaryVariables;
            }
        }

        /// <summary>
        /// 新增參數
        /// Add parameters
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="value"></param>
        public void AddParameter(string parameterName, object value)
        {
            // Only a List<IVariable> takes this path; each variable is stored under its own name
            // and parameterName is not used.
            if (value is List<IVariable>)
            {
                foreach (var item in value as List<IVariable>)
                {
                    this.InternalVariables.AddOrUpdate(item);
                }
            }
            else if (value is IVariable)
            {
                // A single variable is stored under parameterName rather than under a name of its
                // own.
                this.InternalVariables.AddOrUpdate(parameterName, value as IVariable);
            }
            else
            {
                // Any other value, null included, is turned into variables by OnBuildVariable in a
                // scratch collection, and each result is then added.
                var variables = new BlockingCollection<IVariable>();
                // No culture at the top level; nested IParameter values pass their own culture
                // down.
                this.OnBuildVariable(parameterName, value, variables, null);

                foreach (var item in variables)
                {
                    this.InternalVariables.AddOrUpdate(item);
                }
            }
        }

        /// <summary>
        /// 新增參數
        /// Add parameters
        /// </summary>
        /// <param name="parameter"></param>
        public void AddParameter(IParameter parameter)
        {
            // The runtime class name becomes the prefix, so a Store instance produces names of the
            // form Store.<property>.
            this.AddParameter(parameter.GetType().Name, parameter);
        }

        /// <summary>
        /// 新增暫時參數
        /// Add temporary parameters
        /// </summary>
        /// <param name="variable"></param>
        public void AddTempParameter(IVariable variable)
        {
            this.InternalTemporaryVariables.AddOrUpdate(variable);
        }

        /// <summary>
        /// 移除暫時參數
        /// Remove temporary parameters
        /// </summary>
        /// <param name="parameterName"></param>
        public void RemoveTempParameter(string parameterName)
        {
            // Names that are not present are ignored.
            if (this.InternalTemporaryVariables.ContainsKey(parameterName))
            {
                this.InternalTemporaryVariables.Remove(parameterName);
            }
        }

        /// <summary>
        /// 新增交易參數
        /// Add custom session parameter
        /// </summary>
        protected virtual void AddCustomSessionParameter()
        {
            // The upper bound is the largest message key, but never less than 10: with keys {3,
            // 15}, Session.Variable0 to Session.Variable15 are added and only 3 and 15 hold text,
            // while with no messages Variable0 to Variable10 are all empty.
            int maxValue = (this.Transaction.CustomReceiptMessages != null && this.Transaction.CustomReceiptMessages.Count > 0) ? Math.Max(this.Transaction.CustomReceiptMessages.Max(o => o.Key), 10) : 10;
            for (int i = 0; i <= maxValue; i++)
            {
                var message = string.Empty;
                if (this.Transaction.CustomReceiptMessages != null && this.Transaction.CustomReceiptMessages.ContainsKey(i))
                {
                    message = this.Transaction.CustomReceiptMessages[i];
                }

                // An empty message still becomes a StringVariable, so templates can reference
                // every slot in the range.
                this.AddParameter(string.Format("Session.Variable{0}", i), message);
            }

            // Same bound rule as above: the largest data key or 10, whichever is greater.
            maxValue = (this.Transaction.CustomReceiptData != null && this.Transaction.CustomReceiptData.Count > 0) ? Math.Max(this.Transaction.CustomReceiptData.Max(o => o.Key), 10) : 10;
            for (int i = 0; i <= maxValue; i++)
            {
                IList customDataList;
                if (this.Transaction.CustomReceiptData != null && this.Transaction.CustomReceiptData.ContainsKey(i))
                {
                    customDataList = this.Transaction.CustomReceiptData[i];
                }
                else
                {
                    // Missing slots get an empty list, so each name from 0 to the bound exists as
                    // an empty CollectionVariable.
                    customDataList = new List<string>();
                }

                this.AddParameter(string.Format("Session.CustomData{0}", i), customDataList);
            }
        }

        /// <summary>
        /// 組合參數
        /// </summary>
        protected virtual void OnBuildParameter()
        {
        }

        /// <summary>
        /// 組合變數
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="variables">The variables.</param>
        /// <param name="culture">The culture.</param>
        protected virtual void OnBuildVariable(string name, object value, BlockingCollection<IVariable> variables, CultureInfo culture)
        {
            // String is tested before IEnumerable because a string is enumerable and would
            // otherwise become a collection of characters.
            if (value is string)
            {
                variables.Add(new StringVariable(name, DataParser.ToString(value)));
            }
            else if (value is IParameter)
            {
                var parameter = value as IParameter;
                var type = parameter.GetType();

                //一個型別多個服用屬性,產生列舉補進去
                object obj = new object();

                // Each property marked with ParameterValueAttribute becomes "name.Property"; a
                // null value is passed as string.Empty and so ends up as an empty StringVariable.
                foreach (var item in type.GetPropertiesByAttribute<ParameterValueAttribute>())
                {
                    var newName = string.Format("{0}.{1}", name, item.Name);
                    var valueObject = item.GetValue(parameter);

                    if (item.PropertyType == typeof(decimal))
                    {
                        var propertyValueAttribute = this.GetAttribute(item).First(o => o is ParameterValueAttribute) as ParameterValueAttribute;
                        // Currency-change amounts are formatted with the parameter's ChangeCulture
                        // instead of its Culture.
                        if (propertyValueAttribute.IsChangeCurrency)
                        {
                            this.OnBuildVariable(newName, valueObject ?? string.Empty, variables, parameter.ChangeCulture);
                        }
                        else if(propertyValueAttribute.IsPriceRealValue)
                        {
                            // Widens the currency decimals to fit the value: 1.2345 under a
                            // culture showing 2 digits yields 4, so all four decimals are kept.
                            var digitCount = CountDecimalPlaces(valueObject);
                            CultureInfo cultureInfo = null;
                            // The culture is cloned before CurrencyDecimalDigits is changed,
                            // because shared cultures such as the current thread's can be
                            // read-only, and the clone keeps the change out of the parameter's
                            // culture.
                            if (parameter.Culture != null)
                                cultureInfo = (CultureInfo)parameter.Culture.Clone();
                            else
                                cultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();

                            // Only ever widens; a value with fewer decimals keeps the culture's
                            // own digit count.
                            if (digitCount > cultureInfo.NumberFormat.CurrencyDecimalDigits)
                                cultureInfo.NumberFormat.CurrencyDecimalDigits = digitCount;

                            this.OnBuildVariable(newName, valueObject ?? string.Empty, variables, cultureInfo);
                        }
                        else
                        {
                            this.OnBuildVariable(newName, valueObject ?? string.Empty, variables, parameter.Culture);
                        }
                    }
                    else
                    {
                        this.OnBuildVariable(newName, valueObject ?? string.Empty, variables, parameter.Culture);
                    }

                    // For enum properties, each member of the enum type is also registered as a
                    // numeric parameter.
                    if (item.PropertyType.IsEnum)
                    {
                        lock (obj)
                        {
                            var propertyValueAttribute = this.GetAttribute(item).First(o => o is ParameterValueAttribute) as ParameterValueAttribute;
                            // The attribute's EnumPrefix is put in front of each member name so
                            // templates can compare the property against named constants.
                            this.BuildEnums(item.PropertyType, propertyValueAttribute.EnumPrefix);
                        }
                    }
                }
            }
            else if (value is IEnumerable)
            {
                // An IParameter value was already handled above, so only other sequences reach
                // this branch.
                var list = (value as IEnumerable).OfType<object>();
                
                var variableList = new BlockingCollection<IVariable>();
                foreach (var item in list)
                {
                    if (item is IParameter)
                    {
                        var parameter = item as IParameter;
                        var subList = new BlockingCollection<IVariable>();
                        // Nested variables reuse the sequence's name as their prefix, so each
                        // item's properties appear as "name.Property" inside its own group.
                        this.OnBuildVariable(name, parameter, subList,parameter.Culture);
                        // Each parameter item is grouped in an unnamed CompositeVariable so its
                        // properties stay together per row.
                        variableList.Add(new CompositeVariable(string.Empty, subList.ToList()));
                    }
                    else
                    {
                        variableList.Add(new ObjectVariable(name, item));
                    }
                }

                // The whole sequence becomes one CollectionVariable; an empty sequence gives an
                // empty collection rather than no variable.
                variables.Add(new CollectionVariable(name, variableList.ToList()));
            }
            else
            {
                // Only this branch keeps the culture, so it affects plain values such as decimals
                // and numbers.
                variables.Add(new ObjectVariable(name, value) { Culture = culture });
            }
        }

        /// <summary>
        /// 建置列舉
        /// </summary>
        /// <param name="type"></param>
        /// <param name="prefix"></param>
        protected virtual void BuildEnums(Type type, string prefix)
        {
            foreach (var value in Enum.GetValues(type))
            {
                // Formatting the enum value gives its member name, so prefix "Type" and member
                // Sale produce "TypeSale"; the int then becomes an ObjectVariable through
                // AddParameter.
                this.AddParameter(string.Format("{0}{1}", prefix, value), (int)value);
            }
        }

        /// <summary>
        /// 建置列舉
        /// </summary>
        /// <param name="type"></param>
        protected virtual void BuildEnums(Type type)
        {
            // Same as above with no prefix, so names are the bare member names.
            this.BuildEnums(type, string.Empty);
        }

        /// <summary>
        /// 組合參數
        /// </summary>
        private void BuildParameter()
        {
            this.OnBuildParameter();
        }

        /// <summary>
        /// 取得小數點數
        /// Get the decimal point number
        /// </summary>
        /// <param name="valueObject"></param>
        /// <returns></returns>
        private int CountDecimalPlaces(object valueObject)
        {
            // Null and non-decimal values fall back to 2 decimals.
            if (valueObject == null)
                return 2;

            if (valueObject is decimal)
            {
                return this.CountDecimalPlaces((decimal)valueObject);
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// 取得小數點數, 去掉-0
        /// Get the decimal point number
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private int CountDecimalPlaces(decimal number)
        {
            // The invariant culture guarantees '.' as the separator that is searched for next.
            var data = number.ToString(CultureInfo.InvariantCulture);
            var indexOfDecimalPoint = data.IndexOf('.');

            // A whole number such as 12 has no separator and counts as 2 decimals.
            if (indexOfDecimalPoint == -1)
                return 2;

            var nonTrailingZeros = data.Substring(indexOfDecimalPoint + 1);
            // Trailing zeros are dropped: 1.500 leaves "5" and counts 1, while 3.00 leaves nothing
            // and falls back to 2.
            nonTrailingZeros = nonTrailingZeros.TrimEnd('0');

            if (string.IsNullOrEmpty(nonTrailingZeros))
                return 2;
            else
                return nonTrailingZeros.Length;
        }
    }
}
