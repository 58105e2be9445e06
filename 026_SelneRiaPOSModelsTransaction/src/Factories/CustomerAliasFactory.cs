/*
 * Reads and deletes customer account aliases in the CustomerAlias table on top of
 * CacheableFactoryBase, through one lazily created instance. Duplicate checks run a scalar EXISTS
 * query, and alias lists per account run a normal query through the base helpers.
 */
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    public class CustomerAliasFactory : CacheableFactoryBase<ICustomerAlias, CustomerAliasModel>, ICustomerAliasFactory
    {
        private static ICustomerAliasFactory instance;

        private const string SQL_SELECT_CHECK_ALIAS_EXISTS = "SELECT CAST(CASE WHEN EXISTS(SELECT 1 FROM [CustomerAlias] WHERE AccountAlias = @AccountAlias) THEN 1 ELSE 0 END AS BIT)";
        private const string SQL_SELECT_MULTIPLE_CUSTOMER_ALIAS_BY_ACCOUNTNUMBER = "SELECT * FROM [CustomerAlias] WHERE [AccountNumber]=@AccountNumber";

        #region Constructor

        private CustomerAliasFactory()
            : base()
        {
            // Both flags are base-class settings, fixed here at construction, so every use of the
            // single instance runs with them.
            SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        public static ICustomerAliasFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CustomerAliasFactory();
                }
                return instance;
            }
        }

        #endregion Constructor

        protected override string TableName
        {
            get
            {
                return "CustomerAlias";
            }
        }

        public bool Delete(ICustomerAlias customerAlias)
        {
            return OnDelete(customerAlias);
        }

        public bool CheckDuplicatedAlias(string accountNumber, string @alias)
        {
            // The query filters only on the alias text, so a match under any account number counts
            // as a duplicate.
            SqlCommand cmd = new SqlCommand(SQL_SELECT_CHECK_ALIAS_EXISTS);
            cmd.Parameters.AddWithValue("@AccountAlias", @alias);

            object result = OnExecuteScalar(cmd);
            // The BIT result reads as "True" or "False" for bool.Parse; a null result gives false.
            return result != null ? bool.Parse(result.ToString()) : false;
        }

        public IEnumerable<ICustomerAlias> GetCollectionByAccountNumber(string accountNumber)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_MULTIPLE_CUSTOMER_ALIAS_BY_ACCOUNTNUMBER);
            cmd.Parameters.AddWithValue("@AccountNumber", accountNumber);
            return OnExecuteQuery(cmd);
        }
    }
}
