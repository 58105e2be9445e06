using System.Collections.Generic;
using System.Data.SqlClient;

namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// The receivables reports' queries by report key: AL the account list, AP the payments on
    /// account, CARS the receivables summary (balance by account), CARD the receivables in detail.
    /// </summary>
    public class Command
    {
        private readonly Database _database;
        private readonly Dictionary<string, SqlCommand> _commands = new Dictionary<string, SqlCommand>();

        public Command(Database database)
        {
            _database = database;
        }

        public bool PrepareCommands()
        {
            _commands.Clear();
            Add("AL", "SELECT Number, Name, Company, PhoneNumber, CreditLimit, DateOpened FROM AR_Account ORDER BY Number");
            Add("AP", "SELECT a.Number, a.Name, e.PostingDate, e.Reference, e.Description, SUM(d.Amount) AS Amount FROM AR_LedgerEntry e " +
                      "JOIN AR_Account a ON a.ID = e.AccountID JOIN AR_LedgerEntryDetail d ON d.LedgerEntryID = e.ID WHERE e.Positive = 0 " +
                      "GROUP BY a.Number, a.Name, e.PostingDate, e.Reference, e.Description ORDER BY e.PostingDate");
            Add("CARS", "SELECT a.Number, a.Name, SUM(d.Amount) AS Balance FROM AR_Account a LEFT JOIN AR_LedgerEntryDetail d ON d.AccountID = a.ID " +
                        "GROUP BY a.Number, a.Name ORDER BY a.Number");
            Add("CARD", "SELECT a.Number, a.Name, d.PostingDate, d.DueDate, d.Reference, d.Amount FROM AR_LedgerEntryDetail d " +
                        "JOIN AR_Account a ON a.ID = d.AccountID ORDER BY a.Number, d.PostingDate");
            return true;
        }

        private void Add(string key, string sql)
        {
            _commands[key] = new SqlCommand(sql, _database.Connection);
        }

        /// <summary>The report's prepared query, or null for a key it has none for.</summary>
        public SqlCommand this[string key]
        {
            get { return _commands.TryGetValue(key, out var command) ? command : null; }
        }
    }
}
