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

        /// <summary>
        /// Updates the ledger entry detail with its ID.
        /// </summary>
        public void UpdateLedgerEntryDetail(ARLedgerEntryDetailModel detail) => Update("AR_LedgerEntryDetail", detail);

        /// <summary>
        /// Opens an account for the customer here, as ARAccount_Get does (the AR settings name its group).
        /// </summary>
        public ARAccountModel ARAccount_Save(CustomerModel customer, string[] arSettings) => ARAccount_Get(customer, arSettings);

        /// <summary>
        /// Keeps an account that central opened: inserted here under a new ID (its SyncGuid kept) and
        /// linked to the customer (its ID here). Returns the account saved.
        /// </summary>
        public ARAccountModel ARAccount_Save(CustomerModel customer, ARAccountModel account)
        {
            account.ID = 0;
            AccountSave(account);
            AccountLinkSave(new ARAccountLinkModel { AccountID = account.ID, LinkType = (int)ARAccountTypes.Customer, LinkID = customer.Id, StoreID = customer.StoreId });
            return account;
        }

        /// <summary>
        /// Inserts the account link; true when a row was written.
        /// </summary>
        public bool AccountLinkSave(ARAccountLinkModel link) => Insert("AR_AccountLink", link) > 0;

        /// <summary>
        /// The ID of the account linked to the customer, contact ... (linkType = ARAccountTypes); null when none is.
        /// </summary>
        public int? GetAccountID(int linkId, int linkType)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.ExecuteScalar<int?>("select top 1 AccountID from dbo.AR_AccountLink where LinkID = @linkId and LinkType = @linkType order by ID", new { linkId, linkType });
            }
        }

        /// <summary>
        /// The account of that number with its balance and its links to the customer; null when there is none.
        /// </summary>
        public ARAccountModel GetAccount(string number, int customerId)
        {
            var account = QueryBy<ARAccountModel>(
                "select A.*, (select ISNULL(SUM(D.Amount), 0) from dbo.AR_LedgerEntryDetail D where D.AccountID = A.ID) as Balance from dbo.AR_Account A where A.Number = @number",
                new { number }).FirstOrDefault();
            if (account != null)
            {
                account.AccountLinks = QueryBy<ARAccountLinkModel>("select * from dbo.AR_AccountLink where AccountID = @id and LinkType = @linkType and LinkID = @customerId",
                    new { id = account.ID, linkType = (int)ARAccountTypes.Customer, customerId }).ToList();
            }
            return account;
        }

        /// <summary>
        /// The account's open ledger entries (no closing date), each with its amount (its own details)
        /// and balance (all its details), by due date.
        /// </summary>
        public IEnumerable<ARLedgerEntryModel> GetLedgerEntries(int accountId) => QueryBy<ARLedgerEntryModel>(
            "select E.*, (select ISNULL(SUM(D.Amount), 0) from dbo.AR_LedgerEntryDetail D where D.LedgerEntryID = E.ID and D.DetailType = 0) as Amount, " +
            "(select ISNULL(SUM(D.Amount), 0) from dbo.AR_LedgerEntryDetail D where D.LedgerEntryID = E.ID) as Balance " +
            "from dbo.AR_LedgerEntry E where E.AccountID = @accountId and E.ClosingDate is null order by E.DueDate, E.ID",
            new { accountId });

        /// <summary>
        /// The details of the ledger entry.
        /// </summary>
        public IEnumerable<ARLedgerEntryDetailModel> GetLedgerEntryDetailsByEntryID(int entryId) =>
            QueryBy<ARLedgerEntryDetailModel>("select * from dbo.AR_LedgerEntryDetail where LedgerEntryID = @entryId order by ID", new { entryId });

        /// <summary>
        /// The model type of this library that a model is (or derives from): its properties are the row's columns.
        /// </summary>
        private static Type EntityType(object model)
        {
            var type = model.GetType();
            while (type.Namespace != typeof(SynchronizableModel).Namespace && type.BaseType != null) type = type.BaseType;
            return type;
        }

        /// <summary>
        /// The values of the row's columns and key, read through the model type, so that a caller's subclass adds none.
        /// </summary>
        private DynamicParameters Values(object model)
        {
            var values = new DynamicParameters();
            foreach (var p in Columns(model).Concat(EntityType(model).GetProperties().Where(p => p.GetCustomAttribute<KeyAttribute>() != null)))
            {
                values.Add(p.Name, p.GetValue(model), p.PropertyType == typeof(byte[]) ? System.Data.DbType.Binary : (System.Data.DbType?)null);
            }
            return values;
        }

        private List<PropertyInfo> Columns(object model) => EntityType(model).GetProperties()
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
                    Values(model));
            }
        }

        private void Update(string table, object model)
        {
            var assignments = Columns(model).Select(p => p.Name + " = @" + p.Name).ToList();
            if (Stamped(model))
            {
                assignments.Add("LastUpdated = GETDATE()");
            }
            var key = EntityType(model).GetProperties().First(p => p.GetCustomAttribute<KeyAttribute>() != null).Name;
            using (var connection = new SqlConnection(ConnectionString))
            {
                connection.Execute("update dbo." + table + " set " + string.Join(", ", assignments) + " where " + key + " = @" + key, Values(model));
            }
        }
    }
}
