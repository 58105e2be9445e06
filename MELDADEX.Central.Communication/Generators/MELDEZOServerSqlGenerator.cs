/*
 * Turns each job into one parameterised SqlCommand, walking the business object's jobs in order
 * and each job's linked jobs right after it, depth first. One command collects the parameters for
 * its WHERE, INSERT and UPDATE texts alike, numbered @p0, @p1 and so on by how many it holds
 * already. The job's operation and sync keys then choose which of those texts become the command.
 * Field text is converted to its SQL type with the invariant culture, so a value that does not
 * parse throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using MELDADEX.Communication.Core.Base.Generators;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;

namespace MELDADEX.Central.Communication.Generators
{
    /// <summary>
    /// The central server's SQL generator: the commands that write a business object's jobs (each
    /// followed by its linked jobs) into the central database, the row named by the job's sync key
    /// fields. Delete deletes it; Change updates it; Insert inserts it; Update (Modified: a store's
    /// row central may not hold yet, or 003's matching order for central), InsertOrUpdate and
    /// Replace update it where it exists and insert it where not. A foreign field writes the
    /// ReferenceReturn of the ReferenceTable row whose ReferenceColumn holds its value. Values are
    /// parameters of the fields' types.
    /// </summary>
    public class MELDEZOServerSqlGenerator : ISqlGenerator, IDisposable
    {
        public List<SqlCommand> GenerateCommand(BusinessObject businessObject)
        {
            var commands = new List<SqlCommand>();
            foreach (var job in businessObject.Jobs)
            {
                AddCommands(job, commands);
            }
            return commands;
        }

        private static void AddCommands(Job job, List<SqlCommand> commands)
        {
            var command = new SqlCommand();
            var keys = job.Fields.Where(o => o.IsSyncKey).ToList();
            // Built before the INSERT and UPDATE texts, so the keys take the first parameter
            // numbers. Example: key Code, field Name gives "[Code] = @p0", the insert uses @p1 and
            // @p2, and the update sets "[Name] = @p3 WHERE [Code] = @p0".
            var where = string.Join(" AND ", keys.Select(o => $"[{Quote(o.Name)}] = {Parameter(command, o)}"));
            var table = Quote(job.Table);
            var insert = Insert(command, table, job.Fields.Where(o => !o.IgnoreForInsert).Concat(job.ForeignFields.Where(o => !o.IgnoreForInsert)));
            // Sync key fields are left out of SET because they name the row; null when no field is
            // left to set.
            var update = Update(command, table, job.Fields.Where(o => !o.IsSyncKey && !o.IgnoreForUpdate).Concat(job.ForeignFields.Where(o => !o.IgnoreForUpdate)), where);
            var operation = job.Operation;
            // Checked first with HasFlag, so any operation carrying the Delete bit deletes.
            if (operation.HasFlag(JobOperation.Delete))
                command.CommandText = $"DELETE FROM [{table}] WHERE {where}";
            else if (operation == JobOperation.Insert || keys.Count == 0)
                command.CommandText = insert;
            else if (operation == JobOperation.Change)
                command.CommandText = update ?? string.Empty;
            else
                command.CommandText = update == null
                    ? $"IF NOT EXISTS (SELECT 1 FROM [{table}] WHERE {where}) {insert}"
                    : $"IF EXISTS (SELECT 1 FROM [{table}] WHERE {where}) {update} ELSE {insert}";
            // Linked jobs are still written when their parent produced no command.
            if (!string.IsNullOrEmpty(command.CommandText))
                commands.Add(command);
            foreach (var linked in job.LinkedJobs)
                AddCommands(linked, commands);
        }

        private static string Insert(SqlCommand command, string table, IEnumerable<Field> fields)
        {
            var list = fields.ToList();
            return $"INSERT INTO [{table}] ({string.Join(", ", list.Select(o => $"[{Quote(o.Name)}]"))}) VALUES ({string.Join(", ", list.Select(o => Value(command, o)))})";
        }

        private static string Update(SqlCommand command, string table, IEnumerable<Field> fields, string where)
        {
            var list = fields.ToList();
            return list.Count == 0 ? null : $"UPDATE [{table}] SET {string.Join(", ", list.Select(o => $"[{Quote(o.Name)}] = {Value(command, o)}"))} WHERE {where}";
        }

        private static string Value(SqlCommand command, Field field)
        {
            var name = Parameter(command, field);
            // The subquery yields NULL when no ReferenceTable row matches, and TOP (1) keeps
            // several matches from failing the statement.
            return field is ForeignField foreign
                ? $"(SELECT TOP (1) [{Quote(foreign.ReferenceReturn)}] FROM [{Quote(foreign.ReferenceTable)}] WHERE [{Quote(foreign.ReferenceColumn)}] = {name})"
                : name;
        }

        private static string Parameter(SqlCommand command, Field field)
        {
            // Numbering by the current count keeps names unique within the one shared command.
            var name = "@p" + command.Parameters.Count;
            // A foreign field's value is compared with ReferenceColumn, not stored as the field's
            // own type, so it is always sent as text.
            var type = field is ForeignField ? SqlDbType.NVarChar : field.Type;
            command.Parameters.Add(new SqlParameter(name, type) { Value = ToValue(field.Value, type) });
            return name;
        }

        /// <summary>
        /// The job text of a field as a value of its type; DBNull for null.
        /// </summary>
        private static object ToValue(string text, SqlDbType type)
        {
            if (text == null)
                return DBNull.Value;
            var culture = CultureInfo.InvariantCulture;
            switch (type)
            {
                case SqlDbType.BigInt: return long.Parse(text, culture);
                case SqlDbType.Int: return int.Parse(text, culture);
                case SqlDbType.SmallInt: return short.Parse(text, culture);
                case SqlDbType.TinyInt: return byte.Parse(text, culture);
                // Only "1" or "true" in any case is true; every other text, "0" included, is
                // false.
                case SqlDbType.Bit: return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                // NumberStyles.Float accepts a decimal point and an exponent, so "1.5E2" gives
                // 150.
                case SqlDbType.SmallMoney: return decimal.Parse(text, NumberStyles.Float, culture);
                case SqlDbType.Float: return double.Parse(text, culture);
                case SqlDbType.Real: return float.Parse(text, culture);
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime:
                case SqlDbType.Date: return DateTime.Parse(text, culture);
                case SqlDbType.UniqueIdentifier: return Guid.Parse(text);
                case SqlDbType.VarBinary:
                case SqlDbType.Binary:
                // Binary columns arrive as Base64 text.
                case SqlDbType.Image: return Convert.FromBase64String(text);
                default: return text;
            }
        }

        /// <summary>
        /// Doubling ']' keeps a name from closing the bracketed identifier early; a null name
        /// becomes empty.
        /// </summary>
        private static string Quote(string name)
        {
            return (name ?? string.Empty).Replace("]", "]]");
        }

        public void Dispose()
        {
        }
    }
}
