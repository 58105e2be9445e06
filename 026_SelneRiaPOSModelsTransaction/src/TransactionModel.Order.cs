/*
 * Cancels an open order and posts the cancellation through a sequence of factory saves inside a
 * ConnectionHelper posting scope. Order_PostCancel closes the order and zeroes its totals and
 * entry quantities. It folds the tendered amounts and any change into the current batch's tender
 * totals. It then saves, in order, the order, its entries, item committed quantities, an order
 * history row, the batch, the tender entries and the tender totals. A failed save throws, and the
 * catch blocks at the end turn that into a (false, exception) result, except that deadlock errors
 * are rethrown as DeadlockedException.
 */
namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Models.Transaction.Factories;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System;
    using SelneRia.POS.Core.Model;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Collections.ObjectModel;
    using Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Enumerations;
    using Core.Shared.Extensions;
    using Core.Shared.Helpers.Database;

    public partial class TransactionModel
    {   
        /// <summary>
        /// keepingDeposit is added to the order's Deposit and, for customer orders and layaways, to
        /// the matching batch total. The method returns (true, null) on success and (false,
        /// exception) on a handled failure; deadlocks are thrown rather than returned.
        /// </summary>
        async private Task<Tuple<bool, RHException>> Order_PostCancel(decimal keepingDeposit = 0)
        {
            var errorMessage = string.Empty;
            try
            {
                // Raised before anything is read or saved, so it fires even when a later step
                // fails.
                this.OnTransactionEvent_InvokeProcessingDialog(); 
           
                // Captured before posting; it reaches the batch's TotalTendered later only if the
                // live Transaction_TotalTendered is negative at that point.
                var totalTendered = this.Transaction_TotalTendered;

                // The open batch is cached on BatchCurrent and later saved as the row that
                // receives this cancellation's totals; its number tags every tender total, tender
                // entry and history row written here.
                this.BatchCurrent = this.Batch_GetCurrentOpenBatch();
                var batchNumber = (int)this.BatchCurrent.BatchNumber;

                // Change is rounded and then negated, so change owed becomes a negative payout;
                // e.g. Transaction_Change 5.004 with 2 decimals gives -5.00. Only a negative value
                // adds change to tender totals below, while any nonzero value can add a change
                // tender entry.
                var change = Math.Round(this.Transaction_Change, GlobalParameters.PriceDecimalRound)* -1;

                // Null or whitespace comment and reference number become empty strings before they
                // are copied to the order.
                if (string.IsNullOrWhiteSpace(this.Transaction_Comment)) this.Transaction_Comment = "";
                if (string.IsNullOrWhiteSpace(this.Transaction_ReferenceNumber)) this.Transaction_ReferenceNumber = "";
                if (this.RecallTransaction == null) this.RecallTransaction = new PurchaseHistoryModel();

                // One entry per distinct inventory item whose committed quantity must change;
                // filled after the order saves and passed to ItemFactory even when empty.
                var updatingItemModels = new List<IUpdatingItem>();

                // The cast requires Order_RecbraneNiader to hold an OrderModel; any other type
                // throws InvalidCastException, which the general catch handles.
                var order = (OrderModel)this.Order_RecbraneNiader;

                // Closing the order and zeroing Tax and Total record the cancellation, while
                // Deposit is increased by keepingDeposit rather than replaced.
                order.Closed = true;
                order.Comment = this.Transaction_Comment;
                order.ReferenceNumber = this.Transaction_ReferenceNumber;
                order.Type = this.Transaction_TransactionType;
                order.CustomerID = Customer == null ? 0 : Customer.ID;
                // The order keeps its existing due date unless one has been set on this
                // transaction.
                if (this._dueDate.HasValue)
                {
                    order.ExpirationOrDueDate = (DateTime)this._dueDate;
                }
                order.Deposit += keepingDeposit;
                order.Tax = 0;
                order.Total = 0;
                order.LastUpdated = DateTime.Now;

                // Both collections are replaced, so only the entries and totals rebuilt below are
                // saved with the order.
                order.OrderEntryCollection = new ObservableCollection<IOrderEntry>();
                order.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();

                // Change is always booked against the default tender. For a foreign default
                // tender, AmountForeign keeps the raw change and Amount becomes the rounded
                // AmountInCurrentCulture value.
                var changeTenderModel = new TenderEntryModel();
                var defaultTender = this.Tender_GetDefaultTender();

                changeTenderModel.Tender = defaultTender;
                changeTenderModel.TenderID = defaultTender.ID;
                changeTenderModel.Description = defaultTender.Description;

                changeTenderModel.Amount = change;
                changeTenderModel.AmountForeign = change;
                if (changeTenderModel.Tender.IsForeign)
                {
                    changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                }

                var tenderEntryCollection = new List<ITenderEntry>();
                // Tender entries are merged by TenderID: each group yields a copy of its first
                // entry with Amount set to the group sum, e.g. cash entries of 20 and 15 become
                // one cash entry of 35. This merged list feeds only the tender-totals update; the
                // original entries are saved individually later.
                var groupByTenderEntrys = TenderEntryCollection.GroupBy(x =>
                {
                    return x.TenderID;
                });
                foreach (var item in groupByTenderEntrys)
                {
                    var tenderEntry = item.First();
                    var newEntry = new TenderEntryModel();
                    // Tender, Batch and PurchaseHistory are assigned explicitly so the copy points
                    // at the same objects as the source entry, whatever CopyFrom copies.
                    newEntry.CopyFrom((object)tenderEntry);
                    newEntry.Tender = tenderEntry.Tender;
                    newEntry.Batch = tenderEntry.Batch;
                    newEntry.PurchaseHistory = tenderEntry.PurchaseHistory;
                    newEntry.Amount = item.Sum(x =>
                    {
                        return x.Amount;
                    });
                    tenderEntryCollection.Add(newEntry);
                }

                // Tender totals for the current batch are changed in place; each one touched is
                // added to the order's TenderTotalsCollection so it is saved near the end.
                var tenderTotalCollection = this.TenderTotals_GetCollectionByBatchNumber(batchNumber);

                foreach (var item in tenderTotalCollection)
                {
                    var tenderTotals = (TenderTotalsModel)item;

                    // Because of the merge there is at most one entry per tender here, so Count
                    // grows by one per tender used, not per payment line.
                    var allEntries = tenderEntryCollection.Where(x => x.TenderID == tenderTotals.TenderID); //include deposit transaction
                    foreach (var entry in allEntries)
                    {
                        // A tender whose merged amount is zero, such as a payment fully offset by
                        // a refund on the same tender, leaves its totals untouched.
                        if (entry.Amount != 0)
                        {
                            tenderTotals.BatchNumber = batchNumber;
                            tenderTotals.Count++;
                            // ShiftForeign takes the amount in the tender's own currency and Shift
                            // the local-currency amount, rounded for foreign tenders.
                            tenderTotals.ShiftForeign += entry.Amount;
                            if (entry.Tender.IsForeign)
                            {
                                tenderTotals.Shift += Math.Round(entry.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                            }
                            else
                            {
                                tenderTotals.Shift += entry.Amount;
                            }

                            order.TenderTotalsCollection.Add(tenderTotals);
                        }
                    }

                    // Change is added to the default tender's total only when it is negative and
                    // no merged entry for that tender is already negative, since such an entry has
                    // already carried the outflow into Shift above. The merge guarantees at most
                    // one match, so SingleOrDefault cannot throw here. Count is not incremented
                    // for change.
                    if (change < 0 && changeTenderModel.TenderID == tenderTotals.TenderID)
                    {
                        var changeEntry = tenderEntryCollection.SingleOrDefault(x => (x.Tender != null) && (x.Tender.ID == changeTenderModel.TenderID) && (x.Amount < 0));//no deposit transaction.
                        if (changeEntry == null)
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

                // Each transaction line whose order entry can be loaded is rewritten with
                // QuantityOnOrder and QuantityRTD set to zero and the current description, prices
                // and codes; lines whose lookup returns null are skipped and are not saved.
                foreach (var item in this.TransactionItemCollection)
                {
                    var orderEntryGetByIDResult = this.OrderEntry_GetByID(item.OrderEntryID);
                    if(orderEntryGetByIDResult != null)
                    {
                        var orderEntry = orderEntryGetByIDResult; 
                        orderEntry.ID = item.OrderEntryID;
                        orderEntry.Comment = item.Comment;
                        orderEntry.OrderID = order.ID;
                        orderEntry.QuantityOnOrder = 0;
                        orderEntry.QuantityRTD = 0;
                        orderEntry.Description = item.CurrentDescription;
                        orderEntry.ExtendedDescription = item.ExtendedDescription;
                        orderEntry.LastUpdated = DateTime.Now;
                        orderEntry.Cost = item.Item.Cost;
                        orderEntry.FullPrice = item.Price;
                        orderEntry.StoreID = order.StoreID;
                        orderEntry.ItemID = item.Item.ID;
                        orderEntry.Price = item.EffectivePrice;
                        orderEntry.BasePrice = item.BasePrice;
                        orderEntry.PriceSource = item.PriceSource;
                        // A missing sales rep or reason code is stored as ID 0.
                        orderEntry.SalesRepID = item.SalesRep != null ? item.SalesRep.ID : 0;
                        orderEntry.Taxable = item.IsTaxed ? 1 : 0;
                        orderEntry.Comment = item.Comment;
                        orderEntry.DiscountReasonCodeID = item.DiscountReasonCode != null ? item.DiscountReasonCode.ID : 0;
                        orderEntry.ReturnReasonCodeID = item.ReturnReasonCode != null ? item.ReturnReasonCode.ID : 0;
                        orderEntry.TaxChangeReasonCodeID = item.TaxChangeReasonCode != null ? item.TaxChangeReasonCode.ID : 0;
                        orderEntry.IsAddMoney = false;
                        orderEntry.VoucherID = 0;
                        orderEntry.IsRecallWorkOrder = item.IsRecallOrderItem;
                        order.OrderEntryCollection.Add(orderEntry);
                    }
                }

                // Every save below runs inside this scope, and each failure is turned into a
                // thrown exception, so the scope is left before the completion steps run.
                using (ConnectionHelper.Instance.StartPosting(true))
                {
                    //save order
                    var orderResult = await OrderFactory.Instance.SaveAsync(order);
                    // Each factory returns a (success, message) tuple; a failure becomes an
                    // exception from CreateRHException carrying the failing model, which stops the
                    // rest of the sequence.
                    if (!orderResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDER_MESSAGE + orderResult.Item2;
                        throw CreateRHException(errorMessage, orderResult.Item2, order);
                    }

                    //save orderenry
                    var orderEntryResult = new Tuple<bool, string>(true, string.Empty);
                    // Entries are saved one at a time, and the first failure stops the loop.
                    foreach (OrderEntryModel entryModel in order.OrderEntryCollection)
                    {
                        orderEntryResult = await OrderEntryFactory.Instance.SaveAsync(entryModel);
                        if (!orderEntryResult.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE + orderEntryResult.Item2;
                            throw CreateRHException(errorMessage, orderEntryResult.Item2, entryModel);
                        }
                    }

                    // Customer deposit transactions leave item quantities alone. For the others,
                    // each non-one-time item with a nonzero ID has QuantityCommitted lowered by
                    // its line's QuantityOnOrder, merged per item: lines of 3 and 2 for item 7
                    // lower one UpdatingItemModel by 5.
                    if (this.Transaction_TransactionType != TransactionType.CustomerDeposit)
                    {
                        foreach (var entry in this.TransactionItemCollection)
                        {                             
                        if (entry.Item != null && entry.Item.ID != 0
                                && entry.Item.ItemType != ItemType.OneTime)
                            {
                                var updatingItemModel = updatingItemModels.SingleOrDefault(x => x.ID == entry.Item.ID);
                                if (updatingItemModel == null)
                                {
                                    updatingItemModel = new UpdatingItemModel(entry.Item);
                                    updatingItemModels.Add(updatingItemModel);
                                }
                                updatingItemModel.QuantityCommitted += (float)(entry.QuantityOnOrder * (-1));
                            }
                        }
                    }
                    // This call is synchronous, unlike the other saves here, and runs even when
                    // the list is empty.
                    var updatingItemsResult = ItemFactory.Instance.UpdateItemQuantity(updatingItemModels);
                    if (!updatingItemsResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + updatingItemsResult.Item2;
                        throw CreateRHException(errorMessage, updatingItemsResult.Item2, updatingItemModels);
                    }

                    //save orderhistory
                    var orderHistory = new OrderHistoryModel();
                    // The history row records the cancellation with a DeltaDeposit of 0 and
                    // transaction number 0.
                    orderHistory.BatchNumber = batchNumber;
                    orderHistory.CashierID = this.Cashier.ID;
                    orderHistory.Comment = order.Comment;
                    orderHistory.Date = DateTime.Now;
                    orderHistory.DeltaDeposit = 0;
                    orderHistory.OrderID = order.ID;
                    orderHistory.StoreID = order.StoreID;
                    orderHistory.TransactionNumber = 0;

                    var orderHistoryResult = await OrderHistoryFactory.Instance.SaveAsync(orderHistory);
                    if (!orderHistoryResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE + orderHistoryResult.Item2;
                        throw CreateRHException(errorMessage, orderHistoryResult.Item2, orderHistory);
                    }
                    // The ID is read after the save so the tender entries below can reference the
                    // new history row.
                    var orderHistoryID = orderHistory.ID;

                    var tenderedEntryCollection = new List<ITenderEntry>();

                    // Unlike the merged list, the original entries are saved one per payment line,
                    // with zero amounts skipped and each entry changed in place. For foreign
                    // tenders AmountForeign keeps the entered amount and Amount is divided by the
                    // exchange rate, then rounded with PriceOnDiscoutingDecimalRound; e.g. 100 at
                    // rate 4 becomes 25.
                    foreach (ITenderEntry tenderEntryModel in this.TenderEntryCollection)
                    {
                        if (tenderEntryModel.Amount != 0)
                        {
                            tenderEntryModel.AmountForeign = tenderEntryModel.Amount;
                            if (tenderEntryModel.Tender.IsForeign)
                            {
                                tenderEntryModel.Amount = Math.Round(tenderEntryModel.Amount / (decimal)tenderEntryModel.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceOnDiscoutingDecimalRound);
                            }
                            tenderEntryModel.TransactionNumber = 0;
                            tenderEntryModel.OrderHistoryID = orderHistoryID;
                            tenderEntryModel.BatchNumber = batchNumber;
                            tenderEntryModel.Description = tenderEntryModel.Tender.Description;
                            tenderEntryModel.IsCreateNew = false;
                            tenderedEntryCollection.Add(tenderEntryModel);
                        }
                    }

                    // A change entry is written only for nonzero change, with Amount recomputed as
                    // before and every card, bank, check and ID field set to empty or zero. It is
                    // added only when no saved entry on the default tender is already negative.
                    if (change != 0)
                    {
                        changeTenderModel.Amount = change;
                        changeTenderModel.AmountForeign = change;
                        if (changeTenderModel.Tender.IsForeign)
                        {
                            changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                        }
                        changeTenderModel.BatchNumber = batchNumber;
                        changeTenderModel.AccountHolder = "";
                        changeTenderModel.StoreID = this.Configuration.StoreID;
                        changeTenderModel.BankNumber = "";
                        changeTenderModel.BirthDate = null;
                        changeTenderModel.CashBackSurcharge = 0;
                        changeTenderModel.CreditCardApprovalCode = "";
                        changeTenderModel.CreditCardExpiration = "";
                        changeTenderModel.CreditCardNumber = "";
                        changeTenderModel.DebitSurcharge = 0;
                        changeTenderModel.DropPayoutID = 0;
                        changeTenderModel.IsCreateNew = false;
                        changeTenderModel.License = "";
                        changeTenderModel.OrderHistoryID = orderHistoryID;
                        changeTenderModel.PaymentID = 0;
                        changeTenderModel.RoundingError = 0;
                        changeTenderModel.SerialNumber = "";
                        changeTenderModel.State = "";
                        changeTenderModel.TransitNumber = "";
                        changeTenderModel.VisaNetAuthorizationID = 0;
                        changeTenderModel.TransactionNumber = 0;

                        var changeEntry = tenderedEntryCollection.SingleOrDefault(x => (x.Tender != null) && (x.Tender.ID == changeTenderModel.TenderID) && (x.Amount < 0));

                        if (changeEntry == null) //no deposit transaction. no changeEntry will found out in transaction work / recall work / layaway 
                        {
                            tenderedEntryCollection.Add(changeTenderModel);
                        }
                    }

                 var batchModel = this.BatchCurrent;
                    batchModel.LastUpdated = DateTime.Now;

                    // keepingDeposit goes to CustomerDepositMade for both customer order types and
                    // to LayawayPaid for layaways; other types add nothing here.
                    switch (this.Transaction_TransactionType)
                    {
                        case TransactionType.CustomerOrderWith:
                        case TransactionType.CustomerOrderWithout:
                            batchModel.CustomerDepositMade += keepingDeposit;
                            break;
                        case TransactionType.Layaway:
                            batchModel.LayawayPaid += keepingDeposit;
                            break;
                    }
                    // Every cancellation counts one customer. TotalTendered uses the value
                    // captured at the start, and TotalChange always receives the negated change.
                    batchModel.CustomerCount++;
                    if (this.Transaction_TotalTendered < 0)
                    {
                        batchModel.TotalTendered += totalTendered; //cancel transaction
                    }
                    batchModel.TotalChange += change; //cancel transaction
                    batchModel.Discounts += this.Transaction_DiscountTotal;
                    batchModel.Shipping += 0;
                    batchModel.TenderRoundingError += this.Transaction_TenderRoundingError;
                    batchModel.DebitSurcharge += this.Transaction_DebitSurcharge;
                    batchModel.Vouchers += this.Transaction_TotalVouchers;
                    batchModel.CashBackSurcharge += this.Transaction_CashBackSurchargeTotal;

                    // The batch is saved before the tender entries and tender totals, so a failure
                    // after this point occurs after the batch save has already run.
                    var batchResult = await BatchFactory.Instance.SaveAsync(batchModel);
                    if (batchResult.Item1 == false)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEBATCH_MESSAGE + batchResult.Item2;
                        throw CreateRHException(errorMessage, batchResult.Item2, batchModel);
                    }

                    var insertingTenderEntryModels = new List<ITenderEntry>();

                    // Entries go to the factory in one call, ordered by TenderID, each stamped
                    // again with the history ID and transaction number 0.
                    foreach (TenderEntryModel entryModel in tenderedEntryCollection.OrderBy(x => x.TenderID))
                    {
                        entryModel.TransactionNumber = 0;
                        entryModel.OrderHistoryID = orderHistoryID;
                        insertingTenderEntryModels.Add(entryModel);
                    }

                    var tenderEntryResult = await TenderEntryFactory.Instance.SaveAsync(insertingTenderEntryModels);
                    if (!tenderEntryResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTTENDERENTRY_MESSAGE + tenderEntryResult.Item2;
                        throw CreateRHException(errorMessage, tenderEntryResult.Item2, insertingTenderEntryModels);
                    }

                    // Only the first voucher tender is checked; when it carries a Voucher,
                    // Voucher_PostRedeem runs, and any non-blank text it returns is treated as a
                    // failure.
                    var voucherTender = insertingTenderEntryModels.FirstOrDefault(x => x.IsVoucherTender);
                    if ((voucherTender != null) && (voucherTender.Voucher != null))
                    {
                        var voucherResult = await this.Voucher_PostRedeem();
                        if (!string.IsNullOrWhiteSpace(voucherResult))
                        {
                            throw CreateRHException(errorMessage, voucherResult, voucherTender);
                        }
                    }

                    var insertingOrUpdatingTenderTotalsModels = new List<ITenderTotals>();
                    // The tender totals touched above are saved in one call, ordered by TenderID.
                    foreach (TenderTotalsModel tenderTotalsModel in order.TenderTotalsCollection.OrderBy(x => x.TenderID))
                    {
                        insertingOrUpdatingTenderTotalsModels.Add(tenderTotalsModel);
                    }

                    var tenderTotalsResult = await TenderTotalsFactory.Instance.SaveAsync(insertingOrUpdatingTenderTotalsModels);
                    if (!tenderTotalsResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE + tenderTotalsResult.Item2;
                        throw CreateRHException(errorMessage, tenderTotalsResult.Item2, insertingOrUpdatingTenderTotalsModels);
                    }

                    // The cached item lookup is refreshed with the committed-quantity changes only
                    // after every save has succeeded.
                    this.UpdateItemLookupCollectionAfterPosted(updatingItemModels);

                    if (orderHistory != null)
                    {
                        // Line quantities are zeroed only after all saves succeed, so a failed
                        // post leaves them as they were; NotifyAll then refreshes the bound
                        // values.
                        foreach (var entry in this.TransactionItemCollection)
                        {
                            entry.Quantity = 0;
                        }
                        this.NotifyAll();

                        // This purchase history is built for the journal only and uses the order
                        // ID as both its transaction number and its reference number.
                        var purchaseHistory = new PurchaseHistoryModel();
                        purchaseHistory.TransactionNumber = (int)order.ID;
                        purchaseHistory.BatchNumber = orderHistory.BatchNumber;
                        purchaseHistory.StoreID = orderHistory.StoreID;
                        purchaseHistory.Time = (DateTime)orderHistory.Date;
                        purchaseHistory.ReferenceNumber = order.ID.ToString();
                        purchaseHistory.CashierID = orderHistory.CashierID;
                        purchaseHistory.CustomerID = Customer == null ? 0 : Customer.ID;

                        ConnectionHelper.Instance.StopDefer(); //已脫離交易, 允許戳次開啟.

                        // The posted events fire after StopDefer, and the journal is written last.
                        this.OnOrderEvent_Posted(order);
                        this.OnTransactionEvent_PostedAfter();
                        this.OnTransaction_PostCompleted(order.ID, this.Transaction_TransactionType);

                        this.Journal_Save(purchaseHistory, orderHistory.ID);
                    }
                }
                // Success is returned only after every save, event and the journal write have
                // completed without throwing.
                errorMessage = string.Empty;
                return new Tuple<bool, RHException>(true, null);
            }
            catch (System.Transactions.TransactionAbortedException error)
            {
                // Each handler raises the post-failed event first. A failure whose text contains
                // "deadlocked", in any case, is rethrown as DeadlockedException, so callers must
                // handle that exception as well as the returned tuple.
                OnTransactionEvent_PostFailed();
                if (error.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(error);
                }

                // An aborted transaction is wrapped with the detailed error message, and this
                // model is attached as context.
                errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + error?.ToString();
                return new Tuple<bool, RHException>(false, this.CreateRHException(errorMessage, error.ToString(), this));
            }
            catch (RHException error)
            {
                OnTransactionEvent_PostFailed();
                if (error.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(error);
                }
                // An RHException already carries the message and model set where it was thrown, so
                // it is returned unchanged.
                return new Tuple<bool, RHException>(false, error);
            }
            catch (Exception error)
            {
                OnTransactionEvent_PostFailed();
                if (error.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(error);
                }

                // Any other exception, such as the InvalidCastException from the order cast, is
                // wrapped the same way as an aborted transaction.
                errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + error?.ToString();
                return new Tuple<bool, RHException>(false, this.CreateRHException(errorMessage, error.ToString(), this)); 
            }
        }
    }
}
