/*
 * Turns the JobTableMapping and JobFieldMapping attributes on worksheet model classes into a
 * lookup of JobTable objects keyed by table name. GetFieldMapping creates one JobTable for each
 * table attribute on the class. It then walks the class's public properties and registers each
 * attributed property in both directions: column name to PropertyInfo, and property name to
 * attribute. Missing field names default to the property name, and missing table names default to
 * the class's table. A property that names a table with no class-level attribute stops the whole
 * mapping with an InvalidOperationException.
 */
using MELDADEX.Communication.Core.Models;
using System.Reflection;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// Marks a model property as a job column. Field and Table may be left empty and are filled in
    /// by GetFieldMapping.
    /// </summary>
    public class JobFieldMappingAttribute : System.Attribute
    {
        public string Table { get; set; }
        public string Field { get; set; }
    }

    public class JobTableMappingAttribute : System.Attribute
    {
        public string Table { get; set; }
    }

    /// <summary>
    /// Per-table mapping result. It answers both which property holds a given column and which
    /// attribute describes a given property.
    /// </summary>
    public class JobTable
    {
        public string TableName { get; set; }
        public PropertyInfo SyncGuidProperty { get; set; }
        /// <summary>
        /// Returns null for a column name that no property was mapped to.
        /// </summary>
        public PropertyInfo GetPropertyInfoByFieldName(string fieldName)
        {
            if (properties.ContainsKey(fieldName) == false)
                return null;

            return properties[fieldName];
        }

        /// <summary>
        /// A second property mapped to the same column name overwrites the first.
        /// </summary>
        public void SetPropertyInfoToFieldName(string fieldName, PropertyInfo property)
        {
            properties[fieldName] = property;
        }

        public JobFieldMappingAttribute GetJobFieldByPropertyName(string propertyName)
        {
            if (jobFields.ContainsKey(propertyName) == false)
                return null;

            return jobFields[propertyName];
        }

        public void SetJobFieldToPropertyName(string propertyName, JobFieldMappingAttribute jobField)
        {
            jobFields[propertyName] = jobField;
        }

        /// <summary>
        /// Returns one attribute per mapped property, with Field and Table already filled in by
        /// GetFieldMapping.
        /// </summary>
        public List<JobFieldMappingAttribute> GetAllFields()
        {
            return jobFields.Values.ToList();
        }
        private Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>();
        private Dictionary<string, JobFieldMappingAttribute> jobFields = new Dictionary<string, JobFieldMappingAttribute>();
    }

    public static class WSModelHelper
    {
        /// <summary>
        /// The generic and extension overloads both resolve to the Type-based overload, so results
        /// depend only on the runtime type.
        /// </summary>
        public static List<JobTableMappingAttribute> GetAttribue<T>() where T : IWorksheetModel
        {
            return GetAttribue(typeof(T));
        }

        public static List<JobTableMappingAttribute> GetAttribue(this IWorksheetModel model)
        {
            return GetAttribue(model.GetType());
        }

        /// <summary>
        /// Returns the first JobFieldMappingAttribute on the property, or null when the property
        /// has none.
        /// </summary>
        public static JobFieldMappingAttribute GetPropertyAttribue(PropertyInfo property)
        {
            object[] res = property.GetCustomAttributes(false);
            if (res.Length > 0)
            {
                JobFieldMappingAttribute? assemblyAttribute = res.OfType<JobFieldMappingAttribute>().FirstOrDefault();
                if (assemblyAttribute != null)
                {
                    return assemblyAttribute;
                }
            }
            return null;
        }

        public static Dictionary<string, JobTable> GetFieldMapping<T>() where T : IWorksheetModel
        {
            return GetFieldMapping(typeof(T)) ;
        }

        public static Dictionary<string, JobTable> GetFieldMapping(this IWorksheetModel model)
        {
            return GetFieldMapping(model.GetType());
        }

        /// <summary>
        /// Example: for Worksheet251Model the table is "Item". PriceLevelA, tagged Field "PriceA",
        /// gives properties["PriceA"] = PriceLevelA and jobFields["PriceLevelA"] = its attribute.
        /// Cost, tagged with no arguments, becomes Field "Cost" in table "Item".
        /// </summary>
        private static Dictionary<string, JobTable> GetFieldMapping(Type type)
        {
            // Stays empty when the class has no table attribute. Any field attribute that relies
            // on this default then fails the lookup in results and throws.
            string table = string.Empty;
            var tableAttributes = GetAttribue(type);
            if ( tableAttributes != null && tableAttributes.Count > 0 )
            {
                table = tableAttributes.FirstOrDefault().Table;
            }
            // A JobTableMapping whose Table is null would make ToDictionary throw, because
            // dictionary keys cannot be null.
            Dictionary<string, JobTable> results = tableAttributes.Select(o => new JobTable() { TableName = o.Table, }).ToDictionary(o => o.TableName, o => o);
            foreach (var prop in type.GetProperties())
            {
                var attribute = GetPropertyAttribue(prop);
                if (attribute != null)
                {
                    // The defaults are written onto the attribute instance itself, which is then
                    // stored in the JobTable. GetAllFields therefore returns completed values.
                    if ( string.IsNullOrWhiteSpace(attribute.Field) )
                    {
                        attribute.Field = prop.Name;
                    }
                    if (string.IsNullOrWhiteSpace(attribute.Table))
                    {
                        attribute.Table = table;
                    }
                    if (results.ContainsKey(attribute.Table) == false)
                    {
                        // Raised only when the resolved table name has no matching JobTableMapping
                        // on the class.
                        throw new InvalidOperationException("Table attribute for \"" + attribute.Table + "\" haven't found for class \"" + type.ToString()+ "\"");
                    }
                    results[attribute.Table].SetPropertyInfoToFieldName(attribute.Field, prop);
                    results[attribute.Table].SetJobFieldToPropertyName(prop.Name, attribute);
                }
            }
            return results;
        }

        private static List<JobTableMappingAttribute> GetAttribue(Type type)
        {
            return type.GetCustomAttributes(typeof(JobTableMappingAttribute), false).OfType<JobTableMappingAttribute>().ToList();
        }
    }
}
