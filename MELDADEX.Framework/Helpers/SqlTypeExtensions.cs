/*
 * Maps a CLR type to the SqlDbType used for a parameter or column of that type.
 */
using System;
using System.Data;

namespace MELDADEX.Framework.Helpers
{
    public static class SqlTypeExtensions
    {
        /// <summary>
        /// The SQL type of a column of the CLR type; NVarChar for strings and types it does not know.
        /// </summary>
        public static SqlDbType GetSqlDbType(this Type type)
        {
            // Nullable types map as their underlying type, so int? gives Int; without this step
            // every nullable value type would fall through to NVarChar.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(int)) return SqlDbType.Int;
            if (type == typeof(long)) return SqlDbType.BigInt;
            if (type == typeof(short)) return SqlDbType.SmallInt;
            if (type == typeof(byte)) return SqlDbType.TinyInt;
            if (type == typeof(bool)) return SqlDbType.Bit;
            if (type == typeof(decimal)) return SqlDbType.Decimal;
            if (type == typeof(double)) return SqlDbType.Float;
            if (type == typeof(float)) return SqlDbType.Real;
            if (type == typeof(DateTime)) return SqlDbType.DateTime;
            if (type == typeof(Guid)) return SqlDbType.UniqueIdentifier;
            if (type == typeof(byte[])) return SqlDbType.VarBinary;
            // Enums, char and any other type not listed above end here, the same as string.
            return SqlDbType.NVarChar;
        }
    }
}
