/*
 * Open records the account and fills List with its LinkType 0 links, each joined to its customer's
 * number and names. Add inserts a new link for the account remembered by the last Open, so Open
 * must come first; before it the account is 0. Add does not touch List, so a new link appears only
 * after Open runs again.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;
using MELDADEX.RMS.BO;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// The customers linked to one AR account.
    /// </summary>
    public class boAccountLink
    {
        /// <summary>
        /// Set only by Open, and used by Add as the account to link to.
        /// </summary>
        private int _accountId;

        public boAccountLink(IBusinessContext context)
        {
            Context = context;
        }

        public IBusinessContext Context { get; }

        public IBindingList List { get; } = new BindingList<borAccountLink>();

        /// <summary>
        /// The context must also be an IDatabaseContext, otherwise this cast throws on first use.
        /// </summary>
        private SqlDatabase Database => ((IDatabaseContext)Context).Database;

        /// <summary>
        /// Reads the customers linked to the account.
        /// </summary>
        public void Open(int accountId)
        {
            _accountId = accountId;
            // Cleared first so a second Open replaces the previous account's links.
            List.Clear();
            // The LEFT JOIN keeps links whose customer row is missing; they show with null number
            // and names.
            var cmd = new SqlCommand("SELECT L.[ID], L.[LinkID], C.[AccountNumber], C.[FirstName], C.[LastName], C.[Company] FROM [AR_AccountLink] L " +
                "LEFT JOIN [Customer] C ON C.[ID] = L.[LinkID] WHERE L.[AccountID] = @account AND L.[LinkType] = 0 ORDER BY L.[ID]");
            cmd.Parameters.AddWithValue("@account", accountId);
            using (var r = Database.DefaultScope.ExecuteReader(cmd))
            {
                while (r.Read())
                {
                    List.Add(new borAccountLink(Context)
                    {
                        ID = r.GetInt32(0),
                        AccountID = accountId,
                        LinkID = r.GetInt32(1),
                        Number = r.IsDBNull(2) ? null : r.GetString(2),
                        FirstName = r.IsDBNull(3) ? null : r.GetString(3),
                        LastName = r.IsDBNull(4) ? null : r.GetString(4),
                        Company = r.IsDBNull(5) ? null : r.GetString(5)
                    });
                }
            }
        }

        /// <summary>
        /// Links the customer to the account.
        /// </summary>
        public void Add(borCustomerBase customer)
        {
            // LinkType 0 matches the filter in Open. The code does not check for an existing link,
            // so adding the same customer twice tries a second row.
            var cmd = new SqlCommand("INSERT INTO [AR_AccountLink] ([AccountID], [LinkType], [LinkID]) VALUES (@account, 0, @customer)");
            cmd.Parameters.AddWithValue("@account", _accountId);
            cmd.Parameters.AddWithValue("@customer", customer.ID);
            Database.DefaultScope.ExecuteNonQuery(cmd);
        }
    }
}
