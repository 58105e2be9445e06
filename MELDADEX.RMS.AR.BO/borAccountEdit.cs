/*
 * Columns drives both Open and Update through reflection: each key names a public property, each
 * value the AR_Account column and the parameter name. The four name parts of DetailName are
 * handled separately in each method. Adding a field needs a property and a Columns entry whose key
 * matches the property name exactly. A missing property makes GetProperty return null, and the
 * next SetValue or GetValue throws. Open must find the row or it throws; Update picks insert or
 * update from ID, so an object from Open or one whose insert succeeded always updates.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;
using MELDADEX.AR.AddIn;

namespace MELDADEX.RMS.AR.BO
{
    /// <summary>
    /// An AR account (AR_Account) opened for editing: its name, address, group, manager, terms,
    /// finance charge, credit and statement settings. Update writes it back.
    /// </summary>
    public class borAccountEdit
    {
        /// <summary>
        /// The record's properties and the AR_Account columns they stand for.
        /// </summary>
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            { "Number", "Number" }, { "Name", "Name" }, { "ExtCode", "ExtCode" }, { "Company", "Company" }, { "JobTitle", "JobTitle" },
            { "Status", "Status" }, { "BillingAccount", "BillingAccount" }, { "GroupID", "GroupID" }, { "PayTermsID", "PayTermsID" },
            { "FinChargeID", "FinChargeID" }, { "CurrencyID", "CurrencyID" }, { "ManagerID", "ManagerID" },
            { "AddressLine1", "Address1" }, { "AddressLine2", "Address2" }, { "AddressCity", "City" }, { "AddressState", "State" },
            { "AddressZip", "Zip" }, { "AddressCountry", "Country" }, { "AddressPhone", "PhoneNumber" }, { "AddressMobile", "MobileNumber" },
            { "AddressFax", "FaxNumber" }, { "AddressEMail", "EMail" }, { "AddressHomePage", "HomePage" },
            { "CreditLimit", "CreditLimit" }, { "CreditLimitCheck", "CreditLimitCheck" }, { "StatementType", "StatementType" },
            { "StatementDelivery", "StatementDelivery" }, { "StatementAddress", "StatementAddress" }, { "ClosingDate", "ClosingDate" },
            { "ClosingBalance", "ClosingBalance" }, { "LastStatement", "LastStatement" },
            { "CustomText1", "CustomText1" }, { "CustomText2", "CustomText2" }, { "CustomText3", "CustomText3" }, { "CustomText4", "CustomText4" }, { "CustomText5", "CustomText5" },
            { "CustomNumber1", "CustomNumber1" }, { "CustomNumber2", "CustomNumber2" }, { "CustomNumber3", "CustomNumber3" }, { "CustomNumber4", "CustomNumber4" }, { "CustomNumber5", "CustomNumber5" },
            { "CustomDate1", "CustomDate1" }, { "CustomDate2", "CustomDate2" }, { "CustomDate3", "CustomDate3" }, { "CustomDate4", "CustomDate4" }, { "CustomDate5", "CustomDate5" },
            { "Notes", "Notes" }, { "DateOpened", "DateOpened" }, { "LastActivity", "LastActivity" }, { "StoreID", "StoreID" },
        };

        private readonly IBusinessContext _context;

        public borAccountEdit(IBusinessContext context)
        {
            _context = context;
            // A new account defaults to today; Open overwrites it when the column is not null.
            DateOpened = DateTime.Now;
        }

        public int ID { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string ExtCode { get; set; }
        public string Company { get; set; }
        public string JobTitle { get; set; }
        /// <summary>
        /// Never null after construction or Open; Update still treats a null DetailName as four
        /// nulls.
        /// </summary>
        public recPersonName DetailName { get; set; } = new recPersonName();
        public AccountStatus Status { get; set; }
        public int BillingAccount { get; set; }
        public int GroupID { get; set; }
        /// <summary>
        /// GroupCode, PayTermsCode, FinChargeCode and ManagerCode have no Columns entry, so Open
        /// leaves them unset and Update never writes them.
        /// </summary>
        public string GroupCode { get; set; }
        public int PayTermsID { get; set; }
        public string PayTermsCode { get; set; }
        public int FinChargeID { get; set; }
        public string FinChargeCode { get; set; }
        public int CurrencyID { get; set; }
        public int ManagerID { get; set; }
        public string ManagerCode { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressCity { get; set; }
        public string AddressState { get; set; }
        public string AddressZip { get; set; }
        public string AddressCountry { get; set; }
        public string AddressPhone { get; set; }
        public string AddressMobile { get; set; }
        public string AddressFax { get; set; }
        public string AddressEMail { get; set; }
        public string AddressHomePage { get; set; }
        public decimal CreditLimit { get; set; }
        public AccountCreditLimitCheck CreditLimitCheck { get; set; }
        public int StatementType { get; set; }
        public byte StatementDelivery { get; set; }
        public string StatementAddress { get; set; }
        public DateTime? ClosingDate { get; set; }
        public decimal ClosingBalance { get; set; }
        public int LastStatement { get; set; }
        public string CustomText1 { get; set; }
        public string CustomText2 { get; set; }
        public string CustomText3 { get; set; }
        public string CustomText4 { get; set; }
        public string CustomText5 { get; set; }
        public double CustomNumber1 { get; set; }
        public double CustomNumber2 { get; set; }
        public double CustomNumber3 { get; set; }
        public double CustomNumber4 { get; set; }
        public double CustomNumber5 { get; set; }
        public DateTime? CustomDate1 { get; set; }
        public DateTime? CustomDate2 { get; set; }
        public DateTime? CustomDate3 { get; set; }
        public DateTime? CustomDate4 { get; set; }
        public DateTime? CustomDate5 { get; set; }
        public string Notes { get; set; }
        public DateTime DateOpened { get; set; }
        public DateTime? LastActivity { get; set; }
        public int StoreID { get; set; }

        private SqlDatabase Database => ((IDatabaseContext)_context).Database;

        /// <summary>
        /// Reads the account of that ID.
        /// </summary>
        public void Open(int id)
        {
            // Produces "SELECT [ID], [FirstName], [MiddleName], [LastName], [Suffix], [Number],
            // [Name], ... FROM [AR_Account] WHERE [ID] = @id".
            var cmd = new SqlCommand("SELECT [ID], [FirstName], [MiddleName], [LastName], [Suffix], " + string.Join(", ", Columns.Values.Select(c => "[" + c + "]")) + " FROM [AR_Account] WHERE [ID] = @id");
            cmd.Parameters.AddWithValue("@id", id);
            using (var r = Database.DefaultScope.ExecuteReader(cmd))
            {
                // Throws before any property is set, so the object is unchanged when the ID does
                // not exist.
                if (!r.Read()) throw new ArgumentException("No account " + id + ".", "id");
                ID = r.GetInt32(0);
                DetailName = new recPersonName { First = Text(r, 1), Middle = Text(r, 2), Last = Text(r, 3), Suffix = Text(r, 4) };
                foreach (var column in Columns)
                {
                    // GetProperty is case-sensitive, so the key must match the property's
                    // spelling.
                    var property = GetType().GetProperty(column.Key);
                    var value = r[column.Value];
                    // Null columns are skipped and keep whatever the property already held,
                    // including values from an earlier Open on the same object.
                    if (value is DBNull) continue;
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // Enum properties are built from the stored number; the rest use ChangeType,
                    // so a float column value of 2.5 becomes the double 2.5 in a CustomNumber
                    // property.
                    property.SetValue(this, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
                }
            }
        }

        /// <summary>
        /// Inserts the account when it is new (ID 0, and the ID it got is kept), else updates it.
        /// </summary>
        public void Update()
        {
            // One command serves both the insert and the update; only its text differs.
            var cmd = new SqlCommand();
            // The same list gives the column names and the matching @ placeholders, so their order
            // always agrees.
            var names = Columns.Values.Concat(new[] { "FirstName", "MiddleName", "LastName", "Suffix" }).ToList();
            foreach (var column in Columns)
            {
                var value = GetType().GetProperty(column.Key).GetValue(this);
                // Enums are sent as their underlying integer and null references as DBNull.
                // Value-type properties are never null, so an unset CreditLimit is written as 0.
                cmd.Parameters.AddWithValue("@" + column.Value, value == null ? DBNull.Value : value.GetType().IsEnum ? Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType())) : value);
            }
            // A null DetailName sends all four name parts as DBNull.
            cmd.Parameters.AddWithValue("@FirstName", (object)DetailName?.First ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@MiddleName", (object)DetailName?.Middle ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@LastName", (object)DetailName?.Last ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@Suffix", (object)DetailName?.Suffix ?? DBNull.Value);
            if (ID == 0)
            {
                // SCOPE_IDENTITY returns the identity made by this insert, cast to int. Storing it
                // in ID makes the next Update an update. Only the update sets LastUpdated; the
                // insert does not.
                cmd.CommandText = "INSERT INTO [AR_Account] (" + string.Join(", ", names.Select(c => "[" + c + "]")) + ") VALUES (" + string.Join(", ", names.Select(c => "@" + c)) + "); SELECT CAST(SCOPE_IDENTITY() AS int)";
                ID = Convert.ToInt32(Database.DefaultScope.ExecuteScalar(cmd));
            }
            else
            {
                cmd.CommandText = "UPDATE [AR_Account] SET " + string.Join(", ", names.Select(c => "[" + c + "] = @" + c)) + ", [LastUpdated] = GETDATE() WHERE [ID] = @ID";
                // Added only for the update. Columns has no ID entry, so no other parameter shares
                // the name.
                cmd.Parameters.AddWithValue("@ID", ID);
                Database.DefaultScope.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Null columns become null strings rather than throwing in GetString.
        /// </summary>
        private static string Text(SqlDataReader r, int i) => r.IsDBNull(i) ? null : r.GetString(i);
    }
}
