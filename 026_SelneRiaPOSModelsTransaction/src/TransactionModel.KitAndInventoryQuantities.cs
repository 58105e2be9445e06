/*
 * Works out the inventory movements behind posting a sale. These are units pulled from parent
 * items into short child items, components used when a kit is sold beyond its stock, and log
 * records for returned or quarantined lines, plus quantity lookups and daily sales totals. The
 * inventory methods write to lists the caller owns (updating items, inventory transfer logs,
 * offline inventory records, daily sales), and most look up an existing entry first so that
 * repeated items add up. Post_CalculateParentChildItems walks each child's parent chain through
 * the recursive CheckItemParentChildQuantity, and Post_CalculateQuantityKitItems adjusts component
 * quantities before passing the purchase history entry to KitItem_PopulateSellingQty. The kit-log,
 * parent/child-log and kit selling-quantity methods write nothing for a transaction flagged as a
 * return, and CreateRHException builds, logs and reports an error record.
 */
#region Usings

#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SelneRia.POS.Core;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Helpers.Database;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using ExtendedXmlSerializer = SelneRia.POS.Core.Shared.Helpers.ExtendedXmlSerializer;

#endregion

#endregion

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        #region Kit Item/Parent Child - Selling/Purchase Order Inventory

        /// <summary>
        /// Calculate Parent Child Item, Return From Used Items
        /// </summary>
        /// <param name="childItemList"></param>
        public void Post_CalculateParentChildItems(Dictionary<IItem, double> childItemList, List<IUpdatingItem> updatingItemModels)
        {
            // A null or empty map returns with updatingItemModels untouched, so a sale without
            // parent/child lines posts as usual.
            if (childItemList == null || !childItemList.Any())
            {
                return; // WE DONT NEED BLOCKING THE SELLING, just continue
            }

            // Each key is a child item and its value the quantity sold; for each one the parent
            // chain is walked and the amount taken from every item in it is added into
            // updatingItemModels.
            foreach (var childEntry in childItemList)
            {
                IItem childItem = childEntry.Key;
                double quantity = childEntry.Value;

                // Matching is by ID, and SingleOrDefault throws InvalidOperationException if two
                // entries share an ID, so the list must stay unique per ID; the add-or-update
                // pattern used throughout keeps it that way.
                IUpdatingItem exist = updatingItemModels.SingleOrDefault(x => x.ID == childItem.ID);
                if (exist == null)
                {
                    // update the available parentItem
                    exist = new UpdatingItemModel(childItem);
                    // Added before the chain walk, so the lookup inside the loop below finds this
                    // same entry for the child itself and adds to it instead of creating a second
                    // one.
                    updatingItemModels.Add(exist);
                }

                // A fresh map per child; CheckItemParentChildQuantity fills it with every item in
                // the chain and the quantity that item is left with after the sale and any pull
                // from its parent.
                Dictionary<IItem, double> items = new Dictionary<IItem, double>();
                CheckItemParentChildQuantity(exist.Item, quantity, items);
    

                foreach (IItem item in items.Keys)
                {
                    // On-hand quantity minus what is left gives what this sale takes from the
                    // item. Trace: child on hand 2, selling 7, ParentQuantity 4, parent on hand 10
                    // gives a map of child 3 and parent 8, so the child gets 2 - 3 = -1 (a net
                    // gain of one from the 8 units pulled) and the parent gets 10 - 8 = 2.
                    double listQuantity = item.Quantity - items[item];

                    item.LastSold = DateTime.Now;
                    IUpdatingItem existingItem = updatingItemModels.SingleOrDefault(x => x.ID == item.ID);

                    if (existingItem == null)
                    {
                        // add the parentItem on list
                        existingItem = new UpdatingItemModel(item);
                        existingItem.Quantity = listQuantity;
                        updatingItemModels.Add(existingItem);
                    }
                    else
                    {
                        // Existing entries accumulate, so a parent shared by several children
                        // collects the pull from each of them.
                        existingItem.Quantity += listQuantity;
                    }
                }
            }
        }

        /// <summary>
        /// Add log on inventory transfer log
        /// </summary>
        /// <param name="purchaseHistoryEntry"></param>
        /// <param name="purchaseHistoryModel"></param>
        /// <param name="inventoryTransferLogs"></param>
        private void InventoryTransfer_AddLog(IPurchaseHistoryEntry purchaseHistoryEntry, PurchaseHistoryModel purchaseHistoryModel,
                                              List<IInventoryTransferLog> inventoryTransferLogs, List<IInventoryOffline> inventoryOfflineList)
        {
            // Only a line with a return reason code whose ID is non-zero can produce anything;
            // every other line returns without touching either list.
            if (purchaseHistoryEntry.TransactionItem == null || purchaseHistoryEntry.TransactionItem.ReturnReasonCode == null || purchaseHistoryEntry.TransactionItem.ReturnReasonCode.ID == 0)
            {
                return;
            }
            if (purchaseHistoryEntry.TransactionItem.ReturnReasonCode.Type != ReasonCodeType.ReturnItem &&
                purchaseHistoryEntry.TransactionItem.ReturnReasonCode.Type != ReasonCodeType.Quarantine)
            {
                return;
            }
            ITransactionItem transactionItem = purchaseHistoryEntry.TransactionItem;
            // A quarantine return adds no offline record and no transfer log; a negative
            // (returned) line with a serial only has that serial set back to Available.
            if (purchaseHistoryEntry.TransactionItem.ReturnReasonCode.Type == ReasonCodeType.Quarantine)
            {
                if (transactionItem.Quantity < 0)
                {
                    if (transactionItem.Serial != null)
                    {
                        transactionItem.Serial.Status = SerialStatus.Available;
                    }
                }
                return;
            }
            // Returns carry negative quantities, so a ReturnItem line with zero or positive
            // quantity is skipped.
            if (transactionItem.Quantity >= 0)
            {
                return;
            }

            InventoryOfflineModel model = new InventoryOfflineModel();
            model.ID = 0;
            model.StoreID = purchaseHistoryModel.StoreID;
            model.ItemID = transactionItem.Item.ID;
            if (transactionItem.Serial != null)
            {
                model.Serial = transactionItem.Serial;
                model.DetailID = transactionItem.Serial.ID;
                model.Serial.Status = SerialStatus.Returned;
            }

            model.ReasonCodeID = transactionItem.ReturnReasonCode.ID;
            // The offline record stores the size of the return, so a line of -2 records 2, while
            // the transfer log below keeps the signed -2.
            model.Quantity = (float)(transactionItem.Quantity < 0 ? transactionItem.Quantity * -1 : transactionItem.Quantity);
            model.Comment = transactionItem.Comment;
            model.PurchaseOrderID = 0;
            model.Date = DateTime.Now;
            inventoryOfflineList.Add(model);

            InventoryTransferLogModel inventoryTransferLogModel = new InventoryTransferLogModel();
            inventoryTransferLogModel.ItemID = transactionItem.Item.ID;

            if (transactionItem.Serial != null)
            {
                inventoryTransferLogModel.Serial = transactionItem.Serial;
                inventoryTransferLogModel.DetailID = transactionItem.Serial.ID;
            }

            inventoryTransferLogModel.Quantity = (float)transactionItem.Quantity;
            inventoryTransferLogModel.DateTransferred = DateTime.Now;
            inventoryTransferLogModel.StoreID = purchaseHistoryModel.StoreID;
            inventoryTransferLogModel.ReferenceID = purchaseHistoryModel.TransactionNumber;
            inventoryTransferLogModel.ReasonCodeID = transactionItem.ReturnReasonCode.ID;
            inventoryTransferLogModel.CashierID = Cashier.ID;
            inventoryTransferLogModel.Type = InventoryTransferLogType.SuspendedItems;
            inventoryTransferLogModel.ReferenceEntryID = purchaseHistoryEntry.ID;
            inventoryTransferLogModel.Cost = (float) (float) transactionItem.Item.Cost;
            inventoryTransferLogModel.BatchNumber = purchaseHistoryModel.BatchNumber;
            // On-hand quantity plus the signed return quantity, e.g. on hand 5 and a line of -2
            // give 3.
            inventoryTransferLogModel.ComputedQuantity = (float) (transactionItem.Item.Quantity + transactionItem.Quantity);

            inventoryTransferLogs.Add(inventoryTransferLogModel);
        }

        /// <summary>
        /// Add Kit item log on inventory transfer log
        /// </summary>
        /// <param name="purchaseHistoryEntry"></param>
        /// <param name="purchaseHistoryModel"></param>
        /// <param name="inventoryTransferLogs"></param>
        /// <param name="sellingQuantity"></param>
        private void InventoryTransferLog_AddKitItems(IPurchaseHistoryEntry purchaseHistoryEntry, PurchaseHistoryModel purchaseHistoryModel,
                                                       List<IInventoryTransferLog> inventoryTransferLogs, double sellingQuantity,
                                                       bool isOnPickupProcessing = false)
        {
            // Writes nothing unless the sale takes a kit item's on-hand Quantity below zero; then
            // it logs the kit's shortfall and the components used to build it.
            ITransactionItem transactionItem = purchaseHistoryEntry.TransactionItem;

            if (transactionItem == null || transactionItem.Item == null)
            {
                return;
            }

            // Example: on hand 3 and selling 5 gives -2 and carries on; on hand 5 and selling 5
            // gives 0, which returns here like any non-negative result.
            double computedOnHandQuantity = transactionItem.Item.Quantity - sellingQuantity;
            if (computedOnHandQuantity >= 0)
            {
                return;
            }

            if (purchaseHistoryEntry.TransactionItem.Item.ItemType != ItemType.KitItem)
            {
                return;
            }

            if (computedOnHandQuantity == 0)
            {
                // [FOR DECIMAL CHECKING] of available quantity to make sure that if Quantity is Decimal, the value will be <= 0. 
                // If not, the kit will not be included in Quantity adjustent.
                if (transactionItem.KitItems != null && transactionItem.KitItems.Any())
                {
                    // continue to process the issue swap
                }
                else
                {
                    return;    
                }
            }

            // UPDATE - WE CAN NOT POST SUSPENDED ITEMS WHEN PROCESING A "RETURN RECEIPT".
            if (Transaction_IsReturnMode || Transaction_IsReturn)
            {
                // stop because we need to return items.
                return;
            }

            // The shortfall to build: on hand 3 and selling 5 gives 2; with on hand at zero or
            // below, the whole selling quantity is built, e.g. on hand -1 and selling 5 gives 5.
            double quantity = transactionItem.Item.Quantity <= 0 ? sellingQuantity : sellingQuantity - transactionItem.Item.Quantity;

            InventoryTransferLogModel kitInventoryTransferLogModel = new InventoryTransferLogModel();
            kitInventoryTransferLogModel.ItemID = transactionItem.Item.ID;
            kitInventoryTransferLogModel.Quantity = (float)quantity;
            kitInventoryTransferLogModel.DateTransferred = DateTime.Now;
            kitInventoryTransferLogModel.StoreID = purchaseHistoryModel.StoreID;
            kitInventoryTransferLogModel.ReferenceID = purchaseHistoryModel.TransactionNumber;
            kitInventoryTransferLogModel.ReasonCodeID = 0;
            kitInventoryTransferLogModel.CashierID = Cashier.ID;
            kitInventoryTransferLogModel.Type = InventoryTransferLogType.KitItem;
            kitInventoryTransferLogModel.ReferenceEntryID = purchaseHistoryEntry.ID;
            kitInventoryTransferLogModel.Cost = (float) (float) transactionItem.Item.Cost;
            kitInventoryTransferLogModel.BatchNumber = purchaseHistoryModel.BatchNumber;
            // The kit's own log carries ComputedQuantity 0, in the same way that
            // KitItem_PopulateSellingQty sets the purchase history entry's ComputedQuantity to 0.
            kitInventoryTransferLogModel.ComputedQuantity = 0;

            inventoryTransferLogs.Add(kitInventoryTransferLogModel);

            // Each component is deducted KitQuantity times the shortfall: KitQuantity 3 and
            // shortfall 2 give -6, and ComputedQuantity is that component's on-hand quantity plus
            // -6.
            foreach (IItem kitItem in transactionItem.KitItems)
            {
                InventoryTransferLogModel inventoryTransferLogModel = new InventoryTransferLogModel();
                inventoryTransferLogModel.ItemID = kitItem.ID;
                // multiply by -1 to get the correct number after the invoice
                inventoryTransferLogModel.Quantity = (float)kitItem.KitQuantity * -1 * (float)quantity;

                inventoryTransferLogModel.DateTransferred = DateTime.Now;
                inventoryTransferLogModel.StoreID = purchaseHistoryModel.StoreID;
                inventoryTransferLogModel.ReferenceID = purchaseHistoryModel.TransactionNumber;
                inventoryTransferLogModel.ReasonCodeID = 0;
                inventoryTransferLogModel.CashierID = Cashier.ID;
                inventoryTransferLogModel.Type = InventoryTransferLogType.KitItem;
                inventoryTransferLogModel.ReferenceEntryID = purchaseHistoryEntry.ID;
                inventoryTransferLogModel.Cost = (float) (float) kitItem.Cost;
                inventoryTransferLogModel.BatchNumber = purchaseHistoryModel.BatchNumber;
                inventoryTransferLogModel.ComputedQuantity = (float)(kitItem.Quantity + inventoryTransferLogModel.Quantity);

                inventoryTransferLogs.Add(inventoryTransferLogModel);
            }
        }


        /// <summary>
        /// Add log - Issue Parent/Child item
        /// </summary>
        /// <param name="purchaseHistoryEntry"></param>
        /// <param name="purchaseHistoryModel"></param>
        /// <param name="inventoryTransferLogs"></param>
        /// <param name="sellingQuantity"></param>
        private void InventoryTransferLog_AddParentChildItem(IPurchaseHistoryEntry purchaseHistoryEntry, PurchaseHistoryModel purchaseHistoryModel,
                                                       List<IInventoryTransferLog> inventoryTransferLogs, double sellingQuantity)
        {
            // Handles a child item sold beyond its stock by logging whole parent units broken down
            // into the child, with each parent unit giving ParentQuantity child units.
            ITransactionItem childItem = purchaseHistoryEntry.TransactionItem;

            if (childItem == null || childItem.Item == null)
            {
                return;
            }

            // Only one ParentChild log pair is written per child item ID in the list, so when an
            // item spans several entries, later entries return here once it has been logged.
            if (inventoryTransferLogs.FirstOrDefault(x => x.ItemID == childItem.Item.ID && x.Type == InventoryTransferLogType.ParentChild) !=
                null)
            {
                // this is already logged
                return;
            }

            // GET ALREADY SOLD QUANTITY, since we do split it.
            double sum = purchaseHistoryModel.PurchaseHistoryEntryCollection.Where(x => x.ItemID == childItem.Item.ID).Sum(x => x.Quantity);
            // new available quantity = availableQty - sum. check to update.
            double availableQty = childItem.Item.AvailableQuantity - sum;

            // 1 - A.OnHand, will give the Negative Quantity to Re Issue Selected.
            if (availableQty >= 0)
            {
                // Availability is judged against the sum over all entries of this item, so a line
                // split across entries counts as its total; AvailableQuantity 2 with entries of 4
                // and 3 gives -5 and carries on.
                return;
            }

            // Determine if has (ParentID) also determines Low level category (child item).
            if (childItem.Item.ParentItem != 0 && childItem.Item.ParentItemEntity != null && childItem.Item.ParentQuantity > 0)
            {
                // We discussed to reissue ONLY if it goes negative, will not be issued when it still have available quantity.
                // 1 (has negative result) use this to determine if it needs to pull to parent item to child item, no need to validate
                if (availableQty == 0)
                {
                    return;
                }

                // UPDATE - WE CAN NOT POST SUSPENDED ITEMS WHEN PROCESING A "RETURN RECEIPT".
                if (Transaction_IsReturnMode || Transaction_IsReturn)
                {
                    // stop because we need to return items.
                    return;
                }

                // get the Parent Item
                IItem parentItem = childItem.Item.ParentItemEntity;

                // Get Quantity - sellingQty, to get the absolute negative Quantity, no need to use A
                double quantity = sellingQuantity - childItem.Item.AvailableQuantity;
                // Whole parent units, rounded up and at least one. Example: selling 7 and
                // AvailableQuantity 2 give a shortfall of 5, and with ParentQuantity 4 that is
                // ceil(1.25) = 2 parent units.
                double numberOfTimesIssue = Math.Max(1, Math.Ceiling(quantity / childItem.Item.ParentQuantity));

                InventoryTransferLogModel inventoryTransferLogModel = new InventoryTransferLogModel();
                inventoryTransferLogModel.ItemID = parentItem.ID;
                // The parent is deducted whole units, and its ComputedQuantity is its on-hand
                // quantity before the deduction.
                inventoryTransferLogModel.Quantity = (float)numberOfTimesIssue * -1; // dedcut to parent

                inventoryTransferLogModel.DateTransferred = DateTime.Now;
                inventoryTransferLogModel.StoreID = purchaseHistoryModel.StoreID;
                inventoryTransferLogModel.ReferenceID = purchaseHistoryModel.TransactionNumber;
                inventoryTransferLogModel.ReasonCodeID = 0;
                inventoryTransferLogModel.CashierID = Cashier.ID;
                inventoryTransferLogModel.Type = InventoryTransferLogType.ParentChild;
                inventoryTransferLogModel.ReferenceEntryID = purchaseHistoryEntry.ID;
                inventoryTransferLogModel.Cost = (float) (float) parentItem.Cost;
                inventoryTransferLogModel.BatchNumber = purchaseHistoryModel.BatchNumber;
                inventoryTransferLogModel.ComputedQuantity = (float) (parentItem.Quantity);

                inventoryTransferLogs.Add(inventoryTransferLogModel);

                // update the inventory on Child
                InventoryTransferLogModel childInventoryTransferLogModel = new InventoryTransferLogModel();
                childInventoryTransferLogModel.ItemID = childItem.Item.ID;
                // The child gains ParentQuantity for each parent unit pulled, e.g. 4 * 2 = 8.
                childInventoryTransferLogModel.Quantity = (float) (childItem.Item.ParentQuantity * numberOfTimesIssue); // add to child

                childInventoryTransferLogModel.DateTransferred = DateTime.Now;
                childInventoryTransferLogModel.StoreID = purchaseHistoryModel.StoreID;
                childInventoryTransferLogModel.ReferenceID = purchaseHistoryModel.TransactionNumber;
                childInventoryTransferLogModel.ReasonCodeID = 0;
                childInventoryTransferLogModel.CashierID = Cashier.ID;
                childInventoryTransferLogModel.Type = InventoryTransferLogType.ParentChild;
                childInventoryTransferLogModel.ReferenceEntryID = purchaseHistoryEntry.ID;
                childInventoryTransferLogModel.Cost = (float) (float) childItem.Item.Cost;
                childInventoryTransferLogModel.BatchNumber = purchaseHistoryModel.BatchNumber;
                // Uses the shortfall worked out from sellingQuantity. In the example above this
                // gives 4 * 2 - 5 = 3.
                childInventoryTransferLogModel.ComputedQuantity = (float) (childItem.Item.ParentQuantity * numberOfTimesIssue - quantity);

                inventoryTransferLogs.Add(childInventoryTransferLogModel);
            }
        }

        /// <summary>
        /// Set the selling quantity of a kit item whose on hand quantity goes negative
        /// </summary>
        /// <param name="purchaseHistoryEntry"></param>
        /// <param name="sellingQuantity"></param>
        private void KitItem_PopulateSellingQty(IPurchaseHistoryEntry purchaseHistoryEntry, double sellingQuantity)
        {
            ITransactionItem transactionItem = purchaseHistoryEntry.TransactionItem;

            if (transactionItem == null || transactionItem.Item == null)
            {
                return;
            }

            double computedOnHandQuantity = transactionItem.Item.AvailableQuantity - sellingQuantity;
            if (computedOnHandQuantity >= 0)
            {
                return;
            }

            if (purchaseHistoryEntry.TransactionItem.Item.ItemType != ItemType.KitItem)
            {
                return;
            }

            if (computedOnHandQuantity == 0)
            {
                // if the kit item has included items
                if (transactionItem.KitItems != null && transactionItem.KitItems.Any())
                {
                    // continue to process the issue swap
                }
                else
                {
                    return;
                }
            }

            // UPDATE - WE CAN NOT POST SUSPENDED ITEMS WHEN PROCESING A "RETURN RECEIPT".
            if (Transaction_IsReturnMode || Transaction_IsReturn)
            {
                // stop because we need to return items.
                return;
            }

            // Reached only when AvailableQuantity minus the selling quantity is negative, the item
            // is a kit and the transaction is not a return; the entry then records the full
            // selling quantity and a ComputedQuantity of 0.
            purchaseHistoryEntry.Quantity = sellingQuantity;
            purchaseHistoryEntry.ComputedQuantity = 0;
        }


        /// <summary>
        /// Validate Inventory
        /// </summary>
        /// <param name="childItem"></param>
        /// <param name="sellingQuantity"></param>
        /// <returns></returns>
        private double CheckItemParentChildQuantity(IItem childItem, double sellingQuantity, Dictionary<IItem, double> items)
        {
            // The item's on-hand Quantity is its starting value; visiting the same key again
            // overwrites what was stored.
            items[childItem] = childItem.Quantity;
            // Pulls from the parent only when on hand cannot cover the request and a parent with a
            // positive ParentQuantity exists; otherwise the item just goes negative in the map.
            if ((items[childItem] < sellingQuantity) && childItem.ParentItemEntity != null && childItem.ParentQuantity > 0)
            {
                // Whole parent units, rounded up: a shortfall of 5 with ParentQuantity 4 gives
                // ceil(1.25) = 2.
                double numberOfQtyToPull = Math.Ceiling((sellingQuantity - items[childItem]) / childItem.ParentQuantity);
                // The recursion climbs the chain: the parent is asked for the pulled units and
                // pulls from its own parent if it is short too. The call returns the amount it was
                // asked for, so the child gains pulled units times ParentQuantity, e.g. 2 * 4 = 8.
                double parentItemQuantity = CheckItemParentChildQuantity(childItem.ParentItemEntity, numberOfQtyToPull, items);
                items[childItem] += (parentItemQuantity * childItem.ParentQuantity);
            }

            // What is left in the map is on hand plus anything pulled minus the request: 2 + 8 - 7
            // = 3 for the child, and 10 - 2 = 8 for a parent with 10 on hand.
            items[childItem] -= sellingQuantity;

            // Returns the requested quantity as given; callers read the results from the map.
            return sellingQuantity;
        }

        #endregion

        #region Item

        /// <summary>
        /// Available quantity counting what the parent could yield when broken down, i.e. the
        /// item's own AvailableQuantity plus ParentQuantity times the parent's AvailableQuantity.
        /// Example: own 2, ParentQuantity 4 and parent 3 give 2 + 12 = 14; own 0 gives 12; own 5
        /// with no parent gives 5.
        /// </summary>
        public double Item_GetAvailableItemQuantity(IItem item)
        {
            double availableQuantity = 0;
            double parentItemAvailableQuantity = 0;
            
            availableQuantity = item.AvailableQuantity;
            if (item.ParentItemEntity != null && item.ParentQuantity > 0)
            {
                parentItemAvailableQuantity = item.ParentQuantity * item.ParentItemEntity.AvailableQuantity;
            }

            // The final else adds whatever remains, including negative values, e.g. own -1 with a
            // parent contribution of 12 returns 11.
            if (parentItemAvailableQuantity <= 0 && availableQuantity > 0)
            {
                return availableQuantity;
            }
            else if (parentItemAvailableQuantity > 0 && availableQuantity == 0)
            {
                return parentItemAvailableQuantity;
            }
            else if (parentItemAvailableQuantity == 0 && availableQuantity == 0)
            {
                return 0;
            }
            else
            {
                
                return parentItemAvailableQuantity + availableQuantity;
            }
        }
               
        /// <summary>
        /// Get on holding quantity of the selected item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public double Item_GetOnHoldItemQuantity(IItem item)
        {
            // get all holding items
            return ItemFactory.Instance.Item_HoldingQuantity(item);
        }

        /// <summary>
        /// Calculate Reserved Quantity depend on the total registerany other reg, and the current item details
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public double Item_GetReservedItemQuantity(IItem item)
        {
            // Reserved quantity across all registers, minus this transaction's own lines with the
            // same ItemLookupCode so the current sale is not counted against itself: 10 reserved
            // overall with 3 on this transaction gives 7.
            double total = ItemReserveFactory.Instance.ItemReserver_GetSumOfAllRegister(item);
            total -= TransactionItemCollection.Where(x => x.ItemLookupCode == item.ItemLookupCode).Sum(x => x.Quantity);

            return total;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a line's ExtendedPrice into the caller's daily sales buckets, one per type and ID,
        /// for supplier, sales rep, category and department. One line feeds every bucket it belongs
        /// to, so totals of different types overlap. Service items and lines without an item add
        /// nothing, and a zero ID or a missing sales rep skips that bucket.
        /// </summary>
        private void DailySales_Add(ITransactionItem transactionItem, List<IDailySales> dailySales)
        {
            if (transactionItem.Item != null && transactionItem.Item.ItemType != ItemType.Service)
            {
                if (transactionItem.Item != null && transactionItem.Item.SupplierID != 0)
                {
                    // The first line for a supplier creates its bucket with this price; later
                    // lines add to its Total.
                    IDailySales exist = dailySales.FirstOrDefault(
                    x => x.Type == DailySalesType.Supplier && x.TypeID == transactionItem.Item.SupplierID);
                    if (exist == null)
                    {
                        DailySalesModel dailySale = DailySales_Create(DailySalesType.Supplier, transactionItem.ExtendedPrice, transactionItem.Item.SupplierID);
                        dailySales.Add(dailySale);
                    }
                    else
                    {
                        exist.Total += transactionItem.ExtendedPrice;
                    }
                }
                if (transactionItem.SalesRep != null)
                {
                    IDailySales exist = dailySales.FirstOrDefault(
                    x => x.Type == DailySalesType.SalesRep && x.TypeID == transactionItem.SalesRep.ID);
                    if (exist == null)
                    {
                        DailySalesModel dailySale = DailySales_Create(DailySalesType.SalesRep, transactionItem.ExtendedPrice, transactionItem.SalesRep.ID);
                        dailySales.Add(dailySale);
                    }
                    else
                    {
                        exist.Total += transactionItem.ExtendedPrice;
                    }
                }
                if (transactionItem.Item != null && transactionItem.Item.CategoryID != 0)
                {
                    IDailySales exist = dailySales.FirstOrDefault(
                    x => x.Type == DailySalesType.Category && x.TypeID == transactionItem.Item.CategoryID);
                    if (exist == null)
                    {
                        DailySalesModel dailySale = DailySales_Create(DailySalesType.Category, transactionItem.ExtendedPrice, transactionItem.Item.CategoryID);
                        dailySales.Add(dailySale);
                    }
                    else
                    {
                        exist.Total += transactionItem.ExtendedPrice;
                    }
                }
                if (transactionItem.Item != null && transactionItem.Item.DepartmentID != 0)
                {
                    IDailySales exist = dailySales.FirstOrDefault(x => x.Type == DailySalesType.Department && x.TypeID == transactionItem.Item.DepartmentID);
                    if (exist == null)
                    {
                        DailySalesModel dailySale = DailySales_Create(DailySalesType.Department, transactionItem.ExtendedPrice, transactionItem.Item.DepartmentID);
                        dailySales.Add(dailySale);
                    }
                    else
                    {
                        exist.Total += transactionItem.ExtendedPrice;
                    }
                }
            }
        }

        /// <summary>
        /// Calculate item quantity if has KitItem
        /// </summary>
        /// <param name="existUpdatingItem"></param>
        /// <param name="transactionItem"></param>
        /// <param name="updatingItemModels"></param>
        /// <param name="sellingQty"></param>
        /// <param name="purchaseHistoryEntry"></param>
        private void Post_CalculateQuantityKitItems(IUpdatingItem existUpdatingItem, ITransactionItem transactionItem, List<IUpdatingItem> updatingItemModels,
                                                    double sellingQty, PurchaseHistoryEntryModel purchaseHistoryEntry)
        {
            // On hand minus selling; zero or below means the kit is built from its components,
            // e.g. on hand 3 and selling 5 give -2.
            double temp = transactionItem.Item.Quantity - sellingQty;
            // After the components are updated, KitItem_PopulateSellingQty applies its own checks,
            // which use AvailableQuantity, before changing the purchase history entry.
            if (transactionItem.Item.ItemType == ItemType.KitItem && temp <= 0 &&
                transactionItem.KitItems != null && transactionItem.KitItems.Any())
            {
                // update the kit item quantity on list
                existUpdatingItem.Quantity = transactionItem.Item.Quantity;

                // update the quantity of included kit items
                foreach (IItem kitItem in transactionItem.KitItems)
                {
                    IUpdatingItem existUpdatingKitItem = updatingItemModels.SingleOrDefault(x => x.ID == kitItem.ID);
                    if (existUpdatingKitItem == null)
                    {
                        // add new
                        existUpdatingKitItem = new UpdatingItemModel(kitItem);

                        // A new component entry starts at the shortfall times KitQuantity, e.g. 2
                        // * 3 = 6; an existing entry, such as a component also sold on its own or
                        // used in another kit, has the same amount added.
                        existUpdatingKitItem.Quantity = Math.Abs(temp) * kitItem.KitQuantity;

                        updatingItemModels.Add(existUpdatingKitItem);
                    }
                    else
                    {
                        // update the quantity
                        existUpdatingKitItem.Quantity += (Math.Abs(temp) * kitItem.KitQuantity);
                    }
                }

                // update the selling Quantity
                KitItem_PopulateSellingQty(purchaseHistoryEntry, sellingQty);
            }
        }


        /// <summary>
        /// Builds an error record and attaches errorData serialized as XML, or as JSON if that
        /// throws; if both throw, ErrorData stays unset and no exception escapes.
        /// </summary>
        private RHException CreateRHException(string message, string exception, object errorData = null)
        {
            RHException model = new RHException();
            model.ErrorMessage = message;
            model.Exception = exception;
            if (errorData != null)
            {
                try
                {
                    ExtendedXmlSerializer.ExtendedXmlSerializer oxml = new ExtendedXmlSerializer.ExtendedXmlSerializer();
                    model.ErrorData = oxml.Serialize(errorData);
                }
                catch
                {
                    try
                    {
                        model.ErrorData = Newtonsoft.Json.JsonConvert.SerializeObject(errorData);
                    }
                    catch
                    {
                        //----NOTHING
                    }
                }
            }
            //--- POSSIBLE DEADLOCKED EXCEPTION, DONT ADD THE LOG....
            if (!model.ToString().ToLower().Contains("deadlocked"))
            {
                // Logging is skipped when the record's text contains "deadlocked" in any letter
                // case; PostFail and the return happen either way.
                Logger.WriteRHException(model);
            }
            ConnectionHelper.Instance.PostFail(model);
            return model;
        }

        #endregion
    }
}
