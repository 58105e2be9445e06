/*
 * Gives callers one shared factory for payment models through FactoryBase over IPayment and
 * PaymentModel, differing only in naming the Payment table.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class PaymentFactory : FactoryBase<IPayment, PaymentModel>, IPaymentFactory
    {
        private static IPaymentFactory instance;

        private PaymentFactory()
        {
        }

        /// <summary>
        /// Built lazily on the first read; every later read returns the same object.
        /// </summary>
        public static IPaymentFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PaymentFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "Payment"; }
        }
    }
}
