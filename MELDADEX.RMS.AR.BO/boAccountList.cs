/*
 * Load clears List and refills it with the store's accounts whose status is not above the given
 * one. Each account's balance is computed in the same query. The context must also be an
 * IDatabaseContext, otherwise the cast in Load throws.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// The AR accounts of a store, with their balances, for the account lookup.
    /// </summary>
    public class boAccountList
    {
        private readonly IBusinessContext _context;
        private readonly int _storeId;

        public boAccountList(IBusinessContext context, int storeId)
        {
            _context = context;
            _storeId = storeId;
        }

        public IBindingList List { get; } = new BindingList<borAccountList>();

        /// <summary>
        /// Reads the store's accounts (with status up to the one given: 0 the active ones) by number.
        /// </summary>
        public void Load(int status)
        {
            // Cleared first so each Load replaces the previous rows.
            List.Clear();
            // Balance is the sum of every ledger detail amount for the account; ISNULL gives 0
            // when there are none. Status 1 returns accounts of status 0 and 1.
            var cmd = new SqlCommand("SELECT A.[ID], A.[Number], A.[Name], A.[Company], A.[PhoneNumber], A.[CreditLimit], " +
                "(SELECT ISNULL(SUM(D.[Amount]), 0) FROM [AR_LedgerEntryDetail] D WHERE D.[AccountID] = A.[ID]) " +
                "FROM [AR_Account] A WHERE A.[StoreID] = @store AND A.[Status] <= @status ORDER BY A.[Number]");
            cmd.Parameters.AddWithValue("@store", _storeId);
            cmd.Parameters.AddWithValue("@status", status);
            using (var r = ((IDatabaseContext)_context).Database.DefaultScope.ExecuteReader(cmd))
            {
                while (r.Read())
                {
                    // CreditLimit and the balance are read with GetDecimal, so a null credit limit
                    // throws.
                    List.Add(new borAccountList
                    {
                        ID = r.GetInt32(0),
                        Number = r.IsDBNull(1) ? null : r.GetString(1),
                        Name = r.IsDBNull(2) ? null : r.GetString(2),
                        Company = r.IsDBNull(3) ? null : r.GetString(3),
                        PhoneNumber = r.IsDBNull(4) ? null : r.GetString(4),
                        CreditLimit = r.GetDecimal(5),
                        Balance = r.GetDecimal(6)
                    });
                }
            }
        }
    }
}
