/*
 * Builds a SerializationFactory of table jobs from POS and loyalty objects, following the job
 * rules in a rule file. Build reads the rules and walks the job rules in EnforceQueryOrder. For
 * each rule it maps the table name to a CLR type with GetObjectType, selects the parameters of
 * that type, and checks that mandatory objects and properties are present. Each matching object
 * becomes a Job keyed by its sync GUID and holding field values; foreign keys are resolved through
 * the optional ForeignKeyHolder or the database. A prerequisite rule file can trigger a recursive
 * Build whose result is compressed and registered through the virtual GetHolderHelper, and some
 * tables also get a global catalog entry carrying the lazily loaded store ID.
 */
using SelneRia.CustomExtension.Framework.Helpers.Central;
using SelneRia.Loyalty.Common.Models;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using MELDADEX.Central.ObjectFactory;
using MELDADEX.Central.ObjectFactory.Rules.Validator;
using MELDADEX.Central.ObjectFactory.SchemaObjects.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.CustomExtension.Framework.Data;
using System.Data.SqlClient;
using System.IO;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    public class JobBuilder
    {
        #region Private Members
        /// <summary>
        /// Field rules with this name are skipped during property checks and field filling,
        /// compared case-insensitively; the job's sync GUID comes from GetSyncGuid instead.
        /// </summary>
        private const string SyncGuidColumn = "SyncGUID";
        private static JobBuilder instance;
        /// <summary>
        /// -1 means "not loaded yet"; GetStoreID also returns -1 on failure, so a failed lookup is
        /// tried again on the next StoreID access.
        /// </summary>
        private int storeID = -1;
        #endregion Private Members

        #region Public Properties

        /// <summary>
        /// Lazily created shared instance; ServerJobBuilder keeps its own static field, so its
        /// Instance is a separate object.
        /// </summary>
        public static JobBuilder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new JobBuilder();
                }
                return instance;
            }
        }

        public int StoreID
        {
            get
            {
                // Only a non-negative result is cached, e.g. an unreachable database leaves -1 and
                // the query runs again next time.
                if (storeID < 0)
                {
                    storeID = GetStoreID();
                }

                return storeID;
            }
        }

        #endregion Public Properties

        /// <summary>
        /// The params overloads turn the arguments into a list and pass a null holder, which makes
        /// the main Build leave out every foreign key field.
        /// </summary>
        public SerializationFactory Build(string ruleFile, Guid jobSyncGuid, params object[] parameters)
        {
            return Build(ruleFile, jobSyncGuid, null, parameters.ToList());
        }

        public SerializationFactory Build(string ruleFile, Guid jobSyncGuid, ForeignKeyHolder foreignSyncGuidHolder, params object[] parameters)
        {
            return Build(ruleFile, jobSyncGuid, foreignSyncGuidHolder, parameters.ToList());
        }

        public SerializationFactory Build(string ruleFile, Guid jobSyncGuid, List<object> parameters)
        {
            return Build(ruleFile, jobSyncGuid, null, parameters);
        }

        /// <summary>
        /// Create store jobs.
        /// </summary>
        /// <param name="ruleFile"></param>
        /// <param name="jobSyncGuid"></param>
        /// <param name="foreignSyncGuidHolder"></param>
        /// <param name="parameters"></param>
        public SerializationFactory Build(string ruleFile, Guid jobSyncGuid, ForeignKeyHolder foreignSyncGuidHolder, List<object> parameters)
        {
            // The factory loaded from the rule file supplies the rules and also the Jobs,
            // Prerequisites and GlobalCatalogs collections that are filled and returned.
            var bof = new SerializationFactory(ruleFile);

            // A rule file without at least one job rule is rejected before any job is built.
            if (bof.BusinessObjectRules == null || bof.BusinessObjectRules.JobsRule == null || bof.BusinessObjectRules.JobsRule.Job == null ||
                bof.BusinessObjectRules.JobsRule.Job.Count == 0)
            {
                throw new Exception(string.Format("The rule file \"{0}\" is not correct.", ruleFile));
            }

            #region For each Job
            // Need to generate Jobs in a specific order, because they have inter-dependencies.
            foreach (var jobRule in bof.BusinessObjectRules.JobsRule.Job.OrderBy(o => o.EnforceQueryOrder))
            {
                // A table name with no mapped type is fatal only for a mandatory job rule;
                // otherwise that rule is skipped.
                var ObjectType = GetObjectType(jobRule.TableName);
                if (ObjectType == null)
                {
                    if (jobRule.IsMandatory)
                    {
                        // A Job with required data to be sent
                        throw new Exception(string.Format("The job for table \"{0}\" has not been implemented.", jobRule.TableName));
                    }
                    // Continue for non required Job data
                    continue;
                }

                #region Manage mandatory parameters
                // Null parameters are ignored, and matching uses IsAssignableFrom, so an object
                // implementing ICustomer is picked up by the "Customer" rule. The query is lazy
                // and runs again for the Any check and the foreach below.
                var objs = parameters.Where(o => o != null && ObjectType.IsAssignableFrom(o.GetType()));
                if (jobRule.IsMandatory)
                {
                    if (objs == null || !objs.Any())
                    {
                        throw new Exception(string.Format("Missing the mandatory object \"{0} ({1})\".", jobRule.TableName, ObjectType.AssemblyQualifiedName));
                    }
                }
                #endregion Manage mandatory items

                var properties = ObjectType.GetProperties();

                #region Manage mandatory properties
                // Maps each field rule to the property of the same name, or to null when the
                // object has none; null is allowed only for non-mandatory or primary key fields.
                var checkedFields = new Dictionary<FieldRule, PropertyInfo>();
                foreach (var fieldRule in jobRule.Fields)
                {
                    // The third argument true makes this comparison ignore case.
                    if (string.Compare(fieldRule.Name, SyncGuidColumn, true) == 0)
                    {
                        continue;
                    }
                    // Unlike the SyncGUID check, property names must match the field rule name
                    // exactly, case included.
                    var prop = properties.FirstOrDefault(o => o.Name == fieldRule.Name);
                    if (prop == null && fieldRule.IsMandatory && !fieldRule.IsPK)
                    {
                        throw new Exception(string.Format("Missing the mandatory property \"{0}\" of  \"{1} ({2})\".", fieldRule.Name, jobRule.TableName, ObjectType.AssemblyQualifiedName));
                    }
                    checkedFields.Add(fieldRule, prop);
                }
                #endregion Manage mandatory properties

                #region Implementation of searched table
                foreach (var obj in objs)
                {
                    var objSyncGuid = GetSyncGuid(obj, jobRule.TableName, properties);
                    // The rule's Operation text must name a JobOperation member exactly;
                    // Enum.Parse throws for any other value.
                    var job = new Job(jobRule.TableName, (JobOperation)Enum.Parse(typeof(JobOperation), jobRule.Operation), objSyncGuid);

                    // Manage Find step
                    if (job.JobOperation == JobOperation.Update || job.JobOperation == JobOperation.Delete)
                    {
                        // Update and Delete jobs get a Find step on the object's sync GUID to
                        // locate the existing row; other operations get none.
                        job.AddFind(objSyncGuid);
                    }

                    var fieldValues = new Dictionary<string, object>();
                    foreach (var field in checkedFields.Keys)
                    {
                        // Foreign key values are looked up in this order: the holder by foreign
                        // table and fetch column, then the holder with the field name added, then
                        // the database through the object's own property value. If all three give
                        // Guid.Empty, or no holder was passed, the field is left out of the job.
                        if (field.Foreignkey)
                        {
                            // Manage foreign key
                            if (foreignSyncGuidHolder != null)
                            {
                                Guid foreignSyncGuid = foreignSyncGuidHolder.GetForeignSyncGuid(objSyncGuid, field.ForeignTable, field.Fetch);
                                if (foreignSyncGuid == Guid.Empty)
                                {
                                    foreignSyncGuid = foreignSyncGuidHolder.GetForeignSyncGuid(objSyncGuid, field.ForeignTable, field.Fetch, field.Name);
                                }
                                if (foreignSyncGuid == Guid.Empty)
                                {
                                    // Check in database
                                    var property = checkedFields[field];
                                    if (property != null)
                                    {
                                        // Enum values become ints first, so the database lookup
                                        // compares against the stored numeric id.
                                        var value = ValueConverter(property.GetValue(obj), field);
                                        foreignSyncGuid = SyncGuidHelpers.GetSyncGuidFromId(field.ForeignTable, field.Fetch, value);
                                    }
                                }
                                if (foreignSyncGuid != Guid.Empty)
                                {
                                    fieldValues.Add(field.Name, foreignSyncGuid);
                                }
                            }
                        }
                        else
                        {
                            // Read-only fields are never sent from the store, even when they are
                            // mandatory.
                            if (field.IsReadOnly)
                            {
                                // Store is not allowed to modify this metadata. Only server can.
                                continue;
                            }

                            // Content value
                            var prop = checkedFields[field];
                            if (prop != null)
                            {
                                var value = ValueConverter(prop.GetValue(obj), field);
                                // Mandatory fields are always written, even when null; optional
                                // fields are written only when they have a value.
                                if (field.IsMandatory || value != null)
                                {
                                    fieldValues.Add(field.Name, value);
                                }
                            }
                        }
                    }

                    // When the rule file names a prerequisite rule for this table, a separate job
                    // set is built from it for this single object.
                    if (bof.BusinessObjectRules.Prerequisites != null && bof.BusinessObjectRules.Prerequisites.Table != null && bof.BusinessObjectRules.Prerequisites.Table.Count > 0)
                    {
                        var prerequisites = bof.BusinessObjectRules.Prerequisites.Table.FirstOrDefault(o => o.Name == jobRule.TableName);
                        if (prerequisites != null && !String.IsNullOrWhiteSpace(prerequisites.PrerequisiteRule))
                        {
                            // Prerequisite rule files are resolved relative to the directory of
                            // the current rule file.
                            var prerequisitesRuleFile = Path.Combine(Path.GetDirectoryName(ruleFile), prerequisites.PrerequisiteRule);
                            var prerequisiteSyncGuid = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();
                            // The recursive Build runs on this same instance with a fresh sync
                            // GUID and the same foreign key holder, so subclass overrides apply.
                            // Its result is compressed and registered as dependent on jobSyncGuid.
                            var prerequisiteSer = GetHolderHelper().GetCompressed(Build(prerequisitesRuleFile, prerequisiteSyncGuid, foreignSyncGuidHolder, obj), prerequisiteSyncGuid);
                            GetHolderHelper().AddToDependentHolder(prerequisiteSer, prerequisiteSyncGuid, jobSyncGuid);

                            // Links the object's sync GUID and table to the prerequisite job's
                            // GUID, together with the rule's mandatory flag.
                            bof.Prerequisites.Add(new MELDADEX.Central.ObjectFactory.SchemaObjects.Deserialization.PrerequisiteTable(objSyncGuid, jobRule.TableName, prerequisiteSyncGuid, prerequisites.IsMandatory));
                        }
                    }

                    job.AddFields(fieldValues, true);
                    bof.Jobs.Add(job);

                    if (ShouldAddToGlobalCatalog(jobRule.TableName))
                    {
                        // The first StoreID access may query the database; if that fails, the
                        // entry carries -1.
                        bof.GlobalCatalogs.Add(new GlobalCatalog() { StoreId = StoreID, SyncGuid = objSyncGuid, TableName = jobRule.TableName });
                    }
                }
                #endregion Implementation of searched table
            }
            #endregion For each Job
            return bof;
        }

        /// <summary>
        /// Virtual hook that decides which holder compresses and registers prerequisite jobs;
        /// ServerJobBuilder overrides it.
        /// </summary>
        protected virtual HolderHelper GetHolderHelper()
        {
            return HolderHelper.Instance;
        }

        /// <summary>
        /// Table names match exactly and case-sensitively; note that "Transaction" and
        /// "TransactionEntry" map to the purchase history types. A null result is handled by Build
        /// according to the rule's IsMandatory flag.
        /// </summary>
        protected virtual Type GetObjectType(string tableName)
        {
            switch (tableName)
            {
                #region Standard implementation

                // POS

                case "NonTenderTransaction":
                    return typeof(INonTenderTransaction);

                case "Customer":
                    return typeof(ICustomer);

                case "Batch":
                    return typeof(IBatch);

                case "DropPayout":
                    return typeof(IDropPayout);

                case "TenderEntry":
                    return typeof(ITenderEntry);

                case "TenderTotals":
                    return typeof(ITenderTotals);

                case "Cashier":
                    return typeof(ICashier);

                case "DailySales":
                    return typeof(IDailySales);

                case "Order":
                    return typeof(IOrder);

                case "OrderHistory":
                    return typeof(IOrderHistory);

                case "OrderEntry":
                    return typeof(IOrderEntry);

                case "Transaction":
                    return typeof(IPurchaseHistory);

                case "TransactionEntry":
                    return typeof(IPurchaseHistoryEntry);

                case "Voucher":
                    return typeof(IVoucher);

                case "VoucherEntry":
                    return typeof(IVoucherEntry);

                case "TaxTotals":
                    return typeof(ITaxTotals);

                case "TaxEntry":
                    return typeof(ITaxEntry);

                case "Serial":
                    return typeof(ISerial);

                case "Item":
                    return typeof(IItem);

                //LOYALTY

                case "RHL_PointsHistory":
                    return typeof(PointsHistoryModel);

                case "RHL_PointsHistoryEntry":
                    return typeof(PointsHistoryEntryModel);

                case "RHL_LoyaltyBatch":
                    return typeof(LoyaltyBatchModel);

                case "RHL_PointsTotal":
                    return typeof(PointsTotalModel);

                case "RHL_RedemptionSchedule":
                    return typeof(RedemptionScheduleModel);

                case "RHL_RedemptionScheduleEntry":
                    return typeof(RedemptionScheduleEntryModel);

                case "RHL_Loyalty":
                    return typeof(LoyaltyModel);

                case "RHL_LoyaltyEntry":
                    return typeof(LoyaltyEntryModel);

                case "RHL_CollectionSchedule":
                    return typeof(CollectionScheduleModel);

                case "RHL_CollectionScheduleEntry":
                    return typeof(CollectionScheduleEntryModel);

                case "RHL_Accelerator":
                    return typeof(AcceleratorModel);

                case "RHL_AcceleratorEntry":
                    return typeof(AcceleratorEntryModel);

                case "RHL_CustomerGroup":
                    return typeof(CustomerGroupModel);

                case "RHL_CustomerGroupEntry":
                    return typeof(CustomerGroupEntryModel);

                case "RHL_IncentiveGroup":
                    return typeof(IncentiveGroupModel);

                case "RHL_IncentiveGroupEntry":
                    return typeof(IncentiveGroupEntryModel);

                #endregion Standard implementation

                default:
                    return null;
            }
        }

        /// <summary>
        /// Only these six tables get a global catalog entry; every other table name returns false.
        /// </summary>
        private bool ShouldAddToGlobalCatalog(string tableName)
        {
            switch (tableName)
            {
                // POS.Core
                // Loyalty

                case "Customer":
                case "Item":
                case "RHL_PointsHistory":
                case "RHL_PointsHistoryEntry":
                case "RHL_LoyaltyBatch":
                case "RHL_PointsTotal":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns null both when the property is missing and when its value is null.
        /// </summary>
        private object GetPropertyValue(object obj, PropertyInfo[] properties, string propertyName)
        {
            var prop = properties.FirstOrDefault(o => o.Name == propertyName);
            if (prop == null)
            {
                return null;
            }
            return prop.GetValue(obj);
        }

        /// <summary>
        /// Objects implementing IModel give their own sync GUID; any other object has its GUID
        /// derived from its "ID" property value for the given table.
        /// </summary>
        private Guid GetSyncGuid(object obj, string tableName, PropertyInfo[] properties)
        {
            if (obj is IModel)
            {
                return (obj as IModel).GetSyncGuid();
            }

            var idField = "ID"; // Depends on tablename, but not always.
            var id = GetPropertyValue(obj, properties, idField);
            return SyncGuidHelpers.GetSyncGuidFromId(tableName, idField, id);
        }

        /// <summary>
        /// Checks the connection before querying; StoreID is read as text from the first
        /// Configuration row and must parse as an int, otherwise -1 is returned.
        /// </summary>
        private int GetStoreID()
        {
            if (DbHelper.TestDBConnection(ModelHelper.ConnectionString))
            {
                var connection = new SqlConnection(ModelHelper.ConnectionString);
                int retVal = 0;
                if (int.TryParse(DbHelper.ExecuteScalar(connection, "SELECT TOP(1) StoreID FROM [Configuration]"), out retVal))
                {
                    return retVal;
                }
            }
            return -1;
        }

        private object ValueConverter(object value, FieldRule fieldRule)
        {
            // Only enum values are changed, into their int form; all other values, null included,
            // pass through unchanged.
            if (value is Enum)
            {
                return (int)value;
            }

            return value;
        }
    }
}
