/*
 * Loads customers that are not flagged inactive from the Customer table into a shared model cache,
 * then answers every lookup from that cache instead of the database. OnCacheAll builds the full
 * load query, adding the SyncGuid column only when the table has one. OnUpdateCached first evicts
 * customers that have become inactive, then reloads rows whose DBTimeStamp is newer than
 * LatestTimeStamp. Searches read BaseCustomerModel and CustomerAliasModel entries from
 * DataCachedManager and match them by account number, by alias, or by free-text tokens across
 * contact fields, and MaxReturnRows caps list results when it is positive.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// A single shared instance is reached through Instance, and the cached model type is
    /// BaseCustomerModel, exposed as IBaseCustomer.
    /// </summary>
    internal class BaseCustomerFactory : CacheableFactoryBase<IBaseCustomer, BaseCustomerModel>
    {
        #region Datamember
        private const string SQL_ALL_CUSTOMER = "" +
        "exec sp_executesql N'SET NOCOUNT ON \r\n" +
        "SELECT c.AccountNumber, c.AccountTypeID, c.Address2, c.AssessFinanceCharges, c.Company, c.Country, c.CustomDate1, \r\n c.CustomDate2, c.CustomDate3, c.CustomDate4, c.CustomDate5, c.CustomNumber1, c.CustomNumber2, c.CustomNumber3, \r\n c.CustomNumber4, c.CustomNumber5, c.CustomText1, c.CustomText2, c.CustomText3, c.CustomText4, c.CustomText5, \r\n c.GlobalCustomer, c.LastStartingDate, c.LastClosingDate, c.LastUpdated, c.LimitPurchase, c.LastClosingBalance, \r\n c.PrimaryShipToID, c.State, c.StoreID, c.ID, c.LayawayCustomer, c.Employee, c.FirstName, c.LastName, \r\n c.Address, c.City, c.Zip, c.AccountBalance, c.CreditLimit, c.TotalSales, c.AccountOpened, c.LastVisit, c.TotalVisits, \r\n c.TotalSavings, c.CurrentDiscount, c.PriceLevel, c.TaxExempt, c.Title, c.EmailAddress, c.DBTimeStamp, c.TaxNumber, \r\n c.PictureName, c.DefaultShippingServiceID, c.PhoneNumber, c.FaxNumber, c.CashierID, c.SalesRepID, c.Vouchers,\r\n (\r\n \tSELECT [dbo].[CustomerAlias].[AccountAlias]\r\n \tFROM [dbo].[CustomerAlias]\r\n \tWHERE [dbo].[CustomerAlias].AccountNumber = c.AccountNumber FOR XML PATH('''')\r\n ) AS Alias\r\n@SYNCGUID\r\nFROM Customer AS c\r\nWHERE c.ID NOT IN\r\n(\r\n    SELECT CustomerExt.CustomerId\r\n    FROM CustomerExt\r\n    WHERE CustomerExt.XmlData.value(''(/ExtendedProperties/Property[@Name = \"Inactive\"])[1]'', ''bit'') = 1)\r\nORDER BY c.AccountNumber'";

        // Query to retreive all models that updated since LatestTimeStamp
        private const string SQL_UPDATED_CUSTOMER = "Select c.*, (SELECT [dbo].[CustomerAlias].[AccountAlias] FROM [dbo].[CustomerAlias] WHERE [dbo].[CustomerAlias].AccountNumber = c.AccountNumber FOR XML PATH('')) AS Alias FROM [Customer] AS c WHERE c.ID not in  (SELECT CustomerExt.CustomerId FROM  CustomerExt WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = \"Inactive\"])[1]', 'bit') = '1') AND c.DBTimeStamp > 0x{0:x16} ORDER BY c.AccountNumber";

        // Retrieves Ids of inactive customers
        private const string SQL_INACTIVED_CUSTOMERIDS = @"SELECT CustomerExt.CustomerId FROM  CustomerExt WITH (NOLOCK) WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""Inactive""])[1]', 'bit') = '1'";

        /// <summary>
        /// This is the same inactive-customer filter as a standalone predicate on [Customer].ID,
        /// without the c alias used by the full queries.
        /// </summary>
        private const string SQL_EXTENDPROPERTY_INACTIVE = @"[Customer].ID not in  (SELECT CustomerExt.CustomerId FROM  CustomerExt WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = ""Inactive""])[1]', 'bit') = '1')";

        // Query to retreive customer by account number or alias
        private const string SQL_CUSTOMER_BY_ACCOUNTNUMBER_ALIAS = @"SELECT Customer.* FROM Customer LEFT JOIN CustomerAlias
            ON Customer.AccountNumber = CustomerAlias.AccountNumber WHERE (Customer.AccountNumber = @AccountNumber or CustomerAlias.AccountAlias = @AccountAlias)";

        // Query to check exist SyncGuid
        private const string SQL_CUSTOMER_CHECK_EXIST_SYNCGUID = "SELECT 1 FROM sys.columns " +
            " WHERE Name = N'SyncGuid' AND Object_ID = Object_ID(N'Customer')";   
        #endregion

        #region Singleton
        /// <summary>
        /// The constructor is private, so instances can only be obtained through Instance.
        /// </summary>
        private BaseCustomerFactory()
        {
            IsLazyLoading = true;
        }

        private static BaseCustomerFactory instance;

        public static BaseCustomerFactory Instance 
        {
            get 
            {
                // The instance is created on first access and the same object is returned on every
                // later call.
                if (instance == null)
                {
                    instance = new BaseCustomerFactory();
                }

                return instance;
            }
        } 
        #endregion

        #region Public methods

        #region IBaseCustomerFactory

        /// <summary>
        /// Delegates to the token search, so a lookup string such as "john 555" returns customers
        /// that match both words.
        /// </summary>
        public ObservableCollection<IBaseCustomer> GetLookupCollection(string searchCriteria)
        {
            return this.SearchBaseCustomerByCriteria(searchCriteria);
        }

        /// <summary>
        /// Gives the base class "Customer" as the table name for this factory.
        /// </summary>
        protected override string TableName
        {
            get
            {
                return "Customer";
            }
        }


        #endregion IBaseCustomerFactory

        #region IFactory


        public ObservableCollection<IBaseCustomer> GetAll()
        {
            // Zero or a negative value means no cap, so the whole cache is returned.
            if (MaxReturnRows <= 0)
            {
                return new ObservableCollection<IBaseCustomer>(DataCachedManager.GetCachedModels<BaseCustomerModel>());
            }

            // With MaxReturnRows of 50, only the first 50 models in cache enumeration order are
            // returned.
            return new ObservableCollection<IBaseCustomer>(
                DataCachedManager.GetCachedModels<BaseCustomerModel>().Take(this.MaxReturnRows));
        }

        public IBaseCustomer GetByAccountNumberOrAlias(string searchCriteria)
        {
            return this.SearchBaseCustomerByAccountNumberOrAlias(searchCriteria);
        }

        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// The SyncGuid column is selected only if it exists, because naming a missing column would
        /// make the whole load query fail.
        /// </summary>
        protected override void OnCacheAll()
        {
            string syncGuidList = string.Empty;

            // RH-199 hotfix condition to exists syncguid column
            var result = this.OnExecuteScalar(BaseCustomerFactory.SQL_CUSTOMER_CHECK_EXIST_SYNCGUID);
            // The scalar is null when sys.columns has no matching row, meaning the Customer table
            // has no SyncGuid column.
            string resultExistsSyncGuid = result == null ? null : result.ToString();
            if (!string.IsNullOrWhiteSpace(resultExistsSyncGuid) && resultExistsSyncGuid == "1")
            {
                // The leading comma lets this text follow the Alias column directly in the SELECT
                // list.
                syncGuidList = ", c.SyncGuid ";
            }
            // RH-377  support SyncGuid
            this.OnExecuteCacheQuery(BaseCustomerFactory.SQL_ALL_CUSTOMER.Replace("@SYNCGUID", syncGuidList));
        }

        /// <summary>
        /// Eviction runs before the timestamp query because the update query itself excludes
        /// inactive customers. A customer deactivated through CustomerExt alone would otherwise
        /// stay in the cache.
        /// </summary>
        protected override void OnUpdateCached()
        {
            using (SqlCommand command = new SqlCommand(BaseCustomerFactory.SQL_INACTIVED_CUSTOMERIDS))
            {
                // get IDs of inactived customers
                foreach (int id in this.OnGetValueCollection<int>(command))
                {
                    // if inactived customer exists in cache then remove it
                    if (DataCachedManager.GetCachedModel<BaseCustomerModel>(id) != null)
                    {
                        DataCachedManager.RemoveModel<BaseCustomerModel>(id);
                    }
                }
            }

            // {0:x16} writes LatestTimeStamp as 16 lowercase hex digits to compare against the
            // rowversion column; for example, 255 becomes 0x00000000000000ff.
            this.OnExecuteQuery(string.Format(BaseCustomerFactory.SQL_UPDATED_CUSTOMER, this.LatestTimeStamp));
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The criteria are lowercased and split on single spaces, and each token yields its own
        /// match list. Exact account-number matches come first, followed by substring matches on
        /// account number, alias, name, phone, email, address, city, state, zip or company. The
        /// token lists are intersected, so a customer must match every token. A null criteria
        /// string throws on ToLower. An empty token, produced by consecutive spaces, matches any
        /// customer with a non-blank searched field, so it does not narrow the result.
        /// </summary>
        private ObservableCollection<IBaseCustomer> SearchBaseCustomerByCriteria(string searchCriteria)
        {
            string[] searchTokens = searchCriteria.ToLower().Split(new char[] { ' ' });

            IEnumerable<IBaseCustomer> baseCustomerModels = DataCachedManager.GetCachedModels<BaseCustomerModel>();
            IEnumerable<IBaseCustomer> customers = new List<IBaseCustomer>();

            for (int i = 0; i < searchTokens.Length; i++)
            {
                string searchToken = searchTokens[i];
                IEnumerable<IBaseCustomer> tokenCustomers = baseCustomerModels.Where(o => !string.IsNullOrWhiteSpace(o.AccountNumber) &&
                    o.AccountNumber.Equals(searchToken, StringComparison.OrdinalIgnoreCase))
                    .Concat(baseCustomerModels.Where(o =>
                        (!string.IsNullOrWhiteSpace(o.AccountNumber) && o.AccountNumber.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.Alias) && o.Alias.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.FirstName) && o.FirstName.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.LastName) && o.LastName.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.PhoneNumber) && o.PhoneNumber.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.EmailAddress) && o.EmailAddress.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.Address) && o.Address.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.Address2) && o.Address2.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.City) && o.City.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.State) && o.State.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.Zip) && o.Zip.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ||
                        (!string.IsNullOrWhiteSpace(o.Company) && o.Company.IndexOf(searchToken, StringComparison.OrdinalIgnoreCase) >= 0)
                        ));

                // The first token seeds the result, since intersecting with the initially empty
                // list would always return nothing.
                if (i == 0)
                {
                    customers = tokenCustomers;
                }
                else
                {
                    // Intersect compares customers by the default equality of IBaseCustomer and
                    // yields each surviving customer once.
                    customers = customers.Intersect(tokenCustomers);
                }
            }

            // This step matters for a single token, because a customer with an exact account match
            // also satisfies the substring branch and appears twice after Concat.
            customers = customers.Distinct();

            // The cap is applied after Distinct, so MaxReturnRows counts unique customers.
            if (this.MaxReturnRows > 0)
            {
                customers = customers.Take(this.MaxReturnRows);
            }
            return new ObservableCollection<IBaseCustomer>(customers);
        }

        /// <summary>
        /// The criteria are trimmed and lowercased, then matched against account numbers first and
        /// aliases second, with the first hit returned. The result is null when neither matches.
        /// </summary>
        private IBaseCustomer SearchBaseCustomerByAccountNumberOrAlias(string searchCriteria)
        {
            string lowerSearchCriteriaKey = searchCriteria.Trim().ToLower();

            // search in customer
            BaseCustomerModel customerModel = AllCachedModels.FirstOrDefault(i => i.AccountNumber.ToLower().Equals(lowerSearchCriteriaKey));

            // if we found, return it
            if (customerModel != null)
            {
                return customerModel;
            }
            else
            {
                IEnumerable<CustomerAliasModel> aliasCollection = DataCachedManager.GetCachedModels<CustomerAliasModel>();
                // if we do not found, search customer in alias model
                CustomerAliasModel customerAliasModel = aliasCollection.Where(o => !string.IsNullOrEmpty(o.AccountAlias)).FirstOrDefault(o => o.AccountAlias.ToLower().Equals(lowerSearchCriteriaKey));
                // The alias only supplies an account number, and the customer is then found by an
                // exact, case-sensitive comparison of that number.
                if (customerAliasModel != null)
                {
                    // now get customer from account number
                    customerModel = AllCachedModels.FirstOrDefault(i => i.AccountNumber == customerAliasModel.AccountNumber);
                }
            }

            return customerModel;
        }

        #endregion Private methods

        #region IBaseCustomerFactory

        /// <summary>
        /// Search the base customer by account number
        /// </summary>
        public IBaseCustomer SearchBaseCustomerByAccountNumber(string searchCriteria)
        {
            // The comparison is case-insensitive, but unlike the combined lookup the criteria are
            // not trimmed, so surrounding spaces prevent a match.
            return AllCachedModels.FirstOrDefault(i => i.AccountNumber.Equals(searchCriteria, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Search the base customer by alias
        /// </summary>
        public IBaseCustomer SearchBaseCustomerByAlias(string searchCriteria)
        {
            IEnumerable<CustomerAliasModel> customerAliasModels = DataCachedManager.GetCachedModels<CustomerAliasModel>();
            // Blank aliases are skipped before comparing. If several aliases match, the first one
            // in cache order decides the customer.
            var customerAliasModel = customerAliasModels.Where(o => !string.IsNullOrEmpty(o.AccountAlias)).FirstOrDefault(o => o.AccountAlias.Equals(searchCriteria, StringComparison.OrdinalIgnoreCase));
            if (customerAliasModel != null)
            {
                return AllCachedModels.FirstOrDefault(i => i.AccountNumber == customerAliasModel.AccountNumber);
            }
            return null;
        }
        #endregion IBaseCustomerFactory
    }
}
