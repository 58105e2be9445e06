/*
 * Reads the state history of orders from the OrderHistory table, newest Date first.
 * GetLastByOrderID returns only the most recent state, and GetFullByOrderID enriches it.
 * GetCollectionByOrderID returns the whole history, enriched entry by entry. Enrichment goes
 * through UpdateOrderHistory, which uses the shared Transaction service to add the cashier and the
 * tender entries of each history row.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class OrderHistoryFactory : FactoryBase<IOrderHistory, OrderHistoryModel>, IOrderHistoryFactory
    {
        #region [.initialize.]
        private OrderHistoryFactory() { }

        private static IOrderHistoryFactory instance;
        /// <summary>
        /// Возвращает фабрику с методами для работы с историей изменения состояния заказов.
        /// </summary>
        public static IOrderHistoryFactory Instance
        {
            get
            {
                if (instance == null) instance = new OrderHistoryFactory();
                return instance;
            }
        }
        #endregion
        #region [.properties.]
        protected override string TableName { get { return "OrderHistory"; } }
        #endregion
        #region [.public methods.]
        /// <summary>
        /// TOP(1) with Date DESC yields the latest state; if two rows share the latest Date, SQL
        /// Server does not fix which one is returned.
        /// </summary>
        private const string SQL_SELECT_BY_LAST_ORDERID = @"SELECT TOP(1) * FROM [OrderHistory] WHERE [OrderID]=@ID ORDER BY [DATE] DESC";
        /// <summary>
        /// Возвращает последнее состояние заказа по его идентификатору.
        /// </summary>
        /// <param name="orderId">Идентификатор обработанного заказа</param>
        /// <returns></returns>
        public IOrderHistory GetLastByOrderID(int orderId)
        {
            var cmd = new SqlCommand(SQL_SELECT_BY_LAST_ORDERID);
            cmd.Parameters.AddWithValue("@ID", orderId);
            return OnGetFirstModel(cmd);
        }
        /// <summary>
        /// Возвращает последнее состояние обработанного заказа с полностью заполненной моделью.
        /// </summary>
        /// <param name="orderId">Идентификатор обработанного заказа</param>
        /// <returns></returns>
        public IOrderHistory GetFullByOrderID(int orderId)
        {
            // Enrichment runs after the read; a null result passes through unchanged because
            // UpdateOrderHistory checks for null.
            var model = GetLastByOrderID(orderId);
            UpdateOrderHistory(model);
            return model;
        }

        /// <summary>
        /// Uses the same ordering as the single lookup, so when dates differ the first element
        /// matches GetLastByOrderID.
        /// </summary>
        private const string SQL_SELECT_BY_ORDERID = @"SELECT * FROM [OrderHistory]  WHERE [OrderID]=@ID ORDER  BY  [Date] DESC";
        /// <summary>
        /// Возвращает историю изменений состояния заказа по идентификатору заказа.
        /// </summary>
        /// <param name="orderId">Идентификатор заказа.</param>
        /// <returns></returns>
        public IEnumerable<IOrderHistory> GetCollectionByOrderID(int orderId)
        {
            var cmd = new SqlCommand(SQL_SELECT_BY_ORDERID);
            cmd.Parameters.AddWithValue("@ID", orderId);

            var items = OnExecuteQuery(cmd);
            foreach (var item in items)
                UpdateOrderHistory(item);
            return items;
        }
        #endregion
        #region [.private methods.]
        private void UpdateOrderHistory(IOrderHistory orderHistory)
        {
            // Without a Transaction service, the history row is returned with only its table
            // columns.
            if (orderHistory != null && Transaction != null)
            {
                if (orderHistory.CashierID != default(int))
                    orderHistory.Cashier = Transaction.Cashier_GetByID(orderHistory.CashierID);
                // Tender entries are loaded for each history row and keyed by the history ID, not
                // the order ID. The cashier is loaded only for a nonzero CashierID.
                orderHistory.TenderEntryCollection = Transaction.TenderEntry_GetCollectionByOrderHistoryID(orderHistory.ID);
            }
        }
        #endregion
    }
}
