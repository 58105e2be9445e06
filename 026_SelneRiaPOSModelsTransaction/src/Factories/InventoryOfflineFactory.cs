/*
 * Exposes the InventoryOffline table through the generic factory base, whose inherited operations
 * do the work once TableName names the table. The class itself adds only a single instance,
 * created on first use through Instance.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class InventoryOfflineFactory : FactoryBase<IInventoryOffline, InventoryOfflineModel>, IInventoryOfflineFactory
    {
        #region Constructor

        /// <summary>
        /// Private, so Instance is the only way to get the factory.
        /// </summary>
        private InventoryOfflineFactory()
        {
        }

        #endregion

        #region Properties

        protected override string TableName
        {
            get { return "InventoryOffline"; }
        }

        #endregion

        #region InventoryOfflineFactory Members    

        public static IInventoryOfflineFactory Instance
        {
            get
            {
                // The first access creates the instance; later calls return the same one.
                if (instance == null)
                {
                    instance = new InventoryOfflineFactory();
                }
                return instance;
            }
        }
        #endregion

        static IInventoryOfflineFactory instance;
    }
}
