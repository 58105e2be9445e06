/*
 * Exposes the transaction model's tax totals, tax entries, tenders, tender entries and recall
 * lookups by forwarding to singleton factory instances. List results are wrapped in
 * ObservableCollection so callers can bind to them and see later inserts. The real work is
 * exact-amount tendering: Tender_ExactTenderAmount passes Transaction_Total to
 * Tender_ExactTenderAmount_Process, which picks the tender entry by code, applies cash rounding
 * and currency conversion, and then either fills the entry with the balance or records change
 * through CalculateBalance and CalculateChange. After that it raises OnTenderEvent_After and posts
 * the transaction. Tender_Duplicate, Tender_SetTransactionTenderAmount and one branch of
 * Tender_GetDefaultTender read or change the shared TenderEntryCollection, which must already be
 * populated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.ComponentModel.Composition;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;
using MELDADEX.Framework;
using SelneRia.POS.Resources;
using System.Transactions;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region TaxTotals
        /// <summary>
        /// Each TaxTotals method forwards straight to TaxTotalsFactory.Instance; GetByID and
        /// GetFullByID differ only in which factory call they make, so any difference in loaded
        /// detail comes from the factory.
        /// </summary>
        public ITaxTotals TaxTotals_GetByID(int id)
        {
            return TaxTotalsFactory.Instance.GetByID(id);
        }

        public ITaxTotals TaxTotals_GetFullByID(int id)
        {
            return TaxTotalsFactory.Instance.GetFullByID(id);
        }

        public ObservableCollection<ITaxTotals> TaxTotals_GetCollectionByBatchNumber(int batchNumber)
        {
            // The factory result is copied into a new ObservableCollection on every call, so
            // adding or removing items in the returned collection does not change the factory's
            // own list object.
            return new ObservableCollection<ITaxTotals>(TaxTotalsFactory.Instance.GetCollectionByBatchNumber(batchNumber));
        }

        #endregion

        #region TaxEntry

        public ITaxEntry TaxEntry_GetByID(int id)
        {
            return TaxEntryFactory.Instance.GetByID(id);
        }

        /// <summary>
        /// Despite the Complete name this calls the factory's GetFullByID, the same call the other
        /// Full getters in this file use on their factories.
        /// </summary>
        public ITaxEntry TaxEntry_GetCompleteByID(int id)
        {
            return TaxEntryFactory.Instance.GetFullByID(id);
        }

        public ObservableCollection<ITaxEntry> TaxEntry_GetCollectionByTransactionEntryID(int transactionEntryID)
        {
            return new ObservableCollection<ITaxEntry>(
                TaxEntryFactory.Instance.GetCollectionByTransactionEntryID(transactionEntryID));
        }

        public ObservableCollection<ITaxEntry> TaxEntry_GetCollectionByTransactionNumber(int transactionNumber)
        {
            return new ObservableCollection<ITaxEntry>(
                TaxEntryFactory.Instance.GetCollectionByTransactionNumber(transactionNumber));
        }

        /// <summary>
        /// The whole list goes to the factory in one Save call and the factory's flag is returned
        /// as is; this method does no null or empty check of its own.
        /// </summary>
        public bool TaxEntry_SaveList(IList<ITaxEntry> taxEntries)
        {
            return TaxEntryFactory.Instance.Save(taxEntries);
        }

        #endregion

        #region TenderEntry
        /// <summary>
        /// Returns a new TenderEntryModel that is neither added to TenderEntryCollection nor saved;
        /// the caller must fill it and persist it with TenderEntry_Save or TenderEntry_SaveList.
        /// </summary>
        public ITenderEntry TenderEntry_Create()
        {
            return new TenderEntryModel();
        }

        public ITenderEntry TenderEntry_GetByID(int id)
        {
            return TenderEntryFactory.Instance.GetByID(id);
        }

        public ITenderEntry TenderEntry_GetFullByID(int id)
        {
            return TenderEntryFactory.Instance.GetFullByID(id);
        }

        public bool TenderEntry_Save(ITenderEntry TenderEntry)
        {
            return TenderEntryFactory.Instance.Save(TenderEntry);
        }

        public ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByBatchNumber(int batchNumber)
        {
            return new ObservableCollection<ITenderEntry>(TenderEntryFactory.Instance.GetCollectionByBatchNumber(batchNumber));
        }

        public ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByTransactionNumber(int transactionNumber)
        {
            return new ObservableCollection<ITenderEntry>(
                TenderEntryFactory.Instance.GetCollectionByTransactionNumber(transactionNumber));
        }

        public ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByOrderHistoryID(int orderHistoryID)
        {
            return new ObservableCollection<ITenderEntry>(
                TenderEntryFactory.Instance.GetCollectionByOrderHistoryID(orderHistoryID));
        }

        public ObservableCollection<ITenderEntry> TenderEntry_GetCollectionByPaymentID(int paymentId)
        {
            return new ObservableCollection<ITenderEntry>(
                TenderEntryFactory.Instance.GetCollectionByPaymentID(paymentId));
        }

        public bool TenderEntry_SaveList(IList<ITenderEntry> tenderEntries)
        {
            return TenderEntryFactory.Instance.Save(tenderEntries);
        }

        #endregion
        /// <summary>
        /// Tenders the whole current Transaction_Total on the tender with the given code and passes
        /// no total override, so any rounding error is measured against the amount itself.
        /// </summary>
        public void Tender_ExactTenderAmount(string tenderCode)
        {
            Tender_ExactTenderAmount_Process(tenderCode, this.Transaction_Total);
        }
        /// <summary>
        /// Only the transaction total is rounded, to GlobalParameters.PriceDecimalRound places with
        /// midpoints away from zero, before the tendered sum is subtracted. For example, 10.005 at
        /// 2 places becomes 10.01, and minus 4.00 tendered gives 6.01. The result is also stored in
        /// Transaction_Balance as a side effect.
        /// </summary>
        private decimal CalculateBalance(decimal transactionTotal,decimal totalTendered)
        {
            decimal balance = Math.Round(transactionTotal, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero) - totalTendered;
            Transaction_Balance = balance;
            return balance;
        }

        /// <summary>
        /// Unlike CalculateBalance, this rounds both values and stores nothing. For example, 20
        /// tendered against a total of 17.456 at 2 places gives 20.00 - 17.46 = 2.54.
        /// </summary>
        public decimal CalculateChange(decimal transactionTotal, decimal totalTendered)
        {
            decimal total = Math.Round(totalTendered, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
            decimal transTotal = Math.Round(transactionTotal, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
            return  total - transTotal;
        }
        /// <summary>
        /// amount is the local sum to tender. When transactionTotalOverride is given, it replaces
        /// amount as the total that the balance and change are computed from and as
        /// Transaction_TotalWillBeTendered. The only caller here passes no override.
        /// </summary>
        private void Tender_ExactTenderAmount_Process(string tenderCode, decimal amount, decimal? transactionTotalOverride = null)
        {
            // A recalled bill order with no save mode chosen yet, or one in update mode, only
            // raises the save-mode dialog event and returns without tendering, so the user must
            // pick a mode and tender again.
            if (IsOrder && RecallType == RecallType.Bill)
            {
                if (OrderSaveType == OrderSaveType.None || OrderSaveType == OrderSaveType.UpdateMode)
                {
                    OnOrderEvent_InvokeSelectSaveModeForRecbraneNiaderDialog(Transaction_TransactionType);
                    return;
                }
            }

            // && binds tighter than ||, so this reads as (normal sale and not a return) or any
            // order; returns of normal type that are not orders get the message at the end.
            if (Transaction_TransactionType == TransactionType.Normal && !Transaction_IsReturn || IsOrder)
            {
                // A blank code or an empty or null TenderEntryCollection makes the method do
                // nothing at all, with no message.
                if (!string.IsNullOrWhiteSpace(tenderCode) && TenderEntryCollection != null && TenderEntryCollection.Any())
                {
                    // Takes the first entry whose tender code matches; any later entry with the
                    // same code is ignored. Entries without a Tender are skipped.
                    var cashTenderEntry = TenderEntryCollection.FirstOrDefault(x => x.Tender != null && x.Tender.Code == tenderCode);
                    if (cashTenderEntry != null)
                    {
                        // Selecting the entry and flagging it as an exact tender happen before any
                        // amount changes; the flag is cleared again only if OnTenderEvent_After
                        // cancels.
                        SelectedTenderEntry = cashTenderEntry;
                        cashTenderEntry.IsExactAmountTender = true;
                        // Cash rounding applies only when the tender's RoundToValue is above zero;
                        // otherwise the amount is tendered unrounded and the rounding error is set
                        // to zero.
                        if (cashTenderEntry != null && cashTenderEntry.Tender != null && cashTenderEntry.Tender.RoundToValue > 0)
                        {
                            // calulate rounding and record it in the transaction/store
                            if(transactionTotalOverride.HasValue)
                            {
                                // With an override, the error is the gap between Transaction_Total
                                // and the override rather than a rounding difference, and the
                                // override becomes the total that will be tendered.
                                Transaction_TotalWillBeTendered = transactionTotalOverride.Value;
                                Transaction_TenderRoundingError = this.Transaction_Total - transactionTotalOverride.Value;
                                cashTenderEntry.RoundingError = this.Transaction_TenderRoundingError;
                                amount = POSValueHelper.RoundToNearest(amount, cashTenderEntry.Tender.RoundToValue);
                            }
                            else
                            {
                                // The error is the original amount minus its rounded value. For
                                // example, if 10.03 rounds to 10.05, the error is -0.02 and 10.05
                                // becomes both the amount and the total that will be tendered.
                                Transaction_TenderRoundingError = amount - POSValueHelper.RoundToNearest(amount, cashTenderEntry.Tender.RoundToValue);
                                cashTenderEntry.RoundingError = Transaction_TenderRoundingError;
                                amount = POSValueHelper.RoundToNearest(amount, cashTenderEntry.Tender.RoundToValue);
                                Transaction_TotalWillBeTendered = amount;
                            }
                        }
                        else
                        {
                            Transaction_TenderRoundingError = 0;
                            Transaction_TotalWillBeTendered = transactionTotalOverride ?? amount;
                        }

                        // For a foreign tender the local amount is multiplied by the exchange rate
                        // and rounded to two more places than the rate has. For example, 10 at a
                        // rate of 1.25 gives 12.5. This happens after
                        // Transaction_TotalWillBeTendered is set, so that total stays in local
                        // currency.
                        if (SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency != null)
                        {
                            var totalDecimal = GlobalParameters.CountDecimalDigits((decimal) SelectedTenderEntry.Tender.Currency.ExchangeRate);
                            amount = Math.Round(amount * (decimal)SelectedTenderEntry.Tender.Currency.ExchangeRate,
                                 totalDecimal + 2, MidpointRounding.AwayFromZero);
                        }
                        // The entry's old amount is cleared first so the sum below counts only the
                        // other entries; without this, tendering the same code twice would count
                        // its previous amount against itself.
                        cashTenderEntry.Amount = 0;
                        var totalCurEntryAmount = TenderEntryCollection.Sum(x => x.Amount);
                        // CalculateBalance also writes Transaction_Balance here, and it uses the
                        // converted amount when no override is given.
                        decimal dBalance = CalculateBalance(transactionTotalOverride ?? amount, totalCurEntryAmount);

                        // If nothing else is tendered, the entry takes the full amount. If a
                        // balance remains, the entry takes only that balance; for example, 50 due
                        // with 30 already tendered leaves 20 on this entry. If other tenders
                        // already exceed the total, the entry stays at zero and change is
                        // recorded.
                        if (totalCurEntryAmount == 0)
                            cashTenderEntry.Amount = amount;
                        else if (dBalance >= 0)
                            cashTenderEntry.Amount = dBalance;
                        else if (dBalance < 0)
                        {
                            // For example, 60 already tendered against 50 due gives a change of
                            // 10, which is passed to Transaction_SetChange.
                            decimal changeAmount = CalculateChange(transactionTotalOverride ?? amount, totalCurEntryAmount);
                            Transaction_SetChange(changeAmount);
                        }

                        // A true result from OnTenderEvent_After cancels the tender: the entry's
                        // amount and exact flag are reset and nothing is posted.
                        if (OnTenderEvent_After())
                        {
                            cashTenderEntry.Amount = 0;
                            cashTenderEntry.IsExactAmountTender = false;
                            return;
                        }
                        else
                        {
                            if (Transaction_TransactionType != TransactionType.OpeningAmounts && Transaction_TransactionType != TransactionType.ClosingAmounts)
                            {
                                // .Result blocks this thread until posting finishes; Item2 holds
                                // the exception from posting, which is logged before the method
                                // returns.
                                var postingResult = Transaction_Post().Result;
                                
                                if (postingResult.Item2 != null)
                                {
                                    Logger.WriteRHException(postingResult.Item2);
                                    return;
                                }
                            }
                            else
                            {
                                // Opening and closing amount transactions raise their completion
                                // event before posting, whereas every other type posts directly.
                                if (Transaction_TransactionType == TransactionType.OpeningAmounts)
                                {
                                    OnOpeningAmountsEvent_TenderCompleted();
                                }
                                else
                                {
                                    OnClosingAmountsEvent_TenderCompleted();
                                }

                                var postingResult = Transaction_Post().Result;
                                
                                if (postingResult.Item2 != null)
                                {
                                    Logger.WriteRHException(postingResult.Item2);
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The tender code is appended to the localized message, so the user sees
                        // which code had no tender entry.
                        SelvaRel.Show(Strings.TENDER_EXACTAMOUNT_CANTFINDTENDER + tenderCode,
                            Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                        return;
                    }
                }
            }
            else
            {
                // Reached for transaction types that are neither a normal non-return sale nor an
                // order.
                SelvaRel.Show(Strings.TENDER_EXACTAMOUNT_JUSTFORSALESORDERTRANSACTION,
                     Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                return;
            }
        }

        /// <summary>
        /// Adds an empty entry for the same tender right after the given one, so one tender can be
        /// split into several amounts.
        /// </summary>
        public ITenderEntry Tender_Duplicate(ITenderEntry tenderEntry)
        {
            if (TenderEntryCollection != null && TenderEntryCollection.Any())
            {
                // If tenderEntry is not in the collection, IndexOf returns -1, which the increment
                // below turns into 0, so the copy is inserted at the front.
                int currentIndex = TenderEntryCollection.IndexOf(tenderEntry);
                // Only the batch, tender, description, purchase history, Data and the return,
                // negative-entry and sequential flags are copied. All amounts, ids, rounding,
                // card, cheque and voucher details are reset, and StoreID comes from the current
                // configuration.
                TenderEntryModel newTender = new TenderEntryModel()
                {
                    BatchNumber = tenderEntry.BatchNumber,
                    Batch = tenderEntry.Batch,
                    Tender = tenderEntry.Tender,
                    TenderID = tenderEntry.Tender.ID,
                    StoreID = Configuration.StoreID,
                    Description = tenderEntry.Description,
                    PurchaseHistory = tenderEntry.PurchaseHistory,
                    DropPayoutID = 0,
                    IsCreateNew = false,
                    OrderHistoryID = 0,
                    PaymentID = 0,
                    RoundingError = 0,
                    Amount = 0,
                    AmountText = "0",
                    AmountForeign = 0,
                    State = String.Empty,
                    License = String.Empty,
                    TransitNumber = String.Empty,
                    BankNumber = String.Empty,
                    BirthDate = null,
                    AccountHolder = String.Empty,
                    CashBackSurcharge = 0,
                    CreditCardApprovalCode = String.Empty,
                    CreditCardExpiration = String.Empty,
                    CreditCardNumber = String.Empty,
                    DebitSurcharge = 0,
                    VisaNetAuthorizationID = 0,
                    Swiped = false,
                    Voucher = null,
                    VoucherNewBalance = 0,
                    VoucherNewBalanceLocal = 0,
                    VoucherNumber = String.Empty,
                    VoucherPreviousBalance = 0,
                    VoucherPreviousBalanceLocal = 0,
                    RedeemVoucherAmount = 0,
                    SerialNumber = String.Empty,
                    Data = tenderEntry.Data,
                    IsReturnTender = tenderEntry.IsReturnTender,
                    DoNotAllowEnterNegative = tenderEntry.DoNotAllowEnterNegative,
                    CanSequentialTender = tenderEntry.CanSequentialTender
                };
                currentIndex++;
                TenderEntryCollection.Insert(currentIndex, newTender);
                return newTender;
            }
            // A null or empty collection yields null rather than a new entry.
            return null;
        }

        /// <summary>
        /// return store default default as if you were doing a sale
        /// </summary>
        /// <returns></returns>
        public ITender Tender_GetDefaultTender()
        {
            // Checks run in a fixed order: the configured default tender, then the local-currency
            // rule, then the entries already tendered, and finally the first tender the factory
            // returns.
            ITender tender = null;

            // A configured DefaultTenderID wins even if Tender_GetByID finds nothing for it, in
            // which case null is returned.
            if ((Configuration.DefaultTenderID > 0))
            {
                tender = Tender_GetByID(Configuration.DefaultTenderID);
                return tender;
            }
            // With POS_ReturnLocalCurrency set, the first cash tender is preferred, then any first
            // tender; if neither exists, an exception is thrown instead of returning null.
            if (Configuration.ConfigurationOptions.POS_ReturnLocalCurrency)
            {
                tender = TenderFactory.Instance.GetFirstCashTender();

                if (tender != null)
                    return tender;

                tender = TenderFactory.Instance.GetFirstTender();

                if (tender != null)
                    return tender;

                throw new Exception(Strings.TENDER_TENDERS_NOT_DEFINED);
            }
            // Entries with a positive amount are preferred over negative ones; entries with zero
            // amount are never chosen here.
            if (TenderEntryCollection != null && TenderEntryCollection.Any())
            {
                var firstTender = TenderEntryCollection.FirstOrDefault(x => x.Amount > 0);
                if (firstTender != null)
                    return firstTender.Tender;
                var firstNegativeTender = TenderEntryCollection.FirstOrDefault(x => x.Amount < 0);
                if (firstNegativeTender != null)
                    return firstNegativeTender.Tender;
            }
            // Reached with no configured default, no local-currency rule and no nonzero entry; the
            // result may be null.
            tender = TenderFactory.Instance.GetFirstTender();
            return tender;
        }

        public bool Tender_SetTransactionTenderAmount(ITender tender, decimal amount, out string errMsg)
        {
            try
            {
                // SingleOrDefault throws if two entries share the tender ID, and a null
                // TenderEntryCollection also throws; both cases are caught below and returned as
                // false.
                var tenderEntry = TenderEntryCollection.SingleOrDefault(x => x.Tender != null && x.Tender.ID == tender.ID);

                if (tenderEntry != null)
                {
                    tenderEntry.Amount = amount;
                }
                else
                {
                    throw new Exception(SharedConstants.TENDER_ACTION_CANNOTFINDTENDER_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() puts the full exception text, including its stack trace, into
                // errMsg, not just the message.
                errMsg = ex.ToString();
                return false;
            }
            errMsg = string.Empty;
            return true;
        }
        /// <summary>
        /// Same contract as the ID overload but matches by tender code; duplicate codes make
        /// SingleOrDefault throw, which is reported as false with errMsg set.
        /// </summary>
        public bool Tender_SetTransactionTenderAmount(string tenderCode, decimal amount, out string errMsg)
        {
            try
            {
                var tenderEntry = TenderEntryCollection.SingleOrDefault(x => x.Tender.Code == tenderCode);

                if (tenderEntry != null)
                {
                    tenderEntry.Amount = amount;
                }
                else
                {
                    throw new Exception(SharedConstants.TENDER_ACTION_CANNOTFINDTENDERBYCODE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.ToString();
                return false;
            }
            errMsg = string.Empty;
            return true;
        }

        public ITender Tender_GetByID(int id)
        {
            return TenderFactory.Instance.GetByID(id);
        }

        public bool Tender_Save(ITender tender)
        {
            return TenderFactory.Instance.Save(tender);
        }
        /// <summary>
        /// Wraps the factory's GetCollectionWithFalseInactive result; which tenders it returns is
        /// decided by the factory.
        /// </summary>
        public ObservableCollection<ITender> Tender_GetCollectionActive()
        {
            return new ObservableCollection<ITender>(TenderFactory.Instance.GetCollectionWithFalseInactive());
        }

        /// <summary>
        /// The tender totals for the batch are loaded by the factory call; this method only wraps
        /// its result.
        /// </summary>
        public ObservableCollection<ITender> Tender_GetCollectionByBatchNumberWithTenderTotals(int batchNumber)
        {
            return new ObservableCollection<ITender>(TenderFactory.Instance.GetCollectionByBatchNumberWithTenderTotals(batchNumber));
        }

        public ITender Tender_Create()
        {
            return TenderFactory.Instance.Create();
        }

        #region TransactionLookup

        /// <summary>
        /// The lookup methods differ only in the factory call they forward to; the customer
        /// overloads add the customer ID to the search criteria.
        /// </summary>
        public ObservableCollection<ITransactionLookupModel> TransactionLookup_GetRecallTransactionsByCustomerIDAndSearchCriteria(int customerID, string searchCriteria)
        {
            return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetRecallTransactionsByCutomerIDAndSearchCriteria(customerID, searchCriteria));
        }

        public ObservableCollection<ITransactionLookupModel> TransactionLookup_GetRecallTransactionsBySearchCriteria(string searchCriteria)
        {
            return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetRecallTransactionsBySearchCriteria(searchCriteria));
        }

        public ObservableCollection<ITransactionLookupModel> TransactionLookup_GetRecallTransactionsBySearchCriteria(string searchField, string searchValue)
        {
            return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetRecallTransactionsBySearchCriteria(searchField, searchValue));
        }

        public ObservableCollection<ITransactionLookupModel> TransactionLookup_GetRecallTransactionsByCustomerIDAndSearchCriteria(int customerID, string searchField, string searchValue)
        {
            // This customer overload calls the factory's GetRecallTransactionsBySearchCriteria
            // with the customer ID, not a method named for customer ID like its sibling above.
            return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetRecallTransactionsBySearchCriteria(customerID, searchField, searchValue));
        }

        /// <summary>
        /// The two ForHoldTransaction variants forward to separate factory calls meant for
        /// recalling held transactions, with and without a customer ID.
        /// </summary>
        public ObservableCollection<ITransactionLookupModel> TransactionLookup_GetRecallTransactionsByCustomerIDAndSearchCriteriaForHoldTransaction(int customerID, string searchCriteria)
        {
            return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetRecallTransactionsByCustomerIDAndSearchCriteriaForHoldTransaction(customerID, searchCriteria));
        }

        public ObservableCollection<ITransactionLookupModel> TransactionLookup_GetRecallTransactionsBySearchCriteriaForHoldTransaction(string searchCriteria)
        {
            return new ObservableCollection<ITransactionLookupModel>(TransactionLookupFactory.Instance.GetRecallTransactionsBySearchCriteriaForHoldTransaction(searchCriteria));
        }


        #endregion

    }
}
