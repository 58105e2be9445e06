/*
 * Gives singleton access to fiscal receipt templates in the Receipt table. It adds no queries of
 * its own, so reads such as GetByID, which ConfigurationFactory uses to attach a register's two
 * templates, come from FactoryBase.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class ReceiptModelFactory : FactoryBase<IReceipt, ReceiptModel>, IReceiptFactory
    {
        #region [.initialize.]
        private ReceiptModelFactory() { }

        private static IReceiptFactory instance;
        /// <summary>
        /// Возвращает фабрику с методами для работы с шаблонами фискальных чеков.
        /// </summary>
        public static IReceiptFactory Instance
        {
            get
            {
                if (instance == null) instance = new ReceiptModelFactory();
                return instance;
            }
        }
        #endregion

        #region [.properties.]
        protected override string TableName { get { return "Receipt"; } }
        #endregion
    }
}
