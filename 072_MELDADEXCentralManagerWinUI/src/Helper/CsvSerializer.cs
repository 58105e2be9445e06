/*
 * Turns a list of objects into delimited text and back. Both directions take their columns from
 * Columns(), so the same property filter and names govern writing and reading. Serialize quotes
 * values with Join and formats them in the invariant culture. Deserialize checks the header,
 * splits each line with Split and converts each cell back to its property's type with Parse,
 * reporting bad input as InvalidCsvFormatException with the line number; the Separator must match
 * between the two calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using MELDADEX.Central.Models.ImportExport;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    /// <summary>
    /// Writes and reads a list of T as delimited text: a header line of column names (a property's
    /// HeaderContent name, else its name), then one line a row. Properties marked CsvIgnore are
    /// left out; so are reference types other than string when IgnoreReferenceTypesExceptString
    /// is set. With UseLineNumbers, a first column "Line" numbers the rows.
    /// </summary>
    public class CsvSerializer<T>
    {
        private const string LineColumn = "Line";

        public char Separator { get; set; } = ',';
        public bool UseLineNumbers { get; set; } = true;
        public bool IgnoreEmptyLines { get; set; } = true;
        public bool IgnoreReferenceTypesExceptString { get; set; } = true;

        private List<KeyValuePair<string, PropertyInfo>> Columns()
        {
            // Only public instance properties that can be both read and written and take no index
            // become columns; the list is rebuilt on every call, so changing a flag between calls
            // takes effect.
            return typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .Where(p => !Attribute.IsDefined(p, typeof(CsvIgnoreAttribute)))
                .Where(p => !IgnoreReferenceTypesExceptString || p.PropertyType.IsValueType || p.PropertyType == typeof(string))
                .Select(p => new KeyValuePair<string, PropertyInfo>(
                    ((HeaderContent)Attribute.GetCustomAttribute(p, typeof(HeaderContent)))?.Name ?? p.Name, p))
                .ToList();
        }

        public void Serialize(Stream stream, IList<T> data)
        {
            var columns = Columns();
            // UTF-8 without a byte order mark; the writer is flushed but not disposed, so the
            // caller's stream stays open.
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            var header = columns.Select(c => c.Key);
            writer.WriteLine(Join(UseLineNumbers ? new[] { LineColumn }.Concat(header) : header));
            int line = 1;
            foreach (T item in data)
            {
                var values = columns.Select(c => Format(c.Value.GetValue(item, null)));
                // Line numbers start at 1 for the first item, so two items give lines beginning 1
                // and 2.
                writer.WriteLine(Join(UseLineNumbers ? new[] { (line++).ToString(CultureInfo.InvariantCulture) }.Concat(values) : values));
            }
            writer.Flush();
        }

        public IList<T> Deserialize(TextReader reader)
        {
            // Header names match case-insensitively; two columns whose names differ only in case
            // make ToDictionary throw ArgumentException.
            var columns = Columns().ToDictionary(c => c.Key, c => c.Value, StringComparer.OrdinalIgnoreCase);
            string headerLine = reader.ReadLine();
            if (headerLine == null)
                throw new InvalidCsvFormatException("The file is empty.");
            string[] header = Split(headerLine);
            // Every property column must appear in the header; extra header columns such as Line
            // are allowed and are skipped when values are assigned.
            var missing = columns.Keys.Where(k => !header.Contains(k, StringComparer.OrdinalIgnoreCase)).ToArray();
            if (missing.Length > 0)
                throw new InvalidCsvFormatException("The columns " + string.Join(", ", missing) + " are missing in the file.");

            var result = new List<T>();
            int lineNumber = 1;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lineNumber++;
                if (line.Trim().Length == 0)
                {
                    if (IgnoreEmptyLines) continue;
                    throw new InvalidCsvFormatException("Line " + lineNumber + " is empty.");
                }
                string[] values = Split(line);
                // Each line needs exactly as many values as the header has names: a four-name
                // header and a three-value line fail here.
                if (values.Length != header.Length)
                    throw new InvalidCsvFormatException("Line " + lineNumber + " has " + values.Length + " values where the header names " + header.Length + ".");
                var item = Activator.CreateInstance<T>();
                for (int i = 0; i < header.Length; i++)
                {
                    PropertyInfo property;
                    if (!columns.TryGetValue(header[i], out property)) continue;
                    try
                    {
                        property.SetValue(item, Parse(values[i], property.PropertyType), null);
                    }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                    {
                        // Only format, cast and overflow errors are wrapped with the line and
                        // column; other exceptions pass through unchanged.
                        throw new InvalidCsvFormatException("Line " + lineNumber + ": the value '" + values[i] + "' of " + header[i] + " is not valid.", ex);
                    }
                }
                result.Add(item);
            }
            return result;
        }

        private static string Format(object value)
        {
            // Null becomes an empty field, and the invariant culture writes 1.5 as 1.5 whatever
            // the machine's locale.
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Parse(string text, Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            // An empty field gives an empty string for string, null for nullable and reference
            // types, and the type's default otherwise: an empty int reads 0, an empty int? reads
            // null.
            if (text.Length == 0)
                return type == typeof(string) ? string.Empty : (underlying != null || !type.IsValueType ? null : Activator.CreateInstance(type));
            var target = underlying ?? type;
            // Enums are parsed by name or number with Enum.Parse, case-sensitively.
            if (target.IsEnum)
                return Enum.Parse(target, text);
            return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        private string Join(IEnumerable<string> values)
        {
            // A value holding the separator, a quote or a newline is wrapped in quotes with its
            // inner quotes doubled; with a comma separator, Smith, J is written as "Smith, J".
            return string.Join(Separator.ToString(), values.Select(v =>
                v.IndexOf(Separator) >= 0 || v.IndexOf('"') >= 0 || v.IndexOf('\n') >= 0
                    ? "\"" + v.Replace("\"", "\"\"") + "\""
                    : v));
        }

        private string[] Split(string line)
        {
            var values = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            // Outside quotes, a quote opens quoting even mid-field and the separator ends a field;
            // inside quotes, a doubled quote yields one quote character.
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { current.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else current.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == Separator) { values.Add(current.ToString()); current.Clear(); }
                else current.Append(c);
            }
            // The last field is added after the loop, so a,b, gives three values with the last one
            // empty, and an empty line gives one value.
            values.Add(current.ToString());
            return values.ToArray();
        }
    }
}
