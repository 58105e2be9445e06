/*
 * Posts a recalled order back to storage together with its payment, inventory and batch effects,
 * and returns a success flag plus, on failure, an RHException. The order header is filled from the
 * transaction's current state, tender entries are merged per tender, and the merged entries plus
 * any change are folded into the open batch's existing tender totals. Then, inside one posting
 * scope, item commitments are adjusted and the order, its entries, an order history row, the
 * tender entries, the batch, the tender totals and finally the purchase-history journal are saved
 * in that order. A save that reports failure is turned into a thrown exception, so no later step
 * runs after it. Deadlocks leave the method as DeadlockedException, and every other failure is
 * returned in the tuple.
 */
using System;
using System.Collections.ObjectModel;
using PosCoreShared = SelneRia.POS.Core.Shared;

namespace SelneRia.POS.Models.Transaction
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.Data;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Transactions;
	using Core.Shared;
	using Core.Shared.BaseClasses;
	using Core.Shared.Contracts.Models;
	using Core.Shared.Enumerations;
	using Core.Shared.Extensions;
	using Core.Shared.Helpers.Database;
	using Core.Model;
	using Factories;
	using Microsoft.Win32;

	public partial class TransactionModel : BaseModel, ITransaction
	{
		// POS-9168, POS-9383 All are unhandle exception so handle these here
		private async Task<Tuple<bool, RHException>> Order_PostRecalledForSave(decimal? paymentAmount = null)
		{
			// Whichever step fails writes its own message prefix here, so the exception it throws
			// names the step that stopped the post.
			string errorMessage = string.Empty;
			try
			{
				// Invokes ProcessingDialog.
				OnTransactionEvent_InvokeProcessingDialog();

				#region 1: Preparation
				// Totaltendered
				decimal totalTendered = Transaction_TotalTendered;

				// Remove any deleted orderEntry
				RemoveDeletedOrderEntryForSavingRecall();

				// Get batchNumber
				BatchCurrent = Batch_GetCurrentOpenBatch();

				// The open batch's number is stamped on the tender totals, tender entries and
				// order history below, so all records of this post land in the same batch.
				int batchNumber = BatchCurrent.BatchNumber;

				// Gets change
				decimal change = Math.Round(Transaction_Change, GlobalParameters.PriceDecimalRound) * -1;

				#endregion

				#region 2: Generates orders

				// Blank or whitespace comments and reference numbers are stored as empty strings
				// rather than null.
				if (string.IsNullOrWhiteSpace(Transaction_Comment))
				{
					Transaction_Comment = "";
				}

				if (string.IsNullOrWhiteSpace(Transaction_ReferenceNumber))
				{
					Transaction_ReferenceNumber = "";
				}

				// Issue POS-14639
				if (RecallTransaction == null)
				{
					// After this point RecallTransaction is never null; an empty
					// PurchaseHistoryModel takes the place of a missing one.
					RecallTransaction = new PurchaseHistoryModel();
				}

				// Example: an additional deposit of 50.00 with a tender rounding error of 0.02
				// gives 49.98, and a passed paymentAmount replaces that value outright. The same
				// value later feeds OrderHistory.DeltaDeposit and the batch deposit totals.
				decimal deposit = Order_AdditionalDeposit - Transaction_TenderRoundingError;

				if (paymentAmount.HasValue)
				{
					deposit = paymentAmount.Value;
				}

				var order = (OrderModel)Order_RecbraneNiader;
				// The customer's ship-to is copied only when it was set manually; otherwise the
				// order keeps its current ShipToID.
				if (this.Customer != null && this.Customer.ShipTo != null && this.Customer.SetShipToManually)
				{
					order.ShipToID = this.Customer.ShipTo.ID;
				}

				// Each branch adds to the existing deposit rather than replacing it. Only an
				// overridden deposit with no explicit paymentAmount recomputes the increment from
				// Order_RecbraneNiader.AdditionalDeposit less the rounding error.
				if (!IsOverrideDeposit)
				{
					order.Deposit += deposit;
				}
				else if (paymentAmount.HasValue)
				{
					order.Deposit += deposit;
				}
				else
				{
					order.Deposit += Order_RecbraneNiader.AdditionalDeposit - Transaction_TenderRoundingError;
				}

				order.DepositOverride = IsOverrideDeposit;

				order.Comment = Transaction_Comment;

				// Issue POS-13990
				order.ReferenceNumber = Transaction_ReferenceNumber;

				// POS-22318
				order.Type = Transaction_TransactionType;

				// Zero means no customer; the sales rep and reason code IDs below use the same
				// convention.
				order.CustomerID = this.Customer == null ? 0 : this.Customer.ID;

				// POS-15386
				order.Tax = Transaction_SalesTaxTotal;

				order.Total = Transaction_Total;

				order.LastUpdated = DateTime.Now;

				// POS-51034 Back: Layaway with No initial deposit when deposit override is updating value little bit due to change in Amt due when new item scanned/added.
				if (Order_IsKeepOverrideDeposit)
				{
					// Keeping the overridden deposit keeps the order's deposit override.
					order.DepositOverride = true;
				}

				// The due date is written only when one has been set, so an unset value leaves the
				// order's existing date alone.
				if (_dueDate.HasValue)
				{
					order.ExpirationOrDueDate = _dueDate.Value;
				}

				// Both collections start empty, so they end up holding only what this post adds:
				// one entry per current item line and the tender totals touched below.
				order.OrderEntryCollection = new ObservableCollection<IOrderEntry>();
				order.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();

				// POS-13889
				order.SalesRepID = SalesRep != null ? SalesRep.ID : 0;
				#endregion

				#region 3: Generates tenderTotals

				#region 3.1: Generates changeTender
				var changeTenderModel = new TenderEntryModel();
				// Change is always booked against the default tender.
				var changeTender = Tender_GetDefaultTender();
				changeTenderModel.Tender = changeTender;
				changeTenderModel.TenderID = changeTender.ID;

				// Issue 12856: Change of Amount != AmountForeign issue.
				changeTenderModel.Description = changeTender.Description;
				// The change value is the transaction's change rounded to PriceDecimalRound and
				// negated, so money handed back is negative: a change of 3.456 with two decimals
				// becomes -3.46.
				changeTenderModel.Amount = change;
				changeTenderModel.AmountForeign = change;

				// For a foreign default tender, Amount holds the converted, rounded value while
				// AmountForeign keeps the change as computed.
				if (changeTenderModel.Tender.IsForeign == true)
				{
					changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
				}
				#endregion

				#region 3.2: Groups TenderEntry and fills into a new collection
				var mergedTenderEntryCollection = new List<ITenderEntry>();
				// Entries are merged per TenderID: cash entries of 20 and 5 become one entry of 25
				// that takes its other fields from the first entry. The merged list only feeds the
				// tender totals; the original entries are saved one by one in section 7.4.
				var groupTenderEntryCollection = TenderEntryCollection.GroupBy(x => x.TenderID);
				foreach (var tenderEntryGroup in groupTenderEntryCollection)
				{
					var sourceEntry = tenderEntryGroup.First();
					ITenderEntry destionationEntry = new TenderEntryModel();

					destionationEntry.CopyFrom(sourceEntry);
					destionationEntry.Tender = sourceEntry.Tender;
					destionationEntry.Batch = sourceEntry.Batch;
					destionationEntry.PurchaseHistory = sourceEntry.PurchaseHistory;

					// Issue 12856: Different value of AmountForeign and Amount
					// Gets total value of the group
					destionationEntry.Amount = tenderEntryGroup.Sum(x => x.Amount);

					// Groups a new TenderEntry and adds to the merged collection
					mergedTenderEntryCollection.Add(destionationEntry);
				}
				#endregion 3.2: Groups TenderEntry and fills into a new collection

				#region 3.3: Generates a new tenderTotalModel by checking amongs tenderEntry collection
				// Query tenderTotal collection for BatchNumber
				var queryTenderTotals = TenderTotals_GetCollectionByBatchNumber(batchNumber);

				// Only total rows that already exist for this batch number are updated, so a
				// tender with no total row in the batch adds nothing to the totals here.
				foreach (var tenderTotal in queryTenderTotals)
				{
					var tenderTotals = (TenderTotalsModel)tenderTotal;

					// Generates a new tenderTotal by comparing with tendered collection
					foreach (var tenderEntry in mergedTenderEntryCollection.Where(x => x.TenderID == tenderTotals.TenderID))
					{
						// Zero-amount entries are skipped so they do not raise Count.
						if (tenderEntry.Amount != 0)
						{
							tenderTotals.BatchNumber = batchNumber;
							tenderTotals.Count++;

							// ShiftForeign takes the amount as tendered, while Shift takes the
							// local-currency value, rounded for foreign tenders.
							tenderTotals.ShiftForeign += tenderEntry.Amount;

							// in-case tender type is forein currency
							if (tenderEntry.Tender.IsForeign == true)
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

					// POS-13644: Issue not saving Change tender to batch when fully paid with cash:
					// change is 12.01 -> everything paid in cash
					// !tenderEntryCollection.Any(x=>x.AmountForeign < 0) -> But after closed batch, we recall paying with Credit card, then we use cash to pay rest of its balance
					if (change < 0
						&& changeTenderModel.TenderID == tenderTotals.TenderID
						&& mergedTenderEntryCollection.SingleOrDefault(x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < 0) == null)
					{
						// update batch
						tenderTotals.BatchNumber = batchNumber;
						// Change is added to the default tender's total only when change is
						// negative and no merged entry for that tender is already negative, so
						// change already entered as a negative tender is not counted a second
						// time.
						tenderTotals.ShiftForeign += change;

						// in-case tender type is forein currency
						if (changeTenderModel.Tender.IsForeign == true)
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
				#endregion
				#endregion 3.3

				#region 4: Updates OrderEntry and Item
				var updatingItemCollection = new List<IUpdatingItem>();

				// All saves below run inside this posting scope, and the using block disposes it
				// on every exit, including the exceptions thrown when a save fails.
				using (ConnectionHelper.Instance.StartPosting(true))
				{
					foreach (var transactionItemView in GetCurrentTransactionItemView())
					{
						var transactionItem = (ITransactionItem)transactionItemView;

						// Issue: POS-12197
						IOrderEntry orderEntryModel = new OrderEntryModel();
						// A line that already has an OrderEntryID reloads its stored entry and
						// updates it; a new line gets a fresh OrderEntryModel whose ID is assigned
						// when it is saved.
						if (transactionItem.OrderEntryID != 0)
						{
							orderEntryModel = OrderEntry_GetByID(transactionItem.OrderEntryID);
						}

						// POS-15908
						orderEntryModel.Comment = transactionItem.Comment;

						orderEntryModel.QuantityOnOrder = transactionItem.Quantity;
						orderEntryModel.Description = transactionItem.CurrentDescription;
						orderEntryModel.ExtendedDescription = transactionItem.ExtendedDescription;
						orderEntryModel.LastUpdated = DateTime.Now;
						orderEntryModel.Cost = transactionItem.Item.Cost;

						// POS-15119: Shows new full price and price.
						orderEntryModel.FullPrice = transactionItem.Price;
						orderEntryModel.StoreID = order.StoreID;
						orderEntryModel.ItemID = transactionItem.Item.ID;

						orderEntryModel.Price = transactionItem.EffectivePrice;

						// POS-15119: Shows new full price and price.
						orderEntryModel.BasePrice = transactionItem.BasePrice;

						orderEntryModel.PriceSource = transactionItem.PriceSource;
						orderEntryModel.SalesRepID = transactionItem.SalesRep != null ? transactionItem.SalesRep.ID : 0;
						// Taxable is stored as 1 or 0 rather than a bool.
						orderEntryModel.Taxable = transactionItem.IsTaxed ? 1 : 0;
						orderEntryModel.Comment = transactionItem.Comment;
						orderEntryModel.DiscountReasonCodeID = transactionItem.DiscountReasonCode != null ? transactionItem.DiscountReasonCode.ID : 0;

						orderEntryModel.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null ? transactionItem.ReturnReasonCode.ID : 0;
						orderEntryModel.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode != null ? transactionItem.TaxChangeReasonCode.ID : 0;
						orderEntryModel.IsAddMoney = false;
						orderEntryModel.VoucherID = 0;

						// Issue POS-14442
						orderEntryModel.TransactionTime = DateTime.Now;
						order.OrderEntryCollection.Add(orderEntryModel);


						// Sub order coll
						if (transactionItem.Item != null && transactionItem.Item.ID != 0 && transactionItem.Item.ItemType != ItemType.IsGc && Transaction_TransactionType != TransactionType.QUOTE)
						{
							// Only the change in quantity is committed. A line recalled with 2 on
							// order and now at 5 commits +3, and one lowered to 1 commits -1. Gift
							// cards, lines with item ID 0 and quotes do not touch commitments.
							double deltaCommit = transactionItem.Quantity - transactionItem.QuantityOnOrder;
							// Deltas for the same item across several lines are summed into one
							// UpdatingItemModel, so each item appears once in the list.
							var item = updatingItemCollection.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
							if (item == null)
							{
								item = new UpdatingItemModel(transactionItem.Item);
								updatingItemCollection.Add(item);
							}

							item.QuantityCommitted += deltaCommit;
						}
					}


					#region....Update Quantities & In storeCommited.....
					// Updates inventory of the item with a collectin of items.					
					var updateItemQuantityResult = ItemFactory.Instance.UpdateItemQuantity(updatingItemCollection);
					// Inventory is updated before the order is saved; if it fails, the throw stops
					// every save that follows.
					if (!updateItemQuantityResult.Item1)
					{
						errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + updateItemQuantityResult.Item2;

						// Issue POS-12507
						throw CreateRHException(errorMessage, updateItemQuantityResult.Item2, updatingItemCollection);
					}
					#endregion....Update Quantities & In storeCommited.....

					#region 7.2: Saves Order

					var saveOrderResult = await ((IFactory<IOrder>)OrderFactory.Instance).SaveAsync(order);
					if (!saveOrderResult.Item1)
					{
						errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDER_MESSAGE + saveOrderResult.Item2;

						// Issue POS-12507
						throw CreateRHException(errorMessage, saveOrderResult.Item2, order);
					}
					#endregion

					var saveOrderEntryResult = new Tuple<bool, string>(true, string.Empty);
					foreach (OrderEntryModel orderEntry in order.OrderEntryCollection)
					{
						// The order was saved just above, so its ID is available to link each
						// entry.
						orderEntry.OrderID = order.ID;
						saveOrderEntryResult = await ((IFactory<IOrderEntry>)OrderEntryFactory.Instance).SaveAsync(orderEntry);
						if (!saveOrderEntryResult.Item1)
						{
							errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE + saveOrderEntryResult.Item2;

							// Issue POS-12507
							throw CreateRHException(errorMessage, saveOrderEntryResult.Item2, orderEntry);
						}
					}

					// Updates TransactionItemCollection OrderEntryID
					foreach (var item in TransactionItemCollection)
					{
						if (item.OrderEntryID == 0)
						{
							// New lines take the ID of the first saved entry with the same item
							// and quantity, so a later post reloads that entry through
							// OrderEntry_GetByID instead of creating another.
							var orderEntry = order.OrderEntryCollection.FirstOrDefault(a => a.ItemID == item.Item.ID && a.QuantityOnOrder == item.Quantity);
							if (orderEntry != null)
							{
								item.OrderEntryID = orderEntry.ID;
							}
						}
					}

					#region 7.3: Saves OrderHistory

					// Inserts order history

					int transactionNumber = 0;
					// Each post writes one order history row holding the deposit delta. Its ID
					// links the tender entries and the journal, and transactionNumber stays 0 for
					// every row written here.
					var orderHistory = new OrderHistoryModel();
					orderHistory.BatchNumber = batchNumber;
					orderHistory.CashierID = Cashier.ID;
					orderHistory.Comment = order.Comment;
					orderHistory.Date = DateTime.Now;
					orderHistory.DeltaDeposit = deposit;
					orderHistory.OrderID = order.ID;
					orderHistory.StoreID = order.StoreID;
					orderHistory.TransactionNumber = transactionNumber; // POS-16341
					var saveOrderHistoryResult = await ((IFactory<IOrderHistory>)OrderHistoryFactory.Instance).SaveAsync(orderHistory);
					if (!saveOrderHistoryResult.Item1)
					{
						errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE + saveOrderHistoryResult.Item2;

						// Issue POS-12507
						throw CreateRHException(errorMessage, saveOrderHistoryResult.Item2, orderHistory);
					}
					int orderHistoryID = orderHistory.ID;
					#endregion 7.3: Saves OrderHistory

					#region 7.4: Inserts tender entry

					var tenderedEntryCollection = new List<ITenderEntry>();
					foreach (var item in TenderEntryCollection)
					{
						// POS-16619 POS-16386
						if (item.Amount != 0)
						{
							// The transaction's own entries are changed in place: AmountForeign
							// keeps the entered value, and for foreign tenders Amount is
							// converted, so 100 at a rate of 1.25 becomes 80, rounded to
							// PriceOnDiscoutingDecimalRound. Zero-amount entries are not saved.
							item.AmountForeign = item.Amount;

							if (item.Tender.IsForeign == true)
							{
								item.Amount = Math.Round(item.Amount / (decimal)item.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceOnDiscoutingDecimalRound);
							}

							item.TransactionNumber = transactionNumber;
							item.OrderHistoryID = orderHistoryID;
							item.BatchNumber = batchNumber;
							item.Description = item.Tender.Description;
							item.IsCreateNew = false; // POS-12332

							tenderedEntryCollection.Add(item);
						}
					}

					// POS-13644: Issue not saving Change tender to batch when fully paid with cash:
					if (change != 0)
					{
						// The change tender is rebuilt with blank card, check and ID fields so it
						// is saved as plain change tied to this batch and order history.
						changeTenderModel.Amount = change;
						changeTenderModel.AmountForeign = change;

						// Insert foreign amount and rate into tender amount & change
						if (changeTenderModel.Tender.IsForeign == true)
						{
							changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
						}

						changeTenderModel.BatchNumber = batchNumber;
						changeTenderModel.AccountHolder = "";
						changeTenderModel.StoreID = Configuration.StoreID;
						changeTenderModel.BankNumber = "";
						changeTenderModel.BirthDate = null;
						changeTenderModel.CashBackSurcharge = 0;
						changeTenderModel.CreditCardApprovalCode = "";
						changeTenderModel.CreditCardExpiration = "";
						changeTenderModel.CreditCardNumber = "";
						changeTenderModel.DebitSurcharge = 0;
						changeTenderModel.DropPayoutID = 0;
						changeTenderModel.IsCreateNew = false; // POS-12332
						changeTenderModel.License = "";
						changeTenderModel.OrderHistoryID = orderHistoryID;
						changeTenderModel.PaymentID = 0;
						changeTenderModel.RoundingError = 0;
						changeTenderModel.SerialNumber = "";
						changeTenderModel.State = "";
						changeTenderModel.TransitNumber = "";
						changeTenderModel.VisaNetAuthorizationID = 0;
						changeTenderModel.TransactionNumber = transactionNumber;

						// POS-13644: Issue not saving Change tender to batch when fully paid with cash:
						if (tenderedEntryCollection.SingleOrDefault(x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < 0) == null)
						{
							// The same rule as for the tender totals applies here: change is not
							// added when a negative entry for the default tender already exists.
							tenderedEntryCollection.Add(changeTenderModel);
						}
					}
					#endregion

					#region 7.5: Saves Batch

					// Updates batch
					IBatch batchModel = BatchCurrent;

					batchModel.LastUpdated = DateTime.Now;

					// Issue POS-15363
					if (deposit != 0)
					{
						// Deposits reach the batch only for send orders, customer orders and
						// layaway payments; other transaction types and a zero deposit leave these
						// totals unchanged.
						switch (Transaction_TransactionType)
						{
							case TransactionType.SENDORDER:
							case TransactionType.CUSTOMERORDER:
								batchModel.CustomerDepositMade += deposit;
								break;

							case TransactionType.LAYAWAYPAYMENT:
								batchModel.LayawayPaid += deposit;
								break;
						}
					}

					batchModel.CustomerCount++;
					// totalTendered was read at the start, before section 7.4 changed the entries
					// in place.
					batchModel.TotalTendered += totalTendered;

					// Change is negative, so giving change lowers TotalChange.
					batchModel.TotalChange += change;

					var saveBatchResult = await ((IFactory<IBatch>)BatchFactory.Instance).SaveAsync(batchModel);
					if (!saveBatchResult.Item1)
					{
						errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEBATCH_MESSAGE + saveBatchResult.Item2;

						// Issue POS-12507
						throw CreateRHException(errorMessage, saveBatchResult.Item2, batchModel);
					}
					#endregion

					#region 7.6: Saves TenderEntry

					// POS-16604
					List<ITenderEntry> insertingTenderEntryModels = new List<ITenderEntry>();
					// Tender entries, and the tender totals in 7.7, are sorted by TenderID and
					// saved in a single call per collection.
					foreach (TenderEntryModel model in tenderedEntryCollection.OrderBy(x => x.TenderID))
					{
						insertingTenderEntryModels.Add(model);
					}

					var saveTenderEntryResult = await ((IFactory<ITenderEntry>)TenderEntryFactory.Instance).SaveAsync(insertingTenderEntryModels);
					if (!saveTenderEntryResult.Item1)
					{
						errorMessage = SharedConstants.ORDER_ACTION_CANNOTTENDERENTRY_MESSAGE + saveTenderEntryResult.Item2;

						// Issue POS-12507
						throw CreateRHException(errorMessage, saveTenderEntryResult.Item2, insertingTenderEntryModels);
					}

					// Update voucher gift card tender
					var voucherTender = insertingTenderEntryModels.FirstOrDefault(x => x.IsVoucherTender);
					// Only the first voucher tender is checked, and redemption runs after the
					// tender entries are saved; a non-empty message from Voucher_PostRedeem aborts
					// the post.
					if (voucherTender != null && voucherTender.Voucher != null)
					{
						var redeemErrorMessage = await Voucher_PostRedeem();
						if (!string.IsNullOrWhiteSpace(redeemErrorMessage))
						{
							// Issue POS-12507
							throw CreateRHException(errorMessage, redeemErrorMessage, voucherTender);
						}
					}
					#endregion

					#region 7.7: Saves TenderTotals

					// POS-16604
					List<ITenderTotals> insertingOrUpdatingTenderTotalsModels = new List<ITenderTotals>();
					foreach (TenderTotalsModel model in order.TenderTotalsCollection.OrderBy(x => x.TenderID))
					{
						insertingOrUpdatingTenderTotalsModels.Add(model);
					}

					var saveTenderTotalsResult = await ((IFactory<ITenderTotals>)TenderTotalsFactory.Instance).SaveAsync(insertingOrUpdatingTenderTotalsModels);
					if (!saveTenderTotalsResult.Item1)
					{
						errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE + saveTenderTotalsResult.Item2;

						// Issue POS-12507
						throw CreateRHException(errorMessage, saveTenderTotalsResult.Item2, insertingOrUpdatingTenderTotalsModels);
					}
					#endregion 7.7: Saves TenderTotals

					// Updates customer info
					Customer_UpdateAfterPostedTransactionOrOrder(0, 0);

					if (orderHistory != null)
					{
						// 8: Creates purchase history
						// Issue POS-15076
						IPurchaseHistory purchaseHistory = new PurchaseHistoryModel();
						// The order ID serves as both the transaction number and the reference
						// number of the purchase history.
						purchaseHistory.TransactionNumber = order.ID;
						purchaseHistory.BatchNumber = orderHistory.BatchNumber;
						purchaseHistory.StoreID = purchaseHistory.StoreID = orderHistory.StoreID;
						purchaseHistory.Time = orderHistory.Date;
						purchaseHistory.ReferenceNumber = order.ID.ToString();

						purchaseHistory.CashierID = orderHistory.CashierID;
						purchaseHistory.CustomerID = this.Customer == null ? 0 : this.Customer.ID;

						// StopDefer runs before the posted events fire and the journal is saved.
						ConnectionHelper.Instance.StopDefer();

						OnOrderEvent_Posted(order);

						OnTransactionEvent_PostedAfter();

						OnTransaction_PostCompleted(order.ID, Transaction_TransactionType);

						Journal_Save(purchaseHistory, orderHistory.ID, false);
					}
				}
				#endregion

				return new Tuple<bool, RHException>(true, null);
			}
			catch (TransactionAbortedException exTrans)
			{
				OnTransactionEvent_PostFailed();
				// Deadlocks are found by a case-insensitive search of the full exception text,
				// inner exceptions included, and are rethrown as DeadlockedException instead of
				// being returned. PostFailed is raised first in every catch.
				if (exTrans.ToString().ToLower().Contains("deadlocked"))
				{
					throw new DeadlockedException(exTrans);
				}

				// Issue POS-12507 - There is not need to throw a rhexception but i leave it for consistence reasons
				errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + exTrans?.ToString();
				return new Tuple<bool, RHException>(false, CreateRHException(errorMessage, exTrans.ToString(), this));
			}
			catch (RHException exRH)
			{
				// RHExceptions thrown by failed saves above arrive here and are returned
				// unchanged.
				OnTransactionEvent_PostFailed();
				if (exRH.ToString().ToLower().Contains("deadlocked"))
				{
					throw new DeadlockedException(exRH);
				}

				return new Tuple<bool, RHException>(false, exRH);
			}
			catch (Exception ex)
			{
				// Any other exception is wrapped with the generic order-post message and returned
				// in the same form as the TransactionAbortedException case.
				OnTransactionEvent_PostFailed();
				if (ex.ToString().ToLower().Contains("deadlocked"))
				{
					throw new DeadlockedException(ex);
				}

				// Issue POS-12507 - There is not need to throw a rhexception but i leave it for consistence reasons
				errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + ex?.ToString();
				return new Tuple<bool, RHException>(false, CreateRHException(errorMessage, ex.ToString(), this));
			}
		}
	}
}
