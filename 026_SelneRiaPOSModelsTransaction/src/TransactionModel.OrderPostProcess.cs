/*
 * Posts an order (normal sale, back order, work order or layaway) built from the current
 * transaction. It first works out totals and cost of goods and consolidates tender entries into
 * the batch's tender totals. Inside one posting scope it then saves the order and its entries. For
 * a normal sale with in-stock items it also saves a purchase history with entries, tax entries,
 * tax totals and serial changes. After that come item committed quantities, an order history row,
 * the batch, tender entries (with a change entry) and tender totals. Each failed save throws an
 * RHException that the catch blocks turn into a false result, except deadlocks, which are
 * rethrown. After the scope closes, a held transaction is deleted, posted events are raised in a
 * fixed order and a journal entry is written.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Transactions;
    using Core.Model;
    using Core.Shared;
    using Core.Shared.BaseClasses;
    using Core.Shared.Contracts.Models;
    using Core.Shared.Enumerations;
    using Core.Shared.Extensions;
    using Core.Shared.Helpers.Database;
    using Factories;

    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        #region public properties and methods

        /// <summary>
        /// Returns (true, null) when every step succeeds and (false, exception) on an ordinary
        /// failure; only deadlocks escape as DeadlockedException. When paymentAmount is supplied,
        /// it replaces Order_AdditionalDeposit as the deposit written to the order, the order
        /// history's DeltaDeposit and, for layaways, the batch's LayawayPaid.
        /// </summary>
        private async Task<Tuple<bool, RHException>> Order_PostProcess(decimal? paymentAmount = null)
        {
            // Every failure below, including each failed factory save, ends in one of the three
            // catch blocks at the bottom, which raise the post-failed event before returning or
            // rethrowing.
            try
            {
                // Filled with the constant message plus the factory's error text just before each
                // throw; it is not returned directly.
                var errorMessage = string.Empty;
                // Raised first, before any totals are computed or anything is saved.
                this.OnTransactionEvent_InvokeProcessingDialog();

                // Captured before any later step changes the transaction; the value is added
                // unchanged to the batch's TotalTendered near the end.
                var totalTendered = this.Transaction_TotalTendered;
                this.RemoveDeletedOrderEntryForSavingRecall();

                // Transaction_Time is later copied to the order history's Date, while most other
                // records take their own DateTime.Now when they are filled.
                this.Transaction_Time = DateTime.Now;
                // The open batch supplies the batch number stamped on tender totals, purchase
                // history, tax totals, order history and tender entries; the same object gets the
                // sales, tax and tender additions and is saved near the end.
                this.BatchCurrent = this.Batch_GetCurrentOpenBatch();
                var batchNumber = this.BatchCurrent.BatchNumber;
                // Rounded to price precision and negated, so a Transaction_Change of 5.004 with
                // PriceDecimalRound 2 becomes -5.00. A negative value is what triggers the change
                // handling in tender totals, and it is added as-is to the batch's TotalChange.
                var change = Math.Round(this.Transaction_Change, GlobalParameters.PriceDecimalRound) * -1;

                // Blank comments and reference numbers become empty strings before being copied to
                // the order, purchase history and order history.
                if (string.IsNullOrWhiteSpace(this.Transaction_Comment)) this.Transaction_Comment = string.Empty;

                if (string.IsNullOrWhiteSpace(this.Transaction_ReferenceNumber))
                    this.Transaction_ReferenceNumber = string.Empty;

                // Makes sure RecallTransaction is never null after posting starts.
                if (this.RecallTransaction == null) this.RecallTransaction = new PurchaseHistoryModel();

                // Running per-tax totals, one element per SalesTax ID, filled while tax entries
                // are built and turned into TaxTotals rows before saving.
                var transactionSalesTaxTotalsCollection = new List<ITransactionSalesTax>();
                //TransactionTaxTotal - originally set to this.Transaction_SalesTaxTotal
                //PurchaseHistory.Tax, Entity Property: TaxTotal
                decimal total; decimal cogs; decimal salesTaxTotal; decimal subTotal;
                // All four stay zero for back orders, work orders and layaways. That makes their
                // batch cost of goods and tax additions zero, and because 0 >= 0 the batch update
                // takes the sales branch for them.
                total = cogs = salesTaxTotal = subTotal = 0;

                // Only normal sales compute totals. Cost and total include every item that is not
                // out of stock, while sales tax counts only items flagged IsPickUp.
                if (this.Transaction_TransactionType == TransactionType.Normal)
                {
                    //COGS
                    cogs = this.TransactionItemCollection.Where(x => !x.IsOutOfStock)
                        .Sum(ti => ti.Cost * (decimal) ti.Quantity);

                    // SalesTaxTotal
                    salesTaxTotal = this.TransactionItemCollection.Where(x => x.IsPickUp).
                        Sum(ti => ti.TaxAmountForSingleItem*(decimal) ti.Quantity);

                    // Total
                    switch (Configuration.TaxSystem)
                    {
                        // Inclusive tax: each unit's effective price plus its tax, times quantity.
                        // A price of 10.00, tax of 1.50 and quantity 2 give 23.00.
                        case TaxSystem.Inclusive:
                            total = this.TransactionItemCollection.Where(x => !x.IsOutOfStock)
                                .Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal) ti.Quantity);
                            break;
                        // Exclusive tax: effective price times quantity only. Any other TaxSystem
                        // value leaves total at zero.
                        case TaxSystem.Exclusive:
                            total = this.TransactionItemCollection.Where(x => !x.IsOutOfStock)
                                .Sum(ti => ti.EffectivePrice * (decimal) ti.Quantity);
                            break;
                    }

                    // For example, a total of 23.00 with pick-up tax of 3.00 gives a subtotal of
                    // 20.00; the subtotal feeds the batch's Sales or Returns.
                    subTotal = total - salesTaxTotal;
                }

                // The deposit defaults to the additional deposit taken on this order, and an
                // explicit payment amount overrides it.
                var currentDeposit = this.Order_AdditionalDeposit;
                if (paymentAmount != null)
                    currentDeposit = paymentAmount.Value;

                // A fresh order by default. When converting to a work order with an existing
                // Order_RecbraneNiader, that object is reused and every field below is overwritten
                // on it.
                var order = new OrderModel();

                if (this._order_IsConvertingToWorkOrder && this.Order_RecbraneNiader != null)
                    order = this.Order_RecbraneNiader as OrderModel;

                // Reset to open whether the order is new or reused.
                order.Closed = false;

                // The type, comment and reference number are copied from the transaction; comment
                // and reference number are assigned again a few lines below with the same values.
                order.Type = this.Transaction_TransactionType;
                order.Comment = this.Transaction_Comment;
                order.ReferenceNumber = this.Transaction_ReferenceNumber;
                order.StoreID = this.Configuration.StoreID;
                // A ship-to is recorded only when the customer's ship-to was chosen manually;
                // otherwise ShipToID keeps whatever the model already holds.
                if (this.Customer != null && this.Customer.ShipTo != null && this.Customer.SetShipToManually)
                    order.ShipToID = this.Customer.ShipTo.ID;

                // The override flag and the deposit are stored together, so the saved order shows
                // whether the deposit was entered by hand.
                order.DepositOverride = this.IsOverrideDeposit;
                order.Deposit = currentDeposit;
                // The order's Total and Tax come from the transaction's own totals, not from the
                // local total and salesTaxTotal, which are used only for purchase history and the
                // batch.
                order.Total = this.Transaction_Total;
                order.Taxable = true;
                order.Tax = this.Transaction_SalesTaxTotal;
                order.Time = DateTime.Now;
                order.LastUpdated = DateTime.Now;
                order.ExpirationOrDueDate = this.Order_DueDate;
                // Zero stands for "no customer", here and on the purchase history and journal
                // record.
                order.CustomerID = this.Customer == null ? 0 : this.Customer.ID;
                order.Comment = this.Transaction_Comment;
                order.ReferenceNumber = this.Transaction_ReferenceNumber;
                order.ExchangeID = 0;
                // Shipping, exchange and default reason-code fields are cleared to zero or empty
                // on every post, including a reused work order.
                order.ShippingChargeOnOrder = decimal.Zero;
                order.ShippingServiceID = 0;
                order.ShippingTrackingNumber = string.Empty;
                order.ShippingNotes = string.Empty;
                order.ReasonCodeID = 0;
                order.ExchangeID = 0;
                order.DefaultDiscountReasonCodeID = 0;
                order.DefaultReturnReasonCodeID = 0;
                order.DefaultTaxChangeReasonCodeID = 0;
                // Both child collections are replaced with empty ones, so a reused order is
                // rebuilt only from the current items and the current batch tender totals.
                order.OrderEntryCollection = new ObservableCollection<IOrderEntry>();
                order.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();
                // A missing sales rep is stored as zero, the same convention used for per-entry
                // sales reps below.
                order.SalesRepID = this.SalesRep != null ? this.SalesRep.ID : 0;

                //If the change <0, create a TenderEntryModel with value of change
                var changeTenderModel = new TenderEntryModel();
                // The change entry always uses the default tender. Its Amount and AmountForeign
                // start as the negated change, for example -5.00.
                var changeTenderModelTmp = this.Tender_GetDefaultTender();
                changeTenderModel.Tender = changeTenderModelTmp;
                // TenderID and Description are copied from the default tender so the change entry
                // can be matched against tender totals and saved entries by ID.
                changeTenderModel.TenderID = changeTenderModelTmp.ID;
                changeTenderModel.Description = changeTenderModelTmp.Description;
                changeTenderModel.Amount = change;
                changeTenderModel.AmountForeign = change;

                // For a foreign default tender, AmountForeign keeps the raw value and Amount
                // becomes the culture-converted value rounded to price precision.
                if (changeTenderModel.Tender.IsForeign)
                    changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture,
                        GlobalParameters.PriceDecimalRound);

                //Consolidate the TenderEntry with the same TenderId into one TenderEntry list
                var tenderEntryCollectionm = new List<ITenderEntry>();
                // Groups tender entries by TenderID, copies the first entry of each group and sums
                // the amounts. Cash entries of 20.00 and -5.00 become one cash entry of 15.00, so
                // each tender appears at most once in the list.
                foreach (var tenderEntryGroupedByTenderId in this.TenderEntryCollection.GroupBy(x => x.TenderID))
                {
                    var firstTenderEntryGroupTmp = tenderEntryGroupedByTenderId.First();
                    var newTenderEntry = new TenderEntryModel();
                    // CopyFrom takes the scalar fields; Tender, Batch and PurchaseHistory are then
                    // assigned explicitly from the same first entry.
                    newTenderEntry.CopyFrom(firstTenderEntryGroupTmp);
                    newTenderEntry.Tender = firstTenderEntryGroupTmp.Tender;
                    newTenderEntry.Batch = firstTenderEntryGroupTmp.Batch;
                    newTenderEntry.PurchaseHistory = firstTenderEntryGroupTmp.PurchaseHistory;
                    // Only Amount is summed; every other field comes from the first entry of the
                    // group.
                    newTenderEntry.Amount = tenderEntryGroupedByTenderId.Sum(x => x.Amount);
                    tenderEntryCollectionm.Add(newTenderEntry);
                }

                //Order.OrderTenantTotalCollection
                foreach (TenderTotalsModel tenderTotals in this.TenderTotals_GetCollectionByBatchNumber(batchNumber))
                //ITenderTotals TenderEntry Collection
                {
                    //Order.TenderTotals.Shift, Order.TenderTotals.ShiftForeign
                    //Set the amount of TenderTotals according to the TenderEntry and ChangeTender
                    foreach (var newTenderEntry in tenderEntryCollectionm.Where(x => x.TenderID == tenderTotals.TenderID))
                        if (newTenderEntry.Amount != decimal.Zero)
                        {
                            // For each batch tender total with a non-zero consolidated entry of
                            // the same tender, the count goes up by one and ShiftForeign gets the
                            // raw amount. Shift gets the amount converted to local currency when
                            // the tender is foreign, and the raw amount otherwise.
                            tenderTotals.BatchNumber = batchNumber;
                            tenderTotals.Count++;
                            // ShiftForeign always receives the unconverted amount, even for local
                            // tenders, so for those it moves in step with Shift.
                            tenderTotals.ShiftForeign += newTenderEntry.Amount;

                            // Foreign conversion uses AmountInCurrentCulture rounded to price
                            // precision, matching how the change entry is converted above.
                            if (newTenderEntry.Tender.IsForeign)
                                tenderTotals.Shift += Math.Round(newTenderEntry.AmountInCurrentCulture,
                                    GlobalParameters.PriceDecimalRound);
                            else
                                tenderTotals.Shift += newTenderEntry.Amount;

                            // Only tender totals that actually moved are collected; they are all
                            // saved together with TenderTotalsFactory at the very end.
                            order.TenderTotalsCollection.Add(tenderTotals);
                        }

                    // Change only affects the default tender's totals, and only when no
                    // consolidated entry for that tender is already negative. Consolidation leaves
                    // at most one entry per TenderID, so SingleOrDefault finds at most one match.
                    if (change < decimal.Zero && changeTenderModel.TenderID == tenderTotals.TenderID)
                        if (
                            tenderEntryCollectionm.SingleOrDefault(
                                x =>
                                    x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < decimal.Zero) ==
                            null)
                        {
                            // The change path stamps the batch number but does not increase Count.
                            tenderTotals.BatchNumber = batchNumber;

                            // The change is negative, so a change of -5.00 lowers ShiftForeign by
                            // 5.00.
                            tenderTotals.ShiftForeign += change;

                            // For a foreign default tender, Shift gets the converted change
                            // rounded to price precision; otherwise it gets the raw change.
                            if (changeTenderModel.Tender.IsForeign)
                                tenderTotals.Shift += Math.Round(changeTenderModel.AmountInCurrentCulture,
                                    GlobalParameters.PriceDecimalRound);
                            else
                                tenderTotals.Shift += change;
                            // Collected for the final tender totals save, together with the totals
                            // added above.
                            order.TenderTotalsCollection.Add(tenderTotals);
                        }
                }

                // Assigned in both branches inside the posting scope: saved when the order has
                // entries, and an unsaved placeholder otherwise.
                OrderHistoryModel orderHistory;
                // Every save from here to the batch, tender entries and tender totals runs inside
                // the posting scope from StartPosting. StopDefer is called only after the scope
                // has closed and only on success.
                using (ConnectionHelper.Instance.StartPosting(true))
                {
                    // Order entries come from this item view, while the totals above and the
                    // purchase history below use TransactionItemCollection.
                    var acceptance = this.GetCurrentTransactionItemView();

                    // Each item in the view produces exactly one order entry on the order.
                    foreach (ITransactionItem transactionItem in acceptance)
                    // Changes at 3.1.3 - Order Concurency -> Create new OrderEntryModel and save it to DB for any ItemType (include NonStock) instead of Update the current 
                    {
                        // A new entry with ID 0, unless the item is already linked to a stored
                        // order entry, in which case that entry is loaded and updated.
                        IOrderEntry orderEntry = new OrderEntryModel();
                        orderEntry.ID = 0;
                        if (transactionItem.OrderEntryID != 0)
                            orderEntry = this.OrderEntry_GetByID(transactionItem.OrderEntryID);

                        // For a normal sale only the back-ordered part stays on order and the full
                        // quantity goes to QuantityRTD. For other order types the whole quantity
                        // is on order.
                        if (this.Transaction_TransactionType == TransactionType.Normal)
                        {
                            orderEntry.QuantityOnOrder = transactionItem.QuantityOnBackOrder;
                            //This Section should not be updated after 3.0.1 to JSON version
                            orderEntry.QuantityRTD = transactionItem.Quantity;
                        }
                        else
                        {
                            orderEntry.QuantityOnOrder = transactionItem.Quantity;
                        }

                        // Description, price and cost fields are copied straight from the
                        // transaction item; Price is the effective price and FullPrice the item's
                        // Price.
                        orderEntry.Description = transactionItem.CurrentDescription;
                        orderEntry.ExtendedDescription = transactionItem.ExtendedDescription; // NF-1461
                        orderEntry.LastUpdated = DateTime.Now;

                        orderEntry.Cost = transactionItem.Item.Cost;
                        orderEntry.FullPrice = transactionItem.Price;
                        orderEntry.StoreID = order.StoreID;
                        orderEntry.ItemID = transactionItem.Item.ID;
                        orderEntry.Price = transactionItem.EffectivePrice;
                        orderEntry.BasePrice = transactionItem.BasePrice;
                        orderEntry.PriceSource = transactionItem.PriceSource;
                        // A missing sales rep on the item is stored as zero.
                        orderEntry.SalesRepID = transactionItem.SalesRep != null ? transactionItem.SalesRep.ID : 0;
                        // The tax flag is stored as 1 or 0 on order entries; purchase history
                        // entries take the bool directly.
                        orderEntry.Taxable = transactionItem.IsTaxed ? 1 : 0;
                        orderEntry.TransactionTime = DateTime.Now;

                        //Change at 3.1.0 
                        if (!string.IsNullOrEmpty(transactionItem.Comment) && this.Configuration != null &&
                            this.Configuration.ConfigurationOptions.POS_RecordItemComments)
                            orderEntry.Comment = transactionItem.Comment;
                        else
                            orderEntry.Comment = string.Empty;

                        // Each missing reason code is stored as zero.
                        orderEntry.DiscountReasonCodeID = transactionItem.DiscountReasonCode != null
                            ? transactionItem.DiscountReasonCode.ID
                            : 0;
                        orderEntry.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null
                            ? transactionItem.ReturnReasonCode.ID
                            : 0;
                        orderEntry.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode != null
                            ? transactionItem.TaxChangeReasonCode.ID
                            : 0;

                        orderEntry.IsAddMoney = false;
                        orderEntry.VoucherID = 0;
                        // DetailID links the entry to the item's serial when one is attached.
                        if (transactionItem.Serial != null)
                            orderEntry.DetailID = transactionItem.Serial.ID;
                        // The entry is attached to the order here but saved only after the order
                        // itself is saved.
                        order.OrderEntryCollection.Add(orderEntry);

                        // Only serials that are not already OK and are not the blank serial number
                        // are touched. A serial that is AvailableToSell or Missing is set to
                        // AvailableToSell and saved immediately.
                        if (transactionItem.Serial != null &&
                            transactionItem.Serial.Status != SerialStatus.OK &&
                            transactionItem.Serial.SerialNumber != GlobalParameters.BlankSerialNumber)
                        {
                            if (transactionItem.Serial.Status == SerialStatus.AvailableToSell ||
                                transactionItem.Serial.Status == SerialStatus.Missing)
                            {
                                transactionItem.Serial.Status = SerialStatus.AvailableToSell;
                                //NF-1260: Order Entry ID is set to the TransactionNumber instead of the TransactionId

                                transactionItem.Serial.TransactionEntryID = orderEntry.ID;
                                transactionItem.Serial.LastUpdated = DateTime.Now;

                                // A failed serial save aborts the whole post with an RHException
                                // carrying the serial.
                                var result = await SerialFactory.Instance.SaveAsync(transactionItem.Serial);

                                if (!result.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE + result.Item2;
                                    throw CreateRHException(errorMessage, result.Item2, transactionItem.Serial);
                                }

                                // Sets DetailID again from the serial after its save.
                                orderEntry.DetailID = transactionItem.Serial.ID;
                            }
                        }
                    }

                    // The order is saved only when it has at least one entry; otherwise the else
                    // branch builds an unsaved placeholder order history and skips every save
                    // below.
                    if (order.OrderEntryCollection.Any())
                    {
                        // The order is saved first so that its ID exists before the entries are
                        // stamped with OrderID.
                        var result = await OrderFactory.Instance.SaveAsync(order);

                        if (!result.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDER_MESSAGE + result.Item2;
                            throw CreateRHException(errorMessage, result.Item2, order);
                        }

                        // The saved order's ID is stored on each entry and on the order history.
                        var orderID = order.ID;

                        var save = new Tuple<bool, string>(true, string.Empty);
                        // Entries are saved one by one, and the first failure throws with the
                        // failing entry attached.
                        foreach (OrderEntryModel orderEntry in order.OrderEntryCollection)
                        {
                            orderEntry.OrderID = orderID;
                            save = await OrderEntryFactory.Instance.SaveAsync(orderEntry);

                            if (!save.Item1)
                            {
                                errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE +
                                               save.Item2;
                                throw CreateRHException(errorMessage, save.Item2, orderEntry);
                            }
                        }

                        //Purchase History is not created for Work Order
                        var transactionNumber = 0;
                        // Work orders, back orders and layaways get no purchase history, tax
                        // entries or serial status changes here.
                        if (Transaction_TransactionType == TransactionType.Normal)
                        {
                            // A purchase history is written only when some in-stock item has a
                            // positive quantity, so a normal post made only of returns or
                            // out-of-stock items records none.
                            if (TransactionItemCollection.Any(x => !x.IsOutOfStock && x.Quantity > 0))
                            {
                                // Serials are collected here and saved after the tax records, once
                                // the purchase history entry IDs are known.
                                var updatingSerialList = new List<ISerial>();
                                var add = new List<IUpdatingItem>();

                                var purchaseHistoryModel = new PurchaseHistoryModel();
                                purchaseHistoryModel.StoreID = this.Configuration.StoreID;
                                if (this.Customer != null && this.Customer.ShipTo != null &&
                                    this.Customer.SetShipToManually)
                                    purchaseHistoryModel.ShipToID = this.Customer.ShipTo.ID;

                                purchaseHistoryModel.BatchNumber = batchNumber;
                                purchaseHistoryModel.Time = DateTime.Now;
                                purchaseHistoryModel.CustomerID = this.Customer == null ? 0 : this.Customer.ID;
                                purchaseHistoryModel.CashierID = this.Cashier.ID;
                                // The header takes the locally computed total and pick-up sales
                                // tax rather than the transaction's totals used on the order.
                                purchaseHistoryModel.Total = total;
                                purchaseHistoryModel.SalesTax = salesTaxTotal;
                                purchaseHistoryModel.Comment = this.Transaction_Comment;
                                purchaseHistoryModel.ReferenceNumber = this.Transaction_ReferenceNumber;
                                purchaseHistoryModel.Status = Status.Normal;
                                purchaseHistoryModel.ExchangeID = 0;
                                purchaseHistoryModel.ChannelType = this.Transaction_ChannelType;
                                purchaseHistoryModel.RecallID = 0;
                                // RecallID is cleared while RecallType is copied from the
                                // transaction.
                                purchaseHistoryModel.RecallType = this.RecallType;

                                //PurchaseHistoryModel = TaxTotals
                                purchaseHistoryModel.TaxTotalsCollection = new ObservableCollection<ITaxTotals>();
                                purchaseHistoryModel.TenderEntryCollection = this.TenderEntryCollection;
                                //PurchaseHistoryEntryModel
                                purchaseHistoryModel.PurchaseHistoryEntryCollection =
                                    new ObservableCollection<IPurchaseHistoryEntry>();
                                //PurchaseHistoryModel = TenderEntryModel
                                purchaseHistoryModel.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();
                                // Collects every tax entry across all items so they can be saved
                                // in one call after the entries have IDs.
                                var currentTaxEntryCollection = new ObservableCollection<ITaxEntry>();

                                // Every item that is not out of stock gets a purchase history
                                // entry, including lines with negative quantity.
                                foreach (var transactionItem in TransactionItemCollection.Where(x => !x.IsOutOfStock))
                                {
                                    var newPurchaseHistoryEntry = new PurchaseHistoryEntryModel();
                                    // The link back to the transaction item lets the saved entry
                                    // ID be written onto the item after saving.
                                    newPurchaseHistoryEntry.TransactionItem = transactionItem;
                                    newPurchaseHistoryEntry.ID = 0;
                                    newPurchaseHistoryEntry.TransactionTime = DateTime.Now;
                                    newPurchaseHistoryEntry.Commission = transactionItem.Commission;
                                    newPurchaseHistoryEntry.Cost = transactionItem.Item.Cost;
                                    newPurchaseHistoryEntry.FullPrice = transactionItem.Price;
                                    newPurchaseHistoryEntry.BasePrice = transactionItem.BasePrice;
                                    newPurchaseHistoryEntry.StoreID = purchaseHistoryModel.StoreID;
                                    newPurchaseHistoryEntry.ItemID = transactionItem.Item.ID;
                                    newPurchaseHistoryEntry.Price = transactionItem.EffectivePrice;
                                    newPurchaseHistoryEntry.PriceSource = transactionItem.PriceSource;
                                    newPurchaseHistoryEntry.Quantity = transactionItem.Quantity;
                                    newPurchaseHistoryEntry.SalesRepID = transactionItem.SalesRep != null
                                        ? transactionItem.SalesRep.ID
                                        : 0;
                                    newPurchaseHistoryEntry.Taxable = transactionItem.IsTaxed;

                                    if (!string.IsNullOrEmpty(transactionItem.Comment) &&
                                        this.Configuration != null &&
                                        this.Configuration.ConfigurationOptions.POS_RecordItemComments)
                                        newPurchaseHistoryEntry.Comment = transactionItem.Comment;
                                    else
                                        newPurchaseHistoryEntry.Comment = string.Empty;

                                    newPurchaseHistoryEntry.DiscountReasonCodeID = transactionItem.DiscountReasonCode !=
                                                                                   null
                                        ? transactionItem.DiscountReasonCode.ID
                                        : 0;
                                    newPurchaseHistoryEntry.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null
                                        ? transactionItem.ReturnReasonCode.ID
                                        : 0;
                                    newPurchaseHistoryEntry.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode !=
                                                                                    null
                                        ? transactionItem.TaxChangeReasonCode.ID
                                        : 0;
                                    // The entry's SalesTax is the item's full TaxAmount,
                                    // independent of the pick-up filter used for the header total.
                                    newPurchaseHistoryEntry.SalesTax = transactionItem.TaxAmount;
                                    newPurchaseHistoryEntry.QuantityDiscountID = transactionItem.QuantityDiscount != null
                                        ? transactionItem.QuantityDiscount.ID
                                        : 0;
                                    newPurchaseHistoryEntry.ItemType = transactionItem.Item.ItemType;
                                    newPurchaseHistoryEntry.ComputedQuantity = 0;
                                    newPurchaseHistoryEntry.IsAddMoney = false;
                                    newPurchaseHistoryEntry.VoucherID = 0;
                                    newPurchaseHistoryEntry.TaxEntryCollection = new ObservableCollection<ITaxEntry>();
                                    // The serial rides on the entry so its status can be set after
                                    // the entry is saved.
                                    newPurchaseHistoryEntry.Serial = transactionItem.Serial;
                                    purchaseHistoryModel.PurchaseHistoryEntryCollection.Add(newPurchaseHistoryEntry);

                                    // Tax entries are built only for items with a non-zero
                                    // extended price. Items with their own sales tax lines get one
                                    // entry per line; the rest get zero-tax entries.
                                    if (transactionItem.ExtendedPrice != decimal.Zero)
                                        //If transactionItem has tax
                                        if (transactionItem.TransactionSalesTaxCollection != null &&
                                            transactionItem.TransactionSalesTaxCollection.Any())
                                        {
                                            foreach (
                                                var transactioniTaxItem in transactionItem.TransactionSalesTaxCollection
                                            )
                                            {
                                                var transactionTaxEntry = new TaxEntryModel();
                                                transactionTaxEntry.StoreID = purchaseHistoryModel.StoreID;
                                                // TransactionNumber and TransactionEntryID are
                                                // provisional here; both are overwritten once the
                                                // header and the entry have been saved.
                                                transactionTaxEntry.TransactionNumber =
                                                    purchaseHistoryModel.TransactionNumber;
                                                transactionTaxEntry.SalesTax = transactioniTaxItem.SalesTax;
                                                transactionTaxEntry.Tax = transactioniTaxItem.Amount;
                                                transactionTaxEntry.TaxableAmount = transactioniTaxItem.TaxableAmount;
                                                transactionTaxEntry.TaxID = transactioniTaxItem.SalesTax.ID;
                                                transactionTaxEntry.TransactionEntryID = newPurchaseHistoryEntry.ID;
                                                newPurchaseHistoryEntry.TaxEntryCollection.Add(transactionTaxEntry);
                                                currentTaxEntryCollection.Add(transactionTaxEntry);

                                                // Per-tax totals accumulate across items, so tax ID
                                                // 3 charged 0.75 on one item and 1.25 on another
                                                // ends as a single total of 2.00.
                                                var trantotal =
                                                    transactionSalesTaxTotalsCollection.FirstOrDefault(
                                                        x => x.SalesTax.ID == transactioniTaxItem.SalesTax.ID);
                                                if (trantotal != null)
                                                    trantotal.Amount += transactionTaxEntry.Tax;
                                                else
                                                    transactionSalesTaxTotalsCollection.Add(new TransactionSalesTax
                                                    {
                                                        Amount = transactionTaxEntry.Tax,
                                                        SalesTax = transactioniTaxItem.SalesTax
                                                    });
                                            }
                                        }
                                        else
                                        {
                                            // With no sales tax lines, one zero-tax entry is made
                                            // per tax ID on the item's tax setup, or a single
                                            // entry with TaxID 0 when the item has none. Each uses
                                            // the item's extended price as the taxable amount.
                                            var itemTaxIds = new List<int>();

                                            if (transactionItem.Item != null && transactionItem.Item.ItemTax != null &&
                                                transactionItem.Item.ItemTax.SalesTaxCollection != null)
                                                itemTaxIds =
                                                    transactionItem.Item.ItemTax.SalesTaxCollection.Select(x => x.ID)
                                                        .ToList();
                                            else
                                                itemTaxIds.Add(0);

                                            foreach (var itaxId in itemTaxIds)
                                            {
                                                var transactionTaxEntry = new TaxEntryModel();
                                                transactionTaxEntry.StoreID = purchaseHistoryModel.StoreID;
                                                transactionTaxEntry.TransactionNumber =
                                                    purchaseHistoryModel.TransactionNumber;
                                                // These fallback entries carry no SalesTax object
                                                // and zero Tax, so they add nothing to the per-tax
                                                // totals.
                                                transactionTaxEntry.SalesTax = null;
                                                //Sales Order / Transaction
                                                transactionTaxEntry.Tax = decimal.Zero;
                                                if (Configuration.TaxSystem == TaxSystem.Inclusive)
                                                    transactionTaxEntry.TaxableAmount = transactionItem.ExtendedPrice;
                                                else
                                                    transactionTaxEntry.TaxableAmount = transactionItem.ExtendedPrice;
                                                transactionTaxEntry.TaxID = itaxId;
                                                transactionTaxEntry.TransactionEntryID = newPurchaseHistoryEntry.ID;
                                                //Invoice / Order
                                                newPurchaseHistoryEntry.TaxEntryCollection.Add(transactionTaxEntry);
                                                currentTaxEntryCollection.Add(transactionTaxEntry);
                                            }
                                        }

                                    // Quantity changes are gathered per item ID, skipping unsaved
                                    // items, non-inventory items and POS-sold vouchers. Two lines
                                    // of the same item with quantities 1 and 2 become one update
                                    // of 3.
                                    if (transactionItem.Item != null && transactionItem.Item.ID != 0 &&
                                        transactionItem.Item.ItemType != ItemType.NonInventory &&
                                        transactionItem.Item.ItemType != ItemType.VoucherPOSSold) // NF-551
                                    {
                                        // Each item ID is added at most once, so SingleOrDefault
                                        // finds at most one match.
                                        var updatingItem = add.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                                        if (updatingItem == null)
                                        {
                                            updatingItem = new UpdatingItemModel(transactionItem.Item);
                                            add.Add(updatingItem);
                                        }

                                        updatingItem.Quantity += transactionItem.Quantity;
                                    }
                                }

                                // Runs synchronously and returns a success flag and message like
                                // the async factory saves; it is called even when the list is
                                // empty.
                                var save3 = ItemFactory.Instance.UpdateItemQuantity(add);
                                if (!save3.Item1)
                                {
                                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE +
                                                   save3.Item2;
                                    throw CreateRHException(errorMessage, save3.Item2, add);
                                }

                                // Turns each per-tax total into a TaxTotals row rounded away from
                                // zero, so 2.345 at two decimals becomes 2.35, dated today without
                                // a time part.
                                foreach (var tax in transactionSalesTaxTotalsCollection)
                                {
                                    var taxTotals = new TaxTotalsModel();
                                    taxTotals.BatchNumber = purchaseHistoryModel.BatchNumber;
                                    taxTotals.SalesTax = tax.SalesTax;
                                    taxTotals.TaxID = tax.SalesTax.ID;
                                    taxTotals.Total = Math.Round(tax.Amount, GlobalParameters.PriceDecimalRound,
                                        MidpointRounding.AwayFromZero);
                                    taxTotals.Date = DateTime.Now.Date;
                                    taxTotals.StoreID = purchaseHistoryModel.StoreID;
                                    purchaseHistoryModel.TaxTotalsCollection.Add(taxTotals);
                                }

                                // Saving the header assigns its TransactionNumber, which becomes
                                // Transaction_Number and the local number stamped on entries, tax
                                // entries, order history and tender entries.
                                if (purchaseHistoryModel.PurchaseHistoryEntryCollection.Any())
                                {
                                    var save4 = await PurchaseHistoryFactory.Instance.SaveAsync(purchaseHistoryModel);

                                    if (!save4.Item1)
                                    {
                                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEPRUCHASEHISTORY_MESSAGE +
                                                       save4.Item2;
                                        throw CreateRHException(errorMessage, save4.Item2, purchaseHistoryModel);
                                    }

                                    this.Transaction_Number = transactionNumber = purchaseHistoryModel.TransactionNumber;
                                }

                                //Save into PurchaseHistoryEntryModel
                                //It saves the ID of PurchaseHistoryEntryModel into TaxEntryModel and TransactionItemModel
                                var save2 = new Tuple<bool, string>(true, string.Empty);
                                // Entries are saved after the header. Each entry's new ID is then
                                // written to its tax entries, its transaction item and its serial.
                                foreach (PurchaseHistoryEntryModel purchaseHistoryEntry in purchaseHistoryModel
                                    .PurchaseHistoryEntryCollection)
                                {
                                    // Uses the saved header's number; if the header was not saved,
                                    // it is 0.
                                    purchaseHistoryEntry.TransactionNumber = transactionNumber;
                                    save2 = await PurchaseHistoryEntryFactory.Instance.SaveAsync(purchaseHistoryEntry);
                                    var entryId = purchaseHistoryEntry.ID;
                                    if (!save2.Item1)
                                    {
                                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE +
                                                       save2.Item2;
                                        throw CreateRHException(errorMessage, save2.Item2, purchaseHistoryEntry);
                                    }

                                    foreach (var taxEntry in purchaseHistoryEntry.TaxEntryCollection)
                                    {
                                        taxEntry.TransactionEntryID = entryId;
                                        taxEntry.TransactionNumber = transactionNumber;
                                    }

                                    if (purchaseHistoryEntry.TransactionItem != null)
                                        purchaseHistoryEntry.TransactionItem.TransactionEntryID = entryId;

                                    // Returns (negative quantity while in return mode) make the
                                    // serial UnavailableToSell when the reason code is an
                                    // exchange, and AvailableToSell otherwise. Sales move
                                    // AvailableToSell or Missing serials to OK and leave other
                                    // statuses unchanged.
                                    if (purchaseHistoryEntry.Serial != null)
                                    {
                                        if (purchaseHistoryEntry.Quantity < 0 &&
                                            (this.Transaction_IsReturn || this.Transaction_IsReturnMode))
                                        {
                                            if (purchaseHistoryEntry.ReturnReasonCode != null &&
                                                purchaseHistoryEntry.ReturnReasonCode.ID != 0 &&
                                                purchaseHistoryEntry.ReturnReasonCode.Type ==
                                                ReasonCodeType.Exchange)
                                                purchaseHistoryEntry.Serial.Status = SerialStatus.UnavailableToSell;
                                            else
                                                purchaseHistoryEntry.Serial.Status = SerialStatus.AvailableToSell;
                                        }
                                        else
                                        {
                                            if (purchaseHistoryEntry.Serial.Status == SerialStatus.AvailableToSell ||
                                                purchaseHistoryEntry.Serial.Status == SerialStatus.Missing)
                                                purchaseHistoryEntry.Serial.Status = SerialStatus.OK;
                                        }

                                        // The serial is tied to the saved purchase history entry
                                        // and queued for saving after the tax records.
                                        purchaseHistoryEntry.Serial.TransactionEntryID = purchaseHistoryEntry.ID;
                                        purchaseHistoryEntry.Serial.LastUpdated = DateTime.Now;
                                        updatingSerialList.Add(purchaseHistoryEntry.Serial);
                                    }
                                }

                                //Save into TaxEntry
                                var insertingTaxEntryModels = new List<ITaxEntry>();
                                // Tax entries are saved in a single batch after the entries, so
                                // they already carry the final entry IDs and transaction number.
                                foreach (var taxEntry in currentTaxEntryCollection)
                                    insertingTaxEntryModels.Add(taxEntry);

                                var save5 = await TaxEntryFactory.Instance.SaveAsync(insertingTaxEntryModels);

                                if (!save5.Item1)
                                {
                                    errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETAXENTRY_MESSAGE + save5.Item2;
                                    throw CreateRHException(errorMessage, save5.Item2, insertingTaxEntryModels);
                                }

                                //Save into TaxTotals                      
                                var insertingOrUpdatingTaxTotalsModels = new List<ITaxTotals>();
                                // Tax totals rows are saved in one call; an empty list is passed
                                // when no item had tax lines.
                                foreach (var taxEntry in purchaseHistoryModel.TaxTotalsCollection)
                                    insertingOrUpdatingTaxTotalsModels.Add(taxEntry);

                                var save6 = await TaxTotalsFactory.Instance.SaveAsync(insertingOrUpdatingTaxTotalsModels);

                                if (!save6.Item1)
                                {
                                    errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETAXTOTAL_MESSAGE + save6.Item2;
                                    throw CreateRHException(errorMessage, save6.Item2, insertingOrUpdatingTaxTotalsModels);
                                }

                                // Only serials that are SerialModel instances are saved, one at a
                                // time, and the first failure aborts the post.
                                if (updatingSerialList != null && updatingSerialList.Any())
                                {
                                    foreach (var serial in updatingSerialList)
                                        if (serial is SerialModel)
                                        {
                                            var save7 = await SerialFactory.Instance.SaveAsync(serial);

                                            if (!save7.Item1)
                                            {
                                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE + save7.Item2;
                                                throw CreateRHException(errorMessage, save7.Item2, serial);
                                            }
                                        }
                                }
                            }
                        }

                        // Update Back Order
                        if (this.Transaction_TransactionType == TransactionType.Normal)
                        {
                            // Normal sales add each back-ordered quantity to QuantityCommitted,
                            // per item ID, for items that are out of stock or have a back-order
                            // quantity, skipping non-inventory items.
                            var updatingItemList = new List<IUpdatingItem>();
                            foreach (var transactionItem in TransactionItemCollection.Where(x => x.IsOutOfStock || x.QuantityOnBackOrder > 0))
                                if (transactionItem.Item != null && transactionItem.Item.ID != 0 &&
                                    transactionItem.Item.ItemType != ItemType.NonInventory)
                                {
                                    var updatingItem = updatingItemList.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                                    if (updatingItem == null)
                                    {
                                        updatingItem = new UpdatingItemModel(transactionItem.Item);
                                        updatingItemList.Add(updatingItem);
                                    }

                                    // A QuantityOnBackOrder of 2 on two lines of the same item
                                    // adds 4 to that item's committed quantity.
                                    updatingItem.QuantityCommitted += (float) transactionItem.QuantityOnBackOrder;
                                }

                            // Updates back order committed
                            var save3 = ItemFactory.Instance.UpdateItemQuantity(updatingItemList);
                            if (!save3.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + save3.Item2;
                                throw CreateRHException(errorMessage, save3.Item2, updatingItemList);
                            }
                        }

                        // Back orders, work orders and layaways add each line's full quantity to
                        // QuantityCommitted. Work orders and orders recreated from an expired one
                        // are skipped, although their list is still built and passed to the
                        // update.
                        if (this.Transaction_TransactionType == TransactionType.BackOrder ||
                            this.Transaction_TransactionType == TransactionType.WorkOrder ||
                            this.Transaction_TransactionType == TransactionType.Layaway)
                        {
                            var updatingItemList = new List<IUpdatingItem>();
                            foreach (var transactionItem in TransactionItemCollection)
                                if (transactionItem.Item != null && transactionItem.Item.ID != 0 &&
                                    transactionItem.Item.ItemType != ItemType.NonInventory)
                                {
                                    var updatingItem = updatingItemList.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                                    if (updatingItem == null)
                                    {
                                        updatingItem = new UpdatingItemModel(transactionItem.Item);
                                        updatingItemList.Add(updatingItem);
                                    }

                                    //If Revice Wolk Order in Layaway we are not commiting back because it will bypass check who using reserved
                                    if (this.Transaction_TransactionType != TransactionType.WorkOrder &&
                                    !this.Order_CreateNewOrderFromExpiredOne)
                                        updatingItem.QuantityCommitted += (float) transactionItem.Quantity;
                                }

                            // Runs for these order types even when no quantity was added.
                            var save3 = ItemFactory.Instance.UpdateItemQuantity(updatingItemList);
                            if (!save3.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + save3.Item2;
                                throw CreateRHException(errorMessage, save3.Item2, updatingItemList);
                            }
                        }

                        //Save OrderHistory
                        orderHistory = new OrderHistoryModel();
                        orderHistory.BatchNumber = batchNumber;
                        orderHistory.CashierID = Cashier == null ? 0 : Cashier.ID;
                        orderHistory.Comment = order.Comment;
                        orderHistory.Date = Transaction_Time;
                        orderHistory.DeltaDeposit = currentDeposit;
                        orderHistory.OrderID = orderID;
                        orderHistory.StoreID = order.StoreID;
                        orderHistory.TransactionNumber = transactionNumber;

                        // Saving it assigns the ID that tender entries and the change entry carry
                        // as OrderHistoryID.
                        var save8 = await OrderHistoryFactory.Instance.SaveAsync(orderHistory);

                        if (!save8.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE + save8.Item2;
                            throw CreateRHException(errorMessage, save8.Item2, orderHistory);
                        }

                        var orderHistoryID = orderHistory.ID;
                        var tenderedEntryCollection = new List<ITenderEntry>();
                        // Entries with a non-zero amount are updated in place: AmountForeign keeps
                        // the raw amount, and foreign amounts are divided by the exchange rate.
                        // For example, 100.00 at a rate of 1.25 becomes 80.00, rounded with
                        // PriceOnDiscoutingDecimalRound.
                        foreach (var tenderEntry in TenderEntryCollection)
                        {
                            if (tenderEntry.Amount != decimal.Zero)
                            {
                                tenderEntry.AmountForeign = tenderEntry.Amount;
                                if (tenderEntry.Tender.IsForeign)
                                    tenderEntry.Amount =
                                        Math.Round(
                                            tenderEntry.Amount / (decimal) tenderEntry.Tender.Currency.ExchangeRate.Value,
                                            GlobalParameters.PriceOnDiscoutingDecimalRound);

                                // Each kept entry is tied to this post's transaction number, order
                                // history, batch and tender description before saving.
                                tenderEntry.TransactionNumber = transactionNumber;
                                tenderEntry.OrderHistoryID = orderHistoryID;
                                tenderEntry.BatchNumber = batchNumber;
                                tenderEntry.IsCreateNew = false;
                                tenderEntry.Description = tenderEntry.Tender.Description;
                                tenderedEntryCollection.Add(tenderEntry);
                            }
                        }

                        // A change entry is added for any non-zero change. Its amounts are set as
                        // at the start, the remaining payment fields are cleared, and it is tied
                        // to this batch, order history and transaction number.
                        if (change != decimal.Zero)
                        {
                            changeTenderModel.Amount = change;
                            changeTenderModel.AmountForeign = change;

                            if (changeTenderModel.Tender.IsForeign)
                                changeTenderModel.Amount =
                                    Math.Round(changeTenderModel.AmountInCurrentCulture,
                                        GlobalParameters.PriceDecimalRound);

                            changeTenderModel.BatchNumber = batchNumber;
                            changeTenderModel.AccountHolder = string.Empty;
                            changeTenderModel.StoreID = this.Configuration.StoreID;
                            changeTenderModel.BankNumber = string.Empty;
                            changeTenderModel.BirthDate = null;
                            changeTenderModel.CashBackSurcharge = decimal.Zero;
                            changeTenderModel.CreditCardApprovalCode = string.Empty;
                            changeTenderModel.CreditCardExpiration = string.Empty;
                            changeTenderModel.CreditCardNumber = string.Empty;
                            changeTenderModel.DebitSurcharge = decimal.Zero;
                            changeTenderModel.DropPayoutID = 0;
                            changeTenderModel.IsCreateNew = false;
                            changeTenderModel.License = string.Empty;
                            changeTenderModel.OrderHistoryID = orderHistoryID;
                            changeTenderModel.PaymentID = 0;
                            changeTenderModel.RoundingError = 0;
                            changeTenderModel.SerialNumber = string.Empty;
                            changeTenderModel.State = string.Empty;
                            changeTenderModel.TransitNumber = string.Empty;
                            changeTenderModel.VisaNetAuthorizationID = 0;
                            changeTenderModel.TransactionNumber = transactionNumber;

                            // As with tender totals, the change entry is skipped when a tendered
                            // entry for the default tender is already negative.
                            if (tenderedEntryCollection.SingleOrDefault(
                                    x =>
                                        x.Tender != null && x.Tender.ID == changeTenderModel.TenderID &&
                                        x.Amount < decimal.Zero) == null)
                                tenderedEntryCollection.Add(changeTenderModel);
                        }

                        // Update Batch
                        var tempBatchModel = this.BatchCurrent;
                        tempBatchModel.LastUpdated = DateTime.Now;
                        tempBatchModel.CustomerCount++;
                        // For a non-negative total, Sales and SalesPlusTax exclude voucher
                        // amounts; otherwise the subtotal goes to Returns. A subtotal of 20.00,
                        // total of 23.00 and vouchers of 5.00 add 15.00 to Sales, 18.00 to
                        // SalesPlusTax and 3.00 to Tax.
                        if (total >= decimal.Zero)
                        {
                                                // Do not count issued vouchers and SVSI to sales and sales plus tax as they are not counted as sales (that money is never earned by retailer)
                            tempBatchModel.Sales += Math.Round(subTotal - this.Transaction_TotalVouchers, GlobalParameters.PriceDecimalRound);
                            tempBatchModel.Tax += Math.Round(salesTaxTotal, GlobalParameters.PriceDecimalRound);
                            tempBatchModel.SalesPlusTax += Math.Round(total - this.Transaction_TotalVouchers, GlobalParameters.PriceDecimalRound);
                        }
                        else
                        {
                            tempBatchModel.Returns += Math.Round(subTotal, GlobalParameters.PriceDecimalRound);
                            tempBatchModel.Tax += Math.Round(salesTaxTotal, GlobalParameters.PriceDecimalRound);
                        }

                        // Cost of goods and tender rounding error are added unrounded.
                        tempBatchModel.CostOfGoods += cogs;
                        tempBatchModel.TenderRoundingError += Transaction_TenderRoundingError;
                        // Normal sales and back orders add Order_AdditionalDeposit to
                        // CustomerDepositMade, even when paymentAmount overrode the deposit.
                        // Layaways add the deposit actually used, and work orders add neither.
                        switch (this.Transaction_TransactionType)
                        {
                            case TransactionType.BackOrder:
                            case TransactionType.Normal:
                                tempBatchModel.CustomerDepositMade += Order_AdditionalDeposit;
                                break;
                            case TransactionType.Layaway:
                                tempBatchModel.LayawayPaid += currentDeposit;
                                break;
                        }

                        // TotalChange receives the negative change, so a change of -5.00 lowers it
                        // by 5.00.
                        tempBatchModel.TotalTendered += totalTendered;
                        tempBatchModel.TotalChange += change;

                        var save9 = await BatchFactory.Instance.SaveAsync(tempBatchModel);

                        if (!save9.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEBATCH_MESSAGE + save9.Item2;
                            throw CreateRHException(errorMessage, save9.Item2, tempBatchModel);
                        }

                        // Save Tender Entries
                        var insertingTenderEntryModels = new List<ITenderEntry>();
                        // Tender entries, including the change entry, are saved in one call sorted
                        // by TenderID.
                        foreach (var tenderEntry in tenderedEntryCollection.OrderBy(x => x.TenderID))
                            insertingTenderEntryModels.Add(tenderEntry);

                        var save10 = await TenderEntryFactory.Instance.SaveAsync(insertingTenderEntryModels);

                        if (!save10.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTTENDERENTRY_MESSAGE + save10.Item2;
                            throw CreateRHException(errorMessage, save10.Item2, insertingTenderEntryModels);
                        }

                        // Only the first voucher tender is checked, and redemption runs only after
                        // the tender entries are saved. A non-empty string from Voucher_PostRedeem
                        // means failure and aborts the post.
                        var voucherTender = insertingTenderEntryModels.FirstOrDefault(x => x.IsVoucherTender);

                        if (voucherTender != null && voucherTender.Voucher != null)
                        {
                            var voucherResult = await this.Voucher_PostRedeem();
                            if (!string.IsNullOrWhiteSpace(voucherResult))
                            {
                                throw CreateRHException(errorMessage, voucherResult, voucherTender);
                            }
                        }

                        // Save Tender Totals
                        var insertingOrUpdatingTenderTotalsModels = new List<ITenderTotals>();
                        // Tender totals collected before the posting scope opened are saved last,
                        // sorted by TenderID.
                        foreach (var tenderEntry in order.TenderTotalsCollection.OrderBy(x => x.TenderID))
                            insertingOrUpdatingTenderTotalsModels.Add(tenderEntry);

                        var save11 = await TenderTotalsFactory.Instance.SaveAsync(insertingOrUpdatingTenderTotalsModels);

                        if (!save11.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE + save11.Item2;
                            throw CreateRHException(errorMessage, save11.Item2, insertingOrUpdatingTenderTotalsModels);
                        }
                    }
                    else
                    {
                        // With no entries nothing is saved. The placeholder carries zero IDs and
                        // transaction number so the steps after the scope can still run.
                        orderHistory = new OrderHistoryModel
                        {
                            BatchNumber = BatchCurrent.BatchNumber,
                            TransactionNumber = 0,
                            ID = 0,
                            OrderID = 0,
                            CashierID = Cashier.ID,
                            Date = DateTime.Now,
                            StoreID = this.Configuration.StoreID
                        };
                    }

                    // Called with zero amounts in both branches before the posting scope closes.
                    this.Customer_UpdateAfterPostedTransactionOrOrder(decimal.Zero, decimal.Zero);
                }

                // Both branches assign orderHistory, so this block runs on every successful post.
                if (orderHistory != null)
                {
                    // Built only for the journal entry below and not saved here; its
                    // ReferenceNumber holds the order ID as text.
                    var purchaseHistory = new PurchaseHistoryModel();
                    purchaseHistory.TransactionNumber = orderHistory.TransactionNumber;
                    purchaseHistory.BatchNumber = orderHistory.BatchNumber;
                    purchaseHistory.StoreID = orderHistory.StoreID;
                    purchaseHistory.Time = orderHistory.Date;
                    purchaseHistory.ReferenceNumber = orderHistory.OrderID.ToString();
                    purchaseHistory.CashierID = orderHistory.CashierID;
                    purchaseHistory.CustomerID = this.Customer == null ? 0 : this.Customer.ID;
                    // Replaces the purchase history number set earlier, so callers see the order
                    // ID as Transaction_Number, also in the post-completed event.
                    this.Transaction_Number = orderHistory.OrderID;

                    // A held transaction with a non-zero ID is deleted once the order has been
                    // posted.
                    if (TransactionHoldId != 0)
                        TransactionHoldFactory.Instance.Delete(TransactionHoldId);

                    // StopDefer runs before the events, which fire in order: order posted,
                    // transaction posted, post completed. The journal entry is written last.
                    ConnectionHelper.Instance.StopDefer();
                    OnOrderEvent_Posted(order);
                    OnTransactionEvent_PostedAfter();
                    OnTransaction_PostCompleted(Transaction_Number, Transaction_TransactionType);
                    Journal_Save(purchaseHistory, orderHistory.ID, false);
                }

                errorMessage = string.Empty;
                return new Tuple<bool, RHException>(true, null);
            }
            catch (TransactionAbortedException ex)
            {
                // A deadlock is detected by the word "deadlocked" in the exception text, in any
                // case, and rethrown wrapped in DeadlockedException; other aborted transactions
                // become a false result with an RHException.
                OnTransactionEvent_PostFailed();
                if (ex.ToString().ToLower().Contains("deadlocked"))
                    throw new DeadlockedException(ex);

                var message = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + (ex == null ? null : ex.ToString());
                return new Tuple<bool, RHException>(false,
                    CreateRHException(message, ex.ToString(), this));
            }
            catch (RHException ex)
            {
                // RHExceptions thrown by failed saves above are returned unchanged, unless their
                // text mentions a deadlock.
                OnTransactionEvent_PostFailed();
                if (ex.ToString().ToLower().Contains("deadlocked"))
                    throw new DeadlockedException(ex);
                return new Tuple<bool, RHException>(false, ex);
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped with the order-post failure message and its full
                // text, with the same deadlock check first.
                OnTransactionEvent_PostFailed();
                if (ex.ToString().ToLower().Contains("deadlocked"))
                    throw new DeadlockedException(ex);

                var message = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + (ex == null ? null : ex.ToString());
                return new Tuple<bool, RHException>(false,
                    CreateRHException(message, ex.ToString(), this));
            }
        }


        #endregion
    }
}
