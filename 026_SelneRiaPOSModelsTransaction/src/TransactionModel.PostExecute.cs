/*
 * Posts a finished sale by turning the in-memory transaction (items, tenders, taxes, customer,
 * batch) into saved records and updating the running totals they feed. Transaction_PostExecute
 * first builds everything in memory: a purchase-history header, summed tenders folded into the
 * batch's tender totals, one entry per item with its tax rows, voucher balances and numbers, and
 * the lists of stock, serial and inventory-log changes. It then opens a ConnectionHelper posting
 * scope and saves in a fixed order, because later rows need the transaction number and entry IDs
 * returned by earlier saves. Any failed save throws, and the catch blocks fire the post-failed
 * event and return false with the error. Deadlock errors are rethrown as DeadlockedException
 * instead of being returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers.Database;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region private

        /// <summary>
        /// Returns (true, null) when every save succeeded, or (false, exception) describing the
        /// first save that failed. One case is different: a failed voucher save returns its tuple
        /// directly from inside the posting scope, so the catch blocks and their
        /// OnTransactionEvent_PostFailed call do not run for it.
        /// </summary>
        private async Task<Tuple<bool, RHException>> Transaction_PostExecute()
        {
            // Every throw below, including the missing-default-tender check and each failed
            // factory save, lands in one of the three catch blocks at the end. Each of them raises
            // the post-failed event and turns the error into a false result.
            try
            {
                // The stopwatch and stopLogs record how long each numbered stage takes. They are
                // written out only near the end of the success path, so a failed post leaves no
                // timing log.
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                List<string> stopLogs = new List<string>();

                var returnRhException = new RHException();

                string errorMessage = String.Empty;

                // The processing dialog is raised before any data is read or saved, so it covers
                // the whole post.
                OnTransactionEvent_InvokeProcessingDialog();

                // The open batch is fetched once and kept in BatchCurrent. Its number tags the
                // tender totals, tender entries and header, and near the end the same object gets
                // this sale's totals added and is saved.
                BatchCurrent = Batch_GetCurrentOpenBatch();

                var batchNumber = BatchCurrent.BatchNumber;
                // The change is negated so that money going back to the customer is negative,
                // matching tender amounts that leave the drawer. Decimal.Round with no mode uses
                // banker's rounding: with PriceDecimalRound 2, a change of 3.456 becomes 3.46 and
                // then -3.46, and 2.345 becomes 2.34.
                var change = Decimal.Round(Transaction_Change, GlobalParameters.PriceDecimalRound) * -1;
                Transaction_Comment = Transaction_Comment;
                Transaction_ReferenceNumber = Transaction_ReferenceNumber;
                // The time is taken once and copied to the header and to every entry, so all rows
                // of one sale share the same timestamp.
                Transaction_Time = DateTime.Now;
                // The tendered total is captured before posting starts. It is added to the batch's
                // TotalTendered after the batch is reloaded and changed further down.
                var totalTendered = Transaction_TotalTendered;
                // DailySalesList is seeded from the subtotal here, receives one DailySales_Add per
                // item in the item loop, and is posted as the last save inside the posting scope.
                DailySalesList = DailySales_Init(Transaction_SubTotal);

                if (serviceProvider.IsRegistered(typeof(ISecurity)))
                {
                    var service = (ISecurity)serviceProvider.GetService(typeof(ISecurity));
                    Cashier = service.Cashier;
                }

                // A placeholder recall model is created so that reading
                // RecallTransaction.TransactionNumber below cannot hit a null when the sale was
                // not recalled.
                if (RecallTransaction == null)
                {
                    RecallTransaction = new PurchaseHistoryModel();
                }

                var purchaseHistoryModel = new PurchaseHistoryModel
                {
                    StoreID = Configuration.StoreID
                };

                // The ship-to ID is recorded only when a customer has a ship-to address that was
                // set manually. Otherwise ShipToID keeps its default.
                if (Customer != null && Customer.ShipTo != null && Customer.SetShipToManually)
                {
                    purchaseHistoryModel.ShipToID = Customer.ShipTo.ID;
                }

                purchaseHistoryModel.BatchNumber = batchNumber;
                purchaseHistoryModel.Time = Transaction_Time;
                // A sale with no customer is stored with customer ID 0.
                purchaseHistoryModel.CustomerID = this.Customer == null ? 0 : this.Customer.ID;
                purchaseHistoryModel.CashierID = Cashier.ID;
                // Total and tax are rounded away from zero, unlike the change above: with 2
                // decimals, 10.125 is stored as 10.13 rather than 10.12.
                purchaseHistoryModel.Total = Math.Round(Transaction_Total, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                purchaseHistoryModel.SalesTax = Math.Round(Transaction_SalesTaxTotal, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                purchaseHistoryModel.Comment = Transaction_Comment;
                purchaseHistoryModel.ReferenceNumber = Transaction_ReferenceNumber;
                purchaseHistoryModel.Status = 0;
                purchaseHistoryModel.ExchangeID = 0;
                purchaseHistoryModel.ChannelType = Transaction_ChannelType;
                // By default RecallID is the number of the recalled transaction (0 on a fresh
                // placeholder). When the sale came from a hold, the next step replaces it with the
                // recall model's own RecallID.
                purchaseHistoryModel.RecallID = RecallTransaction.TransactionNumber;

                if (TransactionHoldId != 0)
                {
                    purchaseHistoryModel.RecallID = this.RecallTransaction != null ? this.RecallTransaction.RecallID : 0;
                }

                purchaseHistoryModel.RecallType = RecallType;
                // The tax-totals, entry and tender-totals collections start empty and are filled
                // by the loops below before the header is saved.
                purchaseHistoryModel.TaxTotalsCollection = new ObservableCollection<ITaxTotals>();
                purchaseHistoryModel.TenderEntryCollection = TenderEntryCollection;
                purchaseHistoryModel.PurchaseHistoryEntryCollection = new ObservableCollection<IPurchaseHistoryEntry>();
                purchaseHistoryModel.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();

                // The change line uses the default tender. Without one there is nowhere to book
                // change, so the post is stopped with a resource message before anything is saved.
                var changeTenderModel = new TenderEntryModel();
                var tenderDefault = Tender_GetDefaultTender();

                if (tenderDefault == null)
                {
                    throw new Exception(Strings.TENDER_DEFAULT_CHANGE_TENDER_MISSING);
                }

                changeTenderModel.Tender = tenderDefault;
                changeTenderModel.TenderID = tenderDefault.ID;
                changeTenderModel.Description = tenderDefault.Description;
                // Amount and AmountForeign both start as the negative change. For a foreign
                // default tender, Amount is then replaced by AmountInCurrentCulture, rounded with
                // banker's rounding.
                changeTenderModel.Amount = change;
                changeTenderModel.AmountForeign = change;
                if (changeTenderModel.Tender.IsForeign)
                {
                    changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                }

                // Tender entries are summed per TenderID into copies of the first entry of each
                // group. For example, cash entries of 10 and 5 become one cash entry of 15. The
                // grouping means each tender adds at most one entry's worth to its batch total.
                List<ITenderEntry> tenderEntryTotals = new List<ITenderEntry>();
                foreach (var tenders in
                    from x in this.TenderEntryCollection
                    group x by x.TenderID into resultTenderEntryTotal
                    select resultTenderEntryTotal)
                {
                    ITenderEntry firstTenderEntry = tenders.First();

                    ITenderEntry tenderEntryTotal = new TenderEntryModel();
                    // CopyFrom is followed by explicit copies of Tender, Batch and
                    // PurchaseHistory, so those references are set on the total whatever CopyFrom
                    // copies.
                    tenderEntryTotal.CopyFrom(firstTenderEntry);
                    tenderEntryTotal.Tender = firstTenderEntry.Tender;
                    tenderEntryTotal.Batch = firstTenderEntry.Batch;
                    tenderEntryTotal.PurchaseHistory = firstTenderEntry.PurchaseHistory;
                    tenderEntryTotal.Amount = tenders.Sum(x => x.Amount);
                    tenderEntryTotals.Add(tenderEntryTotal);
                }

                // Every tender-totals row stored for this batch is checked against the summed
                // entries. A row is changed and queued for saving only when this sale used that
                // tender with a nonzero net amount, or when it is the change tender.
                foreach (TenderTotalsModel tenderTotals in TenderTotals_GetCollectionByBatchNumber(batchNumber))
                {
                    foreach (var tenderEntry in tenderEntryTotals.Where(x => x.TenderID == tenderTotals.TenderID))
                    {
                        if (tenderEntry.Amount != 0)
                        {
                            tenderTotals.BatchNumber = batchNumber;
                            // Count goes up by one per tender used in the sale, not per tender
                            // line. ShiftForeign gets the entered amount, while Shift gets the
                            // same amount or, for foreign tenders, AmountInCurrentCulture rounded.
                            tenderTotals.Count += 1;
                            tenderTotals.ShiftForeign += tenderEntry.Amount;
                            if (tenderEntry.Tender.IsForeign)
                            {
                                tenderTotals.Shift += Math.Round(tenderEntry.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                            }
                            else
                            {
                                tenderTotals.Shift += tenderEntry.Amount;
                            }

                            purchaseHistoryModel.TenderTotalsCollection.Add(tenderTotals);
                        }
                    }

                    // Change is booked against the default tender's totals only when the sale
                    // produced change and no summed entry for that tender is already negative, so
                    // change is not subtracted twice. For example, cash tendered 20 with change -5
                    // gives a Shift of +20 then -5, so 15 in all.
                    if (change < 0 && changeTenderModel.TenderID == tenderTotals.TenderID)
                    {
                        if (tenderEntryTotals.SingleOrDefault(x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < 0) == null)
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

                            purchaseHistoryModel.TenderTotalsCollection.Add(tenderTotals);
                        }
                    }
                }

                StopWatch_Log(stopWatch,
                    stopLogs,
                    "1.\tPopulate TenderTotals");


                // These collections gather, across all items, the rows saved after the header: tax
                // entries, offline inventory and transfer logs, stock updates, voucher seed
                // numbers and serials.
                ObservableCollection<ITaxEntry> currentTaxEntryCollection = new ObservableCollection<ITaxEntry>();
                List<IInventoryOffline> insertingInventoryOfflineModels = new List<IInventoryOffline>();
                List<IInventoryTransferLog> insertingInventoryTransferLogModels = new List<IInventoryTransferLog>();
                List<IUpdatingItem> updatingItemModels = new List<IUpdatingItem>();
                List<IVoucherFormatNumber> updatingVoucherFormatNumber = new List<IVoucherFormatNumber>();
                List<ISerial> updatingSerialList = new List<ISerial>();
                // This map holds the quantities of items that have a parent item. It is keyed by
                // item object but matched by ID below, so two lines holding different instances of
                // the same item add their quantities to one key.
                Dictionary<IItem, double> updatingOnlineItemModelCollection = new Dictionary<IItem, double>();

                // One entry is built per line of the current item view. Its ID stays 0 and its
                // TransactionNumber is whatever the header holds before saving, and both are
                // overwritten once the header and entries are saved.
                foreach (ITransactionItem transactionItem in GetCurrentTransactionItemView())
                {
                    var purchaseHistoryEntry = new PurchaseHistoryEntryModel();
                    purchaseHistoryEntry.TransactionItem = transactionItem;
                    purchaseHistoryEntry.ID = 0;
                    purchaseHistoryEntry.TransactionTime = Transaction_Time;

                    purchaseHistoryEntry.Commission = transactionItem.Commission;
                    purchaseHistoryEntry.Cost = transactionItem.Item.Cost;
                    purchaseHistoryEntry.FullPrice = transactionItem.Price;
                    purchaseHistoryEntry.BasePrice = transactionItem.BasePrice;
                    purchaseHistoryEntry.StoreID = purchaseHistoryModel.StoreID;
                    purchaseHistoryEntry.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                    purchaseHistoryEntry.ItemID = transactionItem.Item.ID;
                    // Price stores the effective price after discounts, while FullPrice and
                    // BasePrice keep the item's other prices for reporting.
                    purchaseHistoryEntry.Price = transactionItem.EffectivePrice;
                    purchaseHistoryEntry.PriceSource = transactionItem.PriceSource;
                    purchaseHistoryEntry.Quantity = transactionItem.Quantity;

                    purchaseHistoryEntry.SalesRepID = transactionItem.SalesRep != null ? transactionItem.SalesRep.ID : 0;
                    purchaseHistoryEntry.Taxable = Convert.ToBoolean(transactionItem.IsTaxed);
                    purchaseHistoryEntry.Comment = transactionItem.Comment;
                    purchaseHistoryEntry.DiscountReasonCodeID = transactionItem.DiscountReasonCode != null ? transactionItem.DiscountReasonCode.ID : 0;
                    purchaseHistoryEntry.ReturnReasonCode = transactionItem.ReturnReasonCode;
                    purchaseHistoryEntry.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null ? transactionItem.ReturnReasonCode.ID : 0;
                    purchaseHistoryEntry.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode != null ? transactionItem.TaxChangeReasonCode.ID : 0;
                    purchaseHistoryEntry.SalesTax = transactionItem.TaxAmount;
                    purchaseHistoryEntry.QuantityDiscountID = transactionItem.QuantityDiscount != null ? transactionItem.QuantityDiscount.ID : 0;
                    purchaseHistoryEntry.ItemType = transactionItem.Item.ItemType;
                    purchaseHistoryEntry.ComputedQuantity = 0;
                    purchaseHistoryEntry.IsAddMoney = false;
                    purchaseHistoryEntry.VoucherID = transactionItem.Voucher != null ? transactionItem.Voucher.ID : 0;
                    purchaseHistoryEntry.TaxEntryCollection = new ObservableCollection<ITaxEntry>();
                    purchaseHistoryEntry.Serial = transactionItem.Serial;
                    purchaseHistoryEntry.ExtendedDescription = transactionItem.ExtendedDescription;

                    // Voucher lines either add money to an existing voucher or create a new one,
                    // and each case raises the voucher balance by the line's extended price.
                    if (transactionItem.Item.ItemType == ItemType.VOUCHER)
                    {
                        // When a voucher line has no number but carries a serial, the serial
                        // number is used as the voucher number for the lookup below.
                        if (transactionItem.Voucher_Number == null && transactionItem.Serial != null)
                        {
                            transactionItem.Voucher_Number = transactionItem.Serial.SerialNumber;
                        }

                        if (transactionItem.Voucher == null)
                        {
                            // A matching saved voucher gets a new, empty entry list and its
                            // balance raised by this line. Otherwise a new voucher is built with
                            // the line's number, expiry and store.
                            var voucher = Voucher_GetByItemIDAndNumber(transactionItem.Item.ID, transactionItem.Voucher_Number);

                            if (voucher != null)
                            {
                                transactionItem.Voucher = voucher;
                                transactionItem.Voucher.VoucherEntries = new ObservableCollection<IVoucherEntry>();
                                transactionItem.Voucher.Balance += transactionItem.ExtendedPrice;
                            }
                            else
                            {
                                var newVoucher = new Voucher();

                                newVoucher.VoucherEntries = new ObservableCollection<IVoucherEntry>();
                                newVoucher.Balance += transactionItem.ExtendedPrice;
                                newVoucher.ExpirationDate = transactionItem.Voucher_ExpirationDate;
                                newVoucher.ItemID = transactionItem.Item.ID;
                                newVoucher.Number = transactionItem.Voucher_Number;
                                newVoucher.StoreID = Configuration.StoreID;
                                newVoucher.IsGlobalvoucher = transactionItem.Item.IsGlobalvoucher;

                                transactionItem.Voucher = newVoucher;

                                // A pending serial means a number still has to be issued.
                                // NumberFormat's "#" marks become "0" and a leading space is
                                // added, so "####" becomes " 0000". Seed 42 formats as " 0042",
                                // and the Trim gives "0042".
                                if (purchaseHistoryEntry.Serial.IsPending)
                                {
                                    var numberFormat = transactionItem.Item.NumberFormat.Replace("#", "0");
                                    numberFormat = " " + numberFormat;

                                    // Global vouchers under the central extension take their
                                    // number from the line's GV_SeedNumber. The stored
                                    // format-number seed is not touched for them.
                                    if (newVoucher.IsGlobalvoucher && this.HasMELDADEXCentralExtension)
                                    {
                                        purchaseHistoryEntry.Serial.SerialNumber = newVoucher.Number = transactionItem.GV_SeedNumber.ToString(numberFormat).Trim(' ');
                                    }
                                    else
                                    {
                                        // The format-number object is cached per item ID in
                                        // updatingVoucherFormatNumber, so several new vouchers of
                                        // one item in a sale share it and each takes the next
                                        // seed, for example 42 then 43. The whole list is saved
                                        // after the inventory logs.
                                        var voucherFormatNumber = updatingVoucherFormatNumber.FirstOrDefault(x => x.ItemID == transactionItem.Item.ID);

                                        if (voucherFormatNumber == null)
                                        {
                                            voucherFormatNumber = transactionItem.Item.VoucherFormatNumber;
                                            updatingVoucherFormatNumber.Add(voucherFormatNumber);
                                        }

                                        if (voucherFormatNumber != null)
                                        {
                                            purchaseHistoryEntry.Serial.SerialNumber = newVoucher.Number = voucherFormatNumber.SeedNumber.ToString(numberFormat).Trim(' ');
                                            voucherFormatNumber.SeedNumber += 1;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A voucher already on the line only has its balance raised by the
                            // line's extended price.
                            transactionItem.Voucher.Balance += transactionItem.ExtendedPrice;
                        }

                        purchaseHistoryEntry.Voucher = transactionItem.Voucher;
                        purchaseHistoryEntry.VoucherID = transactionItem.Voucher.ID;
                        // IsAddMoney is true only when the voucher has a nonzero ID. A voucher
                        // built in this pass has not been saved yet, so it counts as a new sale
                        // rather than a top-up.
                        purchaseHistoryEntry.IsAddMoney = purchaseHistoryEntry.VoucherID != 0;
                    }

                    purchaseHistoryModel.PurchaseHistoryEntryCollection.Add(purchaseHistoryEntry);
                    // Tax rows are written only for lines with a nonzero effective price, so free
                    // lines get no tax entries.
                    decimal priceWithTax = purchaseHistoryEntry.Price;

                    if (priceWithTax != 0)
                    {
                        if (transactionItem.TransactionSalesTaxCollection != null && transactionItem.TransactionSalesTaxCollection.Any())
                        {
                            // With embedded sales tax, the price includes tax, so one unit's tax
                            // is subtracted to get the taxable base. With Price 11.00,
                            // TaxAmountForSingleItem 1.00 and Quantity 3, TaxableAmount is 30
                            // (computed to 7 decimals).
                            if (Configuration.TaxSystem == TaxSystem.SalesTaxEmbedded)
                            {
                                priceWithTax = purchaseHistoryEntry.Price - transactionItem.TaxAmountForSingleItem;
                            }

                            // Each tax already computed on the line gives one tax entry carrying
                            // its amount. Each entry goes both into the line's own collection and
                            // into the flat list that is saved later in one call.
                            foreach (var salesTax in transactionItem.TransactionSalesTaxCollection)
                            {
                                var taxEntryModel = new TaxEntryModel();
                                taxEntryModel.StoreID = Configuration.StoreID;
                                taxEntryModel.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                                taxEntryModel.SalesTax = salesTax.SalesTax;
                                taxEntryModel.Tax = salesTax.Amount;
                                // TaxableAmount is rounded away from zero to 7 decimals, finer
                                // than price rounding, so the taxable base keeps small fractions.
                                taxEntryModel.TaxableAmount = Math.Round(priceWithTax * (decimal)transactionItem.Quantity, 7, MidpointRounding.AwayFromZero);
                                taxEntryModel.TaxID = salesTax.SalesTax.ID;
                                taxEntryModel.TransactionEntryID = purchaseHistoryEntry.ID;
                                purchaseHistoryEntry.TaxEntryCollection.Add(taxEntryModel);
                                currentTaxEntryCollection.Add(taxEntryModel);
                            }
                        }
                        else
                        {
                            // A priced line with no computed taxes still gets zero-tax rows: one
                            // per sales tax configured on the item, or one row with TaxID 0 when
                            // the item has no tax setup.
                            var taxIDCollection = new List<int>();

                            if (transactionItem.Item != null && transactionItem.Item.ItemTax != null && transactionItem.Item.ItemTax.SalesTaxCollection != null)
                            {
                                taxIDCollection = transactionItem.Item.ItemTax.SalesTaxCollection.Select(x => x.ID).ToList();
                            }
                            else
                            {
                                taxIDCollection.Add(0);
                            }

                            foreach (var taxID in taxIDCollection)
                            {
                                var taxEntryModel = new TaxEntryModel();
                                taxEntryModel.StoreID = Configuration.StoreID;
                                taxEntryModel.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                                taxEntryModel.SalesTax = null;
                                taxEntryModel.Tax = 0;

                                if (Configuration.TaxSystem == TaxSystem.Vat)
                                {
                                    taxEntryModel.TaxableAmount = Math.Round(priceWithTax * (decimal)transactionItem.Quantity, 7, MidpointRounding.AwayFromZero);
                                }
                                else
                                {
                                    taxEntryModel.TaxableAmount = Math.Round(priceWithTax * (decimal)transactionItem.Quantity, 7, MidpointRounding.AwayFromZero);
                                }

                                taxEntryModel.TaxID = taxID;
                                taxEntryModel.TransactionEntryID = purchaseHistoryEntry.ID;
                                purchaseHistoryEntry.TaxEntryCollection.Add(taxEntryModel);
                                currentTaxEntryCollection.Add(taxEntryModel);
                            }
                        }
                    }

                    // Stock is left alone for negative-quantity lines whose return reason is of
                    // type INTERFACEONLYWITHSERIAL. Those serial returns are tracked through the
                    // serial status set later.
                    if (transactionItem.ReturnReasonCode == null ||
                        transactionItem.ReturnReasonCode.Type != ReasonCodeType.INTERFACEONLYWITHSERIAL ||
                        !(transactionItem.Quantity < 0))
                    {
                        // Lines with no item or item ID 0 are skipped, and so are matrix items.
                        if (transactionItem.Item != null && transactionItem.Item.ID != 0)
                        {
                            if (transactionItem.Item.ItemType != ItemType.MATRIXITEM)
                            {
                                // A top-up of a saved voucher (a voucher item with a nonzero
                                // voucher ID, IsAddMoney set and a positive quantity) does not
                                // change item stock. Every other voucher line falls through and is
                                // counted.
                                if (transactionItem.Item.ItemType != ItemType.VOUCHER ||
                                    transactionItem.Voucher == null ||
                                    transactionItem.Voucher.ID == 0 ||
                                    !transactionItem.IsAddMoney ||
                                    transactionItem.Quantity <= 0)
                                {
                                    // One UpdatingItemModel exists per item ID, so repeated lines
                                    // of one item add up. For example, lines of 2 and 3 give 5
                                    // before the single UpdateItemQuantity call.
                                    var updatingItemOnline = updatingItemModels.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                                    if (updatingItemOnline == null)
                                    {
                                        updatingItemOnline = new UpdatingItemModel(transactionItem.Item);
                                        updatingItemModels.Add(updatingItemOnline);
                                    }

                                    // Items with no parent get a new LastSold time and their
                                    // quantity on the update model. Items with a parent item get
                                    // their quantity collected in the parent/child map instead,
                                    // which Post_CalculateParentChildItems works on after the
                                    // loop.
                                    if (transactionItem.Item != null && transactionItem.Item.ParentItem == 0)
                                    {
                                        transactionItem.Item.LastSold = DateTime.Now;
                                        updatingItemOnline.Quantity = updatingItemOnline.Quantity + transactionItem.Quantity;
                                    }
                                    else
                                    {
                                        var itemsOnline = updatingOnlineItemModelCollection.Select(x => x.Key).ToList();
                                        if (itemsOnline.Any())
                                        {
                                            var matchedItem = itemsOnline.FirstOrDefault(x => x.ID == transactionItem.Item.ID);
                                            if (matchedItem != null)
                                            {
                                                updatingOnlineItemModelCollection[matchedItem] = updatingOnlineItemModelCollection[matchedItem] + transactionItem.Quantity;
                                            }
                                            else
                                            {
                                                updatingOnlineItemModelCollection.Add(transactionItem.Item, transactionItem.Quantity);
                                            }
                                        }
                                        else
                                        {
                                            updatingOnlineItemModelCollection.Add(transactionItem.Item, transactionItem.Quantity);
                                        }
                                    }

                                    // For buydown-priced lines, the buydown quantity is
                                    // accumulated but capped at the item's BuydownQuantity. With a
                                    // limit of 4 and lines of 3 and 3, the running total 6 is cut
                                    // back to 4.
                                    if (transactionItem.PriceSource == PriceSource.BASEPRICEBUYDOWN)
                                    {
                                        updatingItemOnline.BuydownQuantity += transactionItem.Quantity;

                                        if (updatingItemOnline.BuydownQuantity > transactionItem.Item.BuydownQuantity)
                                        {
                                            // quantity to decrement must only be the buydown quantity
                                            updatingItemOnline.BuydownQuantity = transactionItem.Item.BuydownQuantity;
                                        }
                                    }

                                    // if item is a kit item
                                    Post_CalculateQuantityKitItems(updatingItemOnline, transactionItem, updatingItemModels, transactionItem.Quantity, purchaseHistoryEntry);
                                }
                            }
                        }
                    }

                    // Every line is added to the daily sales list, including lines skipped by the
                    // stock rules above.
                    DailySales_Add(transactionItem, DailySalesList);
                }

                // if item is a parent child kind of item
                if (updatingOnlineItemModelCollection.Any())
                {
                    Post_CalculateParentChildItems(updatingOnlineItemModelCollection, updatingItemModels);
                }

                StopWatch_Log(stopWatch,
                    stopLogs,
                    "2.\tFor each TransactionItemModel in TransactionModel.TransactionItemCollection:");

                // All saves below run inside the StartPosting scope. StopDefer is called only
                // after the scope has been disposed on the success path.
                using (ConnectionHelper.Instance.StartPosting(true))
                {
                    // One tax-totals row per tax of the sale, rounded away from zero and dated
                    // today (date only), is attached to the header. The rows are saved after the
                    // tax entries.
                    foreach (var model in TransactionSalesTaxTotalsCollection)
                    {
                        var taxTotalsModel = new TaxTotalsModel();
                        taxTotalsModel.BatchNumber = purchaseHistoryModel.BatchNumber;
                        taxTotalsModel.SalesTax = model.SalesTax;
                        taxTotalsModel.TaxID = model.SalesTax.ID;
                        taxTotalsModel.Total = Math.Round(model.Amount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        taxTotalsModel.Date = DateTime.Now.Date;
                        taxTotalsModel.StoreID = purchaseHistoryModel.StoreID;

                        purchaseHistoryModel.TaxTotalsCollection.Add(taxTotalsModel);
                    }

                    // The header is saved first because its TransactionNumber, read back right
                    // after the save, is stamped on the entries, tax entries, tender entries and
                    // voucher entries that follow.
                    var savePurchaseHistoryResult = await PurchaseHistoryFactory.Instance.SaveAsync(purchaseHistoryModel);

                    if (!savePurchaseHistoryResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE + savePurchaseHistoryResult.Item2;
                        throw CreateRHException(errorMessage, savePurchaseHistoryResult.Item2, purchaseHistoryModel);
                    }

                    var transactionNumber = purchaseHistoryModel.TransactionNumber;
                    Transaction_Number = transactionNumber;

                    var tenderedEntryCollection = new List<ITenderEntry>();
                    // Only nonzero tender entries are posted. AmountForeign keeps the amount as
                    // entered, and a foreign tender's Amount becomes Amount divided by the
                    // exchange rate, so 100 at rate 1.25 is stored as 80.
                    foreach (var tenderEntry in TenderEntryCollection)
                    {
                        if (tenderEntry.Amount != 0)
                        {
                            tenderEntry.AmountForeign = tenderEntry.Amount;

                            if (tenderEntry.Tender.IsForeign)
                            {
                                tenderEntry.Amount = Math.Round(tenderEntry.Amount / (decimal)tenderEntry.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceOnDiscoutingDecimalRound);
                            }

                            tenderEntry.TransactionNumber = transactionNumber;
                            tenderEntry.BatchNumber = batchNumber;
                            tenderEntry.OrderHistoryID = 0;
                            tenderEntry.Description = tenderEntry.Tender.Description;
                            tenderEntry.IsCreateNew = false;

                            tenderedEntryCollection.Add(tenderEntry);
                        }
                    }

                    // The change line is posted only when there is change and the sale is not a
                    // straight sale with return items. Its amount is recomputed the same way as at
                    // the start.
                    if (change != 0 && !this.Transaction_IsStraightSalesWithReturnItems)
                    {
                        changeTenderModel.Amount = change;
                        changeTenderModel.AmountForeign = change;
                        if (changeTenderModel.Tender.IsForeign)
                        {
                            changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                        }

                        // Every descriptive and card field on the change line is set to an empty
                        // or zero value, so nothing stays unset on the new row.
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
                        changeTenderModel.IsCreateNew = false;
                        changeTenderModel.License = "";
                        changeTenderModel.OrderHistoryID = 0;
                        changeTenderModel.PaymentID = 0;
                        changeTenderModel.RoundingError = 0;
                        changeTenderModel.SerialNumber = "";
                        changeTenderModel.State = "";
                        changeTenderModel.TransitNumber = "";
                        changeTenderModel.VisaNetAuthorizationID = 0;
                        changeTenderModel.TransactionNumber = transactionNumber;

                        // This is the same rule as the tender totals: when a tendered entry of the
                        // change tender is already negative, no separate change line is added.
                        if (tenderedEntryCollection.SingleOrDefault(x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < 0) == null)
                        {
                            tenderedEntryCollection.Add(changeTenderModel);
                        }
                    }

                    StopWatch_Log(stopWatch,
                       stopLogs,
                       "3.\tInsert new PurchaseHistoryModel ([Transaction] table");


                    // The header's transaction number is copied onto every entry, and item
                    // comments are blanked when the configuration turns off recording item
                    // comments.
                    Parallel.ForEach(purchaseHistoryModel.PurchaseHistoryEntryCollection, purchaseHistoryEntry =>
                    {
                        if (!String.IsNullOrEmpty(purchaseHistoryEntry.Comment) && Configuration != null && !Configuration.ConfigurationOptions.POS_RecordItemComments)
                        {
                            purchaseHistoryEntry.Comment = String.Empty;
                        }

                        purchaseHistoryEntry.TransactionNumber = transactionNumber;
                    });

                    StopWatch_Log(stopWatch,
                       stopLogs,
                       "3.1 \tParallel.ForEach(purchaseHistoryModel.PurchaseHistoryEntryCollection, purchaseHistoryEntry");


                    // All entries are inserted in one bulk call. Their IDs are read right after it
                    // and copied to the transaction items, tax entries, serials and voucher
                    // entries, so this must come before those saves.
                    var savePurchaseHistoryEntryResult = await PurchaseHistoryEntryFactory.Instance.InsertBulk(purchaseHistoryModel.PurchaseHistoryEntryCollection);

                    if (!savePurchaseHistoryEntryResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE + savePurchaseHistoryEntryResult.Item2;
                        throw CreateRHException(errorMessage, savePurchaseHistoryEntryResult.Item2);
                    }

                    StopWatch_Log(stopWatch,
                       stopLogs,
                       "3.2 \t Tuple<bool, string> savePurchaseHistoryEntryResult ");


                    foreach (PurchaseHistoryEntryModel purchaseHistoryEntry in purchaseHistoryModel.PurchaseHistoryEntryCollection)
                    {
                        var transactionEntryID = purchaseHistoryEntry.ID;

                        if (purchaseHistoryEntry.TransactionItem != null)
                        {
                            purchaseHistoryEntry.TransactionItem.TransactionEntryID = transactionEntryID;
                        }

                        foreach (var taxEntry in purchaseHistoryEntry.TaxEntryCollection)
                        {
                            taxEntry.TransactionEntryID = transactionEntryID;
                            taxEntry.TransactionNumber = transactionNumber;
                        }

                        // Serial status follows the quantity. A negative line in return mode
                        // becomes RETURNED when its return reason is of type
                        // INTERFACEONLYWITHSERIAL, and PENDING otherwise. Any other line whose
                        // status is DEFAULT or -1 becomes SOLD, and other statuses are kept.
                        if (purchaseHistoryEntry.Serial != null)
                        {
                            if (purchaseHistoryEntry.Quantity < 0)
                            {
                                if (this.Transaction_IsReturn || this.Transaction_IsReturnMode)
                                {
                                    if (purchaseHistoryEntry.ReturnReasonCode != null && purchaseHistoryEntry.ReturnReasonCode.ID != 0 && purchaseHistoryEntry.ReturnReasonCode.Type == ReasonCodeType.INTERFACEONLYWITHSERIAL)
                                    {
                                        purchaseHistoryEntry.Serial.Status = SerialStatus.RETURNED;
                                    }
                                    else
                                    {
                                        purchaseHistoryEntry.Serial.Status = SerialStatus.PENDING;
                                    }
                                }
                                else
                                {
                                    if (purchaseHistoryEntry.Serial.Status == SerialStatus.DEFAULT || (int)purchaseHistoryEntry.Serial.Status == -1)
                                    {
                                        purchaseHistoryEntry.Serial.Status = SerialStatus.SOLD;
                                    }
                                }
                            }
                            else if (purchaseHistoryEntry.Serial.Status == SerialStatus.DEFAULT || (int)purchaseHistoryEntry.Serial.Status == -1)
                            {
                                purchaseHistoryEntry.Serial.Status = SerialStatus.SOLD;
                            }

                            // Serials are only queued here and saved after this loop, each stamped
                            // with its entry ID and the current time.
                            purchaseHistoryEntry.Serial.TransactionEntryID = purchaseHistoryEntry.ID;
                            purchaseHistoryEntry.Serial.LastUpdated = DateTime.Now;
                            updatingSerialList.Add(purchaseHistoryEntry.Serial);
                        }

                        if (purchaseHistoryEntry.Voucher != null)
                        {
                            // When money is added to a voucher whose expiry has passed, the expiry
                            // moves to now plus VoucherExpirationDays.
                            if (purchaseHistoryEntry.IsAddMoney)
                            {
                                if (purchaseHistoryEntry.Voucher.ExpirationDate <= DateTime.Now)
                                {
                                    purchaseHistoryEntry.Voucher.ExpirationDate = DateTime.Now.AddDays(Configuration.VoucherExpirationDays);
                                }
                            }

                            // only insert voucher to database if local i.e server key is not set or server key is set but voucher is not global voucher
                            if (!this.HasMELDADEXCentralExtension || (this.HasMELDADEXCentralExtension && !purchaseHistoryEntry.Voucher.IsGlobalvoucher))
                            {
                                // Each voucher saved here gets a voucher entry for Price times
                                // Quantity, for example 25 times 2 gives 50, linked to the entry
                                // ID and transaction number. Global vouchers under the central
                                // extension get neither row from this code.
                                var saveVoucherResult = await VoucherFactory.Instance.SaveAsync(purchaseHistoryEntry.Voucher);

                                if (!saveVoucherResult.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHER_MESSAGE + saveVoucherResult.Item2;
                                    return new Tuple<bool, RHException>(false, CreateRHException(errorMessage, saveVoucherResult.Item2, purchaseHistoryEntry.Voucher));
                                }

                                var voucherEntry = new VoucherEntry();
                                voucherEntry.Amount = purchaseHistoryEntry.Price * (decimal)purchaseHistoryEntry.Quantity;
                                voucherEntry.Date = DateTime.Now;
                                voucherEntry.StoreID = Configuration.StoreID;
                                voucherEntry.TenderEntryID = 0;
                                voucherEntry.TransactionEntryID = purchaseHistoryEntry.ID;
                                voucherEntry.TransactionNumber = Transaction_Number;
                                voucherEntry.VoucherID = purchaseHistoryEntry.Voucher.ID;

                                var saveVoucherEntryResult = await VoucherEntryFactory.Instance.SaveAsync(voucherEntry);

                                if (!saveVoucherEntryResult.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHERENTRY_MESSAGE + saveVoucherEntryResult.Item2;
                                    throw CreateRHException(errorMessage, saveVoucherEntryResult.Item2, voucherEntry);
                                }
                            }
                        }


                        // Inventory Transfer (PHE)
                        InventoryTransfer_AddLog(purchaseHistoryEntry, purchaseHistoryModel, insertingInventoryTransferLogModels, insertingInventoryOfflineModels);

                        // Inventory Transfer - Kit Item
                        InventoryTransferLog_AddKitItems(purchaseHistoryEntry, purchaseHistoryModel, insertingInventoryTransferLogModels, purchaseHistoryEntry.TransactionItem.Quantity, false);

                        // Inventory Transfer - PSL
                        InventoryTransferLog_AddParentChildItem(purchaseHistoryEntry, purchaseHistoryModel, insertingInventoryTransferLogModels, purchaseHistoryEntry.TransactionItem.Quantity);
                    }

                    StopWatch_Log(stopWatch,
                       stopLogs,
                       "3.3 \t   foreach (PurchaseHistoryEntryModel purchaseHistoryEntry");


                    // Only SerialModel instances from the queued list are saved. Serials the sale
                    // created are then saved from NewSerials.
                    if (updatingSerialList != null && updatingSerialList.Any())
                    {
                        foreach (var item in updatingSerialList)
                        {
                            var updatingSerialModel = item;

                            if (updatingSerialModel is SerialModel)
                            {
                                var saveSerialResult = await SerialFactory.Instance.SaveAsync(updatingSerialModel);

                                if (!saveSerialResult.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE + saveSerialResult.Item2;

                                    throw CreateRHException(errorMessage, saveSerialResult.Item2, updatingSerialModel);
                                }
                            }
                        }
                    }

                    if (NewSerials != null && NewSerials.Any())
                    {
                        foreach (var item in NewSerials)
                        {
                            var insertingSerialModel = item;

                            var saveSerialResult = await SerialFactory.Instance.SaveAsync(insertingSerialModel);

                            if (!saveSerialResult.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE + saveSerialResult.Item2;

                                throw CreateRHException(errorMessage, saveSerialResult.Item2, insertingSerialModel);
                            }
                        }
                    }

                    // update items online
                    var updateItemResult = ItemFactory.Instance.UpdateItemQuantity(updatingItemModels);

                    if (!updateItemResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + updateItemResult.Item2;
                        throw CreateRHException(errorMessage, updateItemResult.Item2, updatingItemModels);
                    }

                    // insert inventory offline
                    if (insertingInventoryOfflineModels.Any())
                    {
                        // DetailID is copied from each log's serial after the serial saves, so a
                        // newly inserted serial's ID can be used here.
                        foreach (var item in insertingInventoryOfflineModels)
                        {
                            if (item.Serial != null)
                            {
                                item.DetailID = item.Serial.ID;
                            }
                        }

                        var saveInventoryOfflineResult = await InventoryOfflineFactory.Instance.SaveAsync(insertingInventoryOfflineModels);

                        if (!saveInventoryOfflineResult.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEINVENTORYOFFLINE_MESSAGE + saveInventoryOfflineResult.Item2;
                            throw CreateRHException(errorMessage, saveInventoryOfflineResult.Item2, insertingInventoryOfflineModels);
                        }

                        // add the sucessful result on inventory offline for inventory transfer log for immediate send of log if online
                        this.InventoryOfflineList.AddRange(insertingInventoryOfflineModels);
                    }

                    // insert inventory transfer logs
                    if (insertingInventoryTransferLogModels.Any())
                    {
                        foreach (var item in insertingInventoryTransferLogModels)
                        {
                            if (item.Serial != null)
                            {
                                item.DetailID = item.Serial.ID;
                            }
                        }

                        var saveInventoryTransferLogResult = await InventoryTransferLogFactory.Instance.SaveAsync(insertingInventoryTransferLogModels);

                        if (!saveInventoryTransferLogResult.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEINVENTORYTRANSFERLOG_MESSAGE + saveInventoryTransferLogResult.Item2;
                            throw CreateRHException(errorMessage, saveInventoryTransferLogResult.Item2, insertingInventoryTransferLogModels);
                        }

                        // add the sucessful result on inventory transfer logs for immediate send of log if online
                        this.InventoryTransferLogList.AddRange(insertingInventoryTransferLogModels);
                    }


                    // update voucher seed number online
                    var updateVoucherFormatNumberResult = await VoucherFormatNumberFactory.Instance.SaveAsync(updatingVoucherFormatNumber);

                    if (!updateVoucherFormatNumberResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + updateVoucherFormatNumberResult.Item2;
                        throw CreateRHException(errorMessage, updateVoucherFormatNumberResult.Item2, updatingVoucherFormatNumber);
                    }

                    StopWatch_Log(stopWatch,
                       stopLogs,
                       "3.4 \t Update/Insert Serial");


                    //update single Detail.ID for serial entries
                    bool hasToSavePurchaseHistoryEntryForDetailID = false;
                    // Entries with a saved serial get the serial's ID as DetailID. The flag is
                    // only ever set to true, so setting it from parallel iterations gives the same
                    // result, and one call then saves DetailID for the whole collection.
                    Parallel.ForEach(purchaseHistoryModel.PurchaseHistoryEntryCollection, purchaseHistoryEntry =>
                    {
                        if (purchaseHistoryEntry.Serial != null && purchaseHistoryEntry.Serial.ID != 0)
                        {
                            purchaseHistoryEntry.DetailID = purchaseHistoryEntry.Serial.ID;
                            hasToSavePurchaseHistoryEntryForDetailID = true;
                        }
                    });

                    if (hasToSavePurchaseHistoryEntryForDetailID)
                    {
                        var savePurchaseHistoryEntryDetailIDResult = await PurchaseHistoryEntryFactory.Instance.SaveDetailIDAsync(purchaseHistoryModel.PurchaseHistoryEntryCollection);

                        if (!savePurchaseHistoryEntryDetailIDResult.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE + savePurchaseHistoryEntryDetailIDResult.Item2;
                            throw CreateRHException(errorMessage, savePurchaseHistoryEntryDetailIDResult.Item2);
                        }
                    }

                    StopWatch_Log(stopWatch,
                       stopLogs,
                       "3.5 \t Save TransactionEntry.DetailID for Serial ");

                    StopWatch_Log(stopWatch,
                        stopLogs,
                        "4.\tIf no error, save each PurchaseHistoryEntryModel (TransactionEntry] table)");


                    // Tax entries already carry their entry IDs and transaction number from the
                    // loop after the bulk insert, so they are saved in one call here.
                    var insertingTaxEntryModels = new List<ITaxEntry>();
                    foreach (var currentTaxEntry in currentTaxEntryCollection)
                    {
                        insertingTaxEntryModels.Add(currentTaxEntry);
                    }

                    var saveTaxEntryResult = await TaxEntryFactory.Instance.SaveAsync(insertingTaxEntryModels);

                    if (!saveTaxEntryResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVETAXENTRY_MESSAGE + saveTaxEntryResult.Item2;

                        throw CreateRHException(errorMessage, saveTaxEntryResult.Item2, insertingTaxEntryModels);
                    }

                    StopWatch_Log(stopWatch,
                        stopLogs,
                        "5.\tIf no errors, save the tax particulars ([TaxEntry] table)");


                    var insertingOrUpdatingTaxTotalsModels = new List<ITaxTotals>();
                    foreach (var taxTotals in purchaseHistoryModel.TaxTotalsCollection)
                    {
                        insertingOrUpdatingTaxTotalsModels.Add(taxTotals);
                    }

                    var saveTaxTotalsResult = await TaxTotalsFactory.Instance.SaveAsync(insertingOrUpdatingTaxTotalsModels);

                    if (!saveTaxTotalsResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVETAXTOTALERRORDETAIL_MESSAGE + saveTaxTotalsResult.Item2;

                        throw CreateRHException(errorMessage, saveTaxTotalsResult.Item2, insertingOrUpdatingTaxTotalsModels);
                    }

                    StopWatch_Log(stopWatch,
                        stopLogs,
                       "6.\tIf no errors, update tax totals:");

                    var batchModel = BatchCurrent;
                    batchModel.LastUpdated = DateTime.Now;

                    // A sale whose total is zero or more adds to Sales, SalesPlusTax and Tax. A
                    // negative total adds to Returns and Tax instead. Vouchers are left out: a
                    // subtotal of 100 with 20 in vouchers adds 80 to Sales.
                    if (Transaction_Total >= 0)
                    {
                        batchModel.Sales += Transaction_SubTotal - Transaction_SubTotalVouchers;
                        batchModel.SalesPlusTax += Transaction_Total - Transaction_TotalVouchers;
                        batchModel.Tax += Transaction_SalesTaxTotal - Transaction_TotalTaxVouchers;
                    }
                    else
                    {
                        batchModel.Returns += Transaction_SubTotal - Transaction_SubTotalVouchers;
                        batchModel.Tax += Transaction_SalesTaxTotal - Transaction_TotalTaxVouchers;
                    }

                    // The remaining batch counters add this sale's figures. CustomerCount goes up
                    // by one per posted transaction, and TotalChange gets the negative change.
                    batchModel.PaidOnAccount += AccountTender_Amount;
                    batchModel.Commission += Transaction_Commission;
                    batchModel.CustomerCount++;
                    batchModel.TotalTendered += totalTendered;
                    batchModel.TotalChange += change;
                    batchModel.Discounts += Transaction_DiscountTotal;
                    batchModel.CostOfGoods += Transaction_COGS;
                    batchModel.Shipping += 0;
                    batchModel.TenderRoundingError += Transaction_TenderRoundingError;
                    batchModel.DebitSurcharge += Transaction_DebitSurcharge;
                    batchModel.Vouchers += Transaction_TotalVouchers;
                    batchModel.CashBackSurcharge += Transaction_CashBackSurchargeTotal;

                    var saveBatchResult = await BatchFactory.Instance.SaveAsync(batchModel);

                    if (!saveBatchResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEBATCH_MESSAGE + saveBatchResult.Item2;

                        throw CreateRHException(errorMessage, saveBatchResult.Item2, batchModel);
                    }

                    StopWatch_Log(stopWatch,
                        stopLogs,
                        "7.\tIf no error, update the current open batch record for the register (object of type ");


                    // Save tender entries
                    var insertingTenderEntryModels = new List<ITenderEntry>();
                    // Tender entries, including the change line, are saved sorted by ascending
                    // TenderID.
                    foreach (var tenderEntry in tenderedEntryCollection.OrderBy(x => x.TenderID))
                    {
                        insertingTenderEntryModels.Add(tenderEntry);
                    }

                    var saveTenderEntryResult = await TenderEntryFactory.Instance.SaveAsync(insertingTenderEntryModels);

                    StopWatch_Log(stopWatch,
                         stopLogs,
                        "8.\tIf no error, update [TenderEntry]:");

                    if (!saveTenderEntryResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTTENDERENTRY_MESSAGE + saveTenderEntryResult.Item2;
                        throw CreateRHException(errorMessage, saveTenderEntryResult.Item2, insertingTenderEntryModels);
                    }

                    // If a saved tender is a voucher tender with a voucher attached,
                    // Voucher_PostRedeem runs. A non-blank string it returns is treated as an
                    // error.
                    var voucherTender = insertingTenderEntryModels.FirstOrDefault(x => x.IsVoucherTender);
                    if (voucherTender != null && voucherTender.Voucher != null)
                    {
                        var result = await this.Voucher_PostRedeem();

                        if (!String.IsNullOrWhiteSpace(result))
                        {
                            throw CreateRHException(errorMessage, result, voucherTender);
                        }
                    }

                    var insertingOrUpdatingTenderTotalsModels = new List<ITenderTotals>();

                    if (purchaseHistoryModel.TenderTotalsCollection != null)
                    {
                        // The tender-totals rows changed at the start are saved here, sorted by
                        // ascending TenderID.
                        foreach (var tenderTotals in purchaseHistoryModel.TenderTotalsCollection.OrderBy(x => x.TenderID))
                        {
                            insertingOrUpdatingTenderTotalsModels.Add(tenderTotals);
                        }
                    }

                    var saveTenderTotalsResult = await TenderTotalsFactory.Instance.SaveAsync(insertingOrUpdatingTenderTotalsModels);

                    if (!saveTenderTotalsResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE + saveTenderTotalsResult.Item2;
                        throw CreateRHException(errorMessage, saveTenderTotalsResult.Item2, insertingOrUpdatingTenderTotalsModels);
                    }

                    purchaseHistoryModel.ReferenceNumber = Transaction_Number.ToString(); // this is important, if not then no way to track the transaction number from outside
                    var transactionSubTotal = Transaction_SubTotal;

                    // The customer is updated with the subtotal, or with the full total when tax
                    // is embedded in prices, together with the sale's savings.
                    if (Configuration.TaxSystem == TaxSystem.SalesTaxEmbedded)
                    {
                        transactionSubTotal = Transaction_Total;
                    }

                    Customer_UpdateAfterPostedTransactionOrOrder(this.Transaction_Savings, transactionSubTotal);

                    this.Coupon_TransactionPosted();

                    // A sale resumed from a hold has its hold record deleted once everything else
                    // has been saved.
                    if (TransactionHoldId != 0)
                    {
                        TransactionHoldFactory.Instance.Delete(TransactionHoldId);
                    }

                    // Daily sales are posted last inside the scope. A non-blank result string is a
                    // failure and stops the post.
                    var dailySalesPostingResult = await DailySales_PostAsync(DailySalesList);

                    if (!String.IsNullOrWhiteSpace(dailySalesPostingResult))
                    {
                        errorMessage = "Can't save DailySales";
                        throw CreateRHException(errorMessage, dailySalesPostingResult, DailySalesList);
                    }

                    StopWatch_Log(stopWatch,
                         stopLogs,
                        "9.\tIf no errors, update [TenderTotals] for this batch:");
                }

                // Once the posting scope has closed, the item lookup is refreshed from the update
                // models, StopDefer is called, and the posted and completed events fire with the
                // transaction number and type.
                UpdateItemLookupCollectionAfterPosted(updatingItemModels);

                ConnectionHelper.Instance.StopDefer();

                OnTransactionEvent_PostedAfter();

                OnTransaction_PostCompleted(Transaction_Number, Transaction_TransactionType);

                StopWatch_Log(stopWatch,
                    stopLogs,
                     "10.\tOnTransaction_PostCompleted");

                StopWatch_WriteLog(stopWatch, stopLogs);

                stopWatch.Stop();

                return new Tuple<bool, RHException>(true, null);
            }
            catch (TransactionAbortedException taex)
            {
                OnTransactionEvent_PostFailed();
                // In every catch, an error whose text contains "deadlocked" (in any letter case)
                // is rethrown as DeadlockedException rather than returned as a failure.
                if (taex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(taex); //this is handled by try again
                }

                // An aborted transaction that is not a deadlock is wrapped in a new RHException,
                // with the full exception text appended to the standard post-failed message.
                String localErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTPOSTTRANSACTIONERRORDETAIL_MESSAGE + taex.ToString();
                return new Tuple<bool, RHException>(false, CreateRHException(localErrorMessage, taex.ToString(), this));
            }
            catch (RHException rhex)
            {
                OnTransactionEvent_PostFailed();

                if (rhex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(rhex); //this is handled by try again
                }

                // An RHException thrown by one of the failed saves above is returned unchanged,
                // keeping its own message and attached model.
                return new Tuple<bool, RHException>(false, rhex);
            }
            catch (Exception ex)
            {
                OnTransactionEvent_PostFailed();

                if (ex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw new DeadlockedException(ex); //this is handled by try again
                }

                // Any other exception, including the missing-default-tender error, is wrapped the
                // same way as the aborted-transaction case.
                String localErrorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTPOSTTRANSACTIONERRORDETAIL_MESSAGE + ex.ToString();
                return new Tuple<bool, RHException>(false, CreateRHException(localErrorMessage, ex.ToString(), this));
            }
        }

        #endregion
    }
}
