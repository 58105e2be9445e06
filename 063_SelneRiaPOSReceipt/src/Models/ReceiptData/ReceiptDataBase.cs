/*
 * Holds the variables that a receipt template reads, filled lazily the first time they are read.
 * The first read of Variables or TemporaryVariables runs the OnBuildParameter hook, where
 * subclasses call AddParameter. AddParameter stores ready-made variables directly and sends any
 * other value through OnBuildVariable. OnBuildVariable turns strings, parameter objects and
 * collections into StringVariable, CompositeVariable, CollectionVariable or ObjectVariable
 * entries. Enum-typed parameter properties also add one integer variable per enum member through
 * BuildEnums. Temporary variables live in a separate collection that callers add to and remove
 * from by name.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptData
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Receipt.Framework;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptData;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
    using SelneRia.POS.Receipt.Framework.Models.Variables;
    using SelneRia.POS.Receipt.Helpers;
    using SelneRia.POS.Receipt.Models.Variables;

    internal abstract class ReceiptDataBase : UIBase, IReceiptData
    {
        #region Constants and Fields

        private VariableCollection internalVariables;
        private VariableCollection internalTemporaryVariables;
        private IConfiguration configuration;

        #endregion

        #region Constructors and Destructors

        public ReceiptDataBase()
        {
        }

        #endregion

        #region Implements IReceiptData

        public TransactionType TransactionType { get; set; }

        public IConfiguration Configuration
        {
            get
            {
                // Reads the configuration from the shared ReceiptPrinterManager instance on every
                // access instead of keeping one per instance.
                return ReceiptPrinterManager.Instance.Configuration;
            }
        }

        public VariableCollection Variables
        {
            get
            {
                // A null collection means nothing has been built yet. The build hook fills the
                // collection through AddParameter, and the InternalVariables getter below creates
                // it even if the hook added nothing, so the build runs only on the first read.
                if (this.internalVariables == null)
                {
                    this.BuildParameter();
                }

                return this.InternalVariables;
            }
        }

        public VariableCollection TemporaryVariables
        {
            get
            {
                // This also runs the regular build, because the temporary collection stays null
                // until something is added or this getter has run once.
                if (this.internalTemporaryVariables == null)
                {
                    this.BuildParameter();
                }

                return this.InternalTemporaryVariables;
            }
        }

        protected VariableCollection InternalVariables
        {
            get
            {
                if (this.internalVariables == null)
                {
                    this.internalVariables = new VariableCollection();
                }

                return this.internalVariables;
            }
        }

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

        public void AddParameter(string parameterName, object value)
        {
            // A list of ready-made variables is added item by item, and parameterName is ignored
            // in this branch.
            if (value is List<IVariable>)
            {
                foreach (var item in (List<IVariable>)value)
                {
                    this.InternalVariables.AddOrUpdate(item);
                }
            }
            else if (value is IVariable)
            {
                InternalVariables.AddOrUpdate(parameterName, (IVariable)value);
            }
            else
            {
                // Any other value is first converted into one or more variables, with no culture
                // at this top level, and each result is then added.
                var variables = new BlockingCollection<IVariable>();
                OnBuildVariable(parameterName, value, variables, null);
                foreach (var item in variables)
                {
                    InternalVariables.AddOrUpdate(item);
                }
            }
        }

        public void AddParameter(IParameter parameter)
        {
            // Uses the runtime type name as the prefix, so a Store parameter yields variable names
            // of the form Store.<property>.
            this.AddParameter(parameter.GetType().Name, parameter);
        }
        
        public void AddTempParameter(IVariable variable)
        {
            this.InternalTemporaryVariables.AddOrUpdate(variable);
        }

        public void RemoveTempParameter(string parameterName)
        {
            if (this.InternalTemporaryVariables.ContainsKey(parameterName))
            {
                this.InternalTemporaryVariables.Remove(parameterName);
            }
        }
        
        #endregion

        protected virtual void OnBuildParameter()
        {
        }

        /// <summary>
        /// Converts one value into variables appended to the given collection. It recurses into
        /// parameter properties and collection items, and passes the culture down only to
        /// ObjectVariable leaves.
        /// </summary>
        protected virtual void OnBuildVariable(string name, object value, BlockingCollection<IVariable> variables, CultureInfo culture)
        {
            // Strings are tested before IEnumerable because a string is also enumerable and would
            // otherwise become a collection of characters.
            if (value is string)
            {
                variables.Add(new StringVariable(name, DataParser.ToString(value)));
            }
            else if (value is IParameter)
            {
                var parameter = value as IParameter;
                var type = parameter.GetType();
                var objLock = new object();
                // Only properties marked with ParameterValueAttribute become variables, each named
                // parent.property. For example, parameter Cashier with property Name gives
                // Cashier.Name.
                foreach (var propertyInfo in type.GetPropertiesByAttribute<ParameterValueAttribute>())
                {
                    var objString = string.Format("{0}.{1}", name, propertyInfo.Name);
                    // A null property value is replaced by string.Empty below, so it ends up as an
                    // empty StringVariable.
                    object objLock2 = propertyInfo.GetValue(parameter);
                    if (propertyInfo.PropertyType == typeof(decimal))
                    {
                        // Decimal properties flagged IsChangeCurrency use the parameter's
                        // ChangeCulture when a configuration exists and POS_ReturnLocalCurrency is
                        // false. Every other case uses the parameter's Culture.
                        if ((this.GetAttribute<ReceiptDataBase>(propertyInfo).First(o => o is ParameterValueAttribute) as ParameterValueAttribute).IsChangeCurrency && Configuration != null && Configuration.ConfigurationOptions.POS_ReturnLocalCurrency == false)
                        {
                            this.OnBuildVariable(objString, objLock2 ?? string.Empty, variables, parameter.ChangeCulture);
                        }
                        else
                        {
                            this.OnBuildVariable(objString, objLock2 ?? string.Empty, variables, parameter.Culture);
                        }
                    }
                    else
                    {
                        this.OnBuildVariable(objString, objLock2 ?? string.Empty, variables, parameter.Culture);
                    }

                    // For an enum-typed property, every enum member is also added as an integer
                    // variable named with the attribute's EnumPrefix. These go straight into
                    // InternalVariables, not into the collection being built.
                    if (propertyInfo.PropertyType.IsEnum)
                    {
                        lock (objLock)
                        {
                            var attribute = this.GetAttribute<ReceiptDataBase>(propertyInfo).First(o => o is ParameterValueAttribute) as ParameterValueAttribute;
                            this.BuildEnums(propertyInfo.PropertyType, attribute.EnumPrefix);
                        }
                    }
                }
            }
            else if (value is IEnumerable)
            {
                // Each item that is a parameter becomes an unnamed CompositeVariable holding its
                // own property variables, built with that item's Culture. Any other item becomes
                // an ObjectVariable under the collection's name. The whole list is added as one
                // CollectionVariable.
                var enumerable = (value as IEnumerable).OfType<object>();
                var vars = new BlockingCollection<IVariable>();
                foreach (var i in enumerable)
                {
                    if (i is IParameter)
                    {
                        var parameter = i as IParameter;
                        var variablesChild = new BlockingCollection<IVariable>();
                        this.OnBuildVariable(name, parameter, variablesChild, parameter.Culture);
                        vars.Add(new CompositeVariable(string.Empty, variablesChild.ToList()));
                    }
                    else
                    {
                        vars.Add(new ObjectVariable(name, i));
                    }
                }

                variables.Add(new CollectionVariable(name, vars.ToList()));
            }
            else
            {
                // Leaf case for any other value; the culture passed down from the parent parameter
                // is kept on the variable.
                variables.Add(new ObjectVariable(name, value) { Culture = culture });
            }
        }

        protected virtual void BuildEnums(System.Type type, string prefix)
        {
            foreach (var valor in Enum.GetValues(type))
            {
                // Creates a name made of the prefix plus the member name, holding the member's
                // integer value; with prefix P and member Cash equal to 2 this gives PCash holding
                // 2. The (int) unboxing needs an int-based enum and throws InvalidCastException
                // otherwise.
                AddParameter(string.Format("{0}{1}", prefix, valor), (int)valor);
            }
        }

        protected virtual void BuildEnums(System.Type type)
        {
            this.BuildEnums(type, string.Empty);
        }

        private void BuildParameter()
        {
            this.OnBuildParameter();
        }
    }
}
