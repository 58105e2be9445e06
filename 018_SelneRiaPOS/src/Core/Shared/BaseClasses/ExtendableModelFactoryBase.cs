/*
 * Extends a table factory so each model can carry a name/value dictionary, stored as XML in a
 * companion table named after the main one with "Ext" appended and keyed by EntryId. Every insert,
 * update and delete first runs the base operation on the main table and touches the companion
 * table only when that succeeded. On read, FinalizeModel fetches each model's companion row, keeps
 * it as the model's ExtModel and parses its XML into ExtendedPropertyCollection. BuildExtModel
 * goes the other way, writing the dictionary back into that ExtModel before it is saved.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Helpers.Database;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public abstract class ExtendableModelFactoryBase<Tinterface, TModel, TExtInterface, TExtModel> : FactoryBase<Tinterface, TModel>
        where Tinterface : IModel, IExtendableModel<TExtInterface>
        where TModel : Tinterface, new()
        where TExtInterface : IExtModel
        where TExtModel : class, TExtInterface, new()
    {
        #region Protected Properties

        protected virtual string ExtTableName
        {
            get
            {
                // For a TableName of "Item" this yields "ItemExt".
                return this.TableName + "Ext";
            }
        }

        #endregion

        #region Protected Methods

        protected override int OnInsert(Tinterface model)
        {
            var result = base.OnInsert(model);
            // A zero or negative result counts as failure, and the companion table is not written.
            if (result <= 0)
            {
                return result;
            }

            DataMapping.InsertData<TExtModel>(RHSettingsBase.ConnectionString, this.BuildExtModel(model), this.ExtTableName, null, true);
            return result;
        }

        protected override bool OnInsert(IEnumerable<Tinterface> models)
        {
            var result = base.OnInsert(models);
            if (!result)
            {
                return false;
            }

            DataMapping.InsertMultipleData<TExtModel>(RHSettingsBase.ConnectionString, this.BuildExtModels(models).ToList(), this.ExtTableName, null, true);
            return result;
        }

        protected override bool OnUpdate(Tinterface model)
        {
            var result = base.OnUpdate(model);
            if (!result)
            {
                return false;
            }

            // Updates use insert-or-update, so a model that gained extended properties after it
            // was first saved gets its companion row created.
            DataMapping.InsertOrUpdateData<TExtModel>(RHSettingsBase.ConnectionString, this.BuildExtModel(model), this.ExtTableName, null, true);
            return result;
        }

        protected override bool OnUpdate(IEnumerable<Tinterface> models)
        {
            var result = base.OnUpdate(models);
            if (!result)
            {
                return false;
            }

            DataMapping.InsertOrUpdateMultipleData<TExtModel>(RHSettingsBase.ConnectionString, this.BuildExtModels(models).ToList(), this.ExtTableName, null, true);
            return result;
        }

        protected override bool OnDelete(Tinterface model)
        {
            var result = base.OnDelete(model);
            if (!result)
            {
                return false;
            }

            // The companion row is removed by EntryId, using the same key that GetModelKey gives
            // for the model.
            DataMapping.DeleteData(RHSettingsBase.ConnectionString, this.ExtTableName, this.GetModelKey(model), "EntryId");
            return result;
        }

        protected override IEnumerable<Tinterface> OnExecuteQuery(string connectionString, SqlCommand sqlCommand)
        {
            return base.OnExecuteQuery(connectionString, sqlCommand, true);
        }

        protected override void FinalizeModel(Tinterface model)
        {
            base.FinalizeModel(model);
            var extModel = this.GetExternalModel(model);
            // With no companion row or blank XML, the model's existing ExtendedPropertyCollection
            // is left unchanged.
            if (extModel != null && !string.IsNullOrWhiteSpace(extModel.XmlData))
            {
                model.ExtendedPropertyCollection = this.LoadExtendedProperties(extModel.XmlData);
            }
        }

        protected virtual int GetModelKey(Tinterface model)
        {
            // A model with no key yields 0.
            return model.GetKey().GetValueOrDefault();
        }

        protected virtual TExtModel GetExternalModel(Tinterface model)
        {
            // The key is an int, so the statement reads like SELECT * FROM [ItemExt] WHERE
            // [EntryID] = 42.
            var sqlCommand = new SqlCommand(string.Format("SELECT * FROM [{0}] WHERE [EntryID] = {1}", this.ExtTableName, this.GetModelKey(model)));
            // Prefers the shared connection when it is open; otherwise the query runs on a
            // connection opened just for this lookup.
            if (ConnectionHelper.Instance.HasConnectionOpen)
            {
                try
                {
                    sqlCommand.Connection = ConnectionHelper.Instance.Connection;
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        var extModel = DataMapping.Map<TExtModel>(reader).OfType<TExtModel>().FirstOrDefault();
                        if (extModel != null)
                        {
                            // Keeping the row on the model lets BuildExtModel update this same
                            // object on the next save.
                            model.ExtModel = extModel;
                        }

                        return extModel;
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteException(e);
                    // On the shared connection a failure is logged and also reported through
                    // PostFail; in both paths a failure returns null.
                    ConnectionHelper.Instance.PostFail(e);
                }

                return default(TExtModel);
            }

            using (var conn = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                sqlCommand.Connection = conn;
                // Open sits outside the try, so a failure to connect reaches the caller instead of
                // being logged.
                conn.Open();
                try
                {
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        var extModel = DataMapping.Map<TExtModel>(reader).OfType<TExtModel>().FirstOrDefault();
                        if (extModel != null)
                        {
                            model.ExtModel = extModel;
                        }

                        return extModel;
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteException(e);
                }
            }

            return default(TExtModel);
        }

        protected virtual Dictionary<string, string> LoadExtendedProperties(string xml)
        {
            var extendedProperties = new Dictionary<string, string>();
            try
            {
                var document = new XmlDocument();
                document.LoadXml(xml);
                // Expects the form <ExtendedProperties><Property
                // Name="k">v</Property></ExtendedProperties>; any child element is read, and a
                // repeated Name keeps the last value.
                var nodes = document.SelectNodes("/ExtendedProperties/*");
                foreach (XmlNode node in nodes)
                {
                    var key = node.Attributes["Name"].Value;
                    extendedProperties[key] = node.InnerText;
                }

                return extendedProperties;
            }
            catch
            {
                // Malformed XML or a node without a Name attribute ends the loop, and the entries
                // read before the failure are returned.
                return extendedProperties;
            }
        }

        protected virtual string SaveExtendedProperties(Dictionary<string, string> extendedProperties)
        {
            if (extendedProperties.Count == 0)
            {
                // An empty dictionary saves as an empty string, which FinalizeModel then treats as
                // having nothing to load.
                return string.Empty;
            }

            var document = new System.Xml.XmlDocument();
            XmlDeclaration xmldecl = document.CreateXmlDeclaration("1.0", "UTF-16", null);
            XmlElement root = document.DocumentElement;
            document.InsertBefore(xmldecl, root);
            
            var xElement = document.CreateNode(XmlNodeType.Element, "ExtendedProperties", string.Empty);
            document.AppendChild(xElement);

            foreach (var pair in extendedProperties)
            {
                var xProperty = document.CreateNode(XmlNodeType.Element, "Property", string.Empty);
                var xAttribute = document.CreateAttribute("Name");
                xAttribute.Value = pair.Key;
                xProperty.Attributes.Append(xAttribute);
                xProperty.InnerText = XmlHelper.CleanInvalidXmlChars(pair.Value);
                xElement.AppendChild(xProperty);
            }

            // Only the root element's markup is returned, so the UTF-16 declaration added above is
            // not part of the saved text; {"Color": "Red"} becomes <ExtendedProperties><Property
            // Name="Color">Red</Property></ExtendedProperties>.
            return xElement.OuterXml;
        }

        protected virtual TExtModel BuildExtModel(Tinterface model)
        {
            // Returns null for a model without extended properties, and the insert and update
            // methods pass that value on to DataMapping unchanged.
            if (!model.HasExtendedProperty)
            {
                return default(TExtModel);
            }

            var extModel = model.ExtModel as TExtModel;
            if (extModel == null)
            {
                extModel = new TExtModel();
            }

            // EntryId is read from the model when the row is built, which for inserts is after the
            // base insert has run.
            extModel.EntryId = this.GetModelKey(model);
            extModel.XmlData = this.SaveExtendedProperties(model.ExtendedPropertyCollection);
            model.ExtModel = extModel;
            return extModel;
        }

        protected virtual IEnumerable<TExtModel> BuildExtModels(IEnumerable<Tinterface> models)
        {
            foreach (var model in models)
            {
                if (!model.HasExtendedProperty)
                {
                    // Yields null instead of skipping, so the result has exactly one entry per
                    // model, in the same order.
                    yield return default(TExtModel);
                    continue;
                }

                yield return this.BuildExtModel(model);
            }
        }
        #endregion
    }
}
