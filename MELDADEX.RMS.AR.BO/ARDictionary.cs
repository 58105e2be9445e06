/*
 * Each lookup list is given a delegate that produces its array. Account groups come from
 * aoAccountGroup.Select; the other lookups come from Read, which runs a query returning ID, code
 * and name. The context must also be an IDatabaseContext, otherwise the cast throws when the
 * constructor runs.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// The lookups of the AR module on the context's database: account groups, account managers,
    /// payment terms and finance charges.
    /// </summary>
    public class ARDictionary
    {
        public ARDictionary(IBusinessContext context)
        {
            var groups = new aoAccountGroup(context);
            var database = ((IDatabaseContext)context).Database;
            // A null key makes Select return every group, as the lorAccountGroup[] this cast
            // expects.
            AccountGroups = new ARLookupList<lorAccountGroup>(() => (lorAccountGroup[])groups.Select(null, null, null, null));
            // The make delegate only creates an empty item; Read fills ID, Code and Name from
            // columns 0, 1 and 2.
            AccountManagers = new ARLookupList<lorAccountManager>(() => Read(database, "SELECT [ID], [Code], [Name] FROM [AR_AccountManager] ORDER BY [Code]", r => new lorAccountManager()));
            // Payment terms have no code column, so the ID cast to text serves as the code: ID 7
            // gives Code "7".
            PaymentTerms = new ARLookupList<lorPaymentTerms>(() => Read(database, "SELECT [ID], CAST([ID] AS nvarchar(10)), [Description] FROM [AR_PaymentTerms] ORDER BY [Description]", r => new lorPaymentTerms()));
            FinanceCharges = new ARLookupList<lorFinanceCharge>(() => Read(database, "SELECT [ID], [Code], [Description] FROM [AR_FinanceCharge] ORDER BY [Code]", r => new lorFinanceCharge()));
        }

        public ARLookupList<lorAccountGroup> AccountGroups { get; }

        public ARLookupList<lorAccountManager> AccountManagers { get; }

        public ARLookupList<lorPaymentTerms> PaymentTerms { get; }

        public ARLookupList<lorFinanceCharge> FinanceCharges { get; }

        /// <summary>
        /// Each query must return an int ID, then code and name as text, in that order. Null code
        /// or name becomes an empty string, and a null ID throws in GetInt32.
        /// </summary>
        private static T[] Read<T>(SqlDatabase database, string sql, System.Func<SqlDataReader, T> make) where T : lorBase
        {
            var list = new List<T>();
            using (var r = database.DefaultScope.ExecuteReader(new SqlCommand(sql)))
            {
                while (r.Read())
                {
                    var item = make(r);
                    item.ID = r.GetInt32(0);
                    item.Code = r.IsDBNull(1) ? string.Empty : r.GetString(1);
                    item.Name = r.IsDBNull(2) ? string.Empty : r.GetString(2);
                    list.Add(item);
                }
            }
            return list.ToArray();
        }
    }
}
