using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Reads order lines and, for the collection, attaches the item or charge, reason codes, sales
    /// rep and tax entries.
    /// </summary>
    internal class OrderEntryFactory : ExtendableModelFactoryBase<IOrderEntry, OrderEntryModel, IOrderEntryExt, OrderEntryExtModel>, IOrderEntryFactory
    {
        #region [.initialize.]
        private OrderEntryFactory() { }

        private static IOrderEntryFactory instance;
        /// <summary>
        /// Возвращает фабрику с методами для работы с позициями заказов.
        /// </summary>
        public static IOrderEntryFactory Instance
        {
            get
            {
                if (instance == null) instance = new OrderEntryFactory();
                return instance;
            }
        }
        #endregion
        #region [.properties.]
        protected override string TableName { get { return "OrderEntry"; } }
        #endregion
        #region [.public methods.]
        /// <summary>
        /// Ordered by line ID, so single-row lookups return the earliest line of the order.
        /// </summary>
        private const string SQL_SELECT_BY_ORDER_ID = @"SELECT * FROM [OrderEntry]  WHERE [OrderID]=@ID ORDER BY [OrderEntry].ID";
        /// <summary>
        /// Возвращает позицию заказа по идентификатору заказа.
        /// </summary>
        /// <param name="id">Идентификатор заказа.</param>
        /// <returns></returns>
        public IOrderEntry GetByOrderID(int id)
        {
            var cmd = new SqlCommand(SQL_SELECT_BY_ORDER_ID);
            cmd.Parameters.AddWithValue("@ID", id);
            return OnGetFirstModel(cmd);
        }
        /// <summary>
        /// Has no ORDER BY. If an item appears on several lines, which line is returned is not
        /// fixed.
        /// </summary>
        private const string SQL_SELECT_BY_ORDERID_AND_ITEMID = @"SELECT * FROM [OrderEntry]  WHERE [OrderID]=@OrderID AND [ItemID]=@ItemID";
        /// <summary>
        /// Возвращает позицию заказа по его идентификатору.
        /// </summary>
        /// <param name="orderID">Идентификатор заказа.</param>
        /// <param name="itemID">Идентификатор товара.</param>
        /// <returns></returns>
        public IOrderEntry GetByOrderIDAndItemID(int orderID, int itemID)
        {
            var cmd = new SqlCommand(SQL_SELECT_BY_ORDERID_AND_ITEMID);
            cmd.Parameters.AddWithValue("@OrderID", orderID);
            cmd.Parameters.AddWithValue("@ItemID", itemID);
            return OnGetFirstModel(cmd);
        }
        /// <summary>
        /// Возвращает полностью заполненную модель позиции заказа.
        /// </summary>
        /// <param name="id">Идентификатор заказа</param>
        /// <returns></returns>
        public IOrderEntry GetFullByOrderID(int id)
        {
            return GetCollectionByOrderID(id).FirstOrDefault();
        }

        /// <summary>
        /// Возвращает коллекцию моделей позиций заказа по идентификатору заказа и с их дополнительными данными, такими как данные об 
        /// основаниях заказа и налоги.
        /// </summary>
        /// <param name="orderID">Идентификатор заказа</param>
        /// <param name="isUseCurrentPrices">Признак необходимости использования текущих цен товаров.</param>
        /// <returns></returns>
        public IEnumerable<IOrderEntry> GetCollectionByOrderID(int orderID, bool isUseCurrentPrices = false)
        {
            var cmd = new SqlCommand(SQL_SELECT_BY_ORDER_ID);
            cmd.Parameters.AddWithValue("@ID", orderID);
            var items = OnExecuteQuery(cmd);
            foreach (var orderEntry in items)
            {
                if (Transaction != null)
                {
                    // A positive ItemID refers to a catalog item. A negative one refers to a
                    // charge whose ID is the absolute value, for example -7 gives charge 7. Zero
                    // gives no Item at all.
                    if (orderEntry.ItemID > default(int))
                    {
                        // получаем информацию о товаре
                        orderEntry.Item = Transaction.Item_GetByID(orderEntry.ItemID);
                    }
                    else
                    {
                        if (orderEntry.ItemID < default(int))
                        {
                            // получаем информацию о доп. сборе
                            var charge = ChargeFactory.Instance.GetByID(orderEntry.ItemID * (-1));
                            // The charge is turned into an item with quantity 1 at the stored line
                            // price.
                            orderEntry.Item = Transaction.Item_CreateFromCharge(charge, 1, orderEntry.Price);
                        }
                    }
                    // получаем информацию о причине предоставления скидки
                    if (orderEntry.DiscountReasonCodeID != default(int))
                        orderEntry.DiscountReasonCode = Transaction.ReasonCode_GetByID(orderEntry.DiscountReasonCodeID);
                    // получаем информацию о причине возврата
                    if (orderEntry.ReturnReasonCodeID != default(int))
                        orderEntry.ReturnReasonCode = Transaction.ReasonCode_GetByID(orderEntry.ReturnReasonCodeID);
                    // получаем информацию о причине изменения величины налога с покупки
                    if (orderEntry.TaxChangeReasonCodeID != default(int))
                        orderEntry.TaxChangeReason = Transaction.ReasonCode_GetByID(orderEntry.TaxChangeReasonCodeID);
                    // получаем информацию об агенте покупки
                    if (orderEntry.SalesRepID != default(int))
                        orderEntry.SalesRep = Transaction.SalesRep_GetByID(orderEntry.SalesRepID);
                    // получаем данные о налоге с покупки
                    if (orderEntry.ID != default(int))
                        orderEntry.TaxEntryCollection = Transaction.TaxEntry_GetCollectionByTransactionEntryID(orderEntry.ID);
                }
                // Unless current prices are requested, the item shows the price stored on the
                // line. For example, a line stored at 9.99 shows 9.99 for both Price and
                // SalePrice, even if the catalog now says 12.50.
                if (!isUseCurrentPrices && orderEntry.Item != null)
                {
                    // устанавливаем цену, которая была указана в заказе
                    orderEntry.Item.Price = orderEntry.Price;
                    orderEntry.Item.SalePrice = orderEntry.Price;
                }
            }
            return items;
        }

        /// <summary>
        /// Удаляет запись о позаации заказа из соотвествующих таблиц.
        /// </summary>
        /// <param name="orderEntry">Удаляемая позаация заказа.</param>
        /// <returns></returns>
        public bool Delete(IOrderEntry orderEntry)
        {
            return base.OnDelete(orderEntry);
        }
        #endregion
    }
}
