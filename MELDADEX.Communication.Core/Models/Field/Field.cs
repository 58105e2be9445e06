using System;
using System.Data;
using System.Globalization;

namespace MELDADEX.Communication.Core.Models.Field
{
    /// <summary>
    /// One column of a job's row, its value as invariant text (null for NULL). The sync key
    /// field names the row at every side; a field ignored for update is written only on insert, one ignored for insert only on update;
    /// a mandatory field that gets no value takes its default. A field whose Destination is not
    /// None goes only to the stores that destination names.
    /// </summary>
    public class Field : ICloneable
    {
        public string Name { get; set; }

        public SqlDbType Type { get; set; }

        public string Value { get; set; }

        public bool IsSyncKey { get; set; }

        public bool IgnoreForUpdate { get; set; }

        public bool IgnoreForInsert { get; set; }

        public bool IsMandatory { get; set; }

        public string DefaultValue { get; set; }

        public Destination Destination { get; set; } = Destination.None;

        /// <summary>
        /// The default of the field's type as job text: 0 for numbers and bits, the empty GUID,
        /// the empty string for text, null otherwise.
        /// </summary>
        public string GetStringDefaultValue()
        {
            switch (Type)
            {
                case SqlDbType.BigInt:
                case SqlDbType.Int:
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt:
                case SqlDbType.Bit:
                case SqlDbType.Decimal:
                case SqlDbType.Float:
                case SqlDbType.Real:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney:
                    return "0";
                case SqlDbType.UniqueIdentifier:
                    return Guid.Empty.ToString();
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.VarChar:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.NText:
                    return string.Empty;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The SQL type a rule file names ("nvarchar", "money", "uniqueidentifier" ...); NVarChar
        /// for one it does not know.
        /// </summary>
        public static SqlDbType ParseType(string type)
        {
            return Enum.TryParse(type, true, out SqlDbType result) ? result
                : string.Equals(type, "numeric", StringComparison.OrdinalIgnoreCase) ? SqlDbType.Decimal : SqlDbType.NVarChar;
        }

        public virtual object Clone()
        {
            var copy = (Field)MemberwiseClone();
            return copy;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}={1}", Name, Value);
        }
    }
}
