/*
 * Handles two parts of the transaction model: posting a customer's payment on account, and
 * changing item taxes. Payment_Post adds the payment to the current batch's totals and saves the
 * batch, then the payment. It then builds one tender entry per tender ID plus an optional negative
 * change entry, updates the batch's per-tender totals, saves both lists sorted by TenderID, and
 * may redeem a voucher. The item-tax methods check the TaxRecalculation privilege before most
 * changes. They then apply a tax or the _noItemTax marker to one item, a list or the whole
 * transaction, handle a reason code, and raise item-tax and item-changed events.
 */
namespace SelneRia.POS.Models.Transaction
{
    using Core.Shared.Contracts.Models;
    using Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Extensions;
    using SelneRia.POS.Models.Transaction.Factories;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Payment_...
        /// <summary>
        /// Posts the customer's on-account payment. It saves in this order: the batch, then the
        /// payment, then the tender entries (one per tender plus change), then the tender totals,
        /// and finally redeems a voucher. A failed batch save throws. A failed payment save takes
        /// the payment back out of the batch totals and throws.
        /// </summary>
        private void Payment_Post()
        {
            // batch and BatchCurrent are the same object, so the totals added next are also what
            // the payment-failure branch takes back out before it saves the batch again.
            IBatch batch = BatchCurrent;
            batch.PaidToAccount += AccountOnPayment_Amount;
            batch.TotalTendered += AccountOnPayment_Amount;
            foreach (ITenderEntry entry in TenderEntryCollection)
            {
                // Zero-amount entries keep their old batch and description here, but the grouping
                // below still includes them, so they can add a zero to a tender's sum.
                if (entry.Amount == decimal.Zero) continue;
                entry.BatchNumber = batch.BatchNumber;
                entry.OrderHistoryID = 0;
                entry.Description = entry.Tender.Description;
                entry.IsCreateNew = false;
            }

            // Change is stored as a negative amount. For example, a Transaction_Change of 5.004
            // with PriceDecimalRound 2 rounds to 5.00 and becomes -5.00. Math.Round uses banker's
            // rounding, so a value exactly at the midpoint goes to the even digit.
            decimal changeAmount = Math.Round(Transaction_Change, GlobalParameters.PriceDecimalRound) * decimal.MinusOne;
            // The payment is built before either save, but nothing reads payment.ID until
            // PaymentFactory has saved it.
            IPayment payment = new PaymentModel
            {
                StoreID = BatchCurrent.StoreID,
                BatchNumber = BatchCurrent.BatchNumber,
                Time = DateTime.Now, // keep Now instead UtcNow because it's not a key
                CashierID = Cashier.ID,
                Amount = AccountOnPayment_Amount,
                Comment = Transaction_Comment,
                CustomerID = Customer.ID
            };

            if (BatchFactory.Instance.Save(batch))
            {
                if (PaymentFactory.Instance.Save(payment))
                {
                    // The change entry uses the default tender. It is filled in now so that its
                    // TenderID and amounts can be matched against the tender totals below.
                    var changeTenderModel = new TenderEntryModel();
                    ITender changeTender = Tender_GetDefaultTender();
                    changeTenderModel.Tender = changeTender;
                    changeTenderModel.TenderID = changeTender.ID;
                    changeTenderModel.Description = changeTender.Description;
                    changeTenderModel.Amount = changeAmount;
                    changeTenderModel.AmountForeign = changeAmount;
                    changeTenderModel.PaymentID = payment.ID;
                    if (changeTenderModel.Tender.IsForeign)
                    {
                        // For a foreign default tender, Amount is replaced by the rounded
                        // AmountInCurrentCulture, while AmountForeign keeps the raw negative
                        // change.
                        changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                    }

                    List<ITenderEntry> tenderEntryCombinedCollection = new List<ITenderEntry>();
                    // Entries are merged per TenderID, so two cash entries of 10 and 15 become one
                    // entry of 25. The first entry of each group supplies every other field, and
                    // negative amounts within a group reduce the sum.
                    foreach (IGrouping<int, ITenderEntry> tenderTypeGroup in TenderEntryCollection.GroupBy(x => x.TenderID))
                    {
                        ITenderEntry tenderEntry = tenderTypeGroup.First(); // get original ITenderEntry so complete details will be saved such as categories
                        ITenderEntry combinedTenderEntry = new TenderEntryModel();
                        combinedTenderEntry.CopyFrom(tenderEntry);
                        combinedTenderEntry.Tender = tenderEntry.Tender;
                        combinedTenderEntry.Batch = tenderEntry.Batch;
                        combinedTenderEntry.PurchaseHistory = tenderEntry.PurchaseHistory;
                        combinedTenderEntry.Amount = tenderTypeGroup.Sum(x => x.Amount);
                        combinedTenderEntry.PaymentID = payment.ID;
                        tenderEntryCombinedCollection.Add(combinedTenderEntry);
                    }

                    List<ITenderTotals> tenderTotalsPolledCollection = new List<ITenderTotals>();
                    // Only totals rows that already exist for this batch are updated. A tender
                    // with no row here gets no totals update.
                    foreach (TenderTotalsModel tenderTotals in TenderTotals_GetCollectionByBatchNumber(batch.BatchNumber))
                    {
                        // The combined list has one entry per TenderID, so this inner loop matches
                        // at most once for each totals row.
                        foreach (ITenderEntry tenderEntry in tenderEntryCombinedCollection.Where(x => x.TenderID == tenderTotals.TenderID))
                        {
                            // Only positive sums raise Count and the shift amounts. ShiftForeign
                            // gets the raw amount, and Shift gets the amount converted for foreign
                            // tenders and rounded to 2 places.
                            if (tenderEntry.Amount > decimal.Zero)
                            {
                                tenderTotals.BatchNumber = batch.BatchNumber;
                                tenderTotals.Count++;
                                tenderTotals.ShiftForeign += tenderEntry.Amount;
                                if (tenderEntry.Tender.IsForeign) tenderTotals.Shift += Math.Round(tenderEntry.AmountInCurrentCulture, 2);
                                else tenderTotals.Shift += tenderEntry.Amount;
                                tenderTotalsPolledCollection.Add(tenderTotals);
                            }
                        }

                        // Change lowers the shift of the change tender only, and Count is not
                        // raised for it. The same totals object can therefore be added to the
                        // polled list both here and in the loop above.
                        if (changeAmount < 0 && changeTenderModel.TenderID == tenderTotals.TenderID)
                        {
                            // make sure that no change sum exists on TenderEntryCollection to avoid sum duplication
                            ITenderEntry changeTenderEntryModel = tenderEntryCombinedCollection.SingleOrDefault(
                            x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < decimal.Zero);
                            if (changeTenderEntryModel == null)
                            {
                                tenderTotals.BatchNumber = batch.BatchNumber;
                                tenderTotals.ShiftForeign += changeAmount;
                                if (changeTenderModel.Tender.IsForeign) tenderTotals.Shift += Math.Round(changeTenderModel.AmountInCurrentCulture, 2);
                                else tenderTotals.Shift += changeAmount;
                                tenderTotalsPolledCollection.Add(tenderTotals);
                            }
                        }
                    }

                    // Only positive combined entries are kept for saving. A tender whose entries
                    // sum to zero or less is not saved as a tender entry.
                    List<ITenderEntry> tenderEntryCollection = new List<ITenderEntry>();
                    foreach (ITenderEntry tenderEntry in tenderEntryCombinedCollection)
                    {
                        if (tenderEntry.Amount > decimal.Zero)
                        {
                            tenderEntry.PaymentID = payment.ID;
                            tenderEntry.BatchNumber = batch.BatchNumber;
                            // AmountForeign keeps the tendered amount. For a foreign tender,
                            // Amount becomes that amount divided by the exchange rate, rounded to
                            // PriceOnDiscoutingDecimalRound; for example, 100 at a rate of 1.25
                            // gives 80. ExchangeRate.Value throws if the rate has no value.
                            tenderEntry.AmountForeign = tenderEntry.Amount;
                            if (tenderEntry.Tender.IsForeign)
                            {
                                tenderEntry.Amount = decimal.Round(tenderEntry.Amount / (decimal)tenderEntry.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceOnDiscoutingDecimalRound);
                            }
                            tenderEntry.TransactionNumber = 0;
                            tenderEntry.BatchNumber = batch.BatchNumber;
                            tenderEntry.OrderHistoryID = 0;
                            tenderEntry.Description = tenderEntry.Tender.Description;
                            tenderEntry.IsCreateNew = false;
                            tenderEntryCollection.Add(tenderEntry);
                        }
                    }

                    // With no change due, no change entry is saved. Otherwise the change entry's
                    // amounts are set again, and its card, bank, identity and link fields are
                    // cleared so that it saves as a plain cash-out line for this batch and
                    // payment.
                    if (changeAmount != decimal.Zero)
                    {
                        changeTenderModel.Amount = changeAmount;
                        changeTenderModel.AmountForeign = changeAmount;
                        if (changeTenderModel.Tender.IsForeign)
                        {
                            changeTenderModel.Amount = decimal.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                        }
                        changeTenderModel.BatchNumber = batch.BatchNumber;
                        changeTenderModel.AccountHolder = "";
                        changeTenderModel.StoreID = Configuration.StoreID;
                        changeTenderModel.BankNumber = "";
                        changeTenderModel.BirthDate = null;
                        changeTenderModel.CashBackSurcharge = decimal.Zero;
                        changeTenderModel.CreditCardApprovalCode = "";
                        changeTenderModel.CreditCardExpiration = "";
                        changeTenderModel.CreditCardNumber = "";
                        changeTenderModel.DebitSurcharge = decimal.Zero;
                        changeTenderModel.DropPayoutID = 0;
                        changeTenderModel.IsCreateNew = false;
                        changeTenderModel.License = "";
                        changeTenderModel.OrderHistoryID = 0;
                        changeTenderModel.PaymentID = payment.ID;
                        changeTenderModel.RoundingError = decimal.Zero;
                        changeTenderModel.SerialNumber = "";
                        changeTenderModel.State = "";
                        changeTenderModel.TransitNumber = "";
                        changeTenderModel.VisaNetAuthorizationID = 0;
                        changeTenderModel.TransactionNumber = 0;
                        // make sure that no change sum exists on TenderEntryCollection to avoid sum duplication
                        ITenderEntry changeTenderEntryModel = tenderEntryCollection.SingleOrDefault(
                        x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < decimal.Zero);
                        if (changeTenderEntryModel == null)
                            tenderEntryCollection.Add(changeTenderModel); // adding TenderEntryModel for change
                    }

                    List<ITenderEntry> paymentTenderEntryCollection = new List<ITenderEntry>();
                    // The entries are saved in TenderID order. The cast holds because every entry
                    // in this list was created as a TenderEntryModel. The PaymentID is also copied
                    // back onto the first in-memory entry with the same TenderID, so
                    // TenderEntryCollection points to the new payment.
                    foreach (TenderEntryModel tenderEntryModel in tenderEntryCollection.OrderBy(x => x.TenderID))
                    {
                        ITenderEntry tenderEntry = TenderEntryCollection.FirstOrDefault(x => x.TenderID == tenderEntryModel.TenderID);
                        if (tenderEntry != null)
                        {
                            tenderEntry.PaymentID = tenderEntryModel.PaymentID;
                        }
                        paymentTenderEntryCollection.Add(tenderEntryModel);
                    }
                    // All tender entries, including the change entry, go to the factory in a
                    // single call.
                    TenderEntryFactory.Instance.Save(paymentTenderEntryCollection);

                    List<ITenderTotals> finalTenderTotalsCollection = new List<ITenderTotals>();
                    // The totals are saved in TenderID order and exactly as polled, so a row
                    // polled twice appears twice in the list sent to the factory.
                    foreach (TenderTotalsModel tenderTotals in tenderTotalsPolledCollection.OrderBy(x => x.TenderID))
                    {
                        finalTenderTotalsCollection.Add(tenderTotals);
                    }
                    TenderTotalsFactory.Instance.Save(finalTenderTotalsCollection);
                    // Redemption happens only when a saved entry is a voucher tender that has its
                    // Voucher set, and it runs only after the entries and totals have been saved.
                    ITenderEntry voucher = paymentTenderEntryCollection.FirstOrDefault(x => x.IsVoucherTender);
                    if (voucher != null && voucher.Voucher != null)
                    {
                        // Task.Run runs the async redeem on the thread pool, and .Result blocks
                        // until it ends, so the caller's synchronization context is not captured.
                        // Any exception from it reaches the caller wrapped in an
                        // AggregateException.
                        _ = System.Threading.Tasks.Task.Run(async () => await Voucher_PostRedeem()).Result;
                    }
                }
                else
                {
                    // This reverses the additions made at the start and saves the batch again, so
                    // the batch totals do not count a payment that was never stored.
                    batch.PaidToAccount -= AccountOnPayment_Amount;
                    batch.TotalTendered -= AccountOnPayment_Amount;
                    BatchFactory.Instance.Save(batch);
                    throw new Exception(Core.Shared.SharedConstants.TRANSACTION_ACTION_CANNOTSAVETRANSACTION_MESSAGE);
                }
            }
            else
                throw new Exception(Core.Shared.SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
            // Reached only when both the batch and the payment saved.
            Transaction_Number = payment.ID;
        }
        #endregion

        #region ItemTax_...
        /// <summary>
        /// Passes straight to ItemTaxFactory and returns whatever total rate it reports for that
        /// item-tax ID.
        /// </summary>
        public decimal ItemTax_GetTotalTaxRateByItemTaxId(int itemTaxID)
        {
            return ItemTaxFactory.Instance.GetTotalTaxRateByItemTaxId(itemTaxID);
        }

        /// <summary>
        /// _noItemTax marks a line as untaxed. The toggle methods compare against it by reference,
        /// together with null and ID -1, to decide whether a line currently has no tax.
        /// </summary>
        public IItemTax NoItemTax
        {
            get
            {
                return _noItemTax;
            }
        }

        public IItemTax ItemTax_Create()
        {
            return ItemTaxFactory.Instance.Create();
        }

        /// <summary>
        /// Destination tax needs tax by SKU item, a selected customer and a configured customer tax
        /// field. In any other case _destinationTax is cleared, and nothing is reapplied.
        /// </summary>
        public void ItemTax_ApplyDestinationTax()
        {
            if (Configuration.TaxBasis == TaxBasisEnum.BySkuItem && Customer != null && Configuration.TaxField != TaxField.None)
            {
                // When the privilege is missing, the method returns after the dialog and leaves
                // the previous _destinationTax in place.
                if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
                {
                    Core.BaseDialogs.SelvaRel.Show(
                        Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                        Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Exclamation);
                    return;
                }

                // If the customer has no matching tax, _destinationTax stays null and the
                // transaction is not changed.
                _destinationTax = ItemTax_GetByCustomerTaxField(Customer, Configuration);
                if (_destinationTax != null)
                {
                    // This passes false as the second argument, as
                    // ItemTax_ApplyNoTaxForTransaction does. ItemTax_ApplyToTransaction leaves
                    // that argument at its default.
                    ItemTax_ApplyToTransaction_Process(_destinationTax, false);
                }
            }
            else
            {
                _destinationTax = null;
            }
        }

        public IItemTax ItemTax_GetByID(int id)
        {
            return ItemTaxFactory.Instance.GetByID(id);
        }

        /// <summary>
        /// Unlike the list version, this public entry point does no privilege check, and it always
        /// uses the default isTaxableChecking.
        /// </summary>
        public void ItemTax_ApplyToItem(IItemTax itemTax, ITransactionItem transactionItem, IReasonCode reasonCode = null, bool canShowReasonCode = true)
        {
            ItemTax_ApplyToItem_Process(itemTax, transactionItem, reasonCode, canShowReasonCode);
        }

        /// <summary>
        /// The steps run in this order: apply the tax, then handle the reason code, then raise the
        /// events. A given reason code is applied directly. Without one, the reason-code prompt
        /// runs only if canShowReasonCode is true, so callers that pass false and no code skip
        /// both.
        /// </summary>
        private void ItemTax_ApplyToItem_Process(IItemTax itemTax, ITransactionItem transactionItem, IReasonCode reasonCode = null, bool canShowReasonCode = true, bool isTaxableChecking = true)
        {
            ItemTax_ApplyItemTaxForItem(transactionItem, itemTax, isTaxableChecking: isTaxableChecking);
            if (reasonCode != null)
            {
                ReasonCode_ApplyReasonCodeForItem(transactionItem, reasonCode);
            }
            else if (canShowReasonCode)
            {
                ShowReasonCodeForItemTaxChange(false);
            }

            OnItemTaxEvent_Changed(transactionItem, itemTax);
            OnItemEvent_Changed(transactionItem);
        }

        /// <summary>
        /// The privilege is checked once for the whole list. Each item gets the tax and both events
        /// before any reason code is handled.
        /// </summary>
        public void ItemTax_ApplyToItems(IItemTax itemTax, List<ITransactionItem> transactionItems, IReasonCode reasonCode = null)
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
            {
                Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            for (int i = 0; i < transactionItems.Count; i++)
            {
                ITransactionItem ti = transactionItems[i];
                ItemTax_ApplyItemTaxForItem(ti, itemTax, isTaxableChecking: true);
                OnItemTaxEvent_Changed(ti, itemTax);
                OnItemEvent_Changed(ti);
            }

            // Without a reason code, one prompt covers all items, and it runs even when the list
            // is empty. With a code, that code is applied to every item.
            if (reasonCode == null)
            {
                ShowReasonCodeForItemTaxChange(false, true);
            }
            else
            {
                for (int i = 0; i < transactionItems.Count; i++)
                {
                    ITransactionItem ti = transactionItems[i];
                    ReasonCode_ApplyReasonCodeForItem(ti, reasonCode);
                }
            }
        }

        public void ItemTax_ApplyToItem(IItemTax itemTax, ITransactionItem transactionItem, string reasonCode)
        {
            // If no ChangeLineItem code matches, reason is null. The IReasonCode overload then
            // falls through to the reason-code prompt.
            IReasonCode reason = ReasonCode_GetByCode(reasonCode, ReasonCodeType.ChangeLineItem);
            ItemTax_ApplyToItem(itemTax, transactionItem, reason);
        }

        public void ItemTax_ApplyToItems(IItemTax itemTax, List<ITransactionItem> transactionItems, string reasonCode)
        {
            IReasonCode reason = ReasonCode_GetByCode(reasonCode, ReasonCodeType.ChangeLineItem);
            ItemTax_ApplyToItems(itemTax, transactionItems, reason);
        }

        /// <summary>
        /// No privilege check is done here, unlike in ItemTax_ApplyNoTaxForTransaction.
        /// </summary>
        public void ItemTax_ApplyToTransaction(IItemTax itemTax)
        {
            ItemTax_ApplyToTransaction_Process(itemTax);
        }

        public void ItemTax_InvokeLookup(bool applyToTransaction)
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
            {
                Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }

            // In per-item mode, a lookup needs a selected item. Applying to the whole transaction
            // does not.
            if (!applyToTransaction && SelectedItem == null)
            {
                return;
            }

            // The collection is replaced with an empty one just before the test, so
            // ItemTax_GetAllForLookup runs on every call and the lookup list is reloaded each
            // time.
            TaxLookupCollection = new ObservableCollection<IItemTax>();
            if (TaxLookupCollection == null || !TaxLookupCollection.Any())
            {
                ItemTax_GetAllForLookup();
            }
            OnItemTaxEvent_InvokeLookupDialog(applyToTransaction);
        }

        public void ItemTax_ToggleForTransaction()
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
            {
                Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            // The reason-code prompt runs once, before any item changes. Each item is then applied
            // with Transaction_TaxChangeReasonCode, and canShowReasonCode is false, so no prompt
            // appears per item.
            ShowReasonCodeForItemTaxChange(true);
            foreach (ITransactionItem transactionItem in TransactionItemCollection)
            {
                // Each line flips on its own. For example, with taxed A and untaxed B, A gets
                // _noItemTax and B gets its tax back.
                if (transactionItem.ItemTax == null || transactionItem.ItemTax == _noItemTax || transactionItem.ItemTax.ID == -1)
                {
                    // The string overload looks up the reason code once for each restored item.
                    // With a tax basis other than BySkuItem or ByCustomer, an untaxed line stays
                    // untaxed.
                    if (Configuration.TaxBasis == TaxBasisEnum.BySkuItem)
                    {
                        // Using Item's default ItemTax instead of assigned ItemTax
                        ItemTax_ApplyToItem(transactionItem.Item.ItemTax, transactionItem, Transaction_TaxChangeReasonCode, false);
                    }
                    else if (Configuration.TaxBasis == TaxBasisEnum.ByCustomer)
                    {
                        // Under ByCustomer, the line's tax is rebuilt from the customer, not from
                        // the item's default tax.
                        ApplyTax_PerCustomer(transactionItem, true);
                    }
                }
                else
                {
                    ItemTax_ApplyToItem(_noItemTax, transactionItem, Transaction_TaxChangeReasonCode, false);
                }
            }
        }

        public void ItemTax_ApplyNoTaxForTransaction()
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
            {
                Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }

            // The marker is stored as the transaction tax before it is applied, so
            // TransactionItemTax reads as no tax afterwards.
            TransactionItemTax = _noItemTax;
            ItemTax_ApplyToTransaction_Process(TransactionItemTax, false);
        }

        public void ItemTax_ToggleForItems(List<ITransactionItem> transactionItems)
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
            {
                Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            // Unlike ItemTax_ToggleForTransaction, this ignores the tax basis and always restores
            // the item's own default tax. It also calls the overload whose canShowReasonCode is
            // true with no code.
            for (int i = 0; i < transactionItems.Count; i++)
            {
                ITransactionItem ti = transactionItems[i];
                if (ti.ItemTax == null || ti.ItemTax == _noItemTax || ti.ItemTax.ID == -1)
                {
                    // We need to invoke override of ItemTax_ApplyToItem that runs ItemTax_ApplyToItem_Process directly.
                    // If we invoke ItemTax_ApplyToItem with a reason code string it performs a database request
                    ItemTax_ApplyToItem(ti.Item.ItemTax, ti);
                }
                else
                {
                    ItemTax_ApplyToItem(_noItemTax, ti);
                }
            }
            // This list-level prompt runs after the loop. It comes on top of the prompt that each
            // ItemTax_ApplyToItem call above has already triggered through
            // ItemTax_ApplyToItem_Process.
            ShowReasonCodeForItemTaxChange(false, true);
        }

        public void ItemTax_SelectSalesTaxes()
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
            {
                Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            // Sales taxes are loaded only once, the first time the collection is null. Later calls
            // reuse the loaded list and only raise the dialog event.
            if (SalesTaxLookupCollection == null)
            {
                SalesTaxLookupCollection = new ObservableCollection<ISalesTax>();
                SaleTax_GetAllForLookup();
            }

            OnItemTaxEvent_InvokeSelectSalesTaxesDialog();
        }

        public void ItemTax_ApplySeletedSalesTaxes()
        {
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.TaxRecalculation, null))
            {
                Core.BaseDialogs.SelvaRel.Show(
                    Core.Shared.SharedConstants.ITEMTAX_ACTION_DONOTHAVEPRIVILEGEACCESSTAXINFORMATION_MESSAGE,
                    Core.Shared.SharedConstants.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Exclamation);
                return;
            }

            // The reason-code prompt runs before anything changes. A tax-exempt customer takes the
            // exempt path, and the selected sales taxes are not applied to the items.
            ShowReasonCodeForItemTaxChange(true);
            if (Customer != null && Customer.TaxExempt)
            {
                ItemTax_ApplyExemptTaxForSelectedCustomer();
            }
            else
            {
                foreach (ITransactionItem ti in TransactionItemCollection)
                {
                    // Each item's applied and disabled sales-tax lists are reset before
                    // repopulating, so entries from before are not kept when CalculateSalesTax
                    // runs.
                    ti.TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();
                    ti.SalesTaxDisabledList = new List<ISalesTax>();
                    TransactionItem_PopuplateSalesTax(ti);
                    ti.CalculateSalesTax();
                }
            }
        }
        #endregion
    }
}
