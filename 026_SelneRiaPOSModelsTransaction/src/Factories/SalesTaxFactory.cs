namespace SelneRia.POS.Models.Transaction.Factories
{
    using System.Collections.Generic;
    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Defines the <see cref="SalesTaxFactory" />
    /// </summary>
    internal class SalesTaxFactory : CacheableFactoryBase<ISalesTax, SalesTaxModel>, ISalesTaxFactory
    {
        /// <summary>
        /// Defines the instance
        /// </summary>
        private static ISalesTaxFactory instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="SalesTaxFactory"/> class.
        /// </summary>
        private SalesTaxFactory()
        {
            this.SynchronizeUsingDBTimeStamp = false;
            this.IsIgnoreSynchronizeCache = true;
        }

        /// <summary>
        /// Gets the Instance
        /// </summary>
        public static ISalesTaxFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SalesTaxFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the TableName
        /// </summary>
        protected override string TableName
        {
            get
            {
                // The table name differs from the class name. Tax IDs held by item tax groups are
                // resolved through this factory.
                return "Tax";
            }
        }

        /// <summary>
        /// The GetByIDs
        /// </summary>
        /// <param name="idList">The idList<see cref="List{int}"/></param>
        /// <returns>The <see cref="IEnumerable{ISalesTax}"/></returns>
        public IEnumerable<ISalesTax> GetByIDs(List<int> idList)
        {
            // Only cached models are searched, so IDs not in the cache are left out. Results
            // follow cache order, not idList order, and a repeated ID appears once. The filter is
            // deferred, so idList is read when the result is enumerated.
            return this.AllCachedModels.Where(o => idList.Contains(o.ID));
        }
    }
}
