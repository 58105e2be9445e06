using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Supplier reads through the caching base class.
    /// </summary>
    internal class SupplierFactory : CacheableFactoryBase<ISupplier, SupplierModel>, ISupplierFactory
    {
        private static ISupplierFactory instance;

        private SupplierFactory()
        {
            // Both settings are made in the constructor, so they are in force before Instance
            // hands the object to any caller.
            this.SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        /// <summary>
        /// Built on first access and returned unchanged after.
        /// </summary>
        public static ISupplierFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SupplierFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "Supplier"; }
        }
        
    }
}
