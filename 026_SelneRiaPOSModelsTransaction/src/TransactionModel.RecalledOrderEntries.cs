/*
 * Helpers for saving a recalled order. The first deletes stored order entries that no transaction
 * item links to any more, gathers one negative committed-quantity change per affected item, and
 * sends them to ItemFactory as one batch, throwing if that update fails. The second copies changed
 * transaction item comments onto their linked order entries. Both match transaction items to order
 * entries through OrderEntryID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Utilities;
using MELDADEX.Framework.Extensions;
using SelneRia.POS.Models.Transaction.Factories;
using Extensions = SelneRia.POS.Models.Transaction.Extensions;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// when saving a recall order, we need to remove inserted orders that are no longer exist in the TransactionItemCollection
        /// </summary>
        private void RemoveDeletedOrderEntryForSavingRecall()
        {
            var deleteOrderEntries = new List<IOrderEntry>();
            var updatingItemList = new List<IUpdatingItem>();

            if (Order_RecbraneNiader == null || OrderEntryCollection == null || !OrderEntryCollection.Any())
            {
                return;
            }
            //collect the ordered items that are no longer exist in the transaction item list 
            foreach (IOrderEntry orderEntry in OrderEntryCollection)
            {
                // Items with OrderEntryID 0 never match, so an entry survives only if some item
                // points at its ID; for example, entry 7 is deleted when the items link only to 5
                // and 9.
                if (TransactionItemCollection.FirstOrDefault(x => (x.OrderEntryID != 0) && (x.OrderEntryID == orderEntry.ID)) == null)
                {
                    deleteOrderEntries.Add(orderEntry);
                }
            }
            if (deleteOrderEntries.Any())
            {
                foreach (IOrderEntry orderEntry in deleteOrderEntries)
                {
                    //prepare for decreatement QuantityCommitted on item table
                    if ((orderEntry.Item != null) && (orderEntry.Item.ID != 0) && (orderEntry.Item.ItemType != ItemType.WORK_ORDER_ITEM))
                    {
                        double orderQuantity = orderEntry.QuantityOnOrder;
                        // Keeps one UpdatingItemModel per item ID, so several deleted entries for
                        // the same item add into one record.
                        IUpdatingItem item = updatingItemList.SingleOrDefault(x => x.ID == orderEntry.Item.ID);
                        if (item == null)
                        {
                            item = new UpdatingItemModel(orderEntry.Item);
                            updatingItemList.Add(item);
                        }
                        if ((Transaction_TransactionType != TransactionType.WORK_ORDER) && (!_order_IsConvertingToWorkOrder))
                        {
                            // Two deleted entries of 3 and 2 for the same item add -3 and then -2,
                            // which lowers QuantityCommitted by 5. This is skipped for work orders
                            // and for orders being converted to one.
                            item.QuantityCommitted += orderQuantity*(-1);
                        }
                    }
                    // The entry is deleted even when it has no item, an item ID of 0, or a work
                    // order item; such entries just add no quantity change.
                    OrderEntry_Delete(orderEntry);
                }
                // Runs once, after every deletion, with the whole batch of quantity changes.
                Tuple<bool, string> result = ItemFactory.Instance.UpdateItemQuantity(updatingItemList);
                if (!result.Item1)
                {
                    string message = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + result.Item2;
                    // The message joins the shared constant with the failure text, and the
                    // exception also carries the pending item updates.
                    throw CreateRHException(message, result.Item2, updatingItemList);
                }
            }
        }

        private void SaveItemCommentForOrder(OrderModel order)
        {
            foreach (ITransactionItem ti in TransactionItemCollection)
            {
                // Only items linked to a stored order entry are considered.
                if (ti.OrderEntryID > 0)
                {
                    IOrderEntry oe = OrderEntry_GetByID(ti.OrderEntryID);
                    if (oe.Comment != ti.Comment)
                    {
                        // Comments are copied only when a configuration exists and its
                        // POS_RecordItemComments option is on.
                        if (Configuration != null && Configuration.ConfigurationOptions.POS_RecordItemComments)
                        {
                            IOrderEntry inserted = order.OrderEntryCollection.FirstOrDefault(a => a.ID == order.ID);
                            if (inserted == null)
                            {
                                oe.Comment = ti.Comment;
                            }
                        }
                    }
                }
            }
        }
    }
}
