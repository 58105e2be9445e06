/*
 * Reads a rule XML file to choose, for one table, which entity fields to synchronize and with what
 * values, and reads the file's destination store id. ParseFields visits the field elements of
 * every job whose tablename matches case-insensitively. It matches each field to a public property
 * of T by name and reads the value through a getter, turning enums into int and clamping DateTime
 * values into the SQL datetime range. Field names and types must pass a character whitelist before
 * they are used.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using MELDADEX.APP.Core;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using MELDADEX.Central.Manager.Interfaces;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager;

namespace MELDADEX.Central.Manager.Services
{
    public sealed class JobXmlParser : IJobXmlParser
    {
        /// <summary>
        /// Supplies getters for all properties when the caller passes no changed-field getters.
        /// </summary>
        private readonly IDynamicPropertyProvider _getters;

        public JobXmlParser(IDynamicPropertyProvider getters)
        {
            _getters = getters;
        }

        IEnumerable<NameTypeAndValue> IJobXmlParser.ParseFields<T>(string xmlFilePath, string tableName, T instance, IDictionary<string, Func<object, object>> gettersOfChanged)
        {
            // A null, empty or missing path throws ArgumentException before the file is loaded.
            if (String.IsNullOrEmpty(xmlFilePath) || !File.Exists(xmlFilePath))
            {
                throw new ArgumentException("Cannot find file " + xmlFilePath);
            }

            var xDocument = XDocument.Load(xmlFilePath);
            // Returns null here instead of an empty list, so callers see two kinds of "no fields".
            if (xDocument.Root == null)
            {
                return null;
            }

            // Lookup ignores case, so an XML name "itemcode" matches property ItemCode. Two public
            // properties whose names differ only in case make ToDictionary throw.
            var properties = typeof(T)
                .GetProperties()
                .ToDictionary(
                    p => p.Name,
                    p => p,
                    StringComparer.InvariantCultureIgnoreCase);
            // Passing changed-field getters replaces the full set. A field whose getter is absent
            // is then skipped entirely, not emitted with null.
            var getters = gettersOfChanged ?? _getters.GetPropertyGetters(typeof(T), true);
            var nameTypeAndValues = new List<NameTypeAndValue>();
            foreach (var job in xDocument.Root.Elements("jobs").Elements("job"))
            {
                // A job without a tablename attribute yields null, which matches only a null
                // tableName.
                var jobTableName = job.Attribute("tablename")?.Value?.ToString();
                if (!String.Equals(tableName, jobTableName, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                foreach (var field in job.Elements("field"))
                {
                    var fieldName = field.Attribute("name")?.Value;
                    var fieldType = field.Attribute("type")?.Value;

                    // The name must be non-empty and whitelisted, while the type may be missing.
                    // The type error message reports the field name.
                    if (!ValidateSqlName(fieldName, false))
                    {
                        throw new ArgumentException("Invalid field name " + fieldName);
                    }
                    if (!ValidateSqlName(fieldType, true))
                    {
                        throw new ArgumentException("Invalid field type " + fieldName);
                    }

                    PropertyInfo property;
                    // Fields that name no property of T are skipped without error.
                    if (!String.IsNullOrEmpty(fieldName) && properties.TryGetValue(fieldName, out property))
                    {
                        object value = null;
                        Func<object, object> getter;
                        if (getters.TryGetValue(fieldName, out getter))
                        {
                            value = getter(instance);
                            if (property.PropertyType.IsEnum)
                            {
                                // Unboxing to int succeeds only for enums whose underlying type is
                                // int; other underlying types throw InvalidCastException.
                                value = (int)value;
                            }
                            else if (property.PropertyType == typeof(DateTime))
                            {
                                // Only non-nullable DateTime properties are clamped; DateTime?
                                // values pass through as read. Example: DateTime.MinValue is
                                // raised to SqlDateTime.MinValue.
                                var d = (DateTime)value;

                                d = d < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value : d;

                                d = d > SqlDateTime.MaxValue.Value ? SqlDateTime.MaxValue.Value : d;

                                value = d;
                            }

                            nameTypeAndValues.Add(new NameTypeAndValue(fieldName, fieldType, value));
                        }
                    }
                }
            }
            return nameTypeAndValues;
        }

        /// <summary>
        /// Returns -1 when the root has no destination attribute, when it is "*", or when it is not
        /// an integer. Example: " 12 " is trimmed and parsed to 12.
        /// </summary>
        int IJobXmlParser.GetStoreId(string xmlFilePath)
        {
            if (String.IsNullOrEmpty(xmlFilePath) || !File.Exists(xmlFilePath))
            {
                throw new ArgumentException("Cannot find file " + xmlFilePath);
            }

            var xDocument = XDocument.Load(xmlFilePath);
            var value = xDocument.Root?.Attribute("destination")?.Value;
            if (value == null)
            {
                return -1;
            }

            value = value.Trim();
            if (value == "*")
            {
                return -1;
            }

            int result;
            return int.TryParse(value, out result) ? result : -1;
        }

        /// <summary>
        /// Non-empty names must consist only of whitelisted characters. An empty or null name
        /// passes only when canBeNullOrEmpty is true.
        /// </summary>
        private static bool ValidateSqlName(string sqlName, bool canBeNullOrEmpty)
        {
            if (!String.IsNullOrEmpty(sqlName))
            {
                return sqlName.All(ch => (AllowedFieldNameChars.Contains(ch)));
            }
            return canBeNullOrEmpty;
        }

        /// <summary>
        /// Letters, digits, underscore, space and tab only. So "order date" passes, but a type like
        /// "nvarchar(50)" fails on its parentheses.
        /// </summary>
        private static readonly HashSet<char> AllowedFieldNameChars =
            new HashSet<char>(
                ("abcdefghijklmnopqrstuvwxyz" +
                "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
                "0123456789_ \t").ToCharArray());
    }
}
