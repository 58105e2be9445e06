using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Factory for the ItemValueLog table, the log of item quantity and price changes.
    /// </summary>
    internal class ItemValueLogFactory : CacheableFactoryBase<IItemValueLog, ItemValueLogModel>
    {
        private static ItemValueLogFactory instance;

        private ItemValueLogFactory() : base() { }

        public static ItemValueLogFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemValueLogFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get { return "ItemValueLog"; }
        }

        /// <summary>
        /// The latest log entry of each item and amount type.
        /// </summary>
        public IEnumerable<IItemValueLog> SelectLatestLogs()
        {
            using (var command = new SqlCommand(
                "SELECT l.* FROM ItemValueLog l WHERE l.ID = (SELECT MAX(m.ID) FROM ItemValueLog m WHERE m.ItemID = l.ItemID AND m.AmountType = l.AmountType)"))
            {
                return OnExecuteQuery(command);
            }
        }
    }
}
