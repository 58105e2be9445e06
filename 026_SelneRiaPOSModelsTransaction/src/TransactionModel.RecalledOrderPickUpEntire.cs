/*
 * Posts a recalled order that the customer is picking up in full, writing the order, a new sale
 * record and all the totals they affect. The method first works out the totals, the deposit
 * movement and the change, and reshapes the in-memory order, its entries and the batch tender
 * totals. Inside one posting scope it then saves the order and its entries, the purchase history
 * and its entries, the order history, serials, vouchers, inventory logs, item quantities, tax
 * rows, the batch, tender entries and tender totals. Several saves depend on IDs or transaction
 * numbers produced by earlier saves. Any failed save throws, and the handlers at the end turn that
 * into a false result, except deadlocks, which are rethrown.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers.Database;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Resources;
using SelneRia.POS.Core.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using SelneRia.POS.Models.Transaction.Factories;
using System.Threading.Tasks;
using System.Transactions;


namespace SelneRia.POS.Models.Transaction
{
	public partial class TransactionModel : BaseModel, ITransaction
	{
        #region Post
        /// <summary>
        /// Returns (true, null) when every save succeeded. Returns (false, exception) when a save
        /// or step failed. Throws a DeadlockedException instead when the failure text mentions a
        /// deadlock. The save helpers report errors through their first tuple item, which is turned
        /// into an exception right away, so the first failure stops the rest of the posting.
        /// </summary>
        private async Task<Tuple<bool, RHException>> Order_PostRecalledForPickUpEntire()
        {
            // Holds the message for the exception currently being built. Each failed save sets it
            // to a shared prefix plus the factory's own error text.
            string errorMessage = string.Empty;

            try
            {
                OnTransactionEvent_InvokeProcessingDialog();

                // Read before any step runs, because the tender-entry loop further down rewrites
                // foreign tender amounts. The batch's TotalTendered is therefore credited with the
                // value the transaction held on entry.
                decimal totalTendered = Transaction_TotalTendered;

                List<ITransactionSalesTax> transactionSalesTaxTotalsCollection = new List<ITransactionSalesTax>();
                // Runs before any totals are taken, so the item and entry collections used below
                // no longer hold entries removed from the recalled order.
                RemoveDeletedOrderEntryForSavingRecall();

                // Refreshes the open batch. Its number is stamped on the tender totals, purchase
                // history, order history and tender entries, and the same batch object has its
                // totals updated and saved near the end.
                BatchCurrent = Batch_GetCurrentOpenBatch();

                int batchNumber = BatchCurrent.BatchNumber;
                // Change is stored as a negative amount, rounded first. For example, a change of
                // 3.456 with two price decimals becomes 3.46 and then -3.46. The later
                // tender-total and change-entry logic relies on this sign.
                decimal change = Math.Round(Transaction_Change, GlobalParameters.PriceDecimalRound) * -1;

                // Blank or whitespace-only comment and reference values are normalized to an empty
                // string. The order and the purchase history are then stored with "" rather than
                // with whitespace or null.
                if (string.IsNullOrWhiteSpace(Transaction_Comment))
                {
                    Transaction_Comment = "";
                }

                if (string.IsNullOrWhiteSpace(Transaction_ReferenceNumber))
                {
                    Transaction_ReferenceNumber = "";
                }

                // The configuration service is looked up only if it is registered. Its deposit
                // percentages are read by the deposit switch below.
                IConfiguration configurationModel = null;

                if (serviceProvider.IsRegistered(typeof(IConfiguration)))
                {
                    configurationModel = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                }

                // Makes sure RecallTransaction refers to an object even when no recalled sale was
                // loaded.
                if (RecallTransaction == null)
                {
                    RecallTransaction = new PurchaseHistoryModel();
                }

                decimal currentDeposit = 0;
                decimal total = 0;
                decimal subTotal = 0;

                // Cost of goods and commission are summed only over lines with a nonzero quantity,
                // and each line is rounded on its own, away from zero. With two decimals, a cost
                // of 1.005 times quantity 3 gives 3.015, which rounds to 3.02. The two sums are
                // added to the batch near the end.
                decimal cogs = TransactionItemCollection.Where(x => x.Quantity != 0).Sum(x => Math.Round(x.Cost * (decimal)x.Quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero));
                decimal comission = TransactionItemCollection.Where(x => x.Quantity != 0).Sum(x => Math.Round(x.Commission * (decimal)x.Quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero));

                // Each line's tax is recalculated for its current quantity before the transaction
                // tax total is rebuilt on the next line. That total reads these per-item tax
                // values, so swapping the two steps would total stale figures.
                foreach (ITransactionItem transactionItem in TransactionItemCollection.Where(x => x.Quantity != 0))
                {
                    transactionItem.CalculateItemSalesTaxWithQuantity(transactionItem.Quantity);
                }

                // Returns the transaction's sales tax total. It feeds the subtotal or total below,
                // the purchase history record and the batch tax.
                decimal salesTaxTotal = ReCalculateTransactionSalesTaxTotalsCollectionForPickupOrder(false);

                // Only the two tax systems handled here fill the totals. Any other value leaves
                // subTotal, total and currentDeposit at zero.
                switch (Configuration.TaxSystem)
                {
                    case TaxSystem.SalesTax:
                        // Under sales tax, prices exclude tax. The subtotal is the rounded sum of
                        // price times quantity, and the total adds the tax on top.
                        subTotal = TransactionItemCollection.Where(x => x.Quantity != 0).Sum(x => Math.Round(x.EffectivePrice * (decimal)x.Quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero));
                        // The deposit base counts only the quantity that is not still on order, at
                        // tax-inclusive price. For example, price 10, tax per item 0.80, quantity
                        // 3 and quantity on order 1 give 10.80 × 2 = 21.60.
                        currentDeposit = TransactionItemCollection.Where(x => x.Quantity != 0).Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)(ti.Quantity - ti.QuantityOnOrder));
                        total = subTotal + salesTaxTotal;

                        break;
                    case TaxSystem.VAT:
                        // Under VAT, prices already include tax. The summed line prices are the
                        // total, and the subtotal is the total minus tax: a total of 110 with tax
                        // of 10 gives 100. The deposit base uses price alone, since the tax is
                        // already in it.
                        total = TransactionItemCollection.Where(x => x.Quantity != 0).Sum(x => Math.Round(x.EffectivePrice * (decimal)x.Quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero));
                        currentDeposit = TransactionItemCollection.Where(x => x.Quantity != 0).Sum(ti => ti.EffectivePrice * (decimal)(ti.Quantity - ti.QuantityOnOrder));
                        subTotal = total - salesTaxTotal;
                        break;
                }

                // Turns the deposit base into the required deposit for the order type. For
                // example, a work order with a 50 percent deposit setting and a base of 21.60
                // gives 10.80. A quote requires no deposit, and any other type keeps the full
                // base.
                switch (Transaction_TransactionType)
                {
                    case TransactionType.WorkOrder:
                        currentDeposit = Math.Round((currentDeposit * (decimal)configurationModel.WorkOrderDeposit) / 100, GlobalParameters.PriceDecimalRound);
                        break;
                    case TransactionType.Layaway:
                        currentDeposit = Math.Round((currentDeposit * (decimal)configurationModel.LayawayDeposit) / 100, GlobalParameters.PriceDecimalRound);
                        break;
                    case TransactionType.Backorder:
                        currentDeposit = Math.Round((currentDeposit * (decimal)configurationModel.BackorderDeposit) / 100, GlobalParameters.PriceDecimalRound);
                        break;
                    case TransactionType.Quote:
                        currentDeposit = 0;
                        break;
                }

                List<IUpdatingItem> updatingItemModels = new List<IUpdatingItem>();
                List<IVoucherFormatNumber> updatingVoucherFormatNumber = new List<IVoucherFormatNumber>();
                // The recalled order is cast to its concrete model so that its fields and
                // collections can be set directly before it is saved.
                OrderModel order = (OrderModel)Order_RecbraneNiader;

                //Updating ShipTo of the selected customer for order Entity
                if (this.Customer != null && this.Customer.ShipTo != null && this.Customer.SetShipToManually)
                    order.ShipToID = this.Customer.ShipTo.ID;

                // Without a deposit override, the previous deposit is subtracted from the required
                // deposit. Required 10.80 and previous 5.00 give 5.80. With the override set, only
                // the previous deposit is reversed, giving -5.00. The result becomes the order
                // history's deposit change.
                IsOverrideDeposit = order.DepositOverride;
                if (!IsOverrideDeposit)
                {
                    currentDeposit -= Order_PreviousDeposit;
                }
                else
                {
                    currentDeposit = -Order_PreviousDeposit;
                }
                // The pickup closes the order. Its comment, reference, type, customer and due date
                // are copied from the current transaction, and a missing customer is stored as ID
                // 0.
                order.Closed = true;
                order.Comment = Transaction_Comment;
                order.ReferenceNumber = Transaction_ReferenceNumber;
                order.Type = Transaction_TransactionType;
                order.CustomerID = Customer == null ? 0 : Customer.ID;

                if (_dueDate.HasValue)
                {
                    order.ExpirationOrDueDate = _dueDate.Value;
                }

                // The stored tax and total come from the transaction's own properties, not from
                // the local totals computed above.
                order.Tax = Transaction_SalesTaxTotal;

                order.Total = Transaction_Total;
                // The remaining deposit is captured before the order's deposit is cleared on the
                // next line. For work orders and backorders, this captured value is what the batch
                // records as deposit redeemed.
                decimal depositRemain = order.Deposit;

                order.Deposit = 0;
                order.LastUpdated = DateTime.Now;
                // Fresh collections are attached, so the order carries only the entries and tender
                // totals built by this posting.
                order.OrderEntryCollection = new ObservableCollection<IOrderEntry>();
                order.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();
                order.SalesRepID = SalesRep != null ? SalesRep.ID : 0;

                // Prepares the change entry on the default tender. Amount and foreign amount both
                // start as the negative change. For a foreign default tender, Amount is replaced
                // by the rounded value in the local currency.
                TenderEntryModel changeTenderModel = new TenderEntryModel();

                ITender defaultTender = Tender_GetDefaultTender();

                changeTenderModel.Tender = defaultTender;
                changeTenderModel.TenderID = defaultTender.ID;
                changeTenderModel.Description = defaultTender.Description;
                changeTenderModel.Amount = change;
                changeTenderModel.AmountForeign = change;
                if (changeTenderModel.Tender.IsForeign)
                {
                    changeTenderModel.Amount = Math.Round(changeTenderModel.AmountInCurrentCulture, GlobalParameters.PriceDecimalRound);
                }

                List<ITenderEntry> groupedTenderedEntryCollection =new List<ITenderEntry>();
                // Collapses the tender entries to one per tender ID. Each group takes its copied
                // fields from its first entry and its Amount from the group sum. Two cash entries
                // of 20 and 15, for example, become a single cash entry of 35.
                foreach (var g in TenderEntryCollection.GroupBy(x => x.TenderID))
                {
                    var first = g.First();
                    var model = new TenderEntryModel();
                    model.CopyFrom(first);
                    model.Tender = first.Tender;
                    model.Batch = first.Batch;
                    model.PurchaseHistory = first.PurchaseHistory;
                    model.Amount = g.Sum(x => x.Amount);
                    groupedTenderedEntryCollection.Add(model);
                }

                // For each tender total row of the current batch, adds the matching grouped tender
                // amount when that amount is nonzero. Count rises once per tender used, and
                // ShiftForeign receives the raw amount. Shift receives the same amount, or its
                // rounded local-currency value for a foreign tender.
                foreach (TenderTotalsModel tenderTotals in TenderTotals_GetCollectionByBatchNumber(batchNumber))
                {
                    foreach (ITenderEntry tenderEntry in groupedTenderedEntryCollection.Where(x => x.TenderID == tenderTotals.TenderID))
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

                    // Negative change is booked on the default tender's total row. This happens
                    // only when no grouped entry for that tender is already negative, the same
                    // test used later before the change entry is added to the tender entries, so
                    // change is not counted twice.
                    if (change < 0 && changeTenderModel.TenderID == tenderTotals.TenderID
                        && groupedTenderedEntryCollection.SingleOrDefault(x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < 0) == null)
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

                // Every line, including those with zero quantity, updates or creates its order
                // entry. An existing entry is reused by ID. A new one gets the current time as its
                // transaction time.
                foreach (ITransactionItem transactionItem in TransactionItemCollection)
                {
                    IOrderEntry orderEntry = OrderEntry_GetByID(transactionItem.OrderEntryID);
                    if (orderEntry == null)
                    {
                        orderEntry = new OrderEntryModel();
                        orderEntry.TransactionTime = DateTime.Now;
                    }

                    orderEntry.TransactionItem = transactionItem;
                    orderEntry.Comment = transactionItem.Comment;
                    orderEntry.OrderID = order.ID;
                    // Nothing stays on order after a full pickup. The picked-up quantity is added
                    // to the entry's QuantityRTD rather than replacing it, so earlier amounts
                    // recorded there are kept.
                    orderEntry.QuantityOnOrder = 0;
                    orderEntry.QuantityRTD += transactionItem.Quantity;
                    orderEntry.Description = transactionItem.CurrentDescription;
                    orderEntry.ExtendedDescription = transactionItem.ExtendedDescription;
                    orderEntry.LastUpdated = DateTime.Now;
                    orderEntry.Cost = transactionItem.Item.Cost;
                    orderEntry.FullPrice = transactionItem.Price;
                    orderEntry.StoreID = order.StoreID;
                    orderEntry.ItemID = transactionItem.Item.ID;
                    orderEntry.Price = transactionItem.EffectivePrice;
                    orderEntry.BasePrice = transactionItem.BasePrice;
                    orderEntry.PriceSource = transactionItem.PriceSource;
                    orderEntry.SalesRepID = transactionItem.SalesRep != null ? transactionItem.SalesRep.ID : 0;
                    orderEntry.Taxable = transactionItem.IsTaxed ? 1 : 0;
                    orderEntry.Comment = transactionItem.Comment;
                    orderEntry.DiscountReasonCodeID = transactionItem.DiscountReasonCode != null ? transactionItem.DiscountReasonCode.ID : 0;
                    orderEntry.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null ? transactionItem.ReturnReasonCode.ID : 0;
                    orderEntry.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode != null ? transactionItem.TaxChangeReasonCode.ID : 0;
                    orderEntry.IsAddMoney = false;
                    orderEntry.VoucherID = 0;
                    orderEntry.IsRecallWorkOrder = transactionItem.IsRecallOrderItem;
                    // Prices, reason codes and sales rep are copied from the transaction line.
                    // Missing references are stored as ID 0, and the taxable flag is stored as 1
                    // or 0.
                    order.OrderEntryCollection.Add(orderEntry);

                    
                }

                // All saves below run inside the scope that StartPosting returns, and that scope
                // is disposed when the block exits, including when an exception is thrown.
                using (ConnectionHelper.Instance.StartPosting(true))
                {
                    // The order is saved before its entries. A failed save throws, and the general
                    // handler at the end catches it and returns it as a false result.
                    Tuple<bool, string> orderSaveResult = await OrderFactory.Instance.SaveAsync(order);
                    if (!orderSaveResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDER_MESSAGE + orderSaveResult.Item2;
                        throw CreateRHException(errorMessage, orderSaveResult.Item2, order);
                    }

                    Tuple<bool, string> orderEntrySaveResult = new Tuple<bool, string>(true, string.Empty);

                    // Each order entry is saved on its own. Its new ID is written back to the
                    // transaction line, so the line stays linked to its saved entry.
                    foreach (OrderEntryModel orderEntry in order.OrderEntryCollection)
                    {
                        orderEntrySaveResult = await OrderEntryFactory.Instance.SaveAsync(orderEntry);
                        if (!orderEntrySaveResult.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERENTRY_MESSAGE + orderEntrySaveResult.Item2;
                            throw CreateRHException(errorMessage, orderEntrySaveResult.Item2, orderEntry);
                        }

                        orderEntry.TransactionItem.OrderEntryID = orderEntry.ID;
                    }

                    // Builds the sale record for the pickup. It takes the locally computed total
                    // and tax, the tender entries, and the recalled order's ID together with the
                    // recall type.
                    PurchaseHistoryModel purchaseHistoryModel = new PurchaseHistoryModel();
                    purchaseHistoryModel.StoreID = Configuration.StoreID;
                    //Updating ShipTo of the selected customer for order Entity
                    if (this.Customer != null && this.Customer.ShipTo != null && this.Customer.SetShipToManually)
                        purchaseHistoryModel.ShipToID = this.Customer.ShipTo.ID;
                    purchaseHistoryModel.BatchNumber = batchNumber;
                    purchaseHistoryModel.Time = DateTime.Now;
                    purchaseHistoryModel.CustomerID = Customer == null ? 0 : Customer.ID;
                    purchaseHistoryModel.CashierID = Cashier.ID;
                    purchaseHistoryModel.Total = total;
                    purchaseHistoryModel.SalesTax = salesTaxTotal;
                    purchaseHistoryModel.Comment = Transaction_Comment;
                    purchaseHistoryModel.ReferenceNumber = Transaction_ReferenceNumber;
                    purchaseHistoryModel.Status = Core.Shared.Enumerations.Status.New;
                    purchaseHistoryModel.ExchangeID = 0;
                    purchaseHistoryModel.ChannelType = Transaction_ChannelType;
                    purchaseHistoryModel.RecallID = Order_RecbraneNiader.ID;
                    purchaseHistoryModel.RecallType = RecallType;
                    purchaseHistoryModel.TaxTotalsCollection = new ObservableCollection<ITaxTotals>();
                    purchaseHistoryModel.TenderEntryCollection = TenderEntryCollection;
                    purchaseHistoryModel.PurchaseHistoryEntryCollection = new ObservableCollection<IPurchaseHistoryEntry>();
                    purchaseHistoryModel.TenderTotalsCollection = new ObservableCollection<ITenderTotals>();
                    ObservableCollection<ITaxEntry> currentTaxEntryCollection = new ObservableCollection<ITaxEntry>();

                    // Daily sales are started from the net amount (total minus tax). The loop
                    // below adds each qualifying line to them, and they are posted after the
                    // tender totals.
                    DailySalesList = DailySales_Init(purchaseHistoryModel.Total - purchaseHistoryModel.SalesTax);

                    // Builds one purchase history entry per line with a nonzero quantity.
                    // Zero-quantity lines are handled separately after this loop, and only for
                    // committed stock.
                    foreach (ITransactionItem transactionItem in TransactionItemCollection.Where(x => x.Quantity != 0))
                    {
                        PurchaseHistoryEntryModel purchaseHistoryEntry = new PurchaseHistoryEntryModel();
                        purchaseHistoryEntry.TransactionItem = transactionItem;
                        purchaseHistoryEntry.ID = 0;
                        purchaseHistoryEntry.TransactionTime = DateTime.Now;
                        purchaseHistoryEntry.Commission = transactionItem.Commission;
                        purchaseHistoryEntry.Cost = transactionItem.Item.Cost;
                        purchaseHistoryEntry.FullPrice = transactionItem.Price;
                        purchaseHistoryEntry.BasePrice = transactionItem.BasePrice;
                        purchaseHistoryEntry.StoreID = purchaseHistoryModel.StoreID;
                        // The transaction number is not known until the purchase history is saved.
                        // It is copied onto each entry and tax entry again after that save.
                        purchaseHistoryEntry.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                        purchaseHistoryEntry.ItemID = transactionItem.Item.ID;
                        purchaseHistoryEntry.Price = transactionItem.EffectivePrice;
                        purchaseHistoryEntry.PriceSource = transactionItem.PriceSource;
                        purchaseHistoryEntry.Quantity = transactionItem.Quantity;
                        purchaseHistoryEntry.SalesRepID = transactionItem.SalesRep != null ? transactionItem.SalesRep.ID : 0;
                        purchaseHistoryEntry.Taxable = transactionItem.IsTaxed;
                        purchaseHistoryEntry.Comment = transactionItem.Comment;
                        purchaseHistoryEntry.DiscountReasonCodeID = transactionItem.DiscountReasonCode != null ? transactionItem.DiscountReasonCode.ID : 0;
                        purchaseHistoryEntry.ReturnReasonCodeID = transactionItem.ReturnReasonCode != null ? transactionItem.ReturnReasonCode.ID : 0;
                        purchaseHistoryEntry.TaxChangeReasonCodeID = transactionItem.TaxChangeReasonCode != null ? transactionItem.TaxChangeReasonCode.ID : 0;

                        // Sales tax on the entry is set only for taxed lines: the per-item tax
                        // times quantity, for example 0.80 × 3 = 2.40. Untaxed lines keep the
                        // model's default value.
                        if (transactionItem.IsTaxed)
                        {
                            purchaseHistoryEntry.SalesTax = transactionItem.TaxAmountForSingleItem * (decimal)transactionItem.Quantity;
                        }

                        purchaseHistoryEntry.QuantityDiscountID = transactionItem.QuantityDiscount != null ? transactionItem.QuantityDiscount.ID : 0;
                        purchaseHistoryEntry.ItemType = transactionItem.Item.ItemType;
                        purchaseHistoryEntry.ComputedQuantity = 0d;
                        purchaseHistoryEntry.IsAddMoney = false;
                        purchaseHistoryEntry.VoucherID = 0;
                        purchaseHistoryEntry.TaxEntryCollection = new ObservableCollection<ITaxEntry>();
                        purchaseHistoryEntry.Serial = transactionItem.Serial;

                        if (purchaseHistoryEntry.Serial != null)
                        {
                            purchaseHistoryEntry.DetailID = purchaseHistoryEntry.Serial.ID;
                        }

                        purchaseHistoryEntry.ExtendedDescription = transactionItem.ExtendedDescription;

                        // A voucher line either creates a new voucher whose starting balance is
                        // the line's extended price, or adds that amount to the balance of the
                        // voucher already attached to the line.
                        if (transactionItem.Item.ItemType == ItemType.Voucher)
                        {
                            if (transactionItem.Voucher == null)
                            {
                                IVoucher voucher = new Voucher();
                                voucher.VoucherEntries = new ObservableCollection<IVoucherEntry>();
                                voucher.Balance += transactionItem.ExtendedPrice;
                                voucher.ExpirationDate = transactionItem.Voucher_ExpirationDate;
                                voucher.ItemID = transactionItem.Item.ID;
                                voucher.Number = transactionItem.Voucher_Number;
                                voucher.StoreID = Configuration.StoreID;
                                voucher.IsGlobalvoucher = transactionItem.Item.IsGlobalvoucher;

                                transactionItem.Voucher = voucher;
                                // A number is generated only for a pending serial whose item has a
                                // voucher number format. Each '#' becomes a '0' digit placeholder,
                                // and a leading space is added. In .NET the space keeps the string
                                // from being read as a standard numeric format, and the trim below
                                // removes it again. For example, format "####" and seed 42 give
                                // "0042".
                                if (purchaseHistoryEntry.Serial.IsPending && transactionItem.Item.VoucherFormatNumber != null)
                                {
                                    string voucherNumberFormat = transactionItem.Item.NumberFormat.Replace("#", "0");
                                    voucherNumberFormat = " " + voucherNumberFormat;

                                    // A global voucher, when the extension flag is set, takes its
                                    // number from the line's own seed, and no shared counter is
                                    // advanced.
                                    if (voucher.IsGlobalvoucher && HasMELDADEXCentralExtension)
                                    {
                                        purchaseHistoryEntry.Serial.SerialNumber = voucher.Number = transactionItem.GV_SeedNumber.ToString(voucherNumberFormat).Trim(' ');
                                    }
                                    else
                                    {
                                        // The number format is reused per item from the pending
                                        // list, so several vouchers of the same item in one sale
                                        // get consecutive numbers. Seed 42 gives 0042 and then
                                        // 0043. The advanced seeds are saved after the inventory
                                        // logs.
                                        IVoucherFormatNumber voucherFormatNumber = updatingVoucherFormatNumber.FirstOrDefault(x => x.ItemID == transactionItem.Item.ID);
                                        if (voucherFormatNumber == null)
                                        {
                                            voucherFormatNumber = transactionItem.Item.VoucherFormatNumber;
                                            updatingVoucherFormatNumber.Add(voucherFormatNumber);
                                        }
                                        purchaseHistoryEntry.Serial.SerialNumber = voucher.Number = voucherFormatNumber.SeedNumber.ToString(voucherNumberFormat).Trim(' ');
                                        voucherFormatNumber.SeedNumber++;
                                    }

                                }
                            }
                            else
                            {
                                transactionItem.Voucher.Balance += transactionItem.ExtendedPrice;
                            }

                            purchaseHistoryEntry.Voucher = transactionItem.Voucher;
                            purchaseHistoryEntry.VoucherID = transactionItem.Voucher.ID;
                            // An entry counts as adding money only when its voucher already has a
                            // database ID, which means an existing voucher is being topped up
                            // rather than created.
                            purchaseHistoryEntry.IsAddMoney = purchaseHistoryEntry.VoucherID != 0;
                        }

                        purchaseHistoryModel.PurchaseHistoryEntryCollection.Add(purchaseHistoryEntry);

                        // Tax rows use the price net of tax. Under VAT the per-item tax is
                        // subtracted from the tax-inclusive price: 11.00 with tax of 1.00 gives
                        // 10.00.
                        decimal calculateEffectivePrice = purchaseHistoryEntry.Price;

                        if (Configuration.TaxSystem == TaxSystem.VAT)
                        {
                            calculateEffectivePrice = purchaseHistoryEntry.Price - transactionItem.TaxAmountForSingleItem;
                        }

                        // Lines with a zero net price get no tax entry rows at all.
                        if (calculateEffectivePrice != 0)
                        {
                            if (transactionItem.TransactionSalesTaxCollection != null && transactionItem.TransactionSalesTaxCollection.Any())
                            {

                                foreach (ITransactionSalesTax transactionSalesTax in transactionItem.TransactionSalesTaxCollection)
                                {
                                    TaxEntryModel taxEntry = new TaxEntryModel();
                                    taxEntry.StoreID = purchaseHistoryModel.StoreID;
                                    taxEntry.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                                    taxEntry.SalesTax = transactionSalesTax.SalesTax;

                                    // Each tax amount is scaled by the share of the line's total
                                    // quantity picked up now, rounded to seven places. For
                                    // example, an amount of 4 with quantity 2, nothing on back
                                    // order and 2 already recorded gives 4 × 0.5 = 2.
                                    taxEntry.Tax =  transactionSalesTax.Amount * (decimal)Math.Round((transactionItem.Quantity / (transactionItem.Quantity + transactionItem.QuantityOnBackOrder + transactionItem.QuantityRTD)), 7, MidpointRounding.AwayFromZero);

                                    // The taxable amount is net price times quantity, kept to
                                    // seven decimals. Rounding to price precision happens only
                                    // when the tax totals are built.
                                    taxEntry.TaxableAmount = Math.Round(calculateEffectivePrice * (decimal)transactionItem.Quantity, 7, MidpointRounding.AwayFromZero);
                                    taxEntry.TaxID = transactionSalesTax.SalesTax.ID;
                                    taxEntry.TransactionEntryID = purchaseHistoryEntry.ID;
                                    purchaseHistoryEntry.TaxEntryCollection.Add(taxEntry);
                                    currentTaxEntryCollection.Add(taxEntry);

                                    // Adds each tax amount into a running total per sales tax ID.
                                    // These totals become the tax total rows saved with the
                                    // purchase history.
                                    ITransactionSalesTax tempTransactionSalesTax = transactionSalesTaxTotalsCollection.FirstOrDefault(x => x.SalesTax.ID == transactionSalesTax.SalesTax.ID);

                                    if (tempTransactionSalesTax != null)
                                    {
                                        tempTransactionSalesTax.Amount += taxEntry.Tax;
                                    }
                                    else
                                    {
                                        transactionSalesTaxTotalsCollection.Add(new TransactionSalesTax()
                                        {
                                            Amount = taxEntry.Tax,
                                            SalesTax = transactionSalesTax.SalesTax,
                                        });
                                    }
                                }
                            }
                            else
                            {
                                // When the line has no computed taxes, zero-tax rows are still
                                // written, one per sales tax on the item's tax setup. If that
                                // setup is missing, a single row with tax ID 0 is written, so each
                                // line with a net price appears in the tax entries.
                                List<int> salesTaxIds = new List<int>();

                                if (transactionItem.Item != null && transactionItem.Item.ItemTax != null && transactionItem.Item.ItemTax.SalesTaxCollection != null)
                                {
                                    salesTaxIds = transactionItem.Item.ItemTax.SalesTaxCollection.Select(x => x.ID).ToList();
                                }
                                else
                                {
                                    salesTaxIds.Add(0);
                                }

                                foreach (int salesTaxId in salesTaxIds)
                                {
                                    TaxEntryModel taxEntry = new TaxEntryModel();
                                    taxEntry.StoreID = purchaseHistoryModel.StoreID;
                                    taxEntry.TransactionNumber = purchaseHistoryModel.TransactionNumber;
                                    taxEntry.SalesTax = null;
                                    taxEntry.Tax = 0;
                                    if (Configuration.TaxSystem == TaxSystem.SalesTax)
                                    {
                                        taxEntry.TaxableAmount = Math.Round(calculateEffectivePrice * (decimal)transactionItem.Quantity, 7, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        taxEntry.TaxableAmount = Math.Round(calculateEffectivePrice * (decimal)transactionItem.Quantity, 7, MidpointRounding.AwayFromZero);
                                    }
                                    taxEntry.TaxID = salesTaxId;
                                    taxEntry.TransactionEntryID = purchaseHistoryEntry.ID;
                                    purchaseHistoryEntry.TaxEntryCollection.Add(taxEntry);
                                    currentTaxEntryCollection.Add(taxEntry);
                                }
                            }
                        }

                        // Stock changes apply only to saved, non-labor items. One updating model
                        // per item ID gathers every change made in this sale, so they can be
                        // written in one call after the inventory logs are built.
                        if (transactionItem.Item != null && transactionItem.Item.ID != 0 && transactionItem.Item.ItemType != Core.Shared.Enumerations.ItemType.Labor)
                        {
                            IUpdatingItem updatingItem = updatingItemModels.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                            if (updatingItem == null)
                            {
                                updatingItem = new UpdatingItemModel(transactionItem.Item);
                                updatingItemModels.Add(updatingItem);
                            }

                            // The quantity that was on order is released from committed stock,
                            // except for quotes and for orders being converted to a work order.
                            if (Transaction_TransactionType != TransactionType.Quote && _order_IsConvertingToWorkOrder == false)
                            {
                                updatingItem.QuantityCommitted -= (float)transactionItem.QuantityOnOrder;
                            }

                            // The dictionary is filled with the original quantities of the item's
                            // child items. The difference from each child's current Quantity is
                            // added to that child's updating model: for example, original 10 and
                            // now 8 adds -2. The same child sold through several parents then ends
                            // up with one combined change.
                            Dictionary<IItem, double> childItemOriginQuantities = new Dictionary<IItem, double>();
                            CheckItemParentChildQuantity(updatingItem.Item, transactionItem.Quantity, childItemOriginQuantities);
                            foreach (IItem item in childItemOriginQuantities.Keys)
                            {
                                var deltaChild = item.Quantity - childItemOriginQuantities[item];
                                item.LastSold = DateTime.Now;

                                IUpdatingItem updatingItemChild = updatingItemModels.SingleOrDefault(x => x.ID == item.ID);
                                //Grouping updating values of Child_Items of frequently sold Parent_Items in a transaction before doing the final saving
                                if (updatingItemChild == null)
                                {
                                    updatingItemChild = new UpdatingItemModel(item);
                                    updatingItemChild.Quantity = deltaChild;
                                    updatingItemModels.Add(updatingItemChild);
                                }
                                else
                                {
                                    updatingItemChild.Quantity += deltaChild;
                                }
                            }
                            // Buydown quantity grows with each buydown-priced sale but is capped
                            // at the item's own buydown quantity. For example, a stored value of 8
                            // plus a sale of 5 against a limit of 10 ends at 10.
                            if (transactionItem.PriceSource == PriceSource.BuydownPrice)
                            {
                                updatingItem.BuydownQuantity += transactionItem.Quantity;
                                if (updatingItem.BuydownQuantity > transactionItem.Item.BuydownQuantity)
                                {
                                    updatingItem.BuydownQuantity = transactionItem.Item.BuydownQuantity;
                                }
                            }

                            Post_CalculateQuantityKitItems(updatingItem, transactionItem, updatingItemModels, transactionItem.Quantity, purchaseHistoryEntry);

                            DailySales_Add(transactionItem, DailySalesList);
                        }
                    }

                    // Zero-quantity lines write no sale entry. They only release their on-order
                    // quantity from committed stock, under the same quote and work-order
                    // conditions as above.
                    foreach (ITransactionItem transactionItem in TransactionItemCollection.Where(x => x.Quantity == 0).ToList())
                    {
                        if (transactionItem.Item != null && transactionItem.Item.ID != 0 && transactionItem.Item.ItemType != Core.Shared.Enumerations.ItemType.Labor)
                        {
                            IUpdatingItem updatingItem = updatingItemModels.SingleOrDefault(x => x.ID == transactionItem.Item.ID);
                            if (updatingItem == null)
                            {
                                updatingItem = new UpdatingItemModel(transactionItem.Item);
                                updatingItemModels.Add(updatingItem);
                            }

                            if (Transaction_TransactionType != TransactionType.Quote && _order_IsConvertingToWorkOrder == false)
                            {
                                updatingItem.QuantityCommitted -= (float)transactionItem.QuantityOnOrder;
                            }
                        }
                    }

                    // One tax total row is created per sales tax ID, rounded away from zero to
                    // price precision and dated today for the current batch.
                    foreach (ITransactionSalesTax transactionSalesTax in transactionSalesTaxTotalsCollection)
                    {
                        TaxTotalsModel taxTotal = new TaxTotalsModel();
                        taxTotal.BatchNumber = purchaseHistoryModel.BatchNumber;

                        taxTotal.SalesTax = transactionSalesTax.SalesTax;

                        taxTotal.TaxID = transactionSalesTax.SalesTax.ID;
                        taxTotal.Total = Math.Round(transactionSalesTax.Amount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        taxTotal.Date = DateTime.Now.Date;
                        taxTotal.StoreID = purchaseHistoryModel.StoreID;

                        purchaseHistoryModel.TaxTotalsCollection.Add(taxTotal);
                    }

                    // Saving the purchase history produces the transaction number. Everything
                    // saved after this point reads that number.
                    Tuple<bool, string> purchaseHistorySaveResult = await PurchaseHistoryFactory.Instance.SaveAsync(purchaseHistoryModel);
                    if (!purchaseHistorySaveResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORY_MESSAGE + purchaseHistorySaveResult.Item2;
                        throw CreateRHException(errorMessage, purchaseHistorySaveResult.Item2, purchaseHistoryModel);
                    }

                    // The number is kept locally and also on the transaction itself, which the
                    // voucher entries and the success path read.
                    int transactionNumber = Transaction_Number = purchaseHistoryModel.TransactionNumber;

                    // The order history entry records this posting against the order, together
                    // with the deposit change worked out earlier and the new transaction number.
                    OrderHistoryModel orderHistory = new OrderHistoryModel();
                    orderHistory.BatchNumber = batchNumber;
                    orderHistory.CashierID = Cashier.ID;
                    orderHistory.Comment = order.Comment;
                    orderHistory.Date = DateTime.Now;
                    orderHistory.DeltaDeposit += currentDeposit;
                    orderHistory.OrderID = order.ID;
                    orderHistory.StoreID = order.StoreID;
                    orderHistory.TransactionNumber = transactionNumber;

                    Tuple<bool, string> orderHistorySaveResult = await OrderHistoryFactory.Instance.SaveAsync(orderHistory);
                    if (!orderHistorySaveResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEORDERHISTORY_MESSAGE + orderHistorySaveResult.Item2;
                        throw CreateRHException(errorMessage, orderHistorySaveResult.Item2, orderHistory);
                    }

                    // The order history ID is needed by every tender entry, including the change
                    // entry.
                    int orderHistoryID = orderHistory.ID;

                    List<ITenderEntry> tenderedEntryCollection = new List<ITenderEntry>();
                    var insertingInventoryOfflineModels = new List<IInventoryOffline>();
                    var insertingInventoryTransferLogModels = new List<IInventoryTransferLog>();

                    // Only nonzero tender entries are kept. The entered amount is moved to
                    // AmountForeign. For a foreign tender, Amount is then divided by the exchange
                    // rate: 100 at a rate of 20 gives 5.
                    foreach (ITenderEntry tenderEntry in TenderEntryCollection)
                    {
                        if (tenderEntry.Amount != 0)
                        {
                            tenderEntry.AmountForeign = tenderEntry.Amount;
                            if (tenderEntry.Tender.IsForeign)
                            {
                                tenderEntry.Amount = Math.Round((tenderEntry.Amount / (decimal)tenderEntry.Tender.Currency.ExchangeRate.Value), GlobalParameters.PriceOnDiscoutingDecimalRound);
                            }

                            tenderEntry.TransactionNumber = transactionNumber;
                            tenderEntry.OrderHistoryID = orderHistoryID;
                            tenderEntry.BatchNumber = batchNumber;
                            tenderEntry.Description = tenderEntry.Tender.Description;
                            tenderEntry.IsCreateNew = false;
                            tenderedEntryCollection.Add(tenderEntry);
                        }
                    }

                    // A nonzero change becomes its own tender entry. Its text and card fields are
                    // set to empty values, and it is linked to this transaction, order history and
                    // batch.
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
                        changeTenderModel.OrderHistoryID = orderHistoryID;
                        changeTenderModel.PaymentID = 0;
                        changeTenderModel.RoundingError = 0;
                        changeTenderModel.SerialNumber = "";
                        changeTenderModel.State = "";
                        changeTenderModel.TransitNumber = "";
                        changeTenderModel.VisaNetAuthorizationID = 0;
                        changeTenderModel.TransactionNumber = transactionNumber;
                        // The change entry is added only when no entry for the default tender
                        // already holds a negative amount, matching the test used when the change
                        // was booked on the tender totals.
                        if (tenderedEntryCollection.SingleOrDefault(x => x.Tender != null && x.Tender.ID == changeTenderModel.TenderID && x.Amount < 0) == null)
                        {
                            tenderedEntryCollection.Add(changeTenderModel);
                        }
                    }

                    Tuple<bool, string> purchaseHistoryEntrySaveResult = new Tuple<bool, string>(true, string.Empty);
                    // Purchase history entries are saved one at a time. Each new ID is then pushed
                    // onto the entry's tax rows and its transaction line, and the serial and
                    // voucher are saved with it.
                    foreach (PurchaseHistoryEntryModel purchaseHistoryEntry in purchaseHistoryModel.PurchaseHistoryEntryCollection)
                    {
                        purchaseHistoryEntry.TransactionNumber = transactionNumber;
                        purchaseHistoryEntrySaveResult = await PurchaseHistoryEntryFactory.Instance.SaveAsync(purchaseHistoryEntry);
                        int transactionEntryID = purchaseHistoryEntry.ID;
                        if (!purchaseHistoryEntrySaveResult.Item1)
                        {
                            errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE + purchaseHistoryEntrySaveResult.Item2;
                            throw CreateRHException(errorMessage, purchaseHistoryEntrySaveResult.Item2, purchaseHistoryEntry);
                        }

                        foreach (ITaxEntry taxEntry in purchaseHistoryEntry.TaxEntryCollection)
                        {
                            taxEntry.TransactionEntryID = transactionEntryID;
                            taxEntry.TransactionNumber = transactionNumber;
                        }

                        if (purchaseHistoryEntry.TransactionItem != null)
                        {
                            purchaseHistoryEntry.TransactionItem.TransactionEntryID = transactionEntryID;
                        }

                        // A sold serial is marked Sold and linked to the new entry ID before it is
                        // saved.
                        if (purchaseHistoryEntry.Serial != null)
                        {
                            purchaseHistoryEntry.Serial.Status = SerialStatus.Sold;
                            purchaseHistoryEntry.Serial.TransactionEntryID = purchaseHistoryEntry.ID;
                            purchaseHistoryEntry.Serial.LastUpdated = DateTime.Now;
                            Tuple<bool, string> seriralSaveResult = await SerialFactory.Instance.SaveAsync(purchaseHistoryEntry.Serial);
                            if (!seriralSaveResult.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE + seriralSaveResult.Item2;
                                throw CreateRHException(errorMessage, seriralSaveResult.Item2, purchaseHistoryEntry.Serial);
                            }

                        }

                        if (purchaseHistoryEntry.Voucher != null)
                        {
                            Tuple<bool, string> voucherSaveResult = await VoucherFactory.Instance.SaveAsync(purchaseHistoryEntry.Voucher);
                            if (!voucherSaveResult.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHER_MESSAGE + voucherSaveResult.Item2;
                                throw CreateRHException(errorMessage, voucherSaveResult.Item2, purchaseHistoryEntry.Voucher);
                            }

                            // Each voucher line writes a voucher entry for price times quantity,
                            // for example 25.00 × 2 = 50.00, linked to the voucher's saved ID and
                            // to the entry.
                            IVoucherEntry voucherEntry = new VoucherEntry();
                            voucherEntry.Amount = purchaseHistoryEntry.Price * (decimal)purchaseHistoryEntry.Quantity;
                            voucherEntry.Date = DateTime.Now;
                            voucherEntry.StoreID = Configuration.StoreID;
                            voucherEntry.TenderEntryID = 0;
                            voucherEntry.TransactionEntryID = purchaseHistoryEntry.ID;
                            voucherEntry.TransactionNumber = Transaction_Number;
                            voucherEntry.VoucherID = purchaseHistoryEntry.Voucher.ID;

                            Tuple<bool, string> voucherEntrySaveResult = await VoucherEntryFactory.Instance.SaveAsync(voucherEntry);
                            if (!voucherEntrySaveResult.Item1)
                            {
                                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHERENTRY_MESSAGE + voucherEntrySaveResult.Item2;
                                throw CreateRHException(errorMessage, voucherEntrySaveResult.Item2, voucherEntry);
                            }
                        }
                    }

                    // Serial IDs are known only after the serials are saved, so DetailID is filled
                    // in again here. The entries are re-saved only if at least one changed.
                    bool isUpdatedDetailID = false;

                    foreach (IPurchaseHistoryEntry purchaseHistoryEntry in purchaseHistoryModel.PurchaseHistoryEntryCollection)
                    {
                        if (purchaseHistoryEntry.Serial != null && purchaseHistoryEntry.Serial.ID != 0)
                        {
                            purchaseHistoryEntry.DetailID = purchaseHistoryEntry.Serial.ID;
                            isUpdatedDetailID = true;
                        }

                        // Inventory transfer and offline logs are built for each entry, for its
                        // kit items, and for its parent and child items. They are collected in the
                        // two lists and saved in bulk further down.
                        InventoryTransfer_AddLog(purchaseHistoryEntry, purchaseHistoryModel, insertingInventoryTransferLogModels, insertingInventoryOfflineModels);
                        InventoryTransferLog_AddKitItems(purchaseHistoryEntry, purchaseHistoryModel, insertingInventoryTransferLogModels, purchaseHistoryEntry.TransactionItem.Quantity, true);
                        InventoryTransferLog_AddParentChildItem(purchaseHistoryEntry, purchaseHistoryModel, insertingInventoryTransferLogModels, purchaseHistoryEntry.TransactionItem.Quantity);
                    }

                    //Update again DetailID field because this field is used for saving Purchaase History log
                    if (isUpdatedDetailID)
                    {
                        Tuple<bool, string> result = await PurchaseHistoryEntryFactory.Instance.SaveDetailIDAsync(purchaseHistoryModel.PurchaseHistoryEntryCollection);
                        if (!result.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEPURCHASEHISTORYENTRY_MESSAGE + result.Item2;
                            throw CreateRHException(errorMessage, result.Item2);
                        }
                    }

                    // All the per-item stock changes gathered above are written in a single call,
                    // and this call is not awaited.
                    Tuple<bool, string> itemQuantititesSaveResult = ItemFactory.Instance.UpdateItemQuantity(updatingItemModels);
                    if (!itemQuantititesSaveResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + itemQuantititesSaveResult.Item2;
                        throw CreateRHException(errorMessage, itemQuantititesSaveResult.Item2, updatingItemModels);
                    }

                    // Offline inventory rows take their DetailID from their serial's saved ID
                    // before the bulk save. After a successful save they are appended to the
                    // model's InventoryOfflineList.
                    if (insertingInventoryOfflineModels.Any())
                    {
                        //Update detail id after basing on special condition
                        foreach (var inventoryOffline in insertingInventoryOfflineModels)
                        {
                            if (inventoryOffline.Serial != null)
                            {
                                inventoryOffline.DetailID = inventoryOffline.Serial.ID;
                            }
                        }

                        Tuple<bool, string> result = await InventoryOfflineFactory.Instance.SaveAsync(insertingInventoryOfflineModels);
                        if (!result.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEINVENTORYOFFLINE_MESSAGE + result.Item2;
                            throw CreateRHException(errorMessage, result.Item2, insertingInventoryOfflineModels);
                        }

                        InventoryOfflineList.AddRange(insertingInventoryOfflineModels);
                    }

                    // Transfer log rows get the same DetailID step. After a successful save they
                    // are appended to InventoryTransferLogList.
                    if (insertingInventoryTransferLogModels.Any())
                    {
                        //Update detail id after basing on special condition
                        foreach (var inventoryTransferLog in insertingInventoryTransferLogModels)
                        {
                            if (inventoryTransferLog.Serial != null)
                            {
                                inventoryTransferLog.DetailID = inventoryTransferLog.Serial.ID;
                            }
                        }

                        Tuple<bool, string> result = await InventoryTransferLogFactory.Instance.SaveAsync(insertingInventoryTransferLogModels);
                        if (!result.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEINVENTORYTRANSFERLOG_MESSAGE + result.Item2;
                            throw CreateRHException(errorMessage, result.Item2, insertingInventoryTransferLogModels);
                        }

                        InventoryTransferLogList.AddRange(insertingInventoryTransferLogModels);
                    }

                    // Saves the advanced voucher number seeds, even when no voucher number was
                    // generated in this sale.
                    Tuple<bool, string> voucherFormatNumberSaveResult = await VoucherFormatNumberFactory.Instance.SaveAsync(updatingVoucherFormatNumber);
                    if (!voucherFormatNumberSaveResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + voucherFormatNumberSaveResult.Item2;
                        throw CreateRHException(errorMessage, voucherFormatNumberSaveResult.Item2, updatingVoucherFormatNumber);
                    }

                    // Tax entry rows are saved in bulk after the entries, so each row already
                    // carries its transaction entry ID and transaction number.
                    List<ITaxEntry> insertingTaxEntryModels = new List<ITaxEntry>();
                    foreach (TaxEntryModel taxEntryModel in currentTaxEntryCollection)
                    {
                        insertingTaxEntryModels.Add(taxEntryModel);
                    }
                    Tuple<bool, string> taxEntrySaveResult = await TaxEntryFactory.Instance.SaveAsync(insertingTaxEntryModels);
                    if (!taxEntrySaveResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETAXENTRY_MESSAGE + taxEntrySaveResult.Item2;
                        throw CreateRHException(errorMessage, taxEntrySaveResult.Item2, insertingTaxEntryModels);
                    }

                    List<ITaxTotals> insertingOrUpdatingTaxTotalsModels = new List<ITaxTotals>();
                    foreach (TaxTotalsModel taxTotalsModel in purchaseHistoryModel.TaxTotalsCollection)
                    {
                        insertingOrUpdatingTaxTotalsModels.Add(taxTotalsModel);
                    }
                    Tuple<bool, string> taxTotalsSaveResult = await TaxTotalsFactory.Instance.SaveAsync(insertingOrUpdatingTaxTotalsModels);
                    if (!taxTotalsSaveResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETAXTOTAL_MESSAGE + taxTotalsSaveResult.Item2;
                        throw CreateRHException(errorMessage, taxTotalsSaveResult.Item2, insertingOrUpdatingTaxTotalsModels);
                    }

                    // A sale (total zero or more) adds to the batch's sales and sales-plus-tax,
                    // with voucher amounts taken out. A negative total adds the subtotal to
                    // returns instead. Tax is added in both cases.
                    IBatch batchModel = BatchCurrent;
                    batchModel.LastUpdated = DateTime.Now;
                    if (total >= 0)
                    {
                        batchModel.Sales += Math.Round(subTotal - Transaction_TotalVouchers, GlobalParameters.PriceDecimalRound);
                        batchModel.Tax += Math.Round(salesTaxTotal, GlobalParameters.PriceDecimalRound);
                        batchModel.SalesPlusTax += Math.Round(total - Transaction_TotalVouchers, GlobalParameters.PriceDecimalRound);
                    }
                    else
                    {
                        batchModel.Returns += Math.Round(subTotal, GlobalParameters.PriceDecimalRound);
                        batchModel.Tax += Math.Round(salesTaxTotal, GlobalParameters.PriceDecimalRound);
                    }
                    batchModel.CostOfGoods += cogs;
                    batchModel.PaidOnAccount += AccountTender_Amount;
                    batchModel.Commission += comission;

                    // Work orders and backorders record the deposit captured before it was
                    // cleared. A layaway records the amount paid now and the full amount closed: a
                    // total of 100 with a previous deposit of 30 adds 70 and 100.
                    switch (Transaction_TransactionType)
                    {
                        case TransactionType.WorkOrder:
                        case TransactionType.Backorder:
                            batchModel.CustomerDepositRedeemed += depositRemain;
                            break;
                        case TransactionType.Layaway:
                            batchModel.LayawayPaid += (total - Order_PreviousDeposit);
                            batchModel.LayawayClosed += total;
                            break;
                    }

                    batchModel.CustomerCount++;
                    // Tendered and change are added as captured at the start. Since change is
                    // negative, TotalChange falls when change is given.
                    batchModel.TotalTendered += totalTendered;
                    batchModel.TotalChange += change;
                    batchModel.Discounts += Transaction_DiscountTotal;
                    batchModel.Shipping += 0; // Default value
                    batchModel.TenderRoundingError += Transaction_TenderRoundingError;
                    batchModel.DebitSurcharge += Transaction_DebitSurcharge;
                    batchModel.Vouchers += Transaction_TotalVouchers;
                    batchModel.CashBackSurcharge += Transaction_CashBackSurchargeTotal;
                    Tuple<bool, string> batchResult = await BatchFactory.Instance.SaveAsync(batchModel);
                    if (!batchResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVEBATCH_MESSAGE + batchResult.Item2;
                        throw CreateRHException(errorMessage, batchResult.Item2, batchModel);
                    }

                    // Tender entries are saved ordered by tender ID, each stamped with the
                    // transaction number and order history ID.
                    List<ITenderEntry> insertingTenderEntryModels = new List<ITenderEntry>();
                    foreach (TenderEntryModel tenderEntry in tenderedEntryCollection.OrderBy(x => x.TenderID))
                    {
                        tenderEntry.TransactionNumber = transactionNumber;
                        tenderEntry.OrderHistoryID = orderHistoryID;
                        insertingTenderEntryModels.Add(tenderEntry);
                    }
                    Tuple<bool, string> tenderEntrySaveResult = await TenderEntryFactory.Instance.SaveAsync(insertingTenderEntryModels);
                    if (!tenderEntrySaveResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTTENDERENTRY_MESSAGE + tenderEntrySaveResult.Item2;
                        throw CreateRHException(errorMessage, tenderEntrySaveResult.Item2, insertingTenderEntryModels);
                    }

                    // If a saved tender entry is a voucher tender with a voucher attached, voucher
                    // redemption is posted. A non-empty return text counts as failure.
                    ITenderEntry voucherTender = insertingTenderEntryModels.FirstOrDefault(x => x.IsVoucherTender);

                    if (voucherTender != null && voucherTender.Voucher != null)
                    {
                        var redeemResult = await Voucher_PostRedeem();
                        if (!string.IsNullOrWhiteSpace(redeemResult))
                        {
                            throw CreateRHException(errorMessage, redeemResult, voucherTender);
                        }
                    }

                    // The batch tender total rows built at the start are saved ordered by tender
                    // ID.
                    List<ITenderTotals> insertingOrUpdatingTenderTotalsModels = new List<ITenderTotals>();
                    foreach (TenderTotalsModel tenderTotalsModel in order.TenderTotalsCollection.OrderBy(x => x.TenderID))
                    {
                        insertingOrUpdatingTenderTotalsModels.Add(tenderTotalsModel);
                    }
                    Tuple<bool, string> tenderTotalsResult = await TenderTotalsFactory.Instance.SaveAsync(insertingOrUpdatingTenderTotalsModels);
                    if (!tenderTotalsResult.Item1)
                    {
                        errorMessage = SharedConstants.ORDER_ACTION_CANNOTSAVETENDERTOTAL_MESSAGE + tenderTotalsResult.Item2;
                        throw CreateRHException(errorMessage, tenderTotalsResult.Item2, insertingOrUpdatingTenderTotalsModels);
                    }

                    // Under sales tax, the customer update receives the subtotal as the amount to
                    // apply.
                    decimal memberAppliedDiscount = subTotal;
                    if (Configuration.TaxSystem == TaxSystem.VAT)
                        memberAppliedDiscount = total;//salesTaxTotal is added to memberAppliedDiscount for VAT and IVA systems

                    Customer_UpdateAfterPostedTransactionOrOrder(Transaction_DiscountTotal, memberAppliedDiscount);

                    // Item lookups are refreshed from the same updating models whose quantities
                    // were saved.
                    UpdateItemLookupCollectionAfterPosted(updatingItemModels);

                    // Daily sales are posted last among the stock and sales updates. A non-empty
                    // result is treated as an error.
                    string result_ = await DailySales_PostAsync(DailySalesList);

                    if (!string.IsNullOrWhiteSpace(result_))
                    {
                        throw CreateRHException(errorMessage, result_, DailySalesList);
                    }


                    if (orderHistory != null)
                    {
                        // A minimal purchase history is built from the order history for the
                        // journal. It carries the transaction number, batch, store, time, cashier
                        // and customer, and the number also serves as its reference text.
                        IPurchaseHistory purchaseHistory = new PurchaseHistoryModel();
                        purchaseHistory.TransactionNumber = orderHistory.TransactionNumber;
                        purchaseHistory.BatchNumber = orderHistory.BatchNumber;
                        purchaseHistory.StoreID = purchaseHistory.StoreID = orderHistory.StoreID;
                        purchaseHistory.Time = purchaseHistory.Time = orderHistory.Date;
                        purchaseHistory.ReferenceNumber = orderHistory.TransactionNumber.ToString();
                        purchaseHistory.CashierID = orderHistory.CashierID;
                        purchaseHistory.CustomerID = Customer == null ? 0 : Customer.ID;

                        Transaction_Number = orderHistory.TransactionNumber;

                        errorMessage = string.Empty;
                        // The error text is cleared, and the connection's deferred state is
                        // stopped before the completion events are raised.
                        ConnectionHelper.Instance.StopDefer();

                        // Completion is raised once for the retail sale number and once for the
                        // order ID with its own type, around the order-posted and posted-after
                        // events. The journal is saved last.
                        OnTransaction_PostCompleted(orderHistory.TransactionNumber, Core.Shared.Enumerations.TransactionType.Retail);
                        OnOrderEvent_Posted(order);
                        OnTransactionEvent_PostedAfter();
                        OnTransaction_PostCompleted(order.ID, Transaction_TransactionType);
                        Journal_Save(purchaseHistory, orderHistory.ID, false);
                    }
                }

                errorMessage = string.Empty;

                return new Tuple<bool, RHException>(true, null);
            }
            catch (System.Transactions.TransactionAbortedException ex)
            {
                // Each handler raises the post-failed event first. When the exception text
                // mentions a deadlock, it is rethrown as a DeadlockedException, so the caller gets
                // an exception rather than a false result.
                OnTransactionEvent_PostFailed();

                if (ex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw (new DeadlockedException(ex) as RHException); // Roll back and try again
                }

                // A transaction abort that is not a deadlock is wrapped with the detailed
                // post-failure message and returned as a failed result.
                errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + ex?.ToString();

                RHException exception = CreateRHException(errorMessage, ex.ToString(), this);

                return new Tuple<bool, RHException>(false, exception);
            }
            catch (RHException ex)
            {
                OnTransactionEvent_PostFailed();
                if (ex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw (new DeadlockedException(ex) as RHException); // Roll back and try again
                }
                // Errors raised by the save checks above arrive here already built and are
                // returned unchanged.
                return new Tuple<bool, RHException>(false, ex);
            }
            catch (Exception ex)
            {
                OnTransactionEvent_PostFailed();

                if (ex.ToString().ToLower().Contains("deadlocked"))
                {
                    throw (new DeadlockedException(ex) as RHException); // Roll back and try again
                }

                // Any other exception is wrapped the same way as a transaction abort, using its
                // full text, and returned rather than thrown.
                errorMessage = SharedConstants.ORDER_ACTION_CANNOTPOSTORDERERRORDETAIL_MESSAGE + ex?.ToString();
                RHException exception = CreateRHException(errorMessage, ex.ToString(), this);

                return new Tuple<bool, RHException>(false, exception);
            }
        }
        #endregion
    }
}
