/*
 * Implements the table operations of FactoryBase for one concrete model type by handing each model
 * to DataMapping with the factory's TableName and the configured connection string. Inserts stamp
 * a new sync GUID on every model first, updates skip the columns a subclass lists, and models read
 * from the database are marked unchanged. GetExtendedValue turns an XML attribute into a typed
 * value for subclasses that read extended data.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Xml;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public abstract class FactoryBase<Tinterface, Tmodel> : FactoryBase<Tinterface>, IFactory<Tinterface, Tmodel>
        where Tinterface : IModel
        where Tmodel : Tinterface, new()
    {
        #region Private Instance Fields

        private List<string> ignoreUpdateColumns;


        #endregion

        #region Protected Properties

        protected List<string> IgnoreUpdateColumns
        {
            get
            {
                if (this.ignoreUpdateColumns == null)
                {
                    // Asked of the subclass once and cached for the factory's life; the default is
                    // an empty list, so no column is skipped.
                    this.ignoreUpdateColumns = this.OnGetIgnoreUpdateColumns();
                }

                return this.ignoreUpdateColumns;
            }
        }

        #endregion
        #region Protected Methods

        protected override bool OnUpdate(Tinterface model)
        {
            // The cast to Tmodel throws InvalidCastException when the model is some other
            // Tinterface implementation.
            return DataMapping.UpdateData(RHSettingsBase.ConnectionString, (Tmodel)model, this.TableName, this.IgnoreUpdateColumns);
        }

        protected override int OnInsert(Tinterface model)
        {
            // Any earlier sync GUID is replaced, so each insert gets a new one.
            model.SetSyncGuid(SyncGuidHelper.GenerateSyncGuid());

            return DataMapping.InsertData(RHSettingsBase.ConnectionString, (Tmodel)model, this.TableName, null, false);
        }

        protected override bool OnUpdate(IEnumerable<Tinterface> models)
        {
            // Models that are not Tmodel are dropped by OfType rather than rejected.
            return DataMapping.UpdateMultipleData(RHSettingsBase.ConnectionString, models.OfType<Tmodel>().ToList(), this.TableName, this.IgnoreUpdateColumns);
        }

        protected override bool OnInsert(IEnumerable<Tinterface> models)
        {
            foreach (var tinterface in models)
            {
                tinterface.SetSyncGuid(SyncGuidHelper.GenerateSyncGuid());
            }

            // Every model got a GUID above, but only those of type Tmodel are passed on.
            return DataMapping.InsertMultipleData(
                RHSettingsBase.ConnectionString,
                models.OfType<Tmodel>().ToList(),
                this.TableName,
                null,
                false);
        }

        protected override bool OnDelete(Tinterface model)
        {
            return DataMapping.DeleteData(RHSettingsBase.ConnectionString, this.TableName, (Tmodel)model);
        }

        protected override IEnumerable<Tinterface> MapModels(SqlDataReader dataReader)
        {
            var models = this.MapDataReaderToModel(dataReader);
            foreach (var tmodel in models)
            {
                // Freshly read rows start as unchanged, so a model counts as modified only after
                // later edits.
                tmodel.SetModelState(Enumerations.ModelState.Unchange);
            }

            return models.OfType<Tinterface>();
        }

        protected virtual IEnumerable<Tmodel> MapDataReaderToModel(SqlDataReader dataReader)
        {
            return DataMapping.Map<Tmodel>(dataReader).OfType<Tmodel>();
        }

        protected virtual List<string> OnGetIgnoreUpdateColumns()
        {
            return new List<string>();
        }

        protected override Tinterface OnCreate()
        {
            return (Tinterface)(object)new Tmodel();
        }

        protected object GetExtendedValue(Type type, XmlDocument document, string root, string node, string attribute)
        {
            var stringValue = XmlHelper.GetAttributeValue(document, root, node, attribute);
            // A missing or empty attribute yields null. For a non-enum type, a text that
            // ChangeType cannot convert raises its exception to the caller.
            if (!string.IsNullOrEmpty(stringValue))
            {
                var underlyingType = Nullable.GetUnderlyingType(type);
                // Nullable types are unwrapped, so int? converts as int.
                var t = underlyingType == null ? type : underlyingType;

                if (t.IsEnum)
                {
                    try
                    {
                        // Enum names match case-sensitively; an unknown name gives null rather
                        // than an exception.
                        return Enum.Parse(t, stringValue);
                    }
                    catch
                    {
                        return null;
                    }
                }

                // Parsed with the invariant culture, so "1.5" reads the same
                // under a culture that uses a comma as decimal separator.
                return Convert.ChangeType(stringValue, t, CultureInfo.InvariantCulture);
            }

            return null;
        }

        protected T GetExtendedValue<T>(XmlDocument document, string root, string node, string attribute)
        {
            var value = this.GetExtendedValue(typeof(T), document, root, node, attribute);
            if (value == null)
            {
                // A null from above becomes default(T), for example 0 for int and null for int?.
                return default(T);
            }

            return (T)value;
        }
        #endregion
    }
}
