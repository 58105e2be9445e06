/*
 * Loads charge records from the POA_Charge table and attaches each loaded charge's item tax.
 * Single-charge reads, by code or by ID, go through UpdateCharge. UpdateCharge asks the
 * ITransaction service held by the service provider for the tax group's ItemTax. The lookup search
 * and the get-all query do not call UpdateCharge here. The factory is a lazily created singleton
 * reached through Instance.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Define the charge factory.
    /// </summary>
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.Helpers;
    using SelneRia.POS.Core.Shared.Services;

    internal class ChargeFactory : FactoryBase<ICharge, ChargeModel>, IChargeFactory
    {
        #region Constants

        /// <summary>
        /// TOP(1) returns one row even if a code appears more than once, and there is no ORDER BY
        /// to choose which.
        /// </summary>
        private const string SQL_SELECT_SINGLE_CHARGE_BY_CODE = "SELECT TOP(1)* FROM [POA_Charge] WHERE [Code]=@Code";

        #endregion Constants

        #region Variables

        private static IChargeFactory instance;

        #endregion Variables

        #region Constructors

        private ChargeFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The instance is created on first access, and the private constructor makes this the only
        /// way to get one.
        /// </summary>
        public static IChargeFactory Instance
        {
            get
            {
                if (instance == null)
                    instance = new ChargeFactory();

                return instance;
            }
        }

		protected override string TableName
        {
            get
            {
                return "POA_Charge";
            }
        }

        #endregion Properties

        #region Methods
        #region Public
        public ICharge GetNew()
        {
            return new ChargeModel();
        }


        public ICharge GetChargeByCode(string code)
        {
            SqlCommand getQuery = new SqlCommand(SQL_SELECT_SINGLE_CHARGE_BY_CODE);
            getQuery.Parameters.AddWithValue("@Code", code);

            // If no model comes back, UpdateCharge returns at once on null and that null reaches
            // the caller.
            ICharge charge = this.OnGetFirstModel(getQuery);
            UpdateCharge(charge);

            return charge;
        }

        /// <summary>
        /// Get all the Charges which match the search string
        /// </summary>
        public IEnumerable<ICharge> GetLookupCollectionFull(string searchCriteria)
        {
            string[] columns = new string[]{
                "[Code]",
                "[ExtCode]",
                "[Description]",
                "[ExtendedDescription]",
            };

            // DbHelper turns the free-text criteria into a search over these four columns of
            // TableName. Unlike the get-all query, nothing here filters on Inactive.
            string sql = DbHelper.GetSqlCommandTableSearchFromSearchString(TableName, columns, searchCriteria);

            return this.OnExecuteQuery(sql);
        }

        #endregion

        #region Overriden Operations

        protected override ICharge OnGetByID(object id)
        {
            ICharge charge = base.OnGetByID(id);
            UpdateCharge(charge);
            return charge;
        }

        /// <summary>
        /// Only charges with Inactive = 0 are returned by the get-all path.
        /// </summary>
        protected override string GenerateGetAllModelQuery()
        {
            return "SELECT * FROM [POA_Charge] WHERE [Inactive] = 0";
        }
        #endregion

        #region Private
        private void UpdateCharge(ICharge charge)
        {
            if (charge == null)
            {
                return;
            }

            // When no ITransaction service is registered, ItemTax is left unchanged.
            if (SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
            {
                ITransaction transaction = (ITransaction)SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance.GetService(typeof(ITransaction));

                // A TaxGroupID of 0 skips the lookup and leaves ItemTax as it was.
                if (charge.TaxGroupID != 0)
                    charge.ItemTax = transaction.ItemTax_GetByID(charge.TaxGroupID);
            }
        }
        #endregion

        #endregion Methods
    }
}
