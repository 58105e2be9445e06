// Stand-in for the legacy AR business object that imports store customers: the customers the
// import wizard picked and its options. Load lists the head office's customers (Customer) that
// no AR account is linked to; Post gives each one, as its action says, a new AR account or the
// account chosen (AR_Account, AR_AccountLink) and takes it off the list.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core;

namespace MELDADEX.RMS.AR.BO
{
    public class boRmsCustImport
    {
        private readonly IBusinessContext _context;

        public boRmsCustImport(IBusinessContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Load fills this list, callers set each entry's Action and AccountCode, and Post removes
        /// the entries it linked.
        /// </summary>
        public List<borRmsCustImport> List { get; } = new List<borRmsCustImport>();

        public borRmsCustImportParameters Parameters { get; set; }

        public borRmsCustImport this[int index] => List[index];

        /// <summary>
        /// Returns an already opened connection that the caller must dispose.
        /// </summary>
        private SqlConnection Open()
        {
            var connection = new SqlConnection(((BusinessContext)_context).Database.ConnectionString);
            connection.Open();
            return connection;
        }

        public void Load(borRmsCustImportParameters parameters)
        {
            Parameters = parameters;
            // Any earlier list, with the actions chosen on it, is dropped before reloading.
            List.Clear();
            using (var connection = Open())
            using (var command = new SqlCommand(@"SELECT AutoID, ID, StoreID, AccountNumber, FirstName, LastName, Company, PhoneNumber, EmailAddress, AccountBalance
                FROM Customer WHERE NOT EXISTS (SELECT 1 FROM AR_AccountLink WHERE LinkID = Customer.AutoID) ORDER BY AccountNumber", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Every customer starts with the Create action; text columns read as null when
                    // NULL, while the numeric columns go through Convert and need values.
                    List.Add(new borRmsCustImport
                    {
                        AutoID = Convert.ToInt32(reader[0]), ID = Convert.ToInt32(reader[1]), StoreID = Convert.ToInt32(reader[2]),
                        AccountNumber = reader[3] as string, FirstName = reader[4] as string, LastName = reader[5] as string,
                        Company = reader[6] as string, PhoneNumber = reader[7] as string, EMail = reader[8] as string,
                        AccountBalance = Convert.ToDecimal(reader[9]), Action = RmsCustImportAction.Create,
                    });
                }
            }
        }

        public void Post()
        {
            // All writes share one transaction: if any customer throws, the using block disposes
            // the uncommitted transaction, rolling everything back, and List is left as it was.
            using (var connection = Open())
            using (var transaction = connection.BeginTransaction())
            {
                // Posted customers are collected here and removed only after the commit, so a
                // failed post removes none.
                var posted = new List<borRmsCustImport>();
                foreach (var customer in List)
                {
                    object accountId;
                    switch (customer.Action)
                    {
                        case RmsCustImportAction.Create:
                            // The check runs inside the transaction, so two Create entries with
                            // the same account number fail on the second one.
                            if (Scalar(connection, transaction, "SELECT ID FROM AR_Account WHERE Number = @Number", customer.AccountNumber) != null)
                                throw new ValidationException("Account " + customer.AccountNumber + " already exists.");
                            // SCOPE_IDENTITY returns the new account's ID for the link below; the
                            // name joins first and last name and trims, e.g. FirstName "Ann" with
                            // no LastName gives "Ann".
                            accountId = Scalar(connection, transaction, @"INSERT INTO AR_Account (Number, Name, FirstName, LastName, Company, PhoneNumber, EMail)
                                VALUES (@Number, @Name, @FirstName, @LastName, @Company, @PhoneNumber, @EMail); SELECT SCOPE_IDENTITY()",
                                customer.AccountNumber, (customer.FirstName + " " + customer.LastName).Trim(), customer.FirstName, customer.LastName,
                                customer.Company, customer.PhoneNumber, customer.EMail);
                            break;
                        case RmsCustImportAction.Edit:
                            // Edit links the customer to the existing account numbered
                            // AccountCode, not to its own AccountNumber.
                            accountId = Scalar(connection, transaction, "SELECT ID FROM AR_Account WHERE Number = @Number", customer.AccountCode);
                            if (accountId == null)
                                throw new ValidationException("Account " + customer.AccountCode + " does not exist.");
                            break;
                        default:
                            // Any other action skips the customer: nothing is written and it stays
                            // in the list.
                            continue;
                    }
                    // LinkType is written as 0; LinkID is the customer's AutoID, which keeps this
                    // customer out of the next Load.
                    Scalar(connection, transaction, "INSERT INTO AR_AccountLink (AccountID, LinkType, LinkID, StoreID) VALUES (@AccountID, 0, @LinkID, @StoreID)",
                        Convert.ToInt32(accountId), customer.AutoID, customer.StoreID);
                    posted.Add(customer);
                }
                transaction.Commit();
                List.RemoveAll(posted.Contains);
            }
        }

        /// <summary>
        /// Runs the statement with its @ parameters, in their order, given these values.
        /// </summary>
        private static object Scalar(SqlConnection connection, SqlTransaction transaction, string sql, params object[] values)
        {
            using (var command = new SqlCommand(sql, connection, transaction))
            {
                // Parameter names are taken from the SQL in order of appearance and paired with
                // the values by position; e.g. the link insert's @AccountID, @LinkID and @StoreID
                // take its three values, and a null value goes as DBNull.
                var names = System.Text.RegularExpressions.Regex.Matches(sql, @"@\w+");
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue(names[i].Value, values[i] ?? DBNull.Value);
                var result = command.ExecuteScalar();
                // Both a DBNull result and no row at all come back as null, which the callers
                // treat as not found.
                return result == DBNull.Value ? null : result;
            }
        }
    }
}
