/*
 * Reads orders from the Order table and attaches each order's customer through the shared
 * Transaction service. Single lookups go either through the base class by ID or through a query
 * limited to rows with Closed = 0. The recall methods return open orders of one type, optionally
 * for one customer, newest ID first. Every full or collection read passes its orders through
 * UpdateOrder, which loads only a lightweight customer record.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class OrderFactory : FactoryBase<IOrder, OrderModel>, IOrderFactory
    {
        #region [.initialize.]
        private OrderFactory() { }

        private static IOrderFactory instance;
        /// <summary>
        /// Возвращает фабрику с методами для работы с заказами.
        /// </summary>
        public static IOrderFactory Instance
        {
            get
            {
                // Created on first access and reused afterwards; the private constructor makes
                // this the only way to get the factory.
                if (instance == null) instance = new OrderFactory();
                return instance;
            }
        }
        #endregion
        #region [.properties.]
        /// <summary>
        /// The queries bracket the name as [Order] because ORDER is a reserved word in SQL.
        /// </summary>
        protected override string TableName { get { return "Order"; } }
        #endregion
        #region [.public methods.]
        private const string SQL_SELECT_BY_ID_CLOSED =
            @"SELECT * FROM [Order]  WHERE [ID]=@ID AND Closed = 0";
        /// <summary>
        /// Возвращает основные данные о заказе из таблицы Order по идентификатору.
        /// </summary>
        /// <param name="id">Идентификатор заказа.</param>
        /// <param name="withClosed">Флаг использования закрытого заказа.</param>
        /// <returns></returns>
        public IOrder GetByID(int id, bool withClosed)
        {
            // When withClosed is set, the query keeps only rows where Closed = 0. Otherwise the
            // base OnGetByID is used, and no Closed condition is added here.
            if (withClosed)
            {
                var cmd = new SqlCommand(SQL_SELECT_BY_ID_CLOSED);
                cmd.Parameters.AddWithValue("@ID", id);
                return OnGetFirstModel(cmd);
            }
            else return OnGetByID(id);
        }
        /// <summary>
        /// Возвращает полностью заполненную модель заказа.
        /// </summary>
        /// <param name="id">Идентификатор заказа</param>
        /// <returns></returns>
        public IOrder GetFullByID(int id)
        {
            var order = GetByID(id);
            // UpdateOrder accepts a null order, so a failed lookup is returned as is.
            UpdateOrder(order);
            return order;
        }

        /// <summary>
        /// Caps the recall list at the 1000 highest IDs, so older open orders of that type are not
        /// returned.
        /// </summary>
        private const string SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE =
            @"SELECT Top 1000 * FROM [Order] WHERE Closed = 0 AND Type=@Type ORDER BY [ID] DESC";

        /// <summary>
        /// Возвращает информацию об открытых заказах указанного типа.
        /// </summary>
        /// <param name="type">Тип заказа</param>
        /// <returns></returns>
        public IEnumerable<IOrder> GetCollectionRecallOrdersByType(int type)
        {
            var cmd = new SqlCommand(SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE);
            cmd.Parameters.AddWithValue("@Type", type);

            var items = OnExecuteQuery(cmd);
            foreach (var item in items)
                UpdateOrder(item);
            return items;
        }

        /// <summary>
        /// Unlike the type-only recall, there is no row cap here; the customer filter limits the
        /// list to that customer's open orders.
        /// </summary>
        private const string SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE_AND_CUSTID =
            @"SELECT * FROM [Order] WHERE Closed = 0 AND Type=@Type AND CustomerID=@CustomerID ORDER BY [ID] DESC";
        /// <summary>
        /// Возвращает информацию об открытых заказах указанного типа и владельца.
        /// </summary>
        /// <param name="type">Тип заказа</param>
        /// <param name="customerID">Идентификатор владельца</param>
        /// <returns></returns>
        public IEnumerable<IOrder> GetCollectionRecallOrdersByTypeAndCustomerID(int type, int customerID)
        {
            var cmd = new SqlCommand(SQL_SELECT_RECALL_BY_NOTCLOSED_AND_TYPE_AND_CUSTID);
            cmd.Parameters.AddWithValue("@Type", type);
            cmd.Parameters.AddWithValue("@CustomerID", customerID);

            var items = OnExecuteQuery(cmd);
            foreach (var item in items)
                UpdateOrder(item);
            return items;
        }
        #endregion
        #region [.private methods.]
        private void UpdateOrder(IOrder order)
        {
            // Skips orders without a customer (CustomerID 0) and does nothing when no Transaction
            // is available, leaving Customer as it was read.
            if (order != null && order.CustomerID != default(int) && Transaction != null)
                order.Customer = Transaction.Customer_GetSkinny(order.CustomerID);
        }
        #endregion
    }
}
