/*
 * Exposes one shared factory for pole display message models. All data access comes from
 * FactoryBase; this class only supplies the PoleDisplayMessage table name.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class PoleDisplayMessageFactory : FactoryBase<IPoleDisplayMessage, PoleDisplayMessageModel>, IPoleDisplayMessageFactory
    {
        private static IPoleDisplayMessageFactory instance;

        private PoleDisplayMessageFactory()
        {
        }

        /// <summary>
        /// The private constructor makes this lazily created property the sole source of the
        /// factory, so every caller works with the same object.
        /// </summary>
        public static IPoleDisplayMessageFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PoleDisplayMessageFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "PoleDisplayMessage"; }
        }
    }
}
