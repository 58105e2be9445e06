/*
 * Reads and deletes customer shipping addresses stored in the ShipTo table.
 * GetCollectionByCustomerID returns all addresses of a customer, and CustomerFactory uses it when
 * it builds a full customer. FinalizeModel sets IsPrimary on an address by loading its customer
 * through CustomerFactory and comparing PrimaryShipToID with the address ID.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    /// <summary>
    /// Shipping Address Factory.
    /// </summary>
    internal class ShippingAddressFactory : FactoryBase<IShippingAddress, ShippingAddressModel>, IShippingAddressFactory
    {
        #region Fields

        /// <summary>
        /// The SQL command expression GetCollectionByCustomerID
        /// </summary>
        private const string SQL_SELECT_MULTIPLE_SHIPPINGADDRESS_BY_CUSTOMERID =
             "SELECT * FROM [ShipTo] WHERE [CustomerID]=@customerID";

        /// <summary>
        /// Backing field for Instance, created on the first read.
        /// </summary>
        private static IShippingAddressFactory instance;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="ShippingAddressFactory"/> class from being created.
        /// </summary>
        private ShippingAddressFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IShippingAddressFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ShippingAddressFactory();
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
            get { return "ShipTo"; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the collection by customer ID.
        /// </summary>
        /// <param name="customerID">The customer ID.</param>
        /// <returns></returns>
        public IEnumerable<IShippingAddress> GetCollectionByCustomerID(int customerID)
        {
            var command = new SqlCommand(
                SQL_SELECT_MULTIPLE_SHIPPINGADDRESS_BY_CUSTOMERID);

            // The customer ID is passed as a parameter; row order is unspecified, because the
            // query has no ORDER BY.
            command.Parameters.AddWithValue("@customerID", customerID);

            return OnExecuteQuery(command);
        }

        public IShippingAddress GetFullByID(int id)
        {
            // Fills the inherited GetModelByIDQuery with the id through string.Format.
            var command = new SqlCommand(string.Format(GetModelByIDQuery, id));
            return OnGetFirstModel(command, true);
        }

        public bool Delete(IShippingAddress shippingAddress)
        {
            return OnDelete(shippingAddress);
        }

        /// <summary>
        /// Nothing happens when CustomerID is zero. Otherwise each call loads the customer row, so
        /// finalizing many addresses costs one customer lookup per address; an address counts as
        /// primary only when its ID equals the customer's PrimaryShipToID.
        /// </summary>
        protected override void FinalizeModel(IShippingAddress model)
        {
            if (model.CustomerID != default(int))
            {
                ICustomer customer =
                    CustomerFactory.Instance.GetCustomerSkinny(
                        model.CustomerID);
                // If no customer is found, IsPrimary keeps the value it already had.
                if (customer != null)
                {
                    model.IsPrimary = (customer.PrimaryShipToID == model.ID);
                }
            }
        }

        #endregion Methods
    }
}
