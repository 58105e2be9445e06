/*
 * Posts the pick-up of items from a recalled order. It recomputes totals for the picked-up
 * quantities, updates the recalled order and its entries, records the picked-up lines as a sale,
 * and rolls the amounts into the current batch. Order_PostRecalledForPickUpPartial first builds
 * everything in memory: order entries, tender totals, purchase-history and tax entries, item
 * quantity changes and voucher numbers. It then saves them in a fixed order inside one
 * ConnectionHelper posting scope, because later records need IDs and transaction numbers assigned
 * by earlier saves. A failed save throws an RHException, which the catch blocks turn into a false
 * result, except that failures whose text mentions a deadlock are rethrown as DeadlockedException.
 * Data is shared through the TransactionModel's own properties, such as TransactionItemCollection,
 * TenderEntryCollection, BatchCurrent and DailySalesList.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Transactions;
    using Core.Shared.BaseClasses;
    using Core.Shared.Contracts.Models;
    using Core.Shared.Enumerations;
    using Core.Shared.Extensions;
    using Core.Shared.Helpers.Database;
    using SelneRia.POS.Core.Model;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Models.Transaction.Factories;

    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// Post new order from recall for pick-up order
        /// </summary>
        /// <returns>Returns true if post succeeded, otherwise false</returns>
        private async Task<Tuple<bool, RHException>> Order_PostRecalledForPickUpPartial()
        {
            // Holds the message for the RHException thrown by a failed save below, and is reset to
            // empty once the post completes.
            var errorMessage = string.Empty;

            // Save order then order entry.
            try
            {
                // Raises the processing-dialog event before any work is done; each of the catch
                // blocks below raises OnTransactionEvent_PostFailed instead of a completion event.
                this.OnTransactionEvent_InvokeProcessingDialog();

                // Captures the tendered total before posting; this captured value is what gets
                // added to the batch's TotalTendered near the end.
                var totalTendered = this.Transaction_TotalTendered;

                // Runs before any totals or entries are built from TransactionItemCollection, so
                // every loop below works on the collection as it stands after this call.
                this.RemoveDeletedOrderEntryForSavingRecall();

                // ###CONCURRENCY CONTROL### //
                this.BatchCurrent = this.Batch_GetCurrentOpenBatch();
                // The batch number is read once and reused for tender totals, the purchase
                // history, the order history, tender entries and tax totals, so all records of
                // this post land in the same batch.
                var batchNumber = this.BatchCurrent.BatchNumber;

                // ########################### //
                var change = Math.Round(this.Transaction_Change, GlobalParameters.PriceDecimalRound) * -1;

                // Comment can't be null
                if (string.IsNullOrWhiteSpace(this.Transaction_Comment))
                {
                    // A null or whitespace-only comment is replaced by an empty string because the
                    // order, the purchase history and the order history all copy this value.
                    this.Transaction_Comment = "";
                }

                if (string.IsNullOrWhiteSpace(this.Transaction_ReferenceNumber))
                {
                    // The same rule applies to the reference number, which is copied to the order
                    // and to the purchase history.
                    this.Transaction_ReferenceNumber = "";
                }

                // This configuration is fetched from the service provider only when it is
                // registered, and only the back-order deposit calculation below reads it;
                // this.Configuration is a separate object used everywhere else.
                IConfiguration configuration = null;
                if (this.serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configuration = (IConfiguration)this.serviceProvider.GetService(typeof(IConfiguration));
                }

                if (this.RecallTransaction == null)
                {
                    // Ensures RecallTransaction is not null for the rest of the post.
                    this.RecallTransaction = new PurchaseHistoryModel();
                }

                // These four lists gather pending changes across all the loops: item quantity
                // updates, inventory offline rows, inventory transfer log rows and voucher seed
                // numbers. They are written together near the end of the posting scope.
                var updatingItemModels = new List<IUpdatingItem>();
                var insertingInventoryOfflineModels = new List<IInventoryOffline>();
                var insertingInventoryTransferLogModels = new List<IInventoryTransferLog>();
                var updatingVoucherFormatNumber = new List<IVoucherFormatNumber>();

                // The recalled order object is cast and updated in place, so the changes below are
                // made on the same object the model holds in Order_RecbraneNiader.
                var order = (OrderModel)this.Order_RecbraneNiader;
                // Check if Bill To has customer has been change.
                if (this.Customer != null && this.Customer.ShipTo != null && this.Customer.SetShipToManually)
                {
                    // A ship-to chosen manually on the customer overrides the order's ship-to; the
                    // same check is repeated later for the purchase history.
                    order.ShipToID = this.Customer.ShipTo.ID;
                }

                // The deposit and pick-up totals stay zero unless the tax system is VatTax or
                // Simple, because the switch below has no other cases.
                var currentDepositRedeemed = 0.00M;
                var currentDepositPayment = 0.00M;
                var totalPickup = 0.00M;
                // Cost of goods counts only picked-up items, as unit cost times pick-up quantity;
                // for example, cost 4.00 with 3 picked up adds 12.00. The sum is added to the
                // batch's CostOfGoods.
                var cogs =
                    this.TransactionItemCollection.Where(x => x.IsPickUp)
                        .Sum(ti => (ti.Cost * (decimal)ti.PickUpQuantity));
                // Each picked-up item's tax is recalculated for its pick-up quantity. This happens
                // before the recalculated tax total on the next statement and before the per-item
                // TaxAmountForSingleItem values read below.
                foreach (var transactionItem in this.TransactionItemCollection.Where(x => x.IsPickUp))
                {
                    transactionItem.CalculateItemSalesTaxWithQuantity(transactionItem.PickUpQuantity);
                }
                // salesTaxTotal becomes the purchase history's SalesTax and the amount added to
                // batch tax. It is also subtracted from totalPickup to give subTotal.
                var salesTaxTotal = this.ReCalculateTransactionSalesTaxTotalsCollectionForPickupOrder(true);
                // Discount is summed over picked-up lines only; it is added to the batch and
                // passed to the customer update after posting.
                var discountTotal = this.TransactionItemCollection.Where(x => x.IsPickUp).Sum(ti => ti.Discount);

                // Under VAT each unit is valued at effective price plus its tax, and under Simple
                // at effective price alone; price 10.00, tax 1.00 and QuantityRedeem 2 give 22.00
                // under VAT and 20.00 under Simple. The redeemed deposit covers picked-up recalled
                // lines. The deposit payment covers lines not picked up, by Quantity minus
                // QuantityOnOrder. totalPickup covers picked-up lines by PickUpQuantity.
                switch (this.Configuration.TaxSystem)
                {
                    case TaxSystem.VatTax:
                        currentDepositRedeemed = this.TransactionItemCollection.Where(x => x.IsRecallOrderItem
                                && x.IsPickUp).Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityRedeem);
                        currentDepositPayment = this.TransactionItemCollection.Where(x => !x.IsPickUp).Sum(ti => ((ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)(ti.Quantity - ti.QuantityOnOrder)));
                        totalPickup = this.TransactionItemCollection.Where(x => x.IsPickUp).Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.PickUpQuantity);
                        break;
                    case TaxSystem.Simple:
                        currentDepositRedeemed = this.TransactionItemCollection.Where(x => x.IsRecallOrderItem
                                && x.IsPickUp).Sum(ti => ti.EffectivePrice * (decimal)ti.QuantityRedeem);
                        currentDepositPayment = this.TransactionItemCollection.Where(x => !x.IsPickUp).Sum(ti => ti.EffectivePrice * (decimal)(ti.Quantity - ti.QuantityOnOrder));
                        totalPickup = this.TransactionItemCollection.Where(x => x.IsPickUp).Sum(ti => ti.EffectivePrice * (decimal)ti.PickUpQuantity);
                        break;
                }

                // subTotal is the pre-tax pick-up value; for example, totalPickup 110.00 with tax
                // 10.00 gives 100.00. It feeds the batch's Sales or Returns.
                var subTotal = totalPickup - salesTaxTotal;
                // Work orders and layaways scale both deposit amounts by their configured
                // percentage, rounded to PriceDecimalRound places; for example, 200.00 redeemed at
                // 25 percent becomes 50.00.
                if (this.Transaction_TransactionType == TransactionType.WorkOrder
                    || this.Transaction_TransactionType == TransactionType.Layaway)
                {
                    var percentage = this.Configuration.LayawayDeposit;
                    if (this.Transaction_TransactionType == TransactionType.WorkOrder)
                    {
                        percentage = this.Configuration.WorkOrderDeposit;
                    }

                    currentDepositRedeemed = Math.Round(((currentDepositRedeemed * (decimal)percentage) / 100), GlobalParameters.PriceDecimalRound);
                    currentDepositPayment = Math.Round(((currentDepositPayment * (decimal)percentage) / 100), GlobalParameters.PriceDecimalRound);
                }
                else if (this.Transaction_TransactionType == TransactionType.Back)
                {
                    // Back orders use BackorderDeposit from the service-provider configuration
                    // rather than from this.Configuration, with the same percentage and rounding.
                    currentDepositRedeemed = Math.Round(((currentDepositRedeemed * (decimal)configuration.BackorderDeposit) / 100), GlobalParameters.PriceDecimalRound);
                    currentDepositPayment = Math.Round(((currentDepositPayment * (decimal)configuration.BackorderDeposit) / 100), GlobalParameters.PriceDecimalRound);
                }

                // An overridden deposit replaces the percentage result for the redeemed amount
                // only: it becomes the negated pick-up total deposit, so 30.00 becomes -30.00.
                if (this.Order_RecbraneNiader.DepositOverride)
                {
                    currentDepositRedeemed = this.Order_PickupTotalDeposit * -1;
                }

                // currentDeposit is the pick-up total deposit unchanged; it is added to the
                // order's Deposit and becomes the order history's DeltaDeposit.
                var currentDeposit = this.Order_PickupTotalDeposit;

                // Collects one running total per sales tax ID from the tax entries built later;
                // each total becomes a TaxTotalsModel on the purchase history.
                var transactionSalesTaxTotalsCollection = new List<ITransactionSalesTax>();

                // The recalled order takes the current transaction's comment, reference, type,
                // customer, sales rep and totals; a missing customer or sales rep is stored as 0.
                order.Comment = this.Transaction_Comment;
                order.ReferenceNumber = this.Transaction_ReferenceNumber;
                order.Type = this.Transaction_TransactionType;
                order.CustomerID = this.Customer == null ? 0 : this.Customer.ID;
                // The due date is overwritten only when one was set; otherwise the order keeps its
                // existing date.
                if (this._dueDate.HasValue)
                {
                    order.ExpirationOrDueDate = this._dueDate.Value;
                }

                // Deposit accumulates, so each partial pick-up adds its deposit to whatever the
                // order already holds.
                order.Deposit += currentDeposit;
                order.Tax = this.Transaction_SalesTaxTotal;
                order.Total = this.Transaction_Total;
                order.LastUpdated = DateTime.Now;
                // Both collections start empty so the order carries only the entries and tender
                // totals built by this post; they are filled below and saved from there.
                order.OrderEntryCollection = new ObservableCollection<IOrderEntry>();
                order.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();
                order.SalesRepID = this.SalesRep != null ? this.SalesRep.ID : 0;
                // The order's DepositOverride takes the model's IsOverrideDeposit flag, whereas
                // the redeemed-deposit check above read the flag already stored on the order.
                order.DepositOverride = this.IsOverrideDeposit;

                // Change is the negated, rounded transaction change; for example,
                // Transaction_Change 5.456 at two decimals gives -5.46. It is recorded against the
                // default tender. For a foreign tender, Amount holds the converted value while
                // AmountForeign keeps the raw change.
                var changeTenderModel = new TenderEntryModel();
                var changeTender = this.Tender_GetDefaultTender();
                changeTenderModel.Tender = changeTender;
                changeTenderModel.TenderID = changeTender.ID;
                changeTenderModel.Description = changeTender.Description;
                changeTenderModel.Amount = change;
                changeTenderModel.AmountForeign = change;
                if (changeTenderModel.Tender.IsForeign)
                {
                    changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                }

                // GROUP BY tender entry by tender id
                var groupedTenderEntryModels = new List<ITenderEntry>();
                // Tender entries with the same TenderID are merged into one copy whose Amount is
                // their sum; for example, entries of 10.00 and 15.00 for one tender become one
                // entry of 25.00. The copies feed only the tender totals, and the original entries
                // are the ones saved later.
                foreach (var tenderEntries in this.TenderEntryCollection.GroupBy(x => x.TenderID))
                {
                    var tenderEntry = tenderEntries.First();
                    var tempTenderEntry = new TenderEntryModel();
                    tempTenderEntry.CopyFrom(tenderEntry);
                    tempTenderEntry.Tender = tenderEntry.Tender;
                    tempTenderEntry.Batch = tenderEntry.Batch;
                    tempTenderEntry.PurchaseHistory = tenderEntry.PurchaseHistory;
                    tempTenderEntry.Amount = tenderEntries.Sum(x => x.Amount);

                    groupedTenderEntryModels.Add(tempTenderEntry);
                }

                // update Tender Totals
                var tenderTotalsCollectionCurrent = this.TenderTotals_GetCollectionByBatchNumber(batchNumber);
                // Each tender total of the current batch takes every merged entry with its
                // TenderID and a non-zero amount. Count rises by one, ShiftForeign gets the raw
                // amount, and Shift gets the amount converted to local currency when the tender is
                // foreign. The updated total is also added to the order's tender totals so that it
                // is saved later.
                foreach (TenderTotalsModel tenderTotals in tenderTotalsCollectionCurrent)
                {
                    foreach (var tenderEntry in groupedTenderEntryModels.Where(x => x.TenderID == tenderTotals.TenderID))
                    {
                        if (tenderEntry.Amount != 0)
                        {
                            tenderTotals.BatchNumber = batchNumber;
                            tenderTotals.Count++;
                            tenderTotals.ShiftForeign += tenderEntry.Amount;
                            if (tenderEntry.Tender.IsForeign)
                            {
                                tenderTotals.Shift += Math.Round(tenderEntry.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                            }
                            else
                            {
                                tenderTotals.Shift += tenderEntry.Amount;
                            }

                            order.TenderTotalsCollection.Add(tenderTotals);
                        }
                    }

                    // Calculate change and add tender entry if doesn't exist
                    if (change < 0 && changeTenderModel.TenderID == tenderTotals.TenderID)
                    {
                        // If change tender exists, do not add new
                        var tenderEntryChange = groupedTenderEntryModels.SingleOrDefault(x => x.Tender != null && (x.Tender.ID == changeTenderModel.TenderID) && x.Amount < 0);
                        // Change is posted to the default tender's total only when it is negative
                        // and no merged entry for that tender already has a negative amount, so
                        // change already present as an entry is not counted twice. Count is not
                        // incremented for change.
                        if (tenderEntryChange == null)
                        {
                            tenderTotals.BatchNumber = batchNumber;
                            tenderTotals.ShiftForeign += change;
                            if (changeTenderModel.Tender.IsForeign)
                            {
                                tenderTotals.Shift += Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                            }
                            else
                            {
                                tenderTotals.Shift += change;
                            }

                            order.TenderTotalsCollection.Add(tenderTotals);
                        }
                    }
                }

                // Check if any items are on hold.
                var closed = true;
                // The order closes only when every line's pick-up quantity covers its ordered
                // quantity; Quantity 5 with PickUpQuantity 3 leaves a balance of 2 and keeps the
                // order open. An empty item collection leaves it closed.
                foreach (var transactionItem in this.TransactionItemCollection)
                {
                    var balance = transactionItem.Quantity - transactionItem.PickUpQuantity;
                    closed = closed && balance <= 0;
                }

                // Order entries are rebuilt for picked-up lines and for lines that did not come
                // from the recall; recalled lines that are not being picked up get no entry in
                // this post's collection.
                foreach (var transactionItem in
                        this.TransactionItemCollection.Where(x => x.IsPickUp || !x.IsRecallOrderItem))
                {
                    // balance is what remains on order after this pick-up. onOrderQuantity is the
                    // part of the line not already on order; for example, Quantity 5 with
                    // QuantityOnOrder 3 gives 2.
                    var balance = transactionItem.Quantity - transactionItem.PickUpQuantity;
                    var onOrderQuantity = transactionItem.Quantity - transactionItem.QuantityOnOrder;

                    // Add new order entry
                    var orderEntry = this.OrderEntry_GetByID((transactionItem.OrderEntryID));
                    // No stored entry for the line's OrderEntryID means the line is new to the
                    // order, so its full quantity is added to the item's QuantityCommitted unless
                    // this is a customer order or a conversion to work order. An existing entry
                    // commits only its onOrderQuantity, and only when that is positive.
                    if (orderEntry == null)
                    {
                        orderEntry = new OrderEntryModel();

                        orderEntry.TransactionTime = DateTime.Now;

                        // Update orderModel.QuantityCommitted
                        var itemModel = updatingItemModels.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                        // One UpdatingItemModel is kept per item ID, so several lines for the same
                        // item add to the same pending commitment; since models are added only
                        // when none is found, SingleOrDefault never sees duplicates.
                        if (itemModel == null)
                        {
                            itemModel = new UpdatingItemModel(transactionItem.Item);
                            if (this.Transaction_TransactionType != TransactionType.CustomerOrder && !this._order_IsConvertingToWorkOrder)
                            {
                                itemModel.QuantityCommitted = (double)(float)transactionItem.Quantity;
                            }

                            updatingItemModels.Add(itemModel);
                        }
                        else
                        {
                            if (this.Transaction_TransactionType != TransactionType.CustomerOrder && !this._order_IsConvertingToWorkOrder)
                            {
                                itemModel.QuantityCommitted += (float)transactionItem.Quantity;
                            }
                        }
                    }
                    else if (onOrderQuantity > 0)
                    {
                        var itemModel = updatingItemModels.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                        if (itemModel == null)
                        {
                            itemModel = new UpdatingItemModel(transactionItem.Item);
                            if (this.Transaction_TransactionType != TransactionType.CustomerOrder && !this._order_IsConvertingToWorkOrder)
                            {
                                itemModel.QuantityCommitted = onOrderQuantity;
                            }

                            updatingItemModels.Add(itemModel);
                        }
                        else
                        {
                            if (this.Transaction_TransactionType != TransactionType.CustomerOrder && !this._order_IsConvertingToWorkOrder)
                            {
                                itemModel.QuantityCommitted += onOrderQuantity;
                            }
                        }
                    }

                    orderEntry.TransactionItem = transactionItem;
                    orderEntry.Comment = transactionItem.Comment;
                    orderEntry.OrderID = order.ID;
                    // QuantityOnOrder is clamped at zero. QuantityRTD accumulates picked-up
                    // quantity across partial pick-ups, so a stored 2 plus a pick-up of 3 gives 5.
                    orderEntry.QuantityOnOrder = balance <= 0 ? 0.0 : balance;
                    orderEntry.QuantityRTD += transactionItem.PickUpQuantity;
                    orderEntry.Description = transactionItem.CurrentDescription;
                    orderEntry.ExtendedDescription = transactionItem.ExtendedDescription;
                    orderEntry.LastUpdated = DateTime.Now;
                    // Cost and price fields come from the current item and line, so the stored
                    // entry reflects their values at this pick-up.
                    orderEntry.Cost = transactionItem.Item.Cost;
                    orderEntry.FullPrice = transactionItem.Price;
                    orderEntry.StoreID = order.StoreID;

                    orderEntry.ItemID = transactionItem.Item.ID;
                    orderEntry.Price = transactionItem.EffectivePrice;
                    orderEntry.BasePrice = transactionItem.BasePrice;
                    orderEntry.PriceSource = transactionItem.PriceSource;
                    orderEntry.SalesRepID = transactionItem.SalesRep != null ? transactionItem.SalesRep.ID : 0;
                    // Taxable is stored as 1 or 0 on the order entry, while the purchase-history
                    // entry below stores the boolean itself.
                    orderEntry.Taxable = transactionItem.IsTaxed ? 1 : 0;
                    orderEntry.Comment = transactionItem.Comment;
                    orderEntry.DiscountReasonCodeID = transactionItem.DiscountReasonCode != null ? transactionItem.DiscountReasonCode.ID : 0;
                    orderEntry.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null ? transactionItem.ReturnReasonCode.ID : 0;
                    orderEntry.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode != null ? transactionItem.TaxChangeReasonCode.ID : 0;
                    orderEntry.IsAddMoney = false;
                    orderEntry.VoucherID = 0;
                    // IsRecallWorkOrder marks entries whose line came from the recalled order.
                    orderEntry.IsRecallWorkOrder = transactionItem.IsRecallOrderItem;

                    order.OrderEntryCollection.Add(orderEntry);
                }

                // The closed flag computed above is set just before the order is saved.
                order.Closed = closed;
                OrderHistoryModel orderHistory = null;

                // Every save from here to the journal runs inside this posting scope; StopDefer is
                // called within it only when the order history was created.
                using (ConnectionHelper.Instance.StartPosting(true))
                {
                    // The order is saved before its entries, and each entry's stored ID is written
                    // back to its transaction item after its own save. A failed save throws an
                    // RHException, which the catch below returns as a false result.
                    var resultOrderSave = await OrderFactory.Instance.SaveAsync(order);
                    if (!resultOrderSave.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDER_MESSAGE + resultOrderSave.Item2;
                        throw this.CreateRHException(
                            errorMessage,
                            resultOrderSave.Item2,
                            order);
                    }

                    var resultOrderEntrySave = new Tuple<bool, string>(true, string.Empty);
                    foreach (var orderEntry in order.OrderEntryCollection)
                    {
                        resultOrderEntrySave = await OrderEntryFactory.Instance.SaveAsync(orderEntry);
                        if (!resultOrderEntrySave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE + resultOrderEntrySave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultOrderEntrySave.Item2,
                                orderEntry);
                        }

                        // Writes the stored entry ID back onto the line, linking it to its order
                        // entry.
                        orderEntry.TransactionItem.OrderEntryID = orderEntry.ID;
                    }

                    // A new purchase history records only the picked-up lines as a sale, with
                    // Total set to totalPickup and SalesTax to salesTaxTotal. Its
                    // TransactionNumber is read back only after the save further down.
                    var purchaseHistoryModel = new PurchaseHistoryModel();
                    purchaseHistoryModel.StoreID = this.Configuration.StoreID;
                    // Check if Bill To has customer has been change.
                    if (this.Customer != null && this.Customer.ShipTo != null && this.Customer.SetShipToManually)
                    {
                        purchaseHistoryModel.ShipToID = this.Customer.ShipTo.ID;
                    }

                    purchaseHistoryModel.BatchNumber = batchNumber;
                    purchaseHistoryModel.Time = DateTime.Now;
                    purchaseHistoryModel.CustomerID = this.Customer != null ? this.Customer.ID : 0;
                    purchaseHistoryModel.CashierID = this.Cashier.ID;
                    purchaseHistoryModel.Total = totalPickup;
                    purchaseHistoryModel.SalesTax = salesTaxTotal;
                    purchaseHistoryModel.Comment = this.Transaction_Comment;
                    purchaseHistoryModel.ReferenceNumber = this.Transaction_ReferenceNumber;
                    purchaseHistoryModel.Status = Status.Active;
                    purchaseHistoryModel.ExchangeID = 0; // No exchanges allowed for recalled transactions
                    purchaseHistoryModel.ChannelType = this.Transaction_ChannelType;
                    // RecallID and RecallType link this sale to the recalled order it came from.
                    purchaseHistoryModel.RecallID = this.Order_RecbraneNiader.ID;
                    purchaseHistoryModel.RecallType = this.RecallType;
                    purchaseHistoryModel.TaxTotalsCollection = new ObservableCollection<ITaxTotals>();
                    // The live TenderEntryCollection is attached here rather than the merged
                    // copies built for the tender totals.
                    purchaseHistoryModel.TenderEntryCollection = this.TenderEntryCollection;
                    purchaseHistoryModel.PurchaseHistoryEntryCollection = new ObservableCollection<IPurchaseHistoryEntry>();
                    purchaseHistoryModel.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();

                    // Daily sales start from the pre-tax pick-up value; each picked-up non-kit
                    // line is then added through DailySales_Add, and the list is posted near the
                    // end.
                    this.DailySalesList = this.DailySales_Init(totalPickup - salesTaxTotal);

                    var currentTaxEntryCollection = new ObservableCollection<ITaxEntry>();
                    // Each picked-up line becomes one purchase-history entry with Quantity set to
                    // PickUpQuantity. Its ID stays 0 and its TransactionNumber holds the unsaved
                    // header's value until the entries are stamped after the header is saved.
                    foreach (var transactionItem in this.TransactionItemCollection.Where(x => x.IsPickUp))
                    {
                        var purchaseHistoryEntry = new PurchaseHistoryEntryModel();
                        purchaseHistoryEntry.TransactionItem = transactionItem;
                        purchaseHistoryEntry.ID = 0;
                        purchaseHistoryEntry.TransactionTime = DateTime.Now;
                        purchaseHistoryEntry.Commission = transactionItem.Commission;
                        // Calculate cost on pick up
                        purchaseHistoryEntry.Cost = transactionItem.Item.Cost;
                        purchaseHistoryEntry.FullPrice = transactionItem.Price;
                        purchaseHistoryEntry.BasePrice = transactionItem.BasePrice;
                        purchaseHistoryEntry.StoreID = purchaseHistoryModel.StoreID;
                        purchaseHistoryEntry.TransactionNumber = purchaseHistoryModel.TransactionNumber;

                        purchaseHistoryEntry.ItemID = transactionItem.Item.ID;
                        purchaseHistoryEntry.Price = transactionItem.EffectivePrice;
                        purchaseHistoryEntry.PriceSource = transactionItem.PriceSource;
                        purchaseHistoryEntry.Quantity = transactionItem.PickUpQuantity;
                        purchaseHistoryEntry.SalesRepID = transactionItem.SalesRep != null ? transactionItem.SalesRep.ID : 0;
                        purchaseHistoryEntry.Taxable = transactionItem.IsTaxed;
                        purchaseHistoryEntry.Comment = transactionItem.Comment;
                        purchaseHistoryEntry.DiscountReasonCodeID = transactionItem.DiscountReasonCode != null ? transactionItem.DiscountReasonCode.ID : 0;
                        purchaseHistoryEntry.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null ? transactionItem.ReturnReasonCode.ID : 0;
                        purchaseHistoryEntry.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode != null ? transactionItem.TaxChangeReasonCode.ID : 0;
                        if (transactionItem.IsTaxed)
                        {
                            // The entry's sales tax is the per-unit tax times the picked-up
                            // quantity, so 0.80 times 3 gives 2.40; untaxed lines leave SalesTax
                            // at its default.
                            purchaseHistoryEntry.SalesTax = transactionItem.TaxAmountForSingleItem * (decimal)transactionItem.PickUpQuantity;
                        }

                        purchaseHistoryEntry.QuantityDiscountID = transactionItem.QuantityDiscount != null ? transactionItem.QuantityDiscount.ID : 0;
                        purchaseHistoryEntry.ItemType = transactionItem.Item.ItemType;
                        purchaseHistoryEntry.ComputedQuantity = 0.00;
                        purchaseHistoryEntry.IsAddMoney = false;
                        purchaseHistoryEntry.VoucherID = 0;
                        purchaseHistoryEntry.TaxEntryCollection = new ObservableCollection<ITaxEntry>();
                        purchaseHistoryEntry.Serial = transactionItem.Serial;
                        // A serial on the line supplies DetailID here; DetailID is set again from
                        // the serial after the entries are saved.
                        if (purchaseHistoryEntry.Serial != null)
                        {
                            purchaseHistoryEntry.DetailID = purchaseHistoryEntry.Serial.ID;
                        }

                        purchaseHistoryEntry.ExtendedDescription = transactionItem.ExtendedDescription;

                        #region Add Money

                        // Use total voucher amount. Include amount in tender
                        // Update Voucher Model
                        if (transactionItem.Item.ItemType == ItemType.StoreValue)
                        {
                            // A stored-value line without a voucher gets a new voucher whose
                            // balance is the line's extended price. A line that already has a
                            // voucher adds the extended price to its balance instead, so 50.00
                            // plus 20.00 gives 70.00.
                            if (transactionItem.Voucher == null)
                            {
                                var voucherModel = new Voucher
                                {
                                    VoucherEntries = new ObservableCollection<IVoucherEntry>(),
                                    Balance = transactionItem.ExtendedPrice,
                                    ExpirationDate = transactionItem.Voucher_ExpirationDate,
                                    ItemID = transactionItem.Item.ID,
                                    Number = transactionItem.Voucher_Number,
                                    StoreID = this.Configuration.StoreID,
                                    IsGlobalvoucher = transactionItem.Item.IsGlobalvoucher
                                };

                                transactionItem.Voucher = voucherModel;

                                // Only a pending serial on an item with a format number gets a
                                // generated number, which is written to both the serial and the
                                // voucher. The branch reads Serial.IsPending, so every new-voucher
                                // line is expected to carry a serial.
                                if (purchaseHistoryEntry.Serial.IsPending)
                                {
                                    if (transactionItem.Item.VoucherFormatNumber != null)
                                    {
                                        // Formating Voucher
                                        var defaultFormat = transactionItem.Item.NumberFormat.Replace("#", "0");
                                        // Each # in the item's NumberFormat becomes 0 and a
                                        // leading space is added; format #### thus becomes a space
                                        // followed by 0000, seed 42 formats as a space plus 0042,
                                        // and the trim leaves 0042.
                                        defaultFormat = " " + defaultFormat;

                                        // Global vouchers with HasMELDADEXCentralExtension set
                                        // take their number from the line's GV_SeedNumber and
                                        // advance no stored seed.
                                        if (voucherModel.IsGlobalvoucher && HasMELDADEXCentralExtension)
                                        {
                                            purchaseHistoryEntry.Serial.SerialNumber = voucherModel.Number = transactionItem.GV_SeedNumber.ToString(defaultFormat).Trim(' ');
                                        }
                                        else
                                        {
                                            // Other vouchers draw from the item's
                                            // VoucherFormatNumber, cached per item ID in
                                            // updatingVoucherFormatNumber. Two new vouchers for
                                            // the same item therefore get consecutive numbers,
                                            // such as 42 and 43, and the advanced seeds are saved
                                            // later.
                                            var voucherFormatNumber = updatingVoucherFormatNumber
                                                .FirstOrDefault(x => x.ItemID == transactionItem.Item.ID);
                                            if (voucherFormatNumber == null)
                                            {
                                                voucherFormatNumber = transactionItem.Item.VoucherFormatNumber;
                                                updatingVoucherFormatNumber.Add(voucherFormatNumber);
                                            }

                                            purchaseHistoryEntry.Serial.SerialNumber = voucherModel.Number = voucherFormatNumber.SeedNumber.ToString(defaultFormat).Trim(' ');
                                            voucherFormatNumber.SeedNumber = voucherFormatNumber.SeedNumber + 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                transactionItem.Voucher.Balance += transactionItem.ExtendedPrice;
                            }

                            purchaseHistoryEntry.Voucher = transactionItem.Voucher;
                            purchaseHistoryEntry.VoucherID = transactionItem.Voucher.ID;
                            // IsAddMoney is true only when the voucher has a non-zero ID; the
                            // initializer of the new voucher built above sets no ID.
                            purchaseHistoryEntry.IsAddMoney = purchaseHistoryEntry.VoucherID != 0;
                        }

                        #endregion

                        purchaseHistoryModel.PurchaseHistoryEntryCollection.Add(
                            purchaseHistoryEntry);

                        // taxableAmount starts at the entry price, and under Simple the per-unit
                        // tax is subtracted, so 10.00 minus 0.80 gives 9.20. A zero result skips
                        // tax entries for the line.
                        var taxableAmount = purchaseHistoryEntry.Price;
                        if (this.Configuration.TaxSystem == TaxSystem.Simple)
                        {
                            taxableAmount = purchaseHistoryEntry.Price - (decimal)transactionItem.TaxAmountForSingleItem;
                        }

                        if (taxableAmount != 0)
                        {
                            // get tax
                            if (transactionItem.TransactionSalesTaxCollection != null && transactionItem.TransactionSalesTaxCollection.Any())
                            {
                                // Build tax entries for each tax item.
                                foreach (var transactionSalesTax in transactionItem.TransactionSalesTaxCollection)
                                {
                                    // When computed sales-tax lines exist, one tax entry is made
                                    // per line. Its tax is prorated by PickUpQuantity over
                                    // Quantity, rounded to seven places, so picking 2 of 3
                                    // multiplies the amount by 0.6666667. TaxableAmount is the
                                    // taxable unit amount times PickUpQuantity, at price
                                    // precision.
                                    var taxEntry = new TaxEntryModel();

                                    taxEntry.StoreID = purchaseHistoryModel.StoreID;
                                    taxEntry.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                                    taxEntry.SalesTax = transactionSalesTax.SalesTax;
                                    taxEntry.Tax = transactionSalesTax.Amount *
                                                   (decimal)Math.Round(transactionItem.PickUpQuantity / transactionItem.Quantity, 7, MidpointRounding.AwayFromZero);
                                    taxEntry.TaxableAmount = Math.Round((taxableAmount * (decimal)transactionItem.PickUpQuantity), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                    taxEntry.TaxID = transactionSalesTax.SalesTax.ID;
                                    // TransactionEntryID here is the entry's ID before the entry
                                    // is saved; it is overwritten with the stored ID after the
                                    // purchase-history entry save.
                                    taxEntry.TransactionEntryID = purchaseHistoryEntry.ID;

                                    purchaseHistoryEntry.TaxEntryCollection.Add(taxEntry);
                                    currentTaxEntryCollection.Add(taxEntry);

                                    // Check if tax exists
                                    var transactionSalesTax2 = transactionSalesTaxTotalsCollection.FirstOrDefault(
                                        x => x.SalesTax.ID == transactionSalesTax.SalesTax.ID);
                                    // An existing running total for this sales tax ID gains the
                                    // entry's tax; otherwise a new total starts with it. These
                                    // totals become the tax totals saved later.
                                    if (transactionSalesTax2 != null)
                                    {
                                        transactionSalesTax2.Amount += taxEntry.Tax;
                                    }
                                    else
                                    {
                                        transactionSalesTaxTotalsCollection.Add(new TransactionSalesTax { Amount = taxEntry.Tax, SalesTax = transactionSalesTax.SalesTax });
                                    }
                                }
                            }
                            else
                            {
                                // Without computed tax lines, zero-tax placeholder entries are
                                // written instead: one per sales tax ID in the item's tax group,
                                // or a single entry with tax ID 0 when that group is missing.
                                var taxIDs = new List<int>();

                                if (transactionItem.Item != null && transactionItem.Item.ItemTax != null && transactionItem.Item.ItemTax.SalesTaxCollection != null)
                                {
                                    taxIDs = transactionItem.Item.ItemTax.SalesTaxCollection.Select(x => x.ID).ToList();
                                }
                                else
                                {
                                    taxIDs.Add(0);
                                }

                                foreach (var taxID in taxIDs)
                                {
                                    var taxEntry = new TaxEntryModel();

                                    taxEntry.StoreID = purchaseHistoryModel.StoreID;
                                    taxEntry.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                                    taxEntry.SalesTax = null;
                                    taxEntry.Tax = 0;
                                    if (this.Configuration.TaxSystem == TaxSystem.VatTax)
                                    {
                                        taxEntry.TaxableAmount = Math.Round((taxableAmount * (decimal)transactionItem.PickUpQuantity), 7, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        taxEntry.TaxableAmount = Math.Round((taxableAmount * (decimal)transactionItem.PickUpQuantity), 7, MidpointRounding.AwayFromZero);
                                    }
                                    taxEntry.TaxID = taxID;
                                    taxEntry.TransactionEntryID = purchaseHistoryEntry.ID;

                                    purchaseHistoryEntry.TaxEntryCollection.Add(taxEntry);
                                    currentTaxEntryCollection.Add(taxEntry);
                                }
                            }
                        }

                        // Add to updatingItemModels
                        if (transactionItem.Item != null && transactionItem.Item.ID != 0 && transactionItem.Item.ItemType != ItemType.Kit)
                        {
                            // Stock and commitment updates apply only to non-kit items with a
                            // non-zero ID; kit components are handled by
                            // Post_CalculateQuantityKitItems below. subBalance is what remains on
                            // order after this pick-up.
                            var subBalance = transactionItem.Quantity - transactionItem.PickUpQuantity;

                            // The item's pending update is reused when one was created while
                            // building order entries, so commitment added there and released here
                            // net out in one model.
                            var itemModel = updatingItemModels.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                            if (itemModel == null)
                            {
                                itemModel = new UpdatingItemModel(transactionItem.Item);
                                updatingItemModels.Add(itemModel);
                            }

                            if (this.Transaction_TransactionType != TransactionType.CustomerOrder)
                            {
                                if (!this._order_IsConvertingToWorkOrder)
                                {
                                    // Outside customer orders, commitment is released by the
                                    // picked-up quantity, but by no more than the ordered
                                    // quantity; Quantity 3 with PickUpQuantity 5 gives subBalance
                                    // -2 and releases only 3.
                                    if (subBalance >= 0)
                                    {
                                        itemModel.QuantityCommitted -= (float)transactionItem.PickUpQuantity;
                                    }
                                    else
                                    {
                                        itemModel.QuantityCommitted -= (float)transactionItem.Quantity;
                                    }
                                }
                                else
                                {
                                    // When converting to a work order, the remaining balance is
                                    // added to the commitment and nothing is released.
                                    itemModel.QuantityCommitted += subBalance;
                                }
                            }

                            // In customer order, the items were committed, not sold
                            // Also, on return they need to be committed again.
                            var dicItems = new Dictionary<IItem, double>();
                            // CheckItemParentChildQuantity fills dicItems with items and
                            // quantities for this pick-up. For each item, the adjustment is its
                            // current quantity minus that amount, so 10 in stock with 2 picked up
                            // gives 8; a new pending model takes that value, an existing one has
                            // it added, and LastSold is stamped.
                            this.CheckItemParentChildQuantity(itemModel.Item, transactionItem.PickUpQuantity, dicItems);

                            foreach (var item in dicItems.Keys)
                            {
                                var adjQty = item.Quantity - dicItems[item];
                                item.LastSold = DateTime.Now;
                                var updatingItemModel = updatingItemModels.SingleOrDefault(x => x.ID == item.ID);
                                if (updatingItemModel == null)
                                {
                                    updatingItemModel = new UpdatingItemModel(item);
                                    updatingItemModel.Quantity = adjQty;
                                    updatingItemModels.Add(updatingItemModel);
                                }
                                else
                                {
                                    updatingItemModel.Quantity += adjQty;
                                }
                            }

                            if (transactionItem.PriceSource == PriceSource.Buydown)
                            {
                                // Buydown pick-ups raise the pending buydown quantity but cap it
                                // at the item's buydown quantity, so 8 plus 4 against a limit of
                                // 10 stays at 10.
                                itemModel.BuydownQuantity += transactionItem.PickUpQuantity;
                                if (itemModel.BuydownQuantity > transactionItem.Item.BuydownQuantity)
                                {
                                    itemModel.BuydownQuantity = transactionItem.Item.BuydownQuantity;
                                }
                            }

                            // Calculating kit items
                            this.Post_CalculateQuantityKitItems(itemModel, transactionItem, updatingItemModels, transactionItem.PickUpQuantity, purchaseHistoryEntry);
                            // Daily sales gain only the lines that reach this non-kit block.
                            this.DailySales_Add(transactionItem, this.DailySalesList);
                        }
                    }

                    // check if it is pickup which finished the order
                    foreach (var transactionItem in this.TransactionItemCollection.Where(x => !x.IsPickUp))
                    {
                        // Lines not picked up still adjust commitment for non-service, non-kit
                        // items: outside customer orders PickUpQuantity is released, or the
                        // remaining balance is added when converting to a work order.
                        if (transactionItem.Item != null && transactionItem.Item.ID != 0 && transactionItem.Item.ItemType != ItemType.Service && transactionItem.Item.ItemType != ItemType.Kit)
                        {
                            var balance = transactionItem.Quantity - transactionItem.PickUpQuantity;
                            var itemModel = updatingItemModels.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                            if (itemModel == null)
                            {
                                itemModel = new UpdatingItemModel(transactionItem.Item);
                                updatingItemModels.Add(itemModel);
                            }

                            if (this.Transaction_TransactionType != TransactionType.CustomerOrder)
                            {
                                if (!this._order_IsConvertingToWorkOrder)
                                {
                                    itemModel.QuantityCommitted -= (float)transactionItem.PickUpQuantity;
                                }
                                else
                                {
                                    itemModel.QuantityCommitted += balance;
                                }
                            }
                        }
                    }

                    // calculate total by tax type
                    foreach (var transactionSalesTax in transactionSalesTaxTotalsCollection)
                    {
                        // Add Tax totals
                        var taxTotalsModel = new TaxTotalsModel();
                        // Each sales tax ID gets one tax total, rounded to price precision with
                        // midpoints away from zero and dated to today's date without a time.
                        taxTotalsModel.BatchNumber = purchaseHistoryModel.BatchNumber;
                        taxTotalsModel.SalesTax = transactionSalesTax.SalesTax;
                        taxTotalsModel.TaxID = transactionSalesTax.SalesTax.ID;
                        taxTotalsModel.Total = Math.Round(transactionSalesTax.Amount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        taxTotalsModel.Date = DateTime.Now.Date;
                        taxTotalsModel.StoreID = purchaseHistoryModel.StoreID;
                        purchaseHistoryModel.TaxTotalsCollection.Add(taxTotalsModel);
                    }

                    // INSERT OR UPDATE

                    var transactionNumber = 0;

                    // The purchase history is saved only when at least one line was picked up;
                    // otherwise transactionNumber stays 0 and the records after it carry 0.
                    if (purchaseHistoryModel.PurchaseHistoryEntryCollection.Any())
                    {
                        // Save Purchase History
                        // if the new Purchase History is saved, update the Order[i].TransactionNumber with the new Purchase History transaction number.
                        var resultPurchaseHistorySave = await PurchaseHistoryFactory.Instance.SaveAsync(purchaseHistoryModel);
                        if (!resultPurchaseHistorySave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE + resultPurchaseHistorySave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultPurchaseHistorySave.Item2,
                                purchaseHistoryModel);
                        }

                        // The header save supplies the transaction number that every later record
                        // of this post is stamped with.
                        this.Transaction_Number = purchaseHistoryModel.TransactionNumber;
                        transactionNumber = purchaseHistoryModel.TransactionNumber;
                    }

                    // The order history and all remaining saves run only when transactionNumber is
                    // not -1.
                    if (transactionNumber != -1)
                    {
                        // NEW ORDER
                        // Create Order History
                        orderHistory = new OrderHistoryModel();
                        orderHistory.BatchNumber = batchNumber;
                        orderHistory.CashierID = this.Cashier.ID;
                        orderHistory.Comment = order.Comment;
                        orderHistory.Date = DateTime.Now;
                        // DeltaDeposit is the deposit added by this pick-up, the same amount added
                        // to the order's Deposit.
                        orderHistory.DeltaDeposit += currentDeposit;

                        orderHistory.OrderID = order.ID;
                        orderHistory.StoreID = order.StoreID;

                        // check if it one Purchase History saved, item.TransactionNumber should be the same with the new transaction number
                        orderHistory.TransactionNumber = transactionNumber;

                        // The order history is saved before the tenders so that its ID can be
                        // written onto each tender entry and onto the change entry.
                        var resultOrderHistorySave = await OrderHistoryFactory.Instance.SaveAsync(orderHistory);
                        if (!resultOrderHistorySave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE + resultOrderHistorySave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultOrderHistorySave.Item2,
                                orderHistory);
                        }

                        var orderHistoryID = orderHistory.ID;

                        // Update TransactionNumber and OrderHistoryID to TransactionHistoryNumber and OrderHistoryID
                        var tenderedEntryCollection = new List<ITenderEntry>();
                        // Only tenders with a non-zero amount are posted. AmountForeign keeps the
                        // raw amount, and a foreign tender's Amount is divided by its exchange
                        // rate and rounded to PriceOnDiscoutingDecimalRound places, so 100.00 at
                        // rate 1.25 becomes 80.00.
                        foreach (var tender in this.TenderEntryCollection)
                        {
                            if (tender.Amount != 0)
                            {
                                tender.AmountForeign = tender.Amount;

                                // Check if TenderEntry tender is foreign.
                                if (tender.Tender.IsForeign)
                                {
                                    tender.Amount = Math.Round(tender.Amount / (decimal)tender.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceOnDiscoutingDecimalRound);
                                }

                                tender.TransactionNumber = transactionNumber;
                                tender.OrderHistoryID = orderHistoryID;
                                tender.BatchNumber = batchNumber;
                                tender.Description = tender.Tender.Description;
                                tender.IsCreateNew = false;

                                tenderedEntryCollection.Add(tender);
                            }
                        }

                        // Save change tender to TenderEntryCollection
                        if (change != 0)
                        {
                            // Change is reapplied to the default-tender entry, which is then
                            // filled with empty or zero defaults. It is appended only when no
                            // posted entry for that tender already has a negative amount, the same
                            // rule used for the tender totals.
                            changeTenderModel.Amount = change;
                            changeTenderModel.AmountForeign = change;

                            // Check if TenderEntry tender is foreign.
                            if (changeTenderModel.Tender.IsForeign)
                            {
                                changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                            }

                            changeTenderModel.BatchNumber = batchNumber;
                            changeTenderModel.AccountHolder = "";
                            changeTenderModel.StoreID = Configuration.StoreID;
                            changeTenderModel.BankNumber = "";
                            changeTenderModel.BirthDate = null;
                            changeTenderModel.CashBackSurcharge = 0.00M;
                            changeTenderModel.CreditCardApprovalCode = "";
                            changeTenderModel.CreditCardExpiration = "";
                            changeTenderModel.CreditCardNumber = "";
                            changeTenderModel.DebitSurcharge = 0.00M;
                            changeTenderModel.DropPayoutID = 0;
                            changeTenderModel.IsCreateNew = false;
                            changeTenderModel.License = "";
                            changeTenderModel.OrderHistoryID = orderHistoryID;
                            changeTenderModel.PaymentID = 0;
                            changeTenderModel.RoundingError = 0.00M;
                            changeTenderModel.SerialNumber = "";
                            changeTenderModel.State = "";
                            changeTenderModel.TransitNumber = "";
                            changeTenderModel.VisaNetAuthorizationID = 0;
                            changeTenderModel.TransactionNumber = transactionNumber;

                            if (tenderedEntryCollection.SingleOrDefault(x => (x.Tender != null && (x.Tender.ID == changeTenderModel.TenderID) && x.Amount < 0)) == null)
                            {
                                tenderedEntryCollection.Add(changeTenderModel);
                            }
                        }

                        // Save PurchaseHistoryEntryCollection
                        var resultPurchaseHistoryEntrySave = new Tuple<bool, string>(true, string.Empty);

                        // For cascading delete.
                        foreach (var purchaseHistoryEntry in purchaseHistoryModel.PurchaseHistoryEntryCollection)
                        {
                            // Entries are saved one at a time so that each stored ID can be pushed
                            // onto its tax entries, transaction item, serial and voucher entry
                            // before those are saved.
                            purchaseHistoryEntry.TransactionNumber = transactionNumber;

                            resultPurchaseHistoryEntrySave = await PurchaseHistoryEntryFactory.Instance.SaveAsync(purchaseHistoryEntry);

                            // The ID is read right after the save, but it is used only when the
                            // save succeeded, since a failure throws on the next check.
                            var purchaseHistoryEntryId = purchaseHistoryEntry.ID;

                            if (!resultPurchaseHistoryEntrySave.Item1)
                            {
                                errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE + resultPurchaseHistoryEntrySave.Item2;
                                throw this.CreateRHException(
                                    errorMessage,
                                    resultPurchaseHistoryEntrySave.Item2,
                                    purchaseHistoryEntry);
                            }

                            foreach (var taxEntry in purchaseHistoryEntry.TaxEntryCollection)
                            {
                                taxEntry.TransactionEntryID = purchaseHistoryEntryId;
                                taxEntry.TransactionNumber = transactionNumber;
                            }

                            if (purchaseHistoryEntry.TransactionItem != null)
                            {
                                purchaseHistoryEntry.TransactionItem.TransactionEntryID = purchaseHistoryEntryId;
                            }

                            if (purchaseHistoryEntry.Serial != null)
                            {
                                // Serials on picked-up entries are marked sold and linked to the
                                // stored entry ID.
                                purchaseHistoryEntry.Serial.Status = SerialStatus.Sold;
                                purchaseHistoryEntry.Serial.TransactionEntryID = purchaseHistoryEntry.ID;
                                purchaseHistoryEntry.Serial.LastUpdated = DateTime.Now;
                                var resultSerialSave = await SerialFactory.Instance.SaveAsync(purchaseHistoryEntry.Serial);
                                if (!resultSerialSave.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE + resultSerialSave.Item2;
                                    throw this.CreateRHException(
                                        errorMessage,
                                        resultSerialSave.Item2,
                                        purchaseHistoryEntry.Serial);
                                }
                            }

                            if (purchaseHistoryEntry.Voucher != null)
                            {
                                // The voucher is saved first so its ID is available for the
                                // voucher entry, whose amount is price times quantity; 20.00 times
                                // 1 gives 20.00.
                                var resultVoucher = await VoucherFactory.Instance.SaveAsync(purchaseHistoryEntry.Voucher);
                                if (!resultVoucher.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHER_MESSAGE + resultVoucher.Item2;
                                    throw this.CreateRHException(
                                        errorMessage,
                                        resultVoucher.Item2,
                                        purchaseHistoryEntry.Voucher);
                                }

                                // Update Voucher Entry
                                IVoucherEntry voucherEntry = new VoucherEntry();
                                voucherEntry.Amount = purchaseHistoryEntry.Price * (decimal)purchaseHistoryEntry.Quantity;
                                voucherEntry.Date = DateTime.Now;
                                voucherEntry.StoreID = this.Configuration.StoreID;
                                voucherEntry.TenderEntryID = 0;
                                voucherEntry.TransactionEntryID = purchaseHistoryEntry.ID;
                                voucherEntry.TransactionNumber = transactionNumber;
                                voucherEntry.VoucherID = purchaseHistoryEntry.Voucher.ID;

                                var resultVoucherEntry = await VoucherEntryFactory.Instance.SaveAsync(voucherEntry);

                                if (!resultVoucherEntry.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHERENTRY_MESSAGE + resultVoucherEntry.Item2;
                                    throw this.CreateRHException(
                                        errorMessage,
                                        resultVoucherEntry.Item2,
                                        voucherEntry);
                                }
                            }
                        }

                        var hasSerial = false;
                        // A second pass over the saved entries sets DetailID from serials with a
                        // non-zero ID. It also queues inventory transfer log and offline rows,
                        // including kit and parent/child items, using the picked-up quantity.
                        foreach (var purchaseHistoryEntry in purchaseHistoryModel.PurchaseHistoryEntryCollection)
                        {
                            if (purchaseHistoryEntry.Serial != null && purchaseHistoryEntry.Serial.ID != 0)
                            {
                                purchaseHistoryEntry.DetailID = purchaseHistoryEntry.Serial.ID;
                                hasSerial = true;
                            }

                            // Prepare records for inventory transfer.
                            this.InventoryTransfer_AddLog(
                                    purchaseHistoryEntry,
                                    purchaseHistoryModel,
                                    insertingInventoryTransferLogModels,
                                    insertingInventoryOfflineModels);
                            this.InventoryTransferLog_AddKitItems(
                                    purchaseHistoryEntry,
                                    purchaseHistoryModel,
                                    insertingInventoryTransferLogModels,
                                    purchaseHistoryEntry.TransactionItem.PickUpQuantity,
                                    true);
                            this.InventoryTransferLog_AddParentChildItem(
                                    purchaseHistoryEntry,
                                    purchaseHistoryModel,
                                    insertingInventoryTransferLogModels,
                                    purchaseHistoryEntry.TransactionItem.PickUpQuantity);
                        }

                        if (hasSerial)
                        {
                            // DetailIDs are written back in one call, and only when at least one
                            // entry had a serial with an ID.
                            var resultPurchaseHistoryEntrySaveDetail = await PurchaseHistoryEntryFactory.Instance.SaveDetailIDAsync(
                                purchaseHistoryModel.PurchaseHistoryEntryCollection);
                            if (!resultPurchaseHistoryEntrySaveDetail.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE + resultPurchaseHistoryEntrySaveDetail.Item2;
                                throw this.CreateRHException(
                                    errorMessage,
                                    resultPurchaseHistoryEntrySaveDetail.Item2,
                                    null);
                            }
                        }

                        // Update Inventory model, ItemUpdate
                        var resultItemUpdateQuantity = ItemFactory.Instance.UpdateItemQuantity(updatingItemModels);
                        // All pending item quantity changes are written in one synchronous call; a
                        // failure carries the whole list in the exception.
                        if (!resultItemUpdateQuantity.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + resultItemUpdateQuantity.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultItemUpdateQuantity.Item2,
                                updatingItemModels);
                        }

                        // Offline and transfer-log rows take DetailID from their serials before
                        // saving. After a successful save they are appended to
                        // InventoryOfflineList and InventoryTransferLogList.
                        if (insertingInventoryOfflineModels.Any())
                        {
                            foreach (var inventoryOffline in insertingInventoryOfflineModels)
                            {
                                if (inventoryOffline.Serial != null)
                                {
                                    inventoryOffline.DetailID = inventoryOffline.Serial.ID;
                                }
                            }

                            var resultInventoryOfflineSave = await
                            InventoryOfflineFactory.Instance.SaveAsync(insertingInventoryOfflineModels);

                            if (!resultInventoryOfflineSave.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEINVENTORYOFFLINE_MESSAGE + resultInventoryOfflineSave.Item2;
                                throw this.CreateRHException(
                                    errorMessage,
                                    resultInventoryOfflineSave.Item2,
                                    insertingInventoryOfflineModels);
                            }

                            this.InventoryOfflineList.AddRange(insertingInventoryOfflineModels);
                        }

                        if (insertingInventoryTransferLogModels.Any())
                        {
                            foreach (var inventoryTransferLog in insertingInventoryTransferLogModels)
                            {
                                if (inventoryTransferLog.Serial != null)
                                {
                                    inventoryTransferLog.DetailID = inventoryTransferLog.Serial.ID;
                                }
                            }

                            // Save Inventory Transfer Log
                            var resultInventoryTransferLogSave = await
                            InventoryTransferLogFactory.Instance.SaveAsync(insertingInventoryTransferLogModels);

                            if (!resultInventoryTransferLogSave.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEINVENTORYTRANSFERLOG_MESSAGE + resultInventoryTransferLogSave.Item2;
                                throw this.CreateRHException(
                                    errorMessage,
                                    resultInventoryTransferLogSave.Item2,
                                    insertingInventoryTransferLogModels);
                            }

                            this.InventoryTransferLogList.AddRange(insertingInventoryTransferLogModels);
                        }

                        // Update voucher format number
                        var resultVoucherFormatNumberSave = await VoucherFormatNumberFactory.Instance.SaveAsync(updatingVoucherFormatNumber);
                        // Voucher seeds advanced above are saved together here; the list may be
                        // empty.
                        if (!resultVoucherFormatNumberSave.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + resultVoucherFormatNumberSave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultVoucherFormatNumberSave.Item2,
                                updatingVoucherFormatNumber);
                        }

                        // Save TaxEntryCollection
                        var insertingTaxEntryModels = new List<ITaxEntry>();
                        // Tax entries are saved only at this point, after each carries the stored
                        // purchase-history entry ID and the transaction number.
                        foreach (TaxEntryModel taxEntry in currentTaxEntryCollection)
                        {
                            insertingTaxEntryModels.Add(taxEntry);
                        }

                        var resultTaxEntrySave =
                            await TaxEntryFactory.Instance.SaveAsync(insertingTaxEntryModels);
                        if (!resultTaxEntrySave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETAXENTRY_MESSAGE + resultTaxEntrySave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultTaxEntrySave.Item2,
                                insertingTaxEntryModels);
                        }

                        // Save TaxTotalsCollection
                        var insertingOrUpdatingTaxTotalsModels = new List<ITaxTotals>();
                        // The tax totals built from the per-tax running totals are saved as one
                        // list.
                        foreach (TaxTotalsModel taxTotal in purchaseHistoryModel.TaxTotalsCollection)
                        {
                            insertingOrUpdatingTaxTotalsModels.Add(taxTotal);
                        }

                        var resultTaxTotalsSave =
                            await
                            TaxTotalsFactory.Instance.SaveAsync(
                                insertingOrUpdatingTaxTotalsModels);
                        if (!resultTaxTotalsSave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETAXTOTAL_MESSAGE + resultTaxTotalsSave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultTaxTotalsSave.Item2,
                                insertingOrUpdatingTaxTotalsModels);
                        }

                        // Save BatchCollection
                        var batchModel = this.BatchCurrent;
                        // The batch read at the start is updated in memory here and saved once
                        // below.
                        batchModel.LastUpdated = DateTime.Now;

                        // A non-negative pick-up counts as sales: Sales gains subTotal minus
                        // vouchers and SalesPlusTax gains totalPickup minus vouchers, so 110.00
                        // with 10.00 tax and no vouchers adds 100.00 and 110.00. A negative total
                        // adds subTotal to Returns without rounding.
                        if (totalPickup >= 0)
                        {
                            batchModel.Sales += Math.Round((subTotal - this.Transaction_TotalVouchers), GlobalParameters.PriceDecimalRound);
                            batchModel.Tax += Math.Round(salesTaxTotal, GlobalParameters.PriceDecimalRound);
                            batchModel.SalesPlusTax += Math.Round((totalPickup - this.Transaction_TotalVouchers), GlobalParameters.PriceDecimalRound);
                        }
                        else
                        {
                            batchModel.Returns += subTotal;
                            batchModel.Tax += salesTaxTotal;
                        }

                        // Account payments and commission are added whatever the pick-up total is.
                        batchModel.PaidOnAccount += this.AccountTender_Amount;
                        batchModel.Commission += this.Transaction_Commission;

                        // Work and back orders add the deposit figures to deposit made and
                        // redeemed. A layaway adds tendered plus the negative change to
                        // LayawayPaid, so 50.00 tendered with -5.00 change adds 45.00, and it adds
                        // totalPickup to LayawayClosed. Other types skip this step.
                        switch (this.Transaction_TransactionType)
                        {
                            case TransactionType.WorkOrder:
                            case TransactionType.Back:
                                batchModel.CustomerDepositMade += currentDepositPayment;
                                batchModel.CustomerDepositRedeemed += currentDepositRedeemed;
                                break;
                            case TransactionType.Layaway:
                                batchModel.LayawayPaid += (this.Transaction_TotalTendered + change);
                                batchModel.LayawayClosed += totalPickup;
                                break;
                        }

                        // Each post counts one customer; the totals use the tendered amount
                        // captured at the start and the negative change.
                        batchModel.CustomerCount++;
                        batchModel.TotalTendered += totalTendered;
                        batchModel.TotalChange += change;
                        batchModel.Discounts += discountTotal;
                        batchModel.CostOfGoods += cogs;
                        batchModel.Shipping += 0.00M;
                        batchModel.TenderRoundingError += this.Transaction_TenderRoundingError;
                        batchModel.DebitSurcharge += this.Transaction_DebitSurcharge;
                        batchModel.Vouchers += this.Transaction_TotalVouchers;
                        batchModel.CashBackSurcharge += this.Transaction_CashBackSurchargeTotal;

                        var resultBatchSave = await BatchFactory.Instance.SaveAsync(batchModel);
                        if (!resultBatchSave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEBATCH_MESSAGE + resultBatchSave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultBatchSave.Item2,
                                batchModel);
                        }

                        // For cascading delete
                        // Save TenderEntryCollection
                        var insertingTenderEntryModels = new List<ITenderEntry>();

                        // Tender entries are saved in TenderID order, each stamped again with the
                        // transaction number and the order-history ID.
                        foreach (TenderEntryModel tenderEntryModel in tenderedEntryCollection.OrderBy(x => x.TenderID))
                        {
                            // For cascading delete
                            tenderEntryModel.TransactionNumber = transactionNumber;
                            tenderEntryModel.OrderHistoryID = orderHistoryID;

                            insertingTenderEntryModels.Add(tenderEntryModel);
                        }

                        var resultTenderEntrySave =
                            await TenderEntryFactory.Instance.SaveAsync(insertingTenderEntryModels);
                        if (!resultTenderEntrySave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTTENDERENTRY_MESSAGE + resultTenderEntrySave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultTenderEntrySave.Item2,
                                insertingTenderEntryModels);
                        }

                        var voucherTender =
                            insertingTenderEntryModels.FirstOrDefault(x => (x.IsVoucherTender));
                        // When the first voucher tender has a voucher, Voucher_PostRedeem runs; a
                        // non-blank returned string is its error and aborts the post.
                        if (voucherTender != null)
                        {
                            if (voucherTender.Voucher != null)
                            {
                                var isSuccess = await this.Voucher_PostRedeem();
                                if (!string.IsNullOrWhiteSpace(isSuccess))
                                {
                                    throw this.CreateRHException(
                                        errorMessage,
                                        isSuccess,
                                        voucherTender);
                                }
                            }
                        }

                        // Save TenderTotalsCollection
                        var insertingOrUpdatingTenderTotalsModels = new List<ITenderTotals>();
                        // The tender totals gathered on the order during the tender-total step are
                        // saved in TenderID order.
                        foreach (var tenderTotalModel in order.TenderTotalsCollection.OrderBy(x => x.TenderID))
                        {
                            insertingOrUpdatingTenderTotalsModels.Add(tenderTotalModel);
                        }

                        var resultTenderTotalsSave =
                            await TenderTotalsFactory.Instance.SaveAsync(
                                insertingOrUpdatingTenderTotalsModels);
                        if (!resultTenderTotalsSave.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE + resultTenderTotalsSave.Item2;
                            throw this.CreateRHException(
                                errorMessage,
                                resultTenderTotalsSave.Item2,
                                insertingOrUpdatingTenderTotalsModels);
                        }

                        //Promotion - Update customer table
                        this.Customer_UpdateAfterPostedTransactionOrOrder(discountTotal, totalPickup);

                        //Daily Sales
                        var dailySalesResult = await this.DailySales_PostAsync(this.DailySalesList);
                        // After the customer is updated with the discount and pick-up totals,
                        // DailySales_PostAsync returns an error string; a non-blank string aborts
                        // the post.
                        if (!string.IsNullOrWhiteSpace(dailySalesResult))
                        {
                            throw this.CreateRHException(
                                errorMessage,
                                dailySalesResult,
                                this.DailySalesList);
                        }

                        // The item lookup collection is refreshed from the same pending item
                        // models written earlier.
                        this.UpdateItemLookupCollectionAfterPosted(updatingItemModels);
                    }

                    // The completion steps run only when the order history was created.
                    if (orderHistory != null)
                    {
                        // The journal record is a minimal purchase-history copy built from the
                        // order history, with the transaction number also used as its reference
                        // number.
                        var journalPurchaseHistoryModel = new PurchaseHistoryModel();
                        journalPurchaseHistoryModel.TransactionNumber = orderHistory.TransactionNumber;
                        journalPurchaseHistoryModel.BatchNumber = orderHistory.BatchNumber;
                        journalPurchaseHistoryModel.StoreID = orderHistory.StoreID;
                        journalPurchaseHistoryModel.Time = orderHistory.Date;
                        journalPurchaseHistoryModel.ReferenceNumber = orderHistory.TransactionNumber.ToString();
                        journalPurchaseHistoryModel.CashierID = orderHistory.CashierID;
                        journalPurchaseHistoryModel.CustomerID = this.Customer == null ? 0 : this.Customer.ID;

                        this.Transaction_Number = orderHistory.TransactionNumber;

                        errorMessage = string.Empty;

                        // StopDefer is called before any completion event is raised.
                        ConnectionHelper.Instance.StopDefer();

                        // Completion is raised twice: first with the transaction number as an
                        // order, then with the order ID and its own transaction type.
                        this.OnTransaction_PostCompleted(orderHistory.TransactionNumber, TransactionType.Order);

                        this.OnOrderEvent_Posted(order);
                        this.OnTransactionEvent_PostedAfter();

                        this.OnTransaction_PostCompleted(order.ID, this.Transaction_TransactionType);

                        // Finally, save the journaling records once post has finished.
                        this.Journal_Save(journalPurchaseHistoryModel, orderHistory.ID, false);
                    }
                }

                errorMessage = string.Empty;

                // Success returns true with no exception.
                return new Tuple<bool, RHException>(
                    true, null);
            }
            catch (TransactionAbortedException exta)
            {
                // A TransactionAbortedException whose text mentions being deadlocked is rethrown
                // as DeadlockedException and leaves this method instead of becoming a false
                // result. Other aborts return false with an RHException built from the full
                // exception text.
                this.OnTransactionEvent_PostFailed();

                if (exta.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(exta);
                }

                errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + exta;
                return new Tuple<bool, RHException>(
                    false,
                    this.CreateRHException(
                        errorMessage,
                        exta.ToString(),
                        this));
            }
            catch (RHException ex)
            {
                // RHExceptions thrown by the failed saves above arrive here and are returned
                // unchanged, unless their text mentions a deadlock.
                this.OnTransactionEvent_PostFailed();

                if (ex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(ex);
                }

                return new Tuple<bool, RHException>(
                    false,
                    ex);
            }
            catch (Exception ex)
            {
                // Any other exception follows the same pattern: the post-failed event is raised, a
                // deadlock is rethrown, and anything else becomes a false result wrapping the
                // exception text.
                this.OnTransactionEvent_PostFailed();

                if (ex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(ex);
                }

                errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + ex;
                return new Tuple<bool, RHException>(
                    false,
                    this.CreateRHException(
                        errorMessage,
                        ex.ToString(),
                        this));
            }
        }
    }
}
