/*
 * Exposes the InventoryTransferLog table through the generic factory base, relying entirely on
 * inherited operations keyed by TableName. The only addition is a single instance, created the
 * first time Instance is read.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class InventoryTransferLogFactory : FactoryBase<IInventoryTransferLog, InventoryTransferLogModel>, IInventoryTransferLogFactory
    {

        #region Constants

        /// <summary>
        /// Holds the single factory once Instance has created it; null until the first access.
        /// </summary>
        static IInventoryTransferLogFactory instance;

        #endregion

        #region Constructor

        /// <summary>
        /// Private, so Instance is the only source of the factory.
        /// </summary>
        private InventoryTransferLogFactory()
        {
        }

        #endregion

        #region Properties

        protected override string TableName
        {
            get { return "InventoryTransferLog"; }
        }

        #endregion

        #region InventoryTransferLogFactory Members

        public static IInventoryTransferLogFactory Instance
        {
            get
            {
                // The first access creates the instance; later calls reuse it.
                if (instance == null)
                {
                    instance = new InventoryTransferLogFactory();
                }
                return instance;
            }
        }
        #endregion
    }
}
