/*
 * Generates jobs for worksheet models on top of the server job generator. A worksheet model takes
 * its table from its first mapping attribute and gets its job fields from mapped properties.
 * Unmapped mandatory fields get defaults, and foreign keys are resolved through the foreign key
 * holder. Other models use the base behaviour, and every generated job is stamped with the
 * worksheet module name.
 */
using MELDADEX.Central.Communication.Central.Components;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.Extensions;
using MELDADEX.Framework.Helpers;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class WorkSheetJobGenerator : MELDEZOServerJobGenerator
    {
        public WorkSheetJobGenerator() : base()
        {
        }

        public WorkSheetJobGenerator(SqlConnection connection) : base(connection)
        {
        }

        public WorkSheetJobGenerator(SqlTransaction transaction) : base(transaction)
        {
        }

        public WorkSheetJobGenerator(ForeignKeyHolder foreignKeyHolder) : base(foreignKeyHolder)
        {
        }

        protected override BusinessObject OnGenerateJob(BusinessObject businessObject, JobOperation jobOperation, Destination originalSource, string moduleName, object[] parameters)
        {
            BusinessObject result = base.OnGenerateJob(businessObject, jobOperation, originalSource, moduleName, parameters);
            // Replaces the module name set by the base, so jobs from this generator are attributed
            // to the worksheet extension.
            result.ModuleName = MELDEZOCentralWorksheetExtension.WorksheetModuleName;
            return result;
        }

        protected override string GetTableName(object model)
        {
            // Only the first JobTableMappingAttribute is used; a worksheet model with none falls
            // back to the base lookup.
            if (model is IWorksheetModel)
            {
                List<JobTableMappingAttribute> attrs = ((IWorksheetModel)model).GetAttribue();
                if (attrs != null && attrs.Count > 0)
                {
                    return attrs.First().Table;
                }
            }

            return base.GetTableName(model);
        }

        protected override IEnumerable<Job> MapJob(JobTemplate template, object model)
        {
            if (!(model is IWorksheetModel wsModel))
            {
                return base.MapJob(template, model);
            }

            // The default BuildSyncKey adds a new GUID on each call, so the cache lookup can only
            // hit when a derived class returns repeatable keys; a hit returns a clone of the
            // cached job.
            string syncKey = BuildSyncKey(template, wsModel);
            if (this.JobCached.ContainsKey(syncKey))
            {
                return new List<Job> { this.JobCached[syncKey].Clone() as Job };
            }

            Job job = new Job
            {
                Table = template.Table,
                Name = template.Name,
                Fields = new FieldCollection(),
                ForeignFields = new ForeignFieldCollection(),
                SyncKey = syncKey
            };

            // The model's property mapping for the template's table; each template field is looked
            // up in it by name.
            JobTable jobTable = wsModel.GetFieldMapping()[template.Table];
            foreach (Field field in template.Fields)
            {
                Field copy = field.Clone() as Field;
                PropertyInfo pInfo = jobTable.GetPropertyInfoByFieldName(field.Name);

                // Mandatory field with no mapped property: use its DefaultValue, else
                // GetStringDefaultValue. An optional unmapped field takes the else branch with a
                // null property value.
                if (pInfo == null && field.IsMandatory)
                {
                    if (copy.DefaultValue != null)
                    {
                        copy.Value = copy.DefaultValue;
                    }
                    else
                    {
                        copy.Value = copy.GetStringDefaultValue();
                    }

                }
                else
                {
                    copy.Value = (pInfo?.GetValue(model)).GetStringValue();
                }
                this.AddFieldToJob(job, copy);
            }

            foreach (ForeignField foreignField in template.ForeignFields)
            {
                ForeignField foreignFieldCopy = foreignField.Clone() as ForeignField;
                PropertyInfo pInfo = jobTable.GetPropertyInfoByFieldName(foreignField.Name);

                // Same default rule as for plain fields; these foreign fields are added without
                // any key lookup.
                if (pInfo == null && foreignField.IsMandatory)
                {
                    if (foreignFieldCopy.DefaultValue != null)
                    {
                        foreignFieldCopy.Value = foreignFieldCopy.DefaultValue;
                        this.AddFieldToJob(job, foreignFieldCopy);
                        continue;
                    }
                    else
                    {
                        foreignFieldCopy.Value = foreignFieldCopy.GetStringDefaultValue();
                        this.AddFieldToJob(job, foreignFieldCopy);
                        continue;
                    }
                }

                object fetchValue = pInfo?.GetValue(model);
                object foreignKey = null;
                string fetchObjStringValue = fetchValue.GetStringValue();
                // The mapped property's value, in string form, is the lookup value for the foreign
                // key.
                foreignKey = this.ForeignKeyHolder.GetForeignKey(foreignField, fetchObjStringValue);

                // When the primary lookup finds nothing, each Coalesce field is tried in order and
                // the first non-null key wins; e.g. with Coalesce [A, B], if A gives null and B
                // gives a key, B's key is used.
                if (foreignKey == null && foreignField.Coalesce != null)
                {
                    foreach (ForeignField coalescedForeignField in foreignField.Coalesce)
                    {
                        foreignKey = this.ForeignKeyHolder.GetForeignKey(coalescedForeignField, fetchObjStringValue);
                        if (foreignKey != null)
                            break;
                    }
                }

                // Stored in string form even when no key was found, so the field is still added.
                foreignFieldCopy.Value = foreignKey.GetStringValue();
                this.AddFieldToJob(job, foreignFieldCopy);
            }

            return new List<Job> { job };
        }

        protected virtual string BuildSyncKey(JobTemplate template, IWorksheetModel model)
        {
            // For template table Item this yields WorksheetModelItem- followed by a fresh GUID, so
            // keys differ on every call.
            return $"WorksheetModel{template.Table}-{System.Guid.NewGuid()}";
        }
    }
}
