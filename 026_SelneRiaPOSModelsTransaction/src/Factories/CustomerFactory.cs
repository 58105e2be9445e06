/*
 * Loads, searches and inserts customers in the Customer table, and generates new account numbers.
 * The skinny lookups return only the Customer row. The Full variants pass that row to
 * UpdateFullCustomer, which attaches shipping addresses, aliases, the sales rep and custom
 * captions from the other factories. New account numbers are built by GetDefaultAccountNumber and
 * PopulateAccountNumber as a five-digit store ID followed by a seven-digit sequence. OnInsert
 * advances the stored sequence when a customer is saved with that default number.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Helpers;
    using SelneRia.POS.Core.Shared.Services;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.SqlClient;
    using System.Linq;
    using SelneRia.POS.Core.Shared.Utilities;

    /// <summary>
    /// Customer factory.
    /// </summary>
    internal class CustomerFactory : FactoryBase<ICustomer, CustomerModel>, ICustomerFactory
    {
        #region Fields

        private const string SQL_SELECT_ALL_ACCOUNTNUMBER =
          "SELECT AccountNumber FROM [Customer]";
        /// <summary>
        /// TOP(1) keeps the lookup to a single row even if an account number appears more than
        /// once.
        /// </summary>
        private const string SQL_SELECT_SINGLE_CUSTOMER_BY_ACCOUNTNUMBER =
         "SELECT TOP(1) * FROM [Customer] WHERE [AccountNumber]=@AccountNumber";
        /// <summary>
        /// Backing field for Instance, created on the first read and reused afterwards.
        /// </summary>
        private static ICustomerFactory instance;
        /// <summary>
        /// Filter appended to searches: it drops every customer whose CustomerExt XML holds an
        /// Inactive property with bit value 1, while customers with no CustomerExt row stay in the
        /// result.
        /// </summary>
        private const string SQL_EXTENDPROPERTY_INACTIVE = "[Customer].ID not in (SELECT CustomerExt.CustomerId FROM  CustomerExt WHERE CustomerExt.XmlData.value('(/ExtendedProperties/Property[@Name = \"Inactive\"])[1]', 'bit') = '1')";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="CustomerFactory"/> class from being created.
        /// </summary>
        private CustomerFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ICustomerFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CustomerFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        protected override string TableName
        {
            get { return "Customer"; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets a single full customer.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public ICustomer GetCustomerFull(int id)
        {
            // If GetByID gives null, UpdateFullCustomer returns at once and null is returned to
            // the caller.
            var customer = GetByID(id);

            UpdateFullCustomer(customer);

            return customer;
        }

        /// <summary>
        /// Gets a single skinny customer(use for lookup).
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public ICustomer GetCustomerSkinny(int id)
        {
            var customer = GetByID(id);

            return customer;
        }

        /// <summary>
        /// Gets a single full customer.
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <returns></returns>
        public ICustomer GetCustomerFull(string accountNumber)
        {
            // Reuses the account-number lookup, then adds the related data from the other tables.
            var customer = GetCustomerSkinny(accountNumber);

            UpdateFullCustomer(customer);

            return customer;
        }

        /// <summary>
        /// Gets a single skinny customer(use for lookup).
        /// </summary>
        /// <param name="accountNumber">The account number.</param>
        /// <returns></returns>
        public ICustomer GetCustomerSkinny(string accountNumber)
        {
            var command = new SqlCommand(
                SQL_SELECT_SINGLE_CUSTOMER_BY_ACCOUNTNUMBER);
            command.Parameters.AddWithValue("@AccountNumber",
                accountNumber);

            // Only the first row of the result becomes the model; no related tables are read here.
            var customer = OnGetFirstModel(command);

            return customer;
        }

        public IEnumerable<ICustomer> GetLookupCollectionFull(string searchCriteria)
        {
            var searchableCol = new[]
            {
                "[AccountNumber]",
                "[FirstName]",
                "[LastName]",
                "[PhoneNumber]",
                "[EmailAddress]",
                "[Address]",
                "[Address2]",
                "[City]",
                "[State]",
                "[Zip]",
                "[Company]"
            };
            // DbHelper builds the base search over the listed columns for searchCriteria; the
            // inactive filter and the ordering are then appended after an AND, so the built text
            // has to end where another condition can follow.
            string commandString = DbHelper.GetSqlCommandTableSearchFromSearchStringWithTop(TableName,
                searchableCol, searchCriteria);
            string orderBy = "ORDER BY AccountNumber";
            // string.Format fills any {0} placeholder in the built text with Top(n) when
            // MaxReturnRows is positive and with an empty string otherwise; a MaxReturnRows of 50
            // gives Top(50).
            var command = new SqlCommand(string.Format(commandString + " AND " + SQL_EXTENDPROPERTY_INACTIVE + " " + orderBy, MaxReturnRows > 0 ? "Top(" + MaxReturnRows + ")" : ""));
            var custs = OnExecuteQuery(command);
            return custs;
        }

        /// <summary>
        /// Starts from the configured NextAutoAccountNumber. When central is enabled and the
        /// central call returns anything but -1, it uses the central value plus one instead: a
        /// central result of 500 gives 501.
        /// </summary>
        public string GetDefaultAccountNumber()
        {
            IConfiguration configuration = null;
            if (ServiceProvider.Instance.IsRegistered(typeof(IConfiguration)))
            {
                configuration = (IConfiguration)ServiceProvider.Instance.GetService(typeof(IConfiguration));  // service has to be registered
            }

            int nextAutoAccountNumber = configuration.NextAutoAccountNumber;

            if (Transaction.IsMELDADEXCentralEnabled)
            {
                int autoAccountNumberFromCentral = Transaction.OnCustomerEvent_GetAutoAccountNumberOnCentral();

                if (autoAccountNumberFromCentral != -1)
                {
                    nextAutoAccountNumber = autoAccountNumberFromCentral + 1;
                }
            }

            // PopulateAccountNumber then moves past numbers that are already taken.
            return PopulateAccountNumber(configuration, nextAutoAccountNumber);
        }

        /// <summary>
        /// Builds a candidate from configuration.StoreID and nextAutoAccountNumber, then steps the
        /// sequence up by one until the candidate is absent from the cached customers and also
        /// passes Transaction.Customer_CheckAccountNumberIsUnique.
        /// </summary>
        public string PopulateAccountNumber(IConfiguration configuration, int nextAutoAccountNumber)
        {
            IEnumerable<IBaseCustomer> cachedData = DataCachedManager.GetCachedModels<BaseCustomerModel>();
            List<string> allExistingAccountNumber = new List<string>();
            if (cachedData != null && cachedData.Any())
            {
                allExistingAccountNumber = cachedData.Select(x => x.AccountNumber).ToList();
            }

            // D5 and D7 zero-pad to five and seven digits: StoreID 12 and sequence 345 give
            // 000120000345.
            string accountNumber = string.Format("{0:D5}{1:D7}", configuration.StoreID, nextAutoAccountNumber);

            // Skips numbers held by customers in the local cache; if 345 and 346 are cached, the
            // loop stops at 347.
            while (allExistingAccountNumber.Contains(accountNumber))
            {
                nextAutoAccountNumber++;
                accountNumber = string.Format("{0:D5}{1:D7}", configuration.StoreID, nextAutoAccountNumber);
            }

            // A number rejected by this check restarts the whole method at the next sequence,
            // which rebuilds the cached list each time.
            if (!Transaction.Customer_CheckAccountNumberIsUnique(accountNumber))
            {
                nextAutoAccountNumber++;
                return PopulateAccountNumber(configuration, nextAutoAccountNumber);
            }
            return accountNumber;
        }

        protected override int OnInsert(ICustomer model)
        {
            // The base insert runs first; the sequence is advanced only when model.ID is not -1
            // afterwards and the customer kept the default account number.
            base.OnInsert(model);
            string defAccountNumber = model.DefaultAccountNumber;
            if (model.ID != -1 && model.AccountNumber == defAccountNumber)
            {
                ITransaction transaction = null;
                if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
                {
                    transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                    // Reads the seven sequence digits after the five store digits, so the number
                    // must follow PopulateAccountNumber's layout. 000120000345 yields 345, and the
                    // stored next number becomes 346 before
                    // Configuration_IncrementNextAutoAccountNumber is called; a string shorter
                    // than twelve characters makes Substring throw.
                    string accountNumberNextSequence = defAccountNumber.Substring(5, 7);
                    int nextSequenceNumInt = 0;
                    if (int.TryParse(accountNumberNextSequence, out nextSequenceNumInt))
                    {
                        transaction.Configuration.NextAutoAccountNumber = nextSequenceNumInt + 1;
                        transaction.Configuration_IncrementNextAutoAccountNumber();
                    }
                }
            }
            return model.ID;
        }

        /// <summary>
        /// Called when a model is being created.
        /// </summary>
        /// <returns></returns>
        protected override ICustomer OnCreate()
        {
            var customerModel = base.OnCreate();

            // Fills the caption properties on every newly created customer, so a new customer
            // carries its custom field labels before it is ever saved.
            CustomCaptionFactory.Instance.PopulateForCustomer(customerModel);

            return customerModel;
        }

        #endregion Methods

        /// <summary>
        /// Updates the customer by populating the other table data (sub, shipping).
        /// </summary>
        /// <param name="customer">Input customer.</param>
        private void UpdateFullCustomer(ICustomer customer)
        {
            if (customer == null)
            {
                return;
            }

            //ShippingAddresses
            customer.ShippingAddressCollection =
                new ObservableCollection<IShippingAddress>(
                    ShippingAddressFactory.Instance.GetCollectionByCustomerID(
                    customer.ID));
            if (customer.ShippingAddressCollection != null && customer.ShippingAddressCollection.Any())
            {
                foreach (var address in customer.ShippingAddressCollection)
                {
                    // Marks only the addresses whose ID equals PrimaryShipToID; if none matches,
                    // PrimaryShippingAddress keeps whatever value it had.
                    address.IsPrimary = (customer.PrimaryShipToID == address.ID);

                    if (address.IsPrimary)
                    {
                        customer.PrimaryShippingAddress = address;
                    }
                }
            }
            else
            {
                // An empty collection replaces a missing one, so later code can enumerate it
                // without a null check.
                customer.ShippingAddressCollection = new ObservableCollection<IShippingAddress>();
            }

            //CustomerAlias
            customer.CustomerAliasCollection = new ObservableCollection<ICustomerAlias>(CustomerAliasFactory.Instance.GetCollectionByAccountNumber(customer.AccountNumber));
            // Aliases are fetched by AccountNumber rather than by ID, and an empty collection
            // stands in when none is produced.
            if (customer.CustomerAliasCollection == null)
            {
                customer.CustomerAliasCollection = new ObservableCollection<ICustomerAlias>();
            }

            //SalesRep
            if (customer.SalesRepID != default(int))
            {
                // A SalesRepID of zero loads no rep and leaves SalesRep as it was.
                customer.SalesRep = SalesRepFactory.Instance.GetByID(customer.SalesRepID);
            }

            // Captions are applied last, after all the related data is attached.
            CustomCaptionFactory.Instance.PopulateForCustomer(customer);
        }
    }
}
