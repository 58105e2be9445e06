/*
 * Turns one transaction recorded while the register was offline into a fully posted transaction.
 * It copies the offline header, lines and tax entries into new models, adds up tax totals per tax
 * and folds each tender into the batch's existing tender totals. It then saves the header first so
 * the new transaction number exists, and stamps that number on the lines, tax entries and tenders
 * before saving them. Item quantities, serials, tax records, the current batch, tenders, daily
 * sales, the customer and the journal follow in that order. Each failed save returns false at once
 * with a message in errorMessage, and any exception is caught and reported the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using MELDADEX.Framework;

namespace SelneRia.POS.Models.Transaction
{
    #region TRANSACTION MODEL

    public partial class TransactionModel : BaseModel, ITransaction
    {

        #region Extra Methods

        /// <summary>
        /// Posts a Transaction offline
        /// </summary>
        /// <param name="batchNumber"></param>
        /// <param name="purchaseHistoryOffline"></param>
        /// <param name="offlineTransactionNumber"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool Offline_PostTransaction(int batchNumber, IPurchaseHistory purchaseHistoryOffline, string offlineTransactionNumber, out string errorMessage)
        {
            // Any exception from the steps below is caught at the end and turned into a false
            // result whose message carries the exception text.
            try
            {
                // Net sales without tax, e.g. Total 10.80 and SalesTax 0.80 give 10.00, used only
                // to set up the daily sales record.
                var purchaseHistoryTotalNoTax = (purchaseHistoryOffline.Total - purchaseHistoryOffline.SalesTax);
                // dailySales is filled once per saved line further down and posted near the end,
                // so it covers every line of this transaction.
                var dailySales = DailySales_Init_ForOffline(purchaseHistoryTotalNoTax, purchaseHistoryOffline);


                #region "Init TransactionModel"
                // The header copies the offline totals and tenders but takes the caller's batch
                // number, tags the reference with the offline number and forces RecallType to
                // Offline. TenderEntryCollection is the offline collection object itself, so later
                // changes to its entries apply to both. The reference is replaced with the real
                // transaction number just before journaling.
                var purchaseHistory = new PurchaseHistoryModel
                                      {
                                          StoreID = purchaseHistoryOffline.StoreID,
                                          ShipToID = purchaseHistoryOffline.ShipToID,
                                          BatchNumber = batchNumber,
                                          Time = purchaseHistoryOffline.Time,
                                          CustomerID = purchaseHistoryOffline.CustomerID,
                                          CashierID = purchaseHistoryOffline.CashierID,
                                          Total = purchaseHistoryOffline.Total,
                                          SalesTax = purchaseHistoryOffline.SalesTax,
                                          Comment = purchaseHistoryOffline.Comment,
                                          ReferenceNumber = "Offline ID: " + offlineTransactionNumber,
                                          Status = purchaseHistoryOffline.Status,

                                          ExchangeID = purchaseHistoryOffline.ExchangeID,
                                          ChannelType = purchaseHistoryOffline.ChannelType,

                                          RecallID = purchaseHistoryOffline.RecallID,
                                          RecallType = RecallType.Offline,

                                          TaxTotalsCollection = new ObservableCollection<ITaxTotals>(),
                                          TenderEntryCollection = purchaseHistoryOffline.TenderEntryCollection,
                                          PurchaseHistoryEntryCollection = new ObservableCollection<IPurchaseHistoryEntry>(),
                                          TenderTotalsCollection = new ObservableCollection<ITenderTotals>()
                                      };
                #endregion

                #region Init PurchaseHistoryEntryModel
                // Every tax entry built for any line is also kept here, so tax totals can be added
                // up and all tax entries saved in one call.
                var taxEntryCollection = new ObservableCollection<ITaxEntry>();
                // Holds one stock update record per item ID, built up across all lines and saved
                // in a single call after the lines are saved.
                var updatingItemCollection = new List<IUpdatingItem>();

                #region loop PurchaseHistoryEntryOffline collection

                // Each offline line becomes a new entry whose item is reloaded by ID and whose
                // serial is read from the offline database. TransactionNumber still holds the
                // header's pre-save value here and is overwritten once the header is saved.
                foreach (var purchaseHistoryEntryOffline in purchaseHistoryOffline.PurchaseHistoryEntryCollection) // loop all the PurchaseHistoryEntryOffline collection
                {
                    #region add Transaction Entry Items ...
                    // add Transaction Entry Item to draft Transaction collection
                    var purchaseHistoryEntry = new PurchaseHistoryEntryModel
                    {
                        Item = Item_GetByID(purchaseHistoryEntryOffline.ItemID), // load item info
                        TransactionTime = purchaseHistoryEntryOffline.TransactionTime,
                        Commission = purchaseHistoryEntryOffline.Commission,

                        Cost = purchaseHistoryEntryOffline.Cost,
                        FullPrice = purchaseHistoryEntryOffline.FullPrice,
                        StoreID = purchaseHistoryEntryOffline.StoreID,

                        TransactionNumber = purchaseHistory.TransactionNumber,
                        ItemID = purchaseHistoryEntryOffline.ItemID,
                        Price = purchaseHistoryEntryOffline.Price,
                        PriceSource = purchaseHistoryEntryOffline.PriceSource,
                        Quantity = purchaseHistoryEntryOffline.Quantity,
                        SalesRepID = purchaseHistoryEntryOffline.SalesRepID,
                        Taxable = purchaseHistoryEntryOffline.Taxable,
                        DetailID = purchaseHistoryEntryOffline.DetailID,

                        Comment = purchaseHistoryEntryOffline.Comment,

                        DiscountReasonCodeID = purchaseHistoryEntryOffline.DiscountReasonCodeID,
                        ReturnReasonCodeID = purchaseHistoryEntryOffline.ReturnReasonCodeID,
                        TaxChangeReasonCodeID = purchaseHistoryEntryOffline.TaxChangeReasonCodeID,

                        SalesTax = purchaseHistoryEntryOffline.SalesTax,
                        QuantityDiscountID = purchaseHistoryEntryOffline.QuantityDiscountID,
                        ItemType = purchaseHistoryEntryOffline.ItemType,
                        ComputedQuantity = purchaseHistoryEntryOffline.ComputedQuantity,
                        IsAddMoney = purchaseHistoryEntryOffline.IsAddMoney,
                        VoucherID = purchaseHistoryEntryOffline.VoucherID,

                        Serial = Serial_GetByTransactionEntryID(purchaseHistoryEntryOffline.ID, RHSettingsBase.OfflineConnectionString),

                        TaxEntryCollection = new ObservableCollection<ITaxEntry>()
                    };

                    // The entry is added before its tax entries are built so that the header's
                    // line list keeps the offline order.
                    purchaseHistory.PurchaseHistoryEntryCollection.Add(purchaseHistoryEntry);

                    // add tax items
                    var postedTaxEntries = purchaseHistoryOffline.TaxEntryCollection.Where(x => x.TransactionEntryID == purchaseHistoryEntryOffline.ID);
                    // Where never returns null. A line with no matching tax entries simply adds
                    // none.
                    if (postedTaxEntries != null && postedTaxEntries.Any())
                    {
                        foreach (var itemTaxEntry in postedTaxEntries)
                        {
                            // TransactionEntryID takes the unsaved entry's ID for now. It is
                            // replaced with the saved ID after the entry is written.
                            var taxEntry = new TaxEntryModel
                                           {
                                               StoreID = purchaseHistory.StoreID,
                                               TransactionNumber = purchaseHistory.TransactionNumber,

                                               SalesTax = itemTaxEntry.SalesTax,
                                               Tax = itemTaxEntry.Tax,
                                               TaxableAmount = itemTaxEntry.TaxableAmount,
                                               TaxID = itemTaxEntry.TaxID,
                                               TransactionEntryID = purchaseHistoryEntry.ID
                                           };

                            // The same tax entry object goes into both lists, so IDs and numbers
                            // stamped on it later also reach the combined list saved as a batch.
                            purchaseHistoryEntry.TaxEntryCollection.Add(taxEntry);

                            // Kept for the tax totals pass and the single tax entry save.
                            taxEntryCollection.Add(taxEntry);
                        }
                    }

                    // update item
                    #region update item quantity and lastsales

                    // check item
                    if (purchaseHistoryEntryOffline.Item != null && purchaseHistoryEntryOffline.Item.ID != 0 && purchaseHistoryEntryOffline.Item.ItemType != ItemType.MiscellaneousItem)
                    {

                        // get updatingItem record from updatingItemCollection list
                        var updatingItem = updatingItemCollection.SingleOrDefault(x => x.ID == purchaseHistoryEntryOffline.Item.ID);

                        // get new updatingItem record
                        if (updatingItem == null)
                        {
                            // The record starts from the offline line's item and is added to the
                            // list at once, so later lines for this item find it.
                            updatingItem = new UpdatingItemModel(purchaseHistoryEntryOffline.Item);
                            updatingItemCollection.Add(updatingItem);//add into updatingItemCollection list
                        }

                        // Built fresh for each line. CheckItemParentChildQuantity fills it with
                        // each affected item and a quantity for it.
                        var itemDic = new Dictionary<IItem, double>();

                        // Called with the line's sold quantity. For a return this quantity is
                        // negative.
                        CheckItemParentChildQuantity(updatingItem.Item, purchaseHistoryEntryOffline.Quantity, itemDic);

                        //update child item lastsale
                        foreach (var item in itemDic.Keys)
                        {
                            // For each item in the dictionary, its value is taken from the item's
                            // current Quantity. The difference is what gets stored on or added to
                            // that item's update record.
                            var currentQty = itemDic[item];
                            var buyDownQuantity = item.Quantity - currentQty;

                            // Marks every affected item as sold now, the time of posting, not the
                            // offline sale time.
                            item.LastSold = DateTime.Now;

                            // SingleOrDefault would throw on two records with one ID, but records
                            // are only added after this lookup finds none, so each ID appears
                            // once.
                            var updatingItemForQty = updatingItemCollection.SingleOrDefault(x => x.ID == item.ID);
                            if (updatingItemForQty == null)
                            {
                                // New record: the quantity is set to the computed value.
                                updatingItemForQty = new UpdatingItemModel(item);
                                updatingItemForQty.Quantity = buyDownQuantity;
                                updatingItemCollection.Add(updatingItemForQty);
                            }
                            else
                            {
                                // Existing record: the value is added on, so several lines
                                // touching the same item combine.
                                updatingItemForQty.Quantity += buyDownQuantity;
                            }
                        }

                        //Update buydown quantity
                        if (purchaseHistoryEntryOffline.PriceSource == PriceSource.Buydown)
                        {
                            // Buydown-priced lines add their quantity to the record's buydown
                            // count.
                            updatingItem.BuydownQuantity += purchaseHistoryEntryOffline.Quantity;
                            // The count is capped at the item's own BuydownQuantity. For example,
                            // 8 already counted plus 5 more with a cap of 10 leaves 10.
                            if (updatingItem.BuydownQuantity > purchaseHistoryEntryOffline.Item.BuydownQuantity)
                            {
                                updatingItem.BuydownQuantity = purchaseHistoryEntryOffline.Item.BuydownQuantity;
                            }
                        }
                    }
                    #endregion

                    #endregion

                }
                #endregion

                #region Init TaxTotalsCollection
                // Adds up the tax amounts of all lines into one total per TaxID for this batch.
                foreach (var taxEntry in taxEntryCollection)
                {
                    // One total per TaxID is kept, so SingleOrDefault finds at most one.
                    var taxTotals = purchaseHistory.TaxTotalsCollection.SingleOrDefault(x => x.TaxID == taxEntry.TaxID);
                    if (taxTotals == null)
                    {
                        // The first entry for a tax starts its total, dated today rather than at
                        // the transaction time.
                        taxTotals = new TaxTotalsModel
                        {
                            BatchNumber = purchaseHistory.BatchNumber,
                            TaxID = taxEntry.TaxID,
                            Total = taxEntry.Tax,
                            Date = DateTime.Now.Date,
                            StoreID = purchaseHistory.StoreID
                        };

                        // Later entries with the same TaxID add to this object.
                        purchaseHistory.TaxTotalsCollection.Add(taxTotals);
                    }
                    else
                    {
                        // For example, two entries of 0.415 and 0.42 for one tax give 0.835 before
                        // rounding.
                        taxTotals.Total += taxEntry.Tax;
                    }
                }

                //round amount
                if (purchaseHistory.TaxTotalsCollection.Any())
                {
                    // Rounding happens only after all entries are added, so line totals are not
                    // rounded one by one.
                    foreach (var taxTotalItem in purchaseHistory.TaxTotalsCollection)
                    {
                        // Away-from-zero midpoint rounding, e.g. 0.835 with PriceDecimalRound 2
                        // becomes 0.84 and -0.835 becomes -0.84.
                        taxTotalItem.Total = Math.Round(taxTotalItem.Total, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                    }
                }
                #endregion

                #region Update TenderTotalsCollection

                // Starts from the batch's existing tender totals, so this transaction's tenders
                // are added to the running shift figures rather than replacing them.
                foreach (var tenderTotals in TenderTotals_GetCollectionByBatchNumber(batchNumber).Cast<TenderTotalsModel>())
                {
                    // Only tenders of the same TenderID as this total are added in.
                    foreach (var tenderEntryForeign in purchaseHistory.TenderEntryCollection.Where(x => x.TenderID == tenderTotals.TenderID))
                    {
                        // Zero-amount tender lines change no totals.
                        if (tenderEntryForeign.Amount != 0)
                        {
                            tenderTotals.BatchNumber = batchNumber;
                            // Only positive amounts raise the count. Negative lines such as change
                            // or refunds reduce Shift but are not counted.
                            if (tenderEntryForeign.Amount > 0)
                            {
                                tenderTotals.Count += 1;
                            }

                            // Shift builds up in the base currency.
                            tenderTotals.Shift += tenderEntryForeign.Amount;
                            if (tenderEntryForeign.Tender.IsForeign)
                            {
                                // Foreign tenders are converted to their own currency and rounded
                                // to 4 places before being added to ShiftForeign. Local tenders
                                // add their amount unchanged.
                                decimal amt = tenderEntryForeign.ConvertToForeignAmount(tenderEntryForeign.Amount);
                                tenderTotals.ShiftForeign += Math.Round(amt, 4);
                            }
                            else
                            {
                                tenderTotals.ShiftForeign += tenderEntryForeign.Amount;
                            }

                            // The updated total is added to the header's list, which is saved
                            // later in TenderID order.
                            purchaseHistory.TenderTotalsCollection.Add(tenderTotals);
                        }
                    }
                }

                #endregion

                #region "All updating SURE COMPLETE Part will go here"
                // Post the transaction
                int? newTransactionNumber;
                // The header is saved first because its save assigns the TransactionNumber every
                // later record needs. If it fails, nothing else is written.
                if (PurchaseHistoryFactory.Instance.Save(purchaseHistory))
                {
                    newTransactionNumber = purchaseHistory.TransactionNumber;
                    // The new number is also stored on this model's Transaction_Number.
                    Transaction_Number = (int)newTransactionNumber;

                    // Collects the tenders to save. Zero-amount tenders are left out entirely.
                    var tenderEntryCollection = new List<ITenderEntry>();

                    // The offline tender objects are reused: their IDs and order link are cleared
                    // and they get the new number and batch, so they are saved as new rows.
                    foreach (var tenderEntry in purchaseHistoryOffline.TenderEntryCollection)
                    {
                        if (tenderEntry.Amount != 0)
                        {
                            tenderEntry.ID = 0;
                            tenderEntry.TransactionNumber = (int)newTransactionNumber;
                            tenderEntry.BatchNumber = batchNumber;
                            tenderEntry.OrderHistoryID = 0;
                            tenderEntry.Description = tenderEntry.Description;
                            tenderEntry.IsCreateNew = false;

                            tenderEntryCollection.Add(tenderEntry);
                        }
                    }

                    // result keeps the outcome of the most recent line save, so it is false after
                    // the loop only if a save failed and broke the loop.
                    var result = true;
                    foreach (var item in purchaseHistory.PurchaseHistoryEntryCollection)
                    {
                        item.TransactionNumber = (int)newTransactionNumber;
                        // Each line is saved separately. Its saved ID is read right after and used
                        // for its tax entries and serial.
                        result = PurchaseHistoryEntryFactory.Instance.Save(item);
                        var purchaseHistoryEntryId = item.ID;

                        // A failed line stops the loop. The check after the loop then returns the
                        // error.
                        if (!result)
                        {
                            break;
                        }

                        // Updates the shared tax entry objects, so the batch tax save below uses
                        // the saved line IDs and the new number.
                        foreach (var tax in item.TaxEntryCollection)
                        {
                            tax.TransactionEntryID = purchaseHistoryEntryId;
                            tax.TransactionNumber = (int)newTransactionNumber;
                        }

                        #region update Serial

                        // Lines with no serial skip this block.
                        if (item.Serial != null)
                        {
                            // The serial is first marked Deleted and switched to Added only when
                            // no stored serial has the same item and serial numbers, so an
                            // existing one is not added again.
                            item.Serial.SetModelState(ModelState.Deleted);
                            var existingSerial = Serial_GetBySerials(item.Serial.ItemID, item.Serial.SerialNumber, item.Serial.SerialNumber2, item.Serial.SerialNumber3);
                            if (existingSerial == null)
                            {
                                item.Serial.SetModelState(ModelState.Added);
                            }
                            // Sold by default. A negative quantity, i.e. a returned serial item,
                            // makes it Available again.
                            item.Serial.Status = SerialStatus.Sold;

                            if (item.Quantity < 0)
                            {
                                item.Serial.Status = SerialStatus.Available;
                            }

                            // Links the serial to the saved line ID.
                            item.Serial.TransactionEntryID = item.ID;
                            item.Serial.LastUpdated = DateTime.Now;

                            // Clean serial
                            if (!SerialFactory.Instance.Save(item.Serial))
                            {
                                // A serial save failure ends posting at once. Lines already saved
                                // stay saved.
                                errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVESERIAL_MESSAGE;
                                return false;
                            }
                            
                        }
                        #endregion

                        // Adds this saved line to the daily sales record under the transaction's
                        // own time.
                        DailySales_Add((PurchaseHistoryEntryModel)item, dailySales, purchaseHistory.Time);
                    }

                    // add purchase history not success, break the loop
                    if (!result)
                    {
                        // Reached when a line save failed and broke the loop above.
                        errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE;
                        return false;
                    }
                    #region Save updating item qty changes

                    // All stock changes built in the line loop are written in one call that
                    // returns a success flag and an error text.
                    var updateItemQuantityResult = ItemFactory.Instance.UpdateItemQuantity(updatingItemCollection);
                    var updatingResult = updateItemQuantityResult.Item1;
                    var updatingErrorMessage = updateItemQuantityResult.Item2;
                    if (!updatingResult)
                    {
                        // The factory's error text is added to the standard message.
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + updatingErrorMessage;
                        return false;
                    }
                    #endregion

                    #region Save TaxEntry

                    // Copied into a plain list for the save call. The entries already carry the
                    // saved line IDs.
                    var tmpTaxEntryCollection = new List<ITaxEntry>();
                    foreach (var item in taxEntryCollection)
                    {
                        tmpTaxEntryCollection.Add(item);
                    }

                    // Tax entries are saved only after every line is saved, so each
                    // TransactionEntryID points to a real line.
                    if (!TaxEntryFactory.Instance.Save(tmpTaxEntryCollection))
                    {
                        // add tax Entry not success, break the loop
                        errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVETAXENTRY_MESSAGE;
                        return false;
                    }
                    #endregion

                    #region Save TaxTotal

                    // Copies the rounded per-tax totals into a list for the save call.
                    var tmpTaxTotalCollection = new List<ITaxTotals>();
                    foreach (var item in purchaseHistory.TaxTotalsCollection)
                    {
                        tmpTaxTotalCollection.Add(item);
                    }

                    if (!TaxTotalsFactory.Instance.Save(tmpTaxTotalCollection))
                    {
                        // add tax total not success, break the loop
                        errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVETAXTOTAL_MESSAGE;
                        return false;
                    }
                    #endregion

                    #region "Utilize the Current Batch AFTER TENDER ENTRY UPDATE MUST BE FIRST SINCE THIS CALCULATES SHORTAGES/OVERAGES."
                    // The batch is updated after the tax saves and before tenders. Each total
                    // below is added to the batch's running figures.
                    var batch = BatchCurrent;
                    var salesPlusTax = new decimal();
                    var returns = new decimal();
                    var sales = new decimal();
                    var totalTax = new decimal();
                    var totalTender = new decimal();
                    var totalChange = new decimal();

                    // Face value of voucher lines, price times quantity, added to the batch's
                    // voucher total.
                    var vouchers = purchaseHistoryOffline.PurchaseHistoryEntryCollection.Where(ti => ti.Item != null && ti.Item.ItemType == ItemType.Voucher).Sum(ti => ti.Price * (decimal)ti.Quantity);
                    var priceAdj = new decimal();
                    // Adds up the discount from full item price across the offline lines and
                    // passes it to the customer update.
                    foreach (var item in purchaseHistoryOffline.PurchaseHistoryEntryCollection)
                    {
                        if (item.Item != null)
                        {
                            // A line is skipped only when its item needs an entered price and the
                            // price came from a transaction override.
                            if (!item.Item.PriceMustBeEntered || item.PriceSource != PriceSource.TransactionOverride)
                            {
                                // Counted when sold below item price or priced by override or
                                // promotion. For the last two, a higher sale price gives a
                                // negative amount.
                                if (item.Item.Price > item.Price || item.PriceSource == PriceSource.Override || item.PriceSource == PriceSource.Promotional)
                                {
                                    // The unit difference is rounded first, then multiplied. For
                                    // example, price 5.00 sold at 4.50 with quantity 2 gives 1.00.
                                    var deltaAmt = Math.Round(item.Item.Price - item.Price, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero) * (decimal)item.Quantity;
                                    priceAdj += deltaAmt;
                                }
                            }
                        }
                    }

                    // For a sale, the first negative tender is taken as change given back, and its
                    // negative amount is added to the batch's change total.
                    if (purchaseHistoryOffline.Total > 0)
                    {
                        var payment = purchaseHistory.TenderEntryCollection.FirstOrDefault(x => x.Amount < 0); // payment returned back to user
                        if (payment != null)
                        {
                            totalChange = payment.Amount;
                        }
                    }

                    // update sales, sales plus tax, tax and returns
                    totalTax = purchaseHistory.SalesTax;
                    // Total tendered is taken as the transaction total, not the sum of tender
                    // lines.
                    totalTender = purchaseHistory.Total;
                    // A zero or positive total is a sale. For example, Total 10.80 with tax 0.80
                    // gives salesPlusTax 10.80 and sales 10.00.
                    if (purchaseHistory.Total >= 0)
                    {
                        salesPlusTax = purchaseHistory.Total;
                        sales = salesPlusTax - totalTax;
                    }
                    else
                    {
                        // A negative total counts as returns. Under the Add tax system the tax is
                        // also taken off, e.g. -10.80 with tax -0.80 gives -10.00.
                        returns = purchaseHistory.Total;
                        if (Configuration.TaxSystem == TaxSystem.Add)
                        {
                            returns -= totalTax;
                        }
                    }

                    // Only one of sales or returns is non-zero for a transaction, so each call
                    // changes one side.
                    batch.Sales += sales;
                    batch.SalesPlusTax += salesPlusTax;
                    batch.Tax += totalTax;
                    batch.Returns += returns;

                    // update other info
                    batch.LastUpdated = DateTime.Now;
                    // The batch store is set from this register's configuration, not from the
                    // offline header.
                    batch.StoreID = Configuration.StoreID;
                    // Commission comes from the offline lines through
                    // Offline_CalculateTotalCommission.
                    batch.Commission += Offline_CalculateTotalCommission(purchaseHistoryOffline);
                    // Each posted transaction counts as one customer in the batch.
                    batch.CustomerCount += 1;
                    batch.TotalTendered += totalTender;
                    batch.TotalChange += totalChange;
                    // Cost of goods is cost times quantity over all offline lines, including ones
                    // skipped for stock.
                    batch.CostOfGoods += Math.Round(purchaseHistoryOffline.PurchaseHistoryEntryCollection.Sum(ti => ti.Cost * (decimal)ti.Quantity), GlobalParameters.EffectivePriceDecimalRound);
                    batch.Shipping += decimal.Zero;
                    // Tender rounding error and both surcharges are summed over every offline
                    // tender, including zero-amount ones, then rounded to 2 places.
                    batch.TenderRoundingError += Math.Round(purchaseHistoryOffline.TenderEntryCollection.Sum(ti => ti.RoundingError), 2);
                    batch.DebitSurcharge += Math.Round(purchaseHistoryOffline.TenderEntryCollection.Sum(ti => ti.DebitSurcharge), 2);
                    batch.CashBackSurcharge += Math.Round(purchaseHistoryOffline.TenderEntryCollection.Sum(ti => ti.CashBackSurcharge), 2);
                    batch.Vouchers += vouchers;

                    // A failed batch save ends posting. Earlier records stay saved.
                    var batchSaved = BatchFactory.Instance.Save(batch);
                    if (!batchSaved)
                    {
                        errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVEBATCH_MESSAGE + batchSaved.ToString();
                        return false;
                    }
                    #endregion

                    #region Save Tender Entry

                    var tenderEntryList = new List<ITenderEntry>();
                    // Tenders are saved in TenderID order and each is marked Added, so they are
                    // inserted as new rows.
                    foreach (TenderEntryModel te in tenderEntryCollection.OrderBy(x => x.TenderID))
                    {
                        te.ModelState = ModelState.Added;
                        tenderEntryList.Add(te);
                    }

                    // add tender entry not success, break the loop
                    if (!TenderEntryFactory.Instance.Save(tenderEntryList))
                    {
                        errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVETENDERENTRY_MESSAGE;
                        return false;
                    }
                    #endregion

                    #region Save Tender Total

                    var tenderTotalsList = new List<ITenderTotals>();
                    // Tender totals are saved in the same TenderID order as the tender entries.
                    foreach (TenderTotalsModel item in purchaseHistory.TenderTotalsCollection.OrderBy(x => x.TenderID))
                    {
                        tenderTotalsList.Add(item);
                    }

                    // add tender total not success, break the loop
                    if (!TenderTotalsFactory.Instance.Save(tenderTotalsList))
                    {
                        errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE;
                        return false;
                    }
                    #endregion

                    #region "Update the DailySales"

                    //this is so offline works so that it will keep offline transactions on a separate line.
                    var dailysalesError = DailySales_Post(dailySales);
                    // A daily sales error is stored in errorMessage but does not stop posting.
                    if (!string.IsNullOrWhiteSpace(dailysalesError))
                    {
                        errorMessage = dailysalesError;
                    }
                    #endregion


                    // update customer info
                    Customer_UpdateAfterPostedOfflineTransaction(priceAdj, salesPlusTax, purchaseHistoryOffline.CustomerID);

                    #endregion

                    // Journal Posted Offline Transaction
                    purchaseHistory.ReferenceNumber = purchaseHistory.TransactionNumber.ToString();
                    // The journal records the header with its reference set to the new transaction
                    // number.
                    Journal_Save(purchaseHistory, 0, true);

                    // A successful post always clears errorMessage, including any daily sales
                    // message set above.
                    errorMessage = string.Empty;
                    return true;



                }
                else
                {
                    // The header save failed, so no other record was written.
                    errorMessage = SharedConstants.OFFLINE_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE;
                    return false;
                }
                

                #endregion
            }
            catch (Exception ex)
            {
                // The full exception text is added to the standard message.
                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTPOSTTRANSACTIONERRORDETAIL_MESSAGE + ex.ToString();
                return false;
            }
        }

        #endregion

    }

    #endregion
}
