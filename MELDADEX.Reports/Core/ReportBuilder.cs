/*
 * Loads a .qrp file into a ReportDefinition by reflection, setting each line's value on the
 * current section object. It remembers that definition in a static field so a later MemorizeReport
 * can write it back with new filters, title, grouping and sort. Both directions use the same
 * property names: Write emits every writable string, int, bool or enum property, and Parse
 * converts such a value back. GetReportDefinition must run before MemorizeReport, and each call
 * replaces the remembered report and the connection string for all callers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// Reads and writes memorized report files (.qrp): plain text in sections, "[Summary]" then one
    /// "[Column]" per column and one "[Filter]" per saved filter, each line "Property=value" after
    /// the members of ReportSummary, Column and Filter ("PreQuery.name=statement" for the
    /// statements run first). MemorizeReport saves the report read last under a new name.
    /// </summary>
    public static class ReportBuilder
    {
        private static ReportDefinition lastRead;

        public static ReportDefinition GetReportDefinition(string fileName, string connectionString)
        {
            // The connection string is set on the type, not on the new instance.
            ReportDefinition.ConnectionString = connectionString;
            var report = new ReportDefinition();
            object section = null;
            foreach (var raw in File.ReadAllLines(fileName))
            {
                var line = raw.Trim();
                // Blank lines and lines starting with ";" are skipped as comments.
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;
                switch (line.ToLowerInvariant())
                {
                    case "[summary]": section = report.Summary; continue;
                    // A header starts a new Column or Filter, added at once; the lines after it
                    // fill that object until the next header.
                    case "[column]": report.Columns.Add((Column)(section = new Column())); continue;
                    case "[filter]": report.Filters.Add((Filter)(section = new Filter())); continue;
                }
                int eq = line.IndexOf('=');
                // eq < 1 also rejects a line that starts with "=", which would give an empty name.
                if (section == null || eq < 1)
                    throw new InvalidDataException($"{fileName}: '{line}' stands outside a section or has no '='.");
                var name = line.Substring(0, eq).Trim();
                var value = line.Substring(eq + 1).Trim();
                // PreQuery lines keep their file order and may repeat, because they go into a list
                // rather than onto a property.
                if (section is ReportSummary summary && name.StartsWith("PreQuery.", StringComparison.OrdinalIgnoreCase))
                {
                    summary.PreQueries.Add(new KeyValuePair<string, string>(name.Substring("PreQuery.".Length), value));
                    continue;
                }
                // Names match case-insensitively, so "reporttitle=" sets ReportTitle.
                var property = section.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null || !property.CanWrite)
                    throw new InvalidDataException($"{fileName}: {section.GetType().Name} has no member '{name}'.");
                // e.g. an int property given "120" is converted with invariant culture; a value
                // that does not fit its type throws from Parse.
                property.SetValue(section, Parse(property.PropertyType, value));
            }
            lastRead = report;
            return report;
        }

        /// <summary>
        /// Writes the report read last to fileName (.qrp added) titled reportName, with the given
        /// filters, the grid's group-by columns and its sort order ("column ASC|DESC").
        /// </summary>
        public static void MemorizeReport(string fileName, List<Filter> filters, List<string> groupingKeys,
            List<KeyValuePair<string, string>> sortKeys, string reportName)
        {
            // Only a report loaded by GetReportDefinition can be memorized.
            if (lastRead == null)
                throw new InvalidOperationException("No report was read to memorize.");
            var text = new StringBuilder("[Summary]").AppendLine();
            foreach (var query in lastRead.Summary.PreQueries)
                text.AppendLine("PreQuery." + query.Key + "=" + OneLine(query.Value));
            // These three values replace the ones read; every other summary property is written as
            // read.
            var summary = new Dictionary<string, string>
            {
                [nameof(ReportSummary.ReportTitle)] = reportName,
                [nameof(ReportSummary.GroupByColumns)] = string.Join(",", groupingKeys),
                [nameof(ReportSummary.SortOrder)] = string.Join(",", sortKeys.Select(k => k.Key + " " + k.Value))
            };
            Write(text, lastRead.Summary, summary);
            foreach (var column in lastRead.Columns)
                Write(text.AppendLine("[Column]"), column, null);
            foreach (var filter in filters)
                Write(text.AppendLine("[Filter]"), filter, null);
            // The target folder is created first; the file's extension is replaced with .qrp, e.g.
            // "Sales.txt" becomes "Sales.qrp".
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllText(Path.ChangeExtension(fileName.Trim(), "qrp"), text.ToString());
        }

        private static void Write(StringBuilder text, object section, Dictionary<string, string> replaced)
        {
            foreach (var property in section.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Read-only properties and non-plain types, such as PreQueries, are skipped here;
                // PreQueries are written separately above.
                if (!property.CanWrite || !IsPlain(property.PropertyType))
                    continue;
                string value = replaced != null && replaced.TryGetValue(property.Name, out string given)
                    ? given : Convert.ToString(property.GetValue(section), CultureInfo.InvariantCulture);
                // Empty values are left out, so on reading those properties keep their defaults.
                if (!string.IsNullOrEmpty(value))
                    text.AppendLine(property.Name + "=" + OneLine(value));
            }
        }

        private static bool IsPlain(Type type) => type == typeof(string) || type == typeof(int) || type == typeof(bool) || type.IsEnum;

        /// <summary>
        /// Line breaks become spaces because each value must fit on one "Property=value" line.
        /// </summary>
        private static string OneLine(string value) => value.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');

        private static object Parse(Type type, string value)
        {
            if (type == typeof(string))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            // bool.Parse accepts the "True" and "False" that Write produces, in any case.
            if (type == typeof(bool))
                return bool.Parse(value);
            // Ints and other convertible types parse with invariant culture, the same culture
            // Write formats with.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
