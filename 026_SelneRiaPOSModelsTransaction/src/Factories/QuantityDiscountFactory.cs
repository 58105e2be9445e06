namespace SelneRia.POS.Models.Transaction.Factories
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Defines the <see cref="QuantityDiscountFactory" />
    /// </summary>
    internal class QuantityDiscountFactory : CacheableFactoryBase<IQuantityDiscount, QuantityDiscountModel>, IQuantityDiscountFactory
    {
        /// <summary>
        /// Defines the instance
        /// </summary>
        private static IQuantityDiscountFactory instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuantityDiscountFactory"/> class.
        /// </summary>
        private QuantityDiscountFactory()
        {
            // These two flags are the reverse of the ItemTax, Schedule and Tax factories in this
            // module.
            this.SynchronizeUsingDBTimeStamp = true;
            this.IsIgnoreSynchronizeCache = false;
        }

        /// <summary>
        /// Gets the Instance
        /// </summary>
        public static IQuantityDiscountFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    // The private constructor makes this getter the only way to obtain the
                    // factory. It is created on first access.
                    instance = new QuantityDiscountFactory();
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
                // The base class uses this name for its table lookups.
                return "QuantityDiscount";
            }
        }
    }
}
