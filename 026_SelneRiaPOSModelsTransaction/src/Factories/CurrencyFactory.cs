/*
 * Provides the Currency table through the cacheable factory base, adding only the table name, its
 * cache synchronization settings and a lazily created single instance.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class CurrencyFactory : CacheableFactoryBase<ICurrency, CurrencyModel>, ICurrencyFactory
    {

        #region Constructor

        /// <summary>
        /// Sets the base-class synchronization flags once. Because the constructor is private and
        /// only Instance calls it, every caller shares these settings.
        /// </summary>
        private CurrencyFactory()
        {
            SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        #endregion

        #region Properties

        protected override string TableName
        {
            get { return "Currency"; }
        }

        #endregion

        #region ICurrencyFactory Members


        public static ICurrencyFactory Instance
        {
            get
            {
                // Created on first access and reused afterwards.
                if (instance == null)
                {
                    instance = new CurrencyFactory();
                }
                return instance;
            }
        }

        #endregion

        #region Fields

        static ICurrencyFactory instance;

        #endregion
    }
}
