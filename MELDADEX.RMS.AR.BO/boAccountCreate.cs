using System;
using System.Data.SqlClient;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// Opening or finding the AR account of a store customer: the customer's contact (to copy into
    /// the account), the account already linked to the customer, and the module's lookups.
    /// </summary>
    public class boAccountCreate
    {
        public boAccountCreate(IBusinessContext context)
        {
            Context = context;
            CH = new ARModuleContext(context);
        }

        public IBusinessContext Context { get; }

        /// <summary>
        /// The AR module's lookups.
        /// </summary>
        public ARModuleContext CH { get; }

        /// <summary>
        /// The customer's ID here (0 before Init).
        /// </summary>
        public int CustomerID { get; private set; }

        /// <summary>
        /// The account linked to the customer; 0 when none is.
        /// </summary>
        public int AccountID { get; private set; }

        public string ContactName { get; private set; }
        public string ContactAddress1 { get; private set; }
        public string ContactAddress2 { get; private set; }
        public string ContactCity { get; private set; }
        public string ContactState { get; private set; }
        public string ContactZip { get; private set; }
        public string ContactCountry { get; private set; }
        public string ContactEMail { get; private set; }
        public string ContactHomePage { get; private set; }
        public string ContactFax { get; private set; }
        public string ContactPhone { get; private set; }
        public string ContactMobile { get; private set; }

        private SqlDatabase Database => ((IDatabaseContext)Context).Database;

        /// <summary>
        /// Takes the customer (by ID, or by SyncGuid), its contact and the account linked to it.
        /// </summary>
        public void Init(object customerId)
        {
            var cmd = new SqlCommand("SELECT [ID], [FirstName], [LastName], [Address], [Address2], [City], [State], [Zip], [Country], [EmailAddress], [FaxNumber], [PhoneNumber] FROM [Customer] WHERE " +
                (customerId is Guid ? "[SyncGuid]" : "[ID]") + " = @id");
            cmd.Parameters.AddWithValue("@id", customerId);
            using (var r = Database.DefaultScope.ExecuteReader(cmd))
            {
                if (!r.Read()) throw new ArgumentException("No customer " + customerId + ".", "customerId");
                CustomerID = r.GetInt32(0);
                ContactName = (Text(r, 1) + " " + Text(r, 2)).Trim();
                ContactAddress1 = Text(r, 3);
                ContactAddress2 = Text(r, 4);
                ContactCity = Text(r, 5);
                ContactState = Text(r, 6);
                ContactZip = Text(r, 7);
                ContactCountry = Text(r, 8);
                ContactEMail = Text(r, 9);
                ContactFax = Text(r, 10);
                ContactPhone = Text(r, 11);
            }
            var link = new SqlCommand("SELECT TOP 1 [AccountID] FROM [AR_AccountLink] WHERE [LinkType] = 0 AND [LinkID] = @id ORDER BY [ID]");
            link.Parameters.AddWithValue("@id", CustomerID);
            AccountID = Convert.ToInt32(Database.DefaultScope.ExecuteScalar(link) ?? 0);
        }

        /// <summary>
        /// A new account for the customer, named and addressed as the customer is.
        /// </summary>
        public borAccountEdit InitAccount()
        {
            return new borAccountEdit(Context)
            {
                Name = ContactName,
                AddressLine1 = ContactAddress1,
                AddressLine2 = ContactAddress2,
                AddressCity = ContactCity,
                AddressState = ContactState,
                AddressZip = ContactZip,
                AddressCountry = ContactCountry,
                AddressEMail = ContactEMail,
                AddressFax = ContactFax,
                AddressPhone = ContactPhone,
            };
        }

        /// <summary>
        /// The account of that ID, opened for editing.
        /// </summary>
        public borAccountEdit EditAccount(int accountId)
        {
            var account = new borAccountEdit(Context);
            account.Open(accountId);
            return account;
        }

        /// <summary>
        /// Saves the account and links it to the customer, unless it is linked already.
        /// </summary>
        public void Link(borAccountEdit account)
        {
            account.Update();
            var cmd = new SqlCommand("IF NOT EXISTS (SELECT 1 FROM [AR_AccountLink] WHERE [AccountID] = @account AND [LinkType] = 0 AND [LinkID] = @customer) " +
                "INSERT INTO [AR_AccountLink] ([AccountID], [LinkType], [LinkID], [StoreID]) VALUES (@account, 0, @customer, @store)");
            cmd.Parameters.AddWithValue("@account", account.ID);
            cmd.Parameters.AddWithValue("@customer", CustomerID);
            cmd.Parameters.AddWithValue("@store", account.StoreID);
            Database.DefaultScope.ExecuteNonQuery(cmd);
            AccountID = account.ID;
        }

        private static string Text(SqlDataReader r, int i) => r.IsDBNull(i) ? null : r.GetString(i);
    }
}
