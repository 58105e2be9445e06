/*
 * Runs the order, tender, journal, receipt and drop/payout steps of the transaction model. Deposit
 * overrides share state: converting a quote to a work order sets a flag that forces the next
 * override through, and Order_KeepOverrideDeposit saves a snapshot in _keepOverrideDepositModel
 * that Order_CancelKeepOverrideDeposit later restores. Order lookups, saves and recall lists hand
 * off to OrderFactory and TransactionLookupFactory, wrapping list results in ObservableCollection.
 * Posting a drop or payout first saves the batch totals, then the DropPayout record, then its
 * tender entries, a change entry and the batch tender totals. If the drop record cannot be saved,
 * the batch totals are put back before throwing.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Order

        public void Order_ConvertQuoteToWorkOrder()
        {
            // All the state for the conversion is set before NotifyAll, so listeners see the new
            // transaction type, comment and save type together.
            Transaction_IsRecbraneNiader = true;
            this.OrderSaveType = OrderSaveType.ConvertQuoteToWorkOrder;
            Transaction_ChangeTransactionType(TransactionType.OrderWorkOrder);
            Transaction_Comment = SharedConstants.ORDER_ACTION_QUOTETOWORKORDER_MESSAGE;
            // While this flag is set, Order_OverrideDeposit applies the deposit even when it
            // equals the deposit the order already has.
            _order_IsConvertingToWorkOrder = true;
            this.NotifyAll();
        }

        /// <summary>
        /// Nothing happens when percentage is zero or negative or when order is null; for a null
        /// order the direct Order_OverrideDeposit path is not reached from here.
        /// </summary>
        public void Order_OverrideDepositWithPercentage(IOrder order, decimal percentage)
        {
            if (percentage > 0 && order != null)
            {
                var total = order.Total;
                // Example: total 250.00 and percentage 20 gives 50.00, rounded to
                // GlobalParameters.PriceDecimalRound places, which becomes the full deposit passed
                // on.
                var deposit = Math.Round(total * percentage / 100, GlobalParameters.PriceDecimalRound);
                Order_OverrideDeposit(order, deposit);
            }
        }
        /// <summary>
        /// The deposit argument is the full deposit the customer should have paid. Without an order
        /// it is only stored, with no order event raised.
        /// </summary>
        public void Order_OverrideDeposit(IOrder order, decimal deposit)
        {
            if (order == null)
            {
                this.Order_DepositOverride = deposit;
                this.IsOverrideDeposit = true;
            }
            else
            {
                // Example: previous 30 and additional 20 with deposit 50 changes nothing unless
                // converting to a work order. A deposit of 80 gives order.AdditionalDeposit 50,
                // and Order_DepositOverride also holds 50, the part above the previous deposit.
                if (deposit != this.Order_PreviousDeposit + this.Order_AdditionalDeposit || _order_IsConvertingToWorkOrder == true)
                {
                    order.DepositOverride = true;
                    this.IsOverrideDeposit = true;
                    order.AdditionalDeposit = deposit - this.Order_PreviousDeposit;
                    this.Order_DepositOverride = order.AdditionalDeposit;
                    OnOrderEvent_DepositOverriden(order, deposit);
                }
            }
            this.NotifyAll();
        }

        /// <summary>
        /// Holds the override values as they were before Order_KeepOverrideDeposit changed them.
        /// Order_CancelKeepOverrideDeposit reads it, and it stays null until the first keep.
        /// </summary>
        private KeepOverrideDepositModel _keepOverrideDepositModel { get; set; }

        public void Order_KeepOverrideDeposit(decimal deposit)
        {
            if (this.Order_RecbraneNiader != null)
            {
                // The snapshot is taken before any value is changed below, so cancel can restore
                // the earlier state.
                _keepOverrideDepositModel = new KeepOverrideDepositModel()
                {
                    IsDepositOverride = this.Order_RecbraneNiader.DepositOverride,
                    IsOverrideDeposit = this.IsOverrideDeposit,
                    AdditionalDeposit = this.Order_RecbraneNiader.AdditionalDeposit,
                    DepositOverride = this.Order_DepositOverride
                };

                this.Order_RecbraneNiader.DepositOverride = true;
                this.IsOverrideDeposit = true;
                // Example: deposit 80 with previous deposit 30 gives AdditionalDeposit 50. That 50
                // is also recorded in the snapshot's DepositAmount.
                _keepOverrideDepositModel.DepositAmount = this.Order_RecbraneNiader.AdditionalDeposit = deposit - this.Order_PreviousDeposit;
                // Unlike Order_OverrideDeposit, the full deposit (80 in the example above) is
                // stored here, not the additional part.
                this.Order_DepositOverride = deposit;
                this.OnOrderEvent_DepositOverriden(this.Order_RecbraneNiader, deposit);
                this.Order_IsKeepOverrideDeposit = true;
                this.NotifyAll();
            }
        }


        /// <summary>
        /// Reset Order_DepositOverride, Order_DepositOverride Order_AdditionalDeposit
        /// </summary>
        public void Order_CancelKeepOverrideDeposit()
        {
            // A restore happens only after a keep has set the flag and the snapshot; otherwise the
            // call does nothing. Clearing the flag makes a second cancel do nothing.
            if (this.Order_RecbraneNiader != null && _keepOverrideDepositModel != null && Order_IsKeepOverrideDeposit == true)
            {
                this.Order_RecbraneNiader.DepositOverride = _keepOverrideDepositModel.IsDepositOverride;
                this.IsOverrideDeposit = _keepOverrideDepositModel.IsOverrideDeposit;
                this.Order_RecbraneNiader.AdditionalDeposit = _keepOverrideDepositModel.AdditionalDeposit;
                this.Order_DepositOverride = _keepOverrideDepositModel.DepositOverride;
                Order_IsKeepOverrideDeposit = false;
                this.NotifyAll();
            }
        }


        /// <summary>
        /// With no customer set, recall covers every customer's orders of the given type; otherwise
        /// it is limited to the current customer's ID.
        /// </summary>
        public ObservableCollection<IOrder> Order_GetOrderCollectionForRecallOrderByType(TransactionType transactionType)
        {
            if (this.Customer == null)
            {
                return new ObservableCollection<IOrder>(OrderFactory.Instance.GetCollectionRecallOrdersByType((int)transactionType));
            }

            return new ObservableCollection<IOrder>(OrderFactory.Instance.GetCollectionRecallOrdersByTypeAndCustomerID((int)transactionType, this.Customer.ID));
        }

        /// <summary>
        /// The search criteria go unchanged to the lookup factory. The customer filter follows the
        /// same rule as the method above.
        /// </summary>
        public ObservableCollection<ITransactionLookupModel> Order_GetOrderCollectionForRecall(TransactionType transactionType, string searchCriteria)
        {
            if (this.Customer == null)
            {
                return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetCollectionRecallOrdersByTypeAndSearchCriteria((int)transactionType, searchCriteria));
            }

            return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetCollectionRecallOrdersByTypeAndCustomerIDAndSearchCriteria((int)transactionType, this.Customer.ID, searchCriteria));
        }


        public void Order_SetDueDate(DateTime dueDate)
        {
            Order_DueDate = dueDate;
        }


        /// <summary>
        /// Returns true when the stored order has changed since the given copy was loaded: it is
        /// now closed, or its LastUpdated is later. Returns false for a null or unsaved order (ID
        /// 0), or when no stored order is found.
        /// </summary>
        public bool ValidateOrderByLastUpdated(IOrder order)
        {
            if (order == null || order.ID == 0)
            {
                return false;
            }

            // The stored order is loaded again by ID, so the check compares with the current data
            // rather than the caller's copy.
            IOrder currentOrder = OrderFactory.Instance.GetFullByID(order.ID);
            if (currentOrder == null || currentOrder.ID == 0)
            {
                return false;
            }

            if (currentOrder != null)
            {
                if (currentOrder.Closed == true)
                {
                    return true;
                }

                if (currentOrder.LastUpdated > order.LastUpdated)
                {
                    return true;
                }
            }
            return false;
        }

        public IOrder Order_GetByID(int id)
        {
            // The cast calls the one-argument GetByID declared on IReadOnlyFactory<IOrder>, which
            // differs from the two-argument overload used below.
            return ((IReadOnlyFactory<IOrder>)OrderFactory.Instance).GetByID(id);
        }

        public IOrder Order_GetByID(int id, bool withClosed)
        {
            return OrderFactory.Instance.GetByID(id, withClosed);
        }

        public IOrder Order_GetFullByID(int id)
        {
            return OrderFactory.Instance.GetFullByID(id);
        }


        /// <summary>
        /// Returns the factory's result as is; callers must check the bool, since a failed save is
        /// not turned into an exception here.
        /// </summary>
        public bool Order_Save(IOrder order)
        {
            return OrderFactory.Instance.Save(order);
        }

        public ObservableCollection<IOrder> Order_GetCollectionRecallOrdersByType(int type)
        {
            return new ObservableCollection<IOrder>(OrderFactory.Instance.GetCollectionRecallOrdersByType(type));
        }

        public ObservableCollection<IOrder> Order_GetCollectionRecallOrdersByTypeAndCustomerID(int type, int customerID)
        {
            return new ObservableCollection<IOrder>(OrderFactory.Instance.GetCollectionRecallOrdersByTypeAndCustomerID(type, customerID));
        }

        #endregion

        #region Tender


        public void Tender_TenderWithFixedAmount(string tenderCode, decimal amount)
        {
            // True when the item collection is null or empty. Only then is the empty-transaction
            // privilege checked.
            if (TransactionItemCollection == null || (TransactionItemCollection != null && TransactionItemCollection.Any() == false))
            {
                //We want to make sure that a user cannot make sales transactions with empty item transactions. If a cashier doesn't have the correct permissions to make sales transactions with an empty item transaction, the cashier will receive a message indicating they don't have this privilege.
                if (Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.PostAnEmptyTransaction) == false)
                {
                    // Without the privilege, the user gets a message and no tender is added.
                    SelvaRel.Show(SharedConstants.PAYMENT_ACTION_DONOTHAVEPRIVILEGEPOSTANEMPTYTRANSACTION_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            try
            {
                // The tender is matched by code ignoring case. If none matches, the total is used
                // unrounded.
                var tender = TenderFactory.Instance.AllCachedModels.FirstOrDefault(x => x.Code.Equals(tenderCode, StringComparison.OrdinalIgnoreCase));
                var rtotal = this.Transaction_Total;
                if (tender != null && tender.RoundToValue > 0)
                {
                    // The total is rounded to the tender's RoundToValue step by
                    // POSValueHelper.RoundToNearest, so tenders with coarser rounding compare
                    // against the rounded total.
                    rtotal = POSValueHelper.RoundToNearest(rtotal, tender.RoundToValue);
                }
                if (amount >= rtotal)
                {
                    // When OnTenderEvent_Before returns true, the tender is cancelled and no
                    // change is computed.
                    if (this.OnTenderEvent_Before())
                    {
                        OnTenderEvent_Cancelled();
                    }
                    else
                    {
                        // Example: amount 20.00 against rtotal 12.50 sets change to 7.50 before
                        // the exact tender is processed.
                        this.Transaction_Change = amount - rtotal;
                        this.Tender_ExactTenderAmount_Process(tenderCode, amount, rtotal);
                    }
                }
                else
                {
                    //In this the case that the amount is less than the existing total, the caller wants to change the
                    //amount for the tender to less than the amount in the tender, so we need to update the amount,
                    //and cannot Tender_ExactTenderAmount_Process(tenderCode);
                    foreach (ITenderEntry tenderEntryModel in this.TenderEntryCollection)
                    {
                        // This comparison is case-sensitive, unlike the lookup above. Only the
                        // first entry with a matching code is updated. If none matches, tendering
                        // still restarts.
                        if (tenderEntryModel.Tender.Code == tenderCode)
                        {
                            tenderEntryModel.Amount = amount;
                            break;
                        }
                    }
                    this.Transaction_TenderBegin();
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with a fixed message, keeping the original exception as
                // the inner exception.
                throw new Exception(SharedConstants.PAYMENT_ACTION_CANNOTADDTENDERAMMOUTN_MESSAGE, ex);
            }
        }

        /// <summary>
        /// The deposit is negated for display: a deposit of -40 shows as 40. Returns true only when
        /// the user chooses OK.
        /// </summary>
        public bool Order_ShowDepositRefundMessage(decimal deposit)
        {
            var result = SelvaRel.Show(string.Format(SharedConstants.PAYMENT_ACTION_CUSTOMERDEPOSITAPPLIEDTOPURCHASE_PROMPT, deposit * -1), SharedConstants.PAYMENT_ACTION_DEPOSITAPPLIED_MESSAGE, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            return result == MessageBoxResult.OK;
        }
        /// <summary>
        /// Here the deposit is shown as passed, without negation, and OK again gives true.
        /// </summary>
        public bool Order_ShowDepositRefundMessageForOverrideDeposit(decimal deposit)
        {
            var result = SelvaRel.Show(string.Format(SharedConstants.PAYMENT_ACTION_CUSTOMERSHOULDRECEIVEDEPOSITREFUND_PROMPT, deposit), SharedConstants.PAYMENT_ACTION_DEPOSITREFUND_MESSAGE, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            return result == MessageBoxResult.OK;
        }
        #endregion

        #region Payment

        public IPayment Payment_GetPaymentByID(int paymentID)
        {
            return PaymentFactory.Instance.GetByID(paymentID);
        }
        #endregion

        #region Journal

        /// <summary>
        /// Links the finished transaction to the current batch, store and cashier in a purchase
        /// history record. A missing customer is recorded as ID 0.
        /// </summary>
        private void Journal_Save(int transactionNumber)
        {
            IPurchaseHistory purchaseHistoryModel = new PurchaseHistoryModel();

            purchaseHistoryModel.TransactionNumber = transactionNumber;
            purchaseHistoryModel.BatchNumber = this.BatchCurrent.BatchNumber;
            purchaseHistoryModel.StoreID = this.BatchCurrent.StoreID;
            purchaseHistoryModel.Time = DateTime.Now;
            purchaseHistoryModel.ReferenceNumber = Transaction_Number.ToString();
            purchaseHistoryModel.CashierID = this.Cashier.ID;
            purchaseHistoryModel.CustomerID = this.Customer?.ID ?? 0;

            this.Journal_Save(purchaseHistoryModel, 0);
        }

        #endregion

        #region Receipt

        /// <summary>
        /// Nothing prints unless CanPrintReceipt is true and an IReceiptPrintService is registered
        /// with the service provider.
        /// </summary>
        private void PrintReceipt(int transactionNumber)
        {
            if (this.CanPrintReceipt && serviceProvider.IsRegistered(typeof(IReceiptPrintService)))
            {
                var service = serviceProvider.GetService(typeof(IReceiptPrintService)) as IReceiptPrintService;
                service.PrintReceipt();
            }
        }
        #endregion

        #region Drop Payout


        /// <summary>
        /// Requires BatchCurrent, DropPayout and Cashier to be set; a transaction type other than
        /// Drop or Payout changes no batch total and leaves reasonCodeID 0.
        /// </summary>
        private void UpdateTenderCashDropPayout(TransactionType transactionType)
        {
            IBatch batch = this.BatchCurrent;
            int reasonCodeID = 0;

            if (transactionType == TransactionType.Drop)
            {
                // Example: a drop of 100 lowers batch.Dropped by 100. A missing reason code gives
                // ID 0.
                batch.Dropped += Decimal.Negate((decimal)DropPayout.Amount);
                reasonCodeID = (Drop_ReasonCode?.ID).GetValueOrDefault(0);
            }
            else if (transactionType == TransactionType.Payout)
            {
                batch.PaidOut += Decimal.Negate((decimal)DropPayout.Amount);
                reasonCodeID = (Drop_ReasonCode?.ID).GetValueOrDefault(0);
            }

            // _drop is the same object as this.DropPayout, so these assignments change the model's
            // DropPayout as well.
            IDropPayout _drop = this.DropPayout;
            _drop.StoreID = BatchCurrent.StoreID;
            _drop.BatchNumber = BatchCurrent.BatchNumber;
            _drop.Time = DateTime.Now;
            _drop.CashierID = Cashier.ID;
            // The stored amount is the negated entry (100 becomes -100), matching the sign added
            // to the batch totals above.
            _drop.Amount = this.DropPayout.Amount * -1f;
            _drop.Comment = this.DropPayout.Comment ?? "";
            _drop.Recipient = this.DropPayout.Recipient ?? "";
            _drop.ReasonCodeID = reasonCodeID;

            // Update batch with amounts added
            if (BatchFactory.Instance.Save(batch))
            {
                // Save drop payout
                if (DropPayoutFactory.Instance.Save(_drop))
                {
                    // Create new tender entry
                    if (this.TenderEntryCollection != null)
                    {
                        // Collects only the non-zero entries, changed in place, that will be saved
                        // for this drop or payout.
                        List<ITenderEntry> dropPayoutTenderEntryModelCollection = new List<ITenderEntry>();
                        foreach (ITenderEntry tenderEntryModel in this.TenderEntryCollection)
                        {
                            if (tenderEntryModel.Amount != Decimal.Zero)
                            {
                                // AmountForeign keeps the amount as entered. For foreign tenders,
                                // Amount is then replaced by the converted value rounded to
                                // PriceDecimalRound places.
                                tenderEntryModel.AmountForeign = tenderEntryModel.Amount;

                                if (tenderEntryModel.Tender.IsForeign)
                                {
                                    tenderEntryModel.Amount = Math.Round(tenderEntryModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                                }

                                // TransactionNumber 0 plus DropPayoutID and BatchNumber tie these
                                // entries to the drop record rather than to a sale.
                                tenderEntryModel.TransactionNumber = 0;
                                tenderEntryModel.DropPayoutID = _drop.ID;
                                tenderEntryModel.BatchNumber = _drop.BatchNumber;
                                tenderEntryModel.OrderHistoryID = 0;
                                tenderEntryModel.Description = tenderEntryModel.Tender.Description;
                                tenderEntryModel.IsCreateNew = false;
                                dropPayoutTenderEntryModelCollection.Add(tenderEntryModel);
                            }
                        }

                        // Change is saved as a negative entry: change of 5.00 becomes -5.00.
                        decimal changeAmount = Math.Round(this.Transaction_Change, GlobalParameters.PriceDecimalRound) * -1;

                        var changeTenderModel = new TenderEntryModel();
                        var defaultTender = this.Tender_GetDefaultTender();
                        if (defaultTender == null)
                        {
                            // By this point the batch and drop record are already saved, so this
                            // exception leaves them in place.
                            throw new Exception(Strings.TENDER_DEFAULT_CHANGE_TENDER_MISSING);
                        }
                        changeTenderModel.Tender = defaultTender;
                        changeTenderModel.TenderID = defaultTender.ID;
                        changeTenderModel.Description = defaultTender.Description;
                        changeTenderModel.Amount = changeAmount;
                        changeTenderModel.AmountForeign = changeAmount;

                        if (changeTenderModel.Tender.IsForeign)
                        {
                            changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                        }

                        // Zero change gives no change entry in the saved list. The fields below
                        // are filled with empty or zero values because this entry has no card,
                        // cheque or payment data.
                        if (changeAmount != Decimal.Zero)
                        {
                            changeTenderModel.Amount = changeAmount;
                            changeTenderModel.AmountForeign = changeAmount;
                            if (changeTenderModel.Tender.IsForeign)
                            {
                                changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, 2);
                            }
                            changeTenderModel.DropPayoutID = _drop.ID;
                            changeTenderModel.BatchNumber = _drop.BatchNumber;
                            changeTenderModel.AccountHolder = "";
                            changeTenderModel.StoreID = this.Configuration.StoreID;
                            changeTenderModel.BankNumber = "";
                            changeTenderModel.BirthDate = null;
                            changeTenderModel.CashBackSurcharge = 0;
                            changeTenderModel.CreditCardApprovalCode = "";
                            changeTenderModel.CreditCardExpiration = "";
                            changeTenderModel.CreditCardNumber = "";
                            changeTenderModel.DebitSurcharge = 0;
                            changeTenderModel.IsCreateNew = false;
                            changeTenderModel.License = "";
                            changeTenderModel.OrderHistoryID = 0;
                            changeTenderModel.PaymentID = 0;
                            changeTenderModel.RoundingError = 0;
                            changeTenderModel.SerialNumber = "";
                            changeTenderModel.State = "";
                            changeTenderModel.TransitNumber = "";
                            changeTenderModel.VisaNetAuthorizationID = 0;
                            changeTenderModel.TransactionNumber = 0;
                            // The change entry is added to the saved list only when no negative
                            // entry for the default tender is already there. SingleOrDefault
                            // throws if more than one such entry exists.
                            if (dropPayoutTenderEntryModelCollection.SingleOrDefault(x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < 0) == null)
                            {
                                dropPayoutTenderEntryModelCollection.Add(changeTenderModel);
                            }
                        }
                        // This line runs whether or not change is zero, so the in-memory
                        // TenderEntryCollection always gains the change model.
                        this.TenderEntryCollection.Add(changeTenderModel);

                        //This is to reorder the dropPayoutTenderEntryModelCollection 
                        List<ITenderEntry> orderedModelCollection = new List<ITenderEntry>();
                        // The entries are saved in ascending TenderID order. Each element must be
                        // a TenderEntryModel, since the foreach casts to that class.
                        foreach (TenderEntryModel tenderEntryModel in dropPayoutTenderEntryModelCollection.OrderBy(x => x.TenderID))
                        {
                            orderedModelCollection.Add(tenderEntryModel);
                        }

                        // The factory's result is not checked, so the totals below are tallied
                        // whether or not this save succeeds.
                        TenderEntryFactory.Instance.Save(orderedModelCollection);

                        // Tally totals
                        ObservableCollection<ITenderTotals> tenderTotalCollection = this.TenderTotals_GetCollectionByBatchNumber(batch.BatchNumber);

                        foreach (ITenderEntry tenderEntry in dropPayoutTenderEntryModelCollection)
                        {
                            // Only tenders that already have a totals row in this batch are
                            // updated; no new row is created for the others.
                            ITenderTotals tenderTotal = tenderTotalCollection.FirstOrDefault(a => a.TenderID == tenderEntry.TenderID);

                            if (tenderTotal != null)
                            {
                                tenderTotal.BatchNumber = batch.BatchNumber;
                                tenderTotal.Count++;
                                // Each entry adds one to Count and adds its rounded amounts.
                                // Negative change entries lower the shift totals.
                                tenderTotal.ShiftForeign += Math.Round(tenderEntry.AmountForeign, GlobalParameters.PriceDecimalRound);
                                tenderTotal.Shift += Math.Round(tenderEntry.Amount, GlobalParameters.PriceDecimalRound);
                                this.TenderTotals_Save(tenderTotal);
                            }
                        }
                    }
                }
                else
                {
                    // The drop or payout was not saved, so the batch totals are put back before
                    // throwing. _drop.Amount already holds the negated amount added to the batch.
                    if (transactionType == TransactionType.Drop)
                    {
                        batch.Dropped -= (decimal)_drop.Amount;
                    }
                    else if (transactionType == TransactionType.Payout)
                    {
                        batch.PaidOut -= (decimal)_drop.Amount;
                    }
                    BatchFactory.Instance.Save(batch);
                    throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
                }
            }
            else
            {
                // A failed batch save throws, as does a failed drop or payout save above.
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
            }

            // Update drop or payout number
            this.Transaction_Number = _drop.ID;
        }

        /// <summary>
        /// Post: Processes a drop.
        /// </summary>
        private void Drop_Post()
        {
            // Passing Drop sends the amount to batch.Dropped.
            this.UpdateTenderCashDropPayout(TransactionType.Drop);
        }

        /// <summary>
        /// Post: Processes a payout.
        /// </summary>
        private void Payout_Post()
        {
            // Passing Payout sends the amount to batch.PaidOut.
            this.UpdateTenderCashDropPayout(TransactionType.Payout);
        }

        #endregion
    }
}
