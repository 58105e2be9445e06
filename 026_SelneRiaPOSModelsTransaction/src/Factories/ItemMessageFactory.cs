using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// The model factory of ItemMessageFactory.
    /// </summary>
    internal class ItemMessageFactory : CacheableFactoryBase<IItemMessage, ItemMessageModel>, IItemMessageFactory
    {
        /// <summary>
        /// Lazy loading Singleton instance of the ItemMessageFactory.
        /// </summary>
        private static IItemMessageFactory instance;

        /// <summary>
        /// Prevents a default instance of the <see cref="ItemMessageFactory"/> class from being created.
        /// </summary>
        private ItemMessageFactory()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static IItemMessageFactory Instance
        {
            // Created on first access; later calls share the same instance.
            get
            {
                if (instance == null)
                {
                    instance = new ItemMessageFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        protected override string TableName
        {
            get
            {
                // The cacheable base class reads item messages from this table.
                return "ItemMessage";
            }
        }
    }
}
