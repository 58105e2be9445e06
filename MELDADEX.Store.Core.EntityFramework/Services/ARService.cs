using Dapper;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Accounts receivable: the accounts (dbo.AR_Account) with their links, ledger entries and
    /// details, transactions and payment terms. A model is written to the columns named after its
    /// properties, less its key, the properties marked NotMapped and the ignored fields; the database
    /// stamps LastUpdated, and a row with no SyncGuid gets a new one.
    /// </summary>
    public class ARService : BaseService
    {
        private readonly ICollection<string> ignoredFields;

        public ARService(string connectionString, ICollection<string> ignoredFields) : base(connectionString)
        {
            this.ignoredFields = ignoredFields;
        }

        /// <summary>
        /// The account with that ID and its balance, the sum of its ledger amounts; null when there is none.
        /// </summary>
        public ARAccountModel GetAccount(int id) => QueryBy<ARAccountModel>(
            "select A.*, (select ISNULL(SUM(D.Amount), 0) from dbo.AR_LedgerEntryDetail D where D.AccountID = A.ID) as Balance from dbo.AR_Account A where A.ID = @id",
            new { id }).FirstOrDefault();

        /// <summary>
        /// The sum of the account's ledger amounts that fall due from one date to the other.
        /// </summary>
        public decimal GetAccountBalanceTotalAmountByDate(int accountId, DateTime fromDate, DateTime toDate)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.ExecuteScalar<decimal>(
                    "select ISNULL(SUM(Amount), 0) from dbo.AR_LedgerEntryDetail where AccountID = @accountId and DueDate >= @fromDate and DueDate <= @toDate",
                    new { accountId, fromDate, toDate });
            }
        }

        /// <summary>
        /// Inserts an account whose ID is 0 (and sets its new ID), or updates the account with its ID.
        /// </summary>
        public void AccountSave(ARAccountModel account)
        {
            if (account.ID == 0)
            {
                account.ID = Insert("AR_Account", account);
            }
            else
            {
                Update("AR_Account", account);
            }
        }

        /// <summary>
        /// Whether an account has that number.
        /// </summary>
        public bool IsCreatedARAccount(string accountNumber)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.ExecuteScalar<int>("select COUNT(*) from dbo.AR_Account where Number = @accountNumber", new { accountNumber }) > 0;
            }
        }

        /// <summary>
        /// Opens an account for the customer, under the customer's account number and name, and links
        /// it to the customer of the same SyncGuid here (no link while that customer is not here yet).
        /// The first of the AR settings (RR_APPDATA's colon-separated text) is the account group whose
        /// credit limit, terms, finance charge, manager, application method and statement type the
        /// account takes. Returns the account saved.
        /// </summary>
        public ARAccountModel ARAccount_Get(CustomerModel customer, string[] arSettings)
        {
            var account = new ARAccountModel
            {
                Number = customer.AccountNumber,
                Name = string.Format("{0} {1}", customer.FirstName, customer.LastName),
                Title = customer.Title,
                FirstName = customer.FirstName,
                LastName = customer.LastName,
                Company = customer.Company,
                Address1 = customer.Address,
                Address2 = customer.Address2,
                City = customer.City,
                State = customer.State,
                Zip = customer.Zip,
                Country = customer.Country,
                PhoneNumber = customer.PhoneNumber,
                FaxNumber = customer.FaxNumber,
                EMail = customer.EmailAddress,
                StatementAddress = customer.EmailAddress,
                Notes = customer.Notes,
                CustomText1 = customer.CustomText1,
                CustomText2 = customer.CustomText2,
                CustomText3 = customer.CustomText3,
                CustomText4 = customer.CustomText4,
                CustomText5 = customer.CustomText5,
                CustomNumber1 = customer.CustomNumber1,
                CustomNumber2 = customer.CustomNumber2,
                CustomNumber3 = customer.CustomNumber3,
                CustomNumber4 = customer.CustomNumber4,
                CustomNumber5 = customer.CustomNumber5,
                CustomDate1 = customer.CustomDate1,
                CustomDate2 = customer.CustomDate2,
                CustomDate3 = customer.CustomDate3,
                CustomDate4 = customer.CustomDate4,
                CustomDate5 = customer.CustomDate5,
                DateOpened = DateTime.Now,
                LastUpdated = DateTime.Now,
                StoreID = customer.StoreId,
            };
            using (var connection = new SqlConnection(ConnectionString))
            {
                if (arSettings != null && arSettings.Length > 0 && int.TryParse(arSettings[0], out var groupId))
                {
                    account.GroupID = groupId;
                    var group = connection.QueryFirstOrDefault<ARAccountGroupModel>("select * from dbo.AR_AccountGroup where ID = @groupId", new { groupId });
                    if (group != null)
                    {
                        account.CreditLimit = group.CreditLimit;
                        account.PayTermsID = group.PayTermsID;
                        account.FinChargeID = group.FinChargeID;
                        account.ManagerID = group.ManagerID;
                        account.ApplicationMethod = group.ApplicationMethod;
                        account.StatementType = group.StatementType;
                    }
                }
                AccountSave(account);
                connection.Execute(
                    "insert into dbo.AR_AccountLink (AccountID, LinkType, LinkID, StoreID, SyncGuid) select @AccountID, @LinkType, AutoID, @StoreID, NEWID() from dbo.Customer where SyncGuid = @SyncGuid",
                    new { AccountID = account.ID, LinkType = (int)ARAccountTypes.Customer, StoreID = customer.StoreId, customer.SyncGuid });
            }
            return account;
        }

        /// <summary>
        /// The payment term of the account with that ID; null when it has none.
        /// </summary>
        public ARPaymentTermExtendModel GetPaymentTermExtend(int accountId) => QueryBy<ARPaymentTermExtendModel>(
            "select T.* from dbo.AR_PaymentTerms T join dbo.AR_Account A on A.PayTermsID = T.ID where A.ID = @accountId",
            new { accountId }).FirstOrDefault();

        /// <summary>
        /// Inserts the transaction; returns its new ID.
        /// </summary>
        public int SaveTransaction(ARTransactionModel transaction) => Insert("AR_Transaction", transaction);

        /// <summary>
        /// Inserts the ledger entry; returns its new ID.
        /// </summary>
        public int SaveLedgerEntry(ARLedgerEntryModel entry) => Insert("AR_LedgerEntry", entry);

        /// <summary>
        /// Updates the ledger entry with its ID; returns that ID.
        /// </summary>
        public int UpdateLedgerEntry(ARLedgerEntryModel entry)
        {
            Update("AR_LedgerEntry", entry);
            return entry.ID;
        }

        /// <summary>
        /// Inserts the ledger entry detail; returns its new ID.
        /// </summary>
        public int SaveLedgerEntryDetail(ARLedgerEntryDetailModel detail) => Insert("AR_LedgerEntryDetail", detail);

        private List<PropertyInfo> Columns(object model) => model.GetType().GetProperties()
            .Where(p => p.CanRead && p.CanWrite && p.GetCustomAttribute<KeyAttribute>() == null && p.GetCustomAttribute<NotMappedAttribute>() == null
                && p.Name != "LastUpdated" && !ignoredFields.Contains(p.Name))
            .ToList();

        private bool Stamped(object model) => model.GetType().GetProperty("LastUpdated") != null;

        private int Insert(string table, SynchronizableModel model)
        {
            if (model.SyncGuid == Guid.Empty)
            {
                model.SyncGuid = Guid.NewGuid();
            }
            var columns = Columns(model).Select(p => p.Name).ToList();
            var values = columns.Select(c => "@" + c).ToList();
            if (Stamped(model))
            {
                columns.Add("LastUpdated");
                values.Add("GETDATE()");
            }
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.ExecuteScalar<int>(
                    "insert into dbo." + table + " (" + string.Join(", ", columns) + ") values (" + string.Join(", ", values) + "); select cast(SCOPE_IDENTITY() as int)",
                    model);
            }
        }

        private void Update(string table, object model)
        {
            var assignments = Columns(model).Select(p => p.Name + " = @" + p.Name).ToList();
            if (Stamped(model))
            {
                assignments.Add("LastUpdated = GETDATE()");
            }
            var key = model.GetType().GetProperties().First(p => p.GetCustomAttribute<KeyAttribute>() != null).Name;
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Execute("update dbo." + table + " set " + string.Join(", ", assignments) + " where " + key + " = @" + key, model);
            }
        }
    }
}
