using System;
using System.Data.SqlClient;
using System.Text;
using MELDADEX.APP.DB;

namespace CYVANO.MultiLicensingManager.Helper
{
    /// <summary>
    /// Contains utility functions dealing with a temporary search query
    /// </summary>
    public static class SQLQuery
    {

        /// <summary>
        /// Escapes the name of a given query table
        /// </summary>
        /// <param name="name">Name of the table to escape</param>
        /// <returns>The table name as an escaped string</returns>
        public static string WrapTableName(string name)
        {
            return (name);
        }

        /// <summary>
        /// Builds the ORDER BY section of the SELECT statement by parsing an array of column entries.
        /// The rrQueryOrderEntrySql class encapsulates a column along with the sort direction.
        /// </summary>
        /// <param name="entries"></param>
        /// <returns></returns>
        public static string BuildOrder(rrQueryOrderEntrySql[] entries)
        {
            // A null array gives null, while an empty array gives an empty string, so callers see
            // two different "no order" results.
            if (entries == null)
            {
                return (null);
            }

            StringBuilder order = new StringBuilder();

            // A null element in entries throws NullReferenceException when Alias is read.
            foreach (rrQueryOrderEntrySql entry in entries)
            {
                if (order.Length > 0)
                {
                    order.Append(", ");
                }

                // Aliased entries name a result column and stay unqualified; the others are
                // qualified with the base table's join alias A.
                if (entry.Alias)
                {
                    order.AppendFormat("[{0}]", EscapeIdentifier(entry.Column));
                }
                else
                {
                    order.AppendFormat("A.[{0}]", EscapeIdentifier(entry.Column));
                }

                // Ascending writes no keyword and relies on the SQL default. For example, [Name
                // asc, aliased Code desc] gives "A.[Name], [Code] DESC". Collate is not written.
                order.AppendFormat("{0}", entry.Descending ? " DESC" : "");
            }

            return (order.ToString());

        }

        /// <summary>
        /// Escapes a bracketed SQL identifier so that it cannot close the brackets early.
        /// </summary>
        /// <param name="name">Identifier to escape</param>
        /// <returns>The escaped identifier, or null if none was given</returns>
        private static string EscapeIdentifier(string name)
        {
            // Doubling ] keeps the name inside its brackets. For example, a]b becomes a]]b.
            return name == null ? null : name.Replace("]", "]]");
        }
    }
}
