/*
 * Reads customer data from SQL Server: single customers by account number or AutoID, customers
 * with their alias and shipping address collections filled in, a customer's purchase history, a
 * filtered customer DataSet, and an account-alias search. Each method opens its own SqlConnection
 * from the inherited connection string factory and disposes it when done, so calls share no
 * connection state and may run in any order. The "full model" methods first load the Customer row
 * and, only when it exists, ask the injected alias and shipping-address query objects for the
 * child rows. The two DataSet methods build SqlCommands and fill them through SqlDataAdapter
 * rather than Dapper.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System.Threading.Tasks;
    using MELDADEX.Central.Manager.Interfaces.Data;
    using MELDADEX.Central.Models.Customer;
    using System.Collections.Generic;
    using Dapper;
    using System.Data.SqlClient;
    using MELDADEX.Central.Models;
    using System;
    using System.Linq;
    using MELDADEX.Central.Manager.ViewModels.Enums;
    using System.Data;

    /// <see cref="MELDADEX.Central.Manager.Interfaces.Data.ICustomerQueries"/>
    public sealed class CustomerQueries : QueriesBase<CustomerModel>, ICustomerQueries
    {
        /// <summary>
        /// Used only by the full-model loads, to fetch aliases by the customer's AccountNumber.
        /// </summary>
        private ICustomerAliasQueries _customerAliasQueries;

        /// <summary>
        /// Used only by the full-model loads, to fetch shipping addresses by the customer's AutoID.
        /// </summary>
        private IShippingAddressQueries _shippingAddressQueries;

        /// <summary>
        /// There is no ORDER BY, so if several rows share an account number, the server decides
        /// which one QueryFirstOrDefaultAsync returns.
        /// </summary>
        protected readonly string SqlSelectByAccountNumber = "SELECT * FROM CUSTOMER WHERE AccountNumber = @AccountNumber";

        /// <summary>
        /// Key lookup used by GetFullModelByIDAsync; at most one row is used even if more match.
        /// </summary>
        protected readonly string SqlSelectByID = "SELECT * FROM CUSTOMER WHERE AutoID = @AutoID";

        /// <summary>
        /// This query will select the transaction for customer. This is done as to mimic 
        /// the retail store base table and select only the one store ID and Batch of 
        /// the transaction.
        /// Showing the store name of the store where transaction was made
        /// </summary>
        protected readonly string SqlGetPurchaseHistoryByCustId =
        @"SELECT        TOP (2500) [Transaction].StoreID, [Transaction].Time, [Transaction].TransactionNumber,  ISNULL(Store.Name, '''') AS StoreName, [Transaction].ReferenceNumber, Item.ItemLookupCode, 
                         Item.Description as ItemDescription, TransactionEntry.Price as ItemPrice, TransactionEntry.Quantity as ItemQuantity,[Transaction].BatchNumber 
FROM            TransactionEntry INNER JOIN
                         [Transaction] ON TransactionEntry.TransactionNumber = [Transaction].TransactionNumber AND TransactionEntry.StoreID = [Transaction].StoreID LEFT OUTER JOIN
                         Item ON TransactionEntry.ItemID = Item.ID LEFT OUTER JOIN
                         Store ON TransactionEntry.StoreID = Store.ID 
WHERE        ([Transaction].CustomerID = @CUSTID)
ORDER BY [Transaction].Time DESC";

        /// <summary>
        /// Constructor. Constructs a <see cref="CustomerQueries"/> object.
        /// </summary>
        /// <param name="csf">Connection string factory, which provides connection string.</param>
        /// <param name="customerAliasQueries">Queries for accessing customer alias stuff.</param>
        /// <param name="shippingAddressQueries">Queries for accessing shipping address stuff.</param>        
        public CustomerQueries(IConnectionStringFactory csf, ICustomerAliasQueries customerAliasQueries, IShippingAddressQueries shippingAddressQueries)
            : base(csf)
        {
            // Both dependencies are stored as given and are called by the full-model methods
            // whenever the customer row is found.
            _customerAliasQueries = customerAliasQueries;
            _shippingAddressQueries = shippingAddressQueries;
        }

        /// <summary>
        /// Table name.
        /// </summary>
        protected override string TableName => "Customer";

        /// <summary>
        /// This will return the full list of transactions from all stores for a 
        /// customer. Customer Alias is included but not cut off.
        /// </summary>
        /// <param name="custID">CustID from Model, AutoId</param>
        /// <returns>PurchaseHistoryModel list of Transaction Items for customer</returns>
        public async Task<IEnumerable<PurchaseHistoryModel>> GetPurchaseHistoryListByCustID(int custID)
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns at most 2500 entry rows, newest transaction first. Entries are joined on
                // both TransactionNumber and StoreID, so equal numbers from different stores stay
                // apart, and the LEFT JOINs keep entries whose Item or Store row is missing.
                // Dapper buffers rows by default, so the result stays usable after the connection
                // is disposed.
                var res = await sql.QueryAsync<PurchaseHistoryModel>(SqlGetPurchaseHistoryByCustId, new { CUSTID = custID });
                return res;
            }
        }

        /// <see cref="MELDADEX.Central.Manager.Interfaces.Data.ICustomerQueries.GetModelByAccountNumberAsync(string)"/>
        public async Task<CustomerModel> GetModelByAccountNumberAsync(string accountNumber)
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no customer has the account number; aliases and shipping
                // addresses are not loaded here.
                return await sql.QueryFirstOrDefaultAsync<CustomerModel>(SqlSelectByAccountNumber, new { AccountNumber = accountNumber });
            }
        }

        /// <inheritdoc />
        public async Task<CustomerModel> GetFullModelByIDAsync(int id)
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                var customer = await
                    sql.QueryFirstOrDefaultAsync<CustomerModel>(SqlSelectByID, new
                    {
                        AutoID = id,
                    });

                // A missing customer is returned as null at once, without querying aliases or
                // addresses.
                if (customer != null)
                {
                    // Aliases are keyed by AccountNumber while shipping addresses are keyed by
                    // AutoID, so both values must come from the loaded row.
                    var customerAliasCollection = await _customerAliasQueries.GetCustomerAliasesByAccountNumber(customer.AccountNumber);
                    // Assigning a new ObservableCollection replaces whatever collection the model
                    // already held.
                    customer.CustomerAliasCollection =
                        new System.Collections.ObjectModel.ObservableCollection<CustomerAliasModel>(customerAliasCollection);

                    var shippingAddressCollection = await _shippingAddressQueries.GetShippingAddressByAutoID(customer.AutoID);
                    customer.ShippingAddressCollection = new System.Collections.ObjectModel.ObservableCollection<ShippingAddressModel>(shippingAddressCollection);
                }

                return customer;
            }
        }

        /// <see cref="MELDADEX.Central.Manager.Interfaces.Data.ICustomerQueries.GetFullModelByAccountNumberAsync(string)"/>
        public async Task<CustomerModel> GetFullModelByAccountNumberAsync(string accountNumber)
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Same steps as GetFullModelByIDAsync except for the lookup key; with duplicate
                // account numbers only the first returned row gets its children loaded.
                var customer = await
                    sql.QueryFirstOrDefaultAsync<CustomerModel>(SqlSelectByAccountNumber, new
                    {
                        AccountNumber = accountNumber,
                    });

                if (customer != null)
                {
                    var customerAliasCollection = await _customerAliasQueries.GetCustomerAliasesByAccountNumber(customer.AccountNumber);
                    customer.CustomerAliasCollection =
                        new System.Collections.ObjectModel.ObservableCollection<CustomerAliasModel>(customerAliasCollection);

                    var shippingAddressCollection = await _shippingAddressQueries.GetShippingAddressByAutoID(customer.AutoID);
                    customer.ShippingAddressCollection = new System.Collections.ObjectModel.ObservableCollection<ShippingAddressModel>(shippingAddressCollection);
                }

                return customer;
            }
        }

        /// <see cref="MELDADEX.Central.Manager.Interfaces.Data.ICustomerQueries.GetSingleOrAllCustomerDataAsync(int, StatusInfo)"/>
        async Task<DataSet> ICustomerQueries.GetSingleOrAllCustomerDataAsync(int AutoID, StatusInfo statusInfo)
        {
            // PriceLevel 0 to 3 becomes 'Standard', 'Price A', 'Price B' or 'Price C'; any other
            // value gives a NULL PriceLevelText because the CASE has no ELSE. The LEFT JOIN keeps
            // customers that have no CustomerExt row.
            string qry = "SELECT A.Title, A.AutoID, A.ID, A.AccountNumber, A.AccountTypeID, A.LastName, A.FirstName, A.Company, A.Address,A.Address2, A.City,A.State, " +
            "A.Zip, A.Country, A.EmailAddress, A.FaxNumber, A.PhoneNumber,A.TaxNumber," +
            "CASE WHEN A.PriceLevel = 0 THEN 'Standard' WHEN A.PriceLevel = 1 THEN 'Price A' WHEN A.PriceLevel = 2 THEN 'Price B'" +
            "WHEN A.PriceLevel = 3 THEN 'Price C' END as PriceLevelText,A.PriceLevel, A.CurrentDiscount, A.GlobalCustomer,A.AccountBalance," +
            "A.DefaultShippingServiceID,A.TaxExempt,A.LimitPurchase,A.SalesRepID,A.LastVisit,A.TotalVisits,A.TotalSales,A.TotalSavings,A.Vouchers," +
            "A.Employee," +
            "A.CustomText1, A.CustomText2, A.CustomText3, A.CustomText4, A.CustomText5," +
            "A.CustomNumber1, A.CustomNumber2, A.CustomNumber3, A.CustomNumber4, A.CustomNumber5," +
            "A.CustomDate1, A.CustomDate2, A.CustomDate3, A.CustomDate4, A.CustomDate5 FROM CUSTOMER A " +
            "LEFT JOIN [CustomerExt] cExt ON A.AutoID=cExt.CustomerID";

            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Stays empty for any status other than Active or InActive, and an empty value
                // means no status condition is added.
                var matchValue = string.Empty;

                // Reads the "Inactive" extended property from the CustomerExt XML. A customer
                // without the property or without an extension row counts as 'false', so the
                // Active filter includes them.
                string innerText = @"IsNull(cext.XmlData.value('(ExtendedProperties/Property[@Name=""Inactive""][1])[1]',
                         'nvarchar(100)'), 'false') = ";
                switch (statusInfo)
                {
                    case StatusInfo.Active:
                        matchValue = innerText + "'false'";
                        break;
                    case StatusInfo.InActive:
                        matchValue = innerText + $"'true'";
                        break;
                }

                // AutoID 0 means all customers. For example, AutoID 0 with StatusInfo.Active
                // appends "WHERE IsNull(...) = 'false'", while AutoID 5 with the same status
                // appends "WHERE AutoID=@AutoID AND IsNull(...) = 'false'".
                if (AutoID != 0)
                {
                    if (!string.IsNullOrEmpty(matchValue))
                    {
                        qry += $" WHERE AutoID=@AutoID AND " + matchValue;
                    }
                    else
                    {
                        qry += $" WHERE AutoID=@AutoID";
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(matchValue))
                    {
                        qry += " WHERE " + matchValue;
                    }
                }

                SqlCommand cmd = new SqlCommand(qry, sql);

                // The parameter is added under the same condition that put @AutoID into the text,
                // so text and parameters always agree.
                if (AutoID != 0)
                {
                    cmd.Parameters.Add(new SqlParameter
                    {
                        ParameterName = "@AutoID",
                        Value = AutoID
                    });
                }

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                DataSet ds = new DataSet();
                // Fill creates the first table from the result even when no rows match, so
                // Tables[0] below exists.
                da.Fill(ds);

                // The LEFT JOIN can repeat a customer that has several CustomerExt rows. The
                // primary key is set only when every AutoID occurs once, because a DataTable
                // rejects a key over duplicate values. With zero rows both counts are 0, so the
                // key is still set.
                if (ds.Tables[0].AsEnumerable().Select(r => r["AutoID"]).Distinct().Count() == ds.Tables[0].Rows.Count)
                {
                    // set as AutoID is unique.
                    ds.Tables[0].PrimaryKey = new DataColumn[] { ds.Tables[0].Columns["AutoID"] };
                }

                return ds;
            }
        }

        /// <see cref="MELDADEX.Central.Manager.Interfaces.Data.ICustomerQueries.SelectCustAccNumAliasSearch(string)"/>
        async Task<DataSet> ICustomerQueries.SelectCustAccNumAliasSearch(string Search)
        {
            using (var sql = new SqlConnection(_connectionStringFactory.GetConnectionString()))
            {
                await sql.OpenAsync();
                SqlCommand cmd = new SqlCommand()
                {
                    Connection = sql,
                    CommandText = "SELECT [CUSTOMER].AccountNumber, [CustomerAlias].AccountAlias FROM [CUSTOMER] INNER JOIN [CustomerAlias] ON [CUSTOMER].AccountNumber = [CustomerAlias].AccountNumber WHERE ([CustomerAlias].AccountAlias LIKE @ACCALIAS)"
                };

                // The term is wrapped in % on both sides, so "12" matches an alias such as "A123";
                // an empty or null term becomes "%%" and matches every non-null alias. The INNER
                // JOIN returns one row per matching alias and leaves out customers without
                // aliases.
                cmd.Parameters.AddWithValue("@ACCALIAS", string.Format("%{0}%", Search));
                DataSet SelectCustAccNumAliasSearch = new DataSet();
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(SelectCustAccNumAliasSearch);
                return SelectCustAccNumAliasSearch;
            }
        }
    }
}
