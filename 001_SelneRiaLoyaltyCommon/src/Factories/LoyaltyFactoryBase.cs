/*
 * Base class for the loyalty factories. It resolves LoyaltyTransactionModel from
 * ModelHelper.ServiceProvider on first use and keeps it for later calls on the same factory
 * instance.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Transactions;
using System;
namespace SelneRia.Loyalty.Common.Factories
{
    public abstract class LoyaltyFactoryBase<T> : FactoryBase<T> where T : IModel, new()
    {
        private LoyaltyTransactionModel loyaltyTransactionModel;

        /// <summary>
        /// Throws when the type is not registered, so it must be registered before members such as
        /// LoyaltyEntryFactory.OnInsert or LoyaltyFactory.GetValidLoyaltyForCustomer run. A failed
        /// or null lookup is not stored, so the next access tries again.
        /// </summary>
        public LoyaltyTransactionModel LoyaltyTransactionModel
        {
            get
            {
                if (loyaltyTransactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        loyaltyTransactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                    }
                    else
                    {
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }

                return loyaltyTransactionModel;
            }
        }
    }
}
