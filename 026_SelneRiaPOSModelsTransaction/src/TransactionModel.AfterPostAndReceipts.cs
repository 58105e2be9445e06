/*
 * Runs the follow-up steps after a transaction is posted, and handles type changes, receipts and
 * the journal for the transaction model. Voucher_PostRedeem goes through the voucher tenders and
 * lowers each voucher's balance. It saves the voucher, its serial and a voucher entry one by one,
 * and it gathers item quantity and voucher format seed changes to save together at the end. It
 * returns an empty string on success, or a message naming the save that failed. The customer and
 * item lookup helpers add the posted totals to cached or reloaded records.
 * Transaction_ChangeTransactionType runs Transaction_CheckTransactionTypeConversion before
 * switching type, and most receipt commands raise the before-print event before calling the print
 * or reprint logic.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Transactions;
using System.Windows;
using System.Xml.Serialization;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// TransactionModel
    /// </summary>
    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// update voucher logic after posted
        /// </summary>
        /// <returns></returns>
        private async System.Threading.Tasks.Task<string> Voucher_PostRedeem()
        {
            // Stays empty unless a save fails, so an empty return means every save in the method
            // succeeded.
            string errorMessage=string.Empty;
            // Holds vouchers already handled in this call, looked up by ID, so a voucher used by
            // several tenders is worked from the same instance. For example, with a balance of 50
            // and tenders of 20 and 10, the second tender starts from 30, not 50.
            List<IVoucher> redeemingVoucherCachList=new List<IVoucher>();
            // Gathers item quantity changes, at most one entry per item ID, to be saved in a
            // single UpdateItemQuantity call after the loop.
            List<IUpdatingItem> updatingItemModels = new List<IUpdatingItem>();
            List<IVoucherFormatNumber> updatingVoucherFormatNumber = new List<IVoucherFormatNumber>();
            // Only voucher tenders with a nonzero RedeemVoucherAmount are processed; the balance
            // changes below use the tender's Amount.
            IEnumerable<ITenderEntry> voucherTenderCollection = TenderEntryCollection.Where(x => x.IsVoucherTender && x.RedeemVoucherAmount != decimal.Zero);
            foreach (var voucherTender in voucherTenderCollection)
            {
                // With the central extension, global or online vouchers (nonzero voucheronlineID)
                // only get their balances recorded on the tender. No voucher, serial or entry is
                // saved for them, and the continue skips the local block.
                if (HasMELDADEXCentralExtension)
                {
                    //if voucher is ws or global voucher don't modify the balance locally
                    if (voucherTender.Voucher.IsGlobalvoucher || voucherTender.Voucher.voucheronlineID!=0)
                    {
                        IVoucher voucher = voucherTender.Voucher;
                        IVoucher cachVoucher = redeemingVoucherCachList.FirstOrDefault(x => x.ID == voucher.ID);
                        if (cachVoucher != null)
                        {
                            voucher = cachVoucher;
                        }
                        var previousBalance = voucher.Balance;
                        voucherTender.VoucherPreviousBalance = previousBalance;
                        // For a foreign tender, the balance is converted with
                        // ConvertToCurrentCulture and rounded to PriceDecimalRound places;
                        // otherwise the local value equals the stored one.
                        if (voucherTender.Tender.IsForeign)
                            voucherTender.VoucherPreviousBalanceLocal = Math.Round(voucherTender.ConvertToCurrentCulture(voucherTender.VoucherPreviousBalance), GlobalParameters.PriceDecimalRound);
                        else
                            voucherTender.VoucherPreviousBalanceLocal = previousBalance;
                        // The new balance is only worked out for display; voucher.Balance itself
                        // is not changed in this path.
                        voucherTender.VoucherNewBalance = voucher.Balance - voucherTender.Amount;
                        redeemingVoucherCachList.Add(voucher);
                        continue;
                    }
                }
                {
                    // This block handles every voucher the branch above did not, which means all
                    // of them when the central extension is absent.
                    IVoucher voucher = voucherTender.Voucher;
                    IVoucher cachVoucher = redeemingVoucherCachList.FirstOrDefault(x => x.ID == voucher.ID);
                    if (cachVoucher != null)
                    {
                        voucher = cachVoucher;
                    }
                    // Taken before the subtraction so it can be written to the tender as the
                    // previous balance after the saves.
                    var previousBalance = voucher.Balance;
                    // Changes the voucher instance itself, so the cache sees the reduced balance;
                    // 50 less a tender of 20 leaves 30.
                    voucher.Balance -= voucherTender.Amount;

                    // A voucher with ID 0 has not been stored yet, so it is marked Added before
                    // SaveAsync.
                    if (voucher.ID == 0)
                    {
                        voucher.SetModelState(ModelState.Added);
                    }

                    //save the voucher
                    var saveResult = await VoucherFactory.Instance.SaveAsync(voucher);
                    // Item1 is the success flag and Item2 the detail added to the message.
                    // Returning here keeps the saves already made for earlier tenders and skips
                    // the bulk item and format updates.
                    if (!saveResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHER_MESSAGE + saveResult.Item2;
                        return errorMessage;
                    }

                    //recheck serial number
                    if (voucher.NewSerial != null)
                    {
                        //change the status to sold
                        voucher.NewSerial.Status = SerialStatus.Sold;
                        // The new serial is saved as sold to this store, with no transaction entry
                        // linked.
                        voucher.NewSerial.TransactionEntryID = 0;
                        voucher.NewSerial.LastUpdated = DateTime.Now;
                        voucher.NewSerial.StoreID = Configuration.StoreID;
                        var saveSerialResult = await SerialFactory.Instance.SaveAsync(voucher.NewSerial);
                        if (!saveSerialResult.Item1)
                        {
                            errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVESERIAL_MESSAGE + saveSerialResult.Item2;
                            return errorMessage;
                        }

                        // Loads the voucher's item; if none is found, both the stock change and
                        // the seed change are skipped for this tender.
                        var getItemByID = ItemFactory.Instance.GetFullByID(voucher.ItemID, false);
                        if (getItemByID != null)
                        {
                            // SingleOrDefault relies on the list holding at most one entry per
                            // item ID, which the add-if-missing pattern below keeps.
                            var updatingItemModel = updatingItemModels.SingleOrDefault(x => x.ID == getItemByID.ID);
                            if (updatingItemModel == null)
                            {
                                updatingItemModel = new UpdatingItemModel(getItemByID);
                                updatingItemModels.Add(updatingItemModel);
                            }
                            // CheckItemParentChildQuantity is called with quantity 1 and fills
                            // this map with items and the quantity to take from each.
                            Dictionary<IItem, double> quantityList = new Dictionary<IItem, double>();
                            CheckItemParentChildQuantity(updatingItemModel.Item, 1, quantityList);

                            foreach (var itemKey in quantityList.Keys)
                            {
                                // The remaining stock is the item's quantity less the quantity
                                // taken, e.g. 10 − 1 = 9. A new entry gets 9; an entry already in
                                // the list has 9 added to its quantity.
                                var qty = itemKey.Quantity - quantityList[itemKey];
                                itemKey.LastSold = DateTime.Now;
                                var itemInList = updatingItemModels.SingleOrDefault(x => x.ID == itemKey.ID);
                                if (itemInList == null)
                                {
                                    itemInList = new UpdatingItemModel(itemKey);
                                    itemInList.Quantity = qty;
                                    updatingItemModels.Add(itemInList);
                                }
                                else
                                {
                                    itemInList.Quantity = itemInList.Quantity + qty;
                                }
                            }

                            //item update
                            if (getItemByID.IsAutogenerated != null)
                            {
                                if (getItemByID.IsAutogenerated.Value)
                                {
                                    //item format number update
                                    if (getItemByID.VoucherFormatNumber != null)
                                    {
                                        // The first voucher for an item takes the item's own
                                        // VoucherFormatNumber and adds 1. Later ones add 1 to that
                                        // same instance, so three vouchers from one item take a
                                        // seed of 5 to 8.
                                        var getFormat = updatingVoucherFormatNumber.FirstOrDefault(x => x.ItemID == getItemByID.ID);
                                        if (getFormat == null)
                                        {
                                            getFormat = getItemByID.VoucherFormatNumber;
                                            getFormat.SeedNumber = getFormat.SeedNumber + 1;
                                            updatingVoucherFormatNumber.Add(getFormat);
                                        }
                                        else
                                        {
                                            getFormat.SeedNumber = getFormat.SeedNumber + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else // update the sold serial lookup
                    {
                        // With no new serial, an existing SerialID is marked sold through the
                        // lookup update; a SerialID of 0 is left alone.
                        if (voucher.SerialID != 0)
                        {
                            SerialFactory.Instance.UpdateSoldSerialById(voucher.SerialID);
                        }
                    }

                    // create voucherEntryModel
                    IVoucherEntry voucherEntryModel = new VoucherEntry();
                    // Logs the redemption as a negative amount taken from the new entry's starting
                    // value, e.g. −20 for a tender of 20 when the entry starts at zero.
                    voucherEntryModel.Amount = voucherEntryModel.Amount - voucherTender.Amount;
                    voucherEntryModel.Date = DateTime.Now;
                    voucherEntryModel.StoreID = this.Configuration.StoreID;
                    voucherEntryModel.TenderEntryID = voucherTender.ID;
                    voucherEntryModel.TransactionEntryID = 0;
                    voucherEntryModel.TransactionNumber = Transaction_Number;
                    voucherEntryModel.VoucherID = voucher.ID;
                    // The tender shows the balance already reduced in this block; foreign tenders
                    // get a converted, rounded local copy.
                    voucherTender.VoucherNewBalance = voucher.Balance;

                    if (voucherTender.Tender.IsForeign)
                        voucherTender.VoucherNewBalanceLocal = Math.Round(voucherTender.ConvertToCurrentCulture(voucherTender.VoucherNewBalance), GlobalParameters.PriceDecimalRound);
                    else
                        voucherTender.VoucherNewBalanceLocal = voucher.Balance;

                    voucherTender.VoucherPreviousBalance = previousBalance;

                    if (voucherTender.Tender.IsForeign)
                        voucherTender.VoucherPreviousBalanceLocal = Math.Round(voucherTender.ConvertToCurrentCulture(voucherTender.VoucherPreviousBalance), GlobalParameters.PriceDecimalRound);
                    else
                        voucherTender.VoucherPreviousBalanceLocal = previousBalance;

                    // An unsaved entry (ID 0) is marked Added so SaveAsync inserts it.
                    if (voucherEntryModel.ID == 0)
                    {
                        voucherEntryModel.SetModelState(ModelState.Added);
                    }
                    var saveLogResult = await VoucherEntryFactory.Instance.SaveAsync(voucherEntryModel);
                    if (!saveLogResult.Item1)
                    {
                        errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEVOUCHERENTRY_MESSAGE + saveLogResult.Item2;
                        return errorMessage;
                    }

                    // The list may hold the same instance more than once; the lookup above still
                    // returns that instance.
                    redeemingVoucherCachList.Add(voucher);


                    
                }
            }
            // Item quantities are saved once, after all tenders. A failure sets the message but
            // does not return, so the format numbers below are still saved.
            if (updatingItemModels.Any())
            {
                var updateItemQtyResult = ItemFactory.Instance.UpdateItemQuantity(updatingItemModels);
                if (!updateItemQtyResult.Item1)
                {
                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + updateItemQtyResult.Item2;                    
                }
            }
            if (updatingVoucherFormatNumber.Any())
            {
                // If both bulk saves fail, this message replaces the item quantity message.
                var updateVoucherQtyResult =await VoucherFormatNumberFactory.Instance.SaveAsync(updatingVoucherFormatNumber);
                if (!updateVoucherQtyResult.Item1)
                {
                    errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEITEM_MESSAGE + updateVoucherQtyResult.Item2;
                }
            }
            return errorMessage;
        }



        /// <summary>
        /// Updates the searching collection after posted.
        /// </summary>
        private void UpdateItemLookupCollectionAfterPosted(List<IUpdatingItem> updatedItems)
        {
            // Does nothing when the lookup collection is null or empty; updated items missing from
            // the lookup are ignored.
            if (this.ItemLookupCollection != null)
            {
                if (ItemLookupCollection.Any())
                {
                    foreach (var item in updatedItems)
                    {
                        var itemLookupItem = ItemLookupCollection.FirstOrDefault(x => x.ID == item.ID);
                        if (itemLookupItem != null)
                        {
                            // Subtracts the updated item's quantity from the cached one, e.g. 12 −
                            // 2 = 10.
                            itemLookupItem.Quantity = itemLookupItem.Quantity - item.Quantity;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Customer_s the update after posted transaction.
        /// </summary>
        /// <param name="totalSaving">The total saving.</param>
        /// <param name="totalSale">The total sale.</param>
        private void Customer_UpdateAfterPostedTransactionOrOrder(decimal totalSaving, decimal totalSale)
        {

            //update the customer after transaction
            if (Customer != null)
            {                
                    // Reloads the full customer record by ID and adds to its stored totals, rather
                    // than using the Customer instance held by the model.
                    var customer = CustomerFactory.Instance.GetCustomerFull(Customer.ID);
                    customer.TotalSavings = customer.TotalSavings + totalSaving;
                    customer.TotalSales = customer.TotalSales + totalSale;
                    customer.LastVisit = DateTime.Now;                    
                    // The vouchers count goes up by this transaction's Transaction_TotalVouchers.
                    customer.Vouchers = customer.Vouchers + this.Transaction_TotalVouchers;
                    // Each call counts as one visit, whatever the totals are.
                    customer.TotalVisits = customer.TotalVisits + 1;
                    this.Customer_SaveProcess(customer, false, false, true);
            }
        }

        #region Transaction

        /// <summary>
        /// Sets the return mode (either on or off)
        /// </summary>
        public void Transaction_ToggleReturnMode(bool toogleOn)
        {
            // Calls the parameterless toggle only when the current mode differs, so asking for the
            // current state changes nothing.
            if (Transaction_IsReturnMode != toogleOn)
                Transaction_ToggleReturnMode();
        }

        /// <summary>
        /// Changes the transaction type
        /// Can pass either a parameter OR dialog type.  (A parameter does NOT display the dialog menu)
        /// </summary>
        public bool Transaction_ChangeTransactionType(TransactionType transactionType)
        {
            // The conversion check runs before the busy check; either one failing leaves the type
            // unchanged and returns false.
            if (!Transaction_CheckTransactionTypeConversion(transactionType))
                return false;
            if (TransactionViewModel.IsBusy) return false;
            if (transactionType == TransactionType.Sale)
            {
                // Only a switch to Sale from an order, order-only, quote or blind return checks
                // stock. Out-of-stock items are removed after the message when the configuration
                // forbids selling them.
                if (this.Transaction_TransactionType == TransactionType.Order ||
                        this.Transaction_TransactionType == TransactionType.OrderOnly ||
                        this.Transaction_TransactionType == TransactionType.Quote ||
                        this.Transaction_TransactionType == TransactionType.BlindReturn
                    )
                {
                    if (TransactionItemCollection.Any(x=> x.IsOutOfStock) && Configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock)
                    {
                        SelvaRel.Show(SharedConstants.ITEM_ACTION_OUTOFSTOCKITEMNOTALLOWED_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE
                                , MessageBoxButton.OK, MessageBoxImage.Error, false);

                        // Items are gathered first and then removed, so the collection is not
                        // changed while it is being indexed.
                        List<ITransactionItem> itemToRemove= new List<ITransactionItem>();
                        for (int i = 0; i < TransactionItemCollection.Count; i++)
                        {
                            var item = TransactionItemCollection[i];
                            if (item.IsOutOfStock)
                            {
                                itemToRemove.Add(item);
                            }
                        }
                        if (itemToRemove.Any())
                        {
                            foreach (var item in itemToRemove)
                            {
                                TransactionItem_Remove(item);
                            }
                        }
                    }
                }
                
            }

            // Reached after any removals; the new type is set and true is returned.
            Transaction_TransactionType = transactionType;
            return true;
        }

        /// <summary>
        /// Returns True/False depending on whether the transaction type can be converted to the new type
        /// </summary>
        public bool Transaction_CheckTransactionTypeConversion(TransactionType toTransactionType)
        {
            // Never changed, so current types not handled by the second switch, such as
            // Reservation or PurchaseOrder, return false.
            bool transactionTypeConversion = false;

            // Rejects any target type other than the seven listed before the current type is
            // looked at.
            switch (toTransactionType)
            {
                case TransactionType.Sale:
                case TransactionType.Reservation:
                    break;
                case TransactionType.OrderOnly:
                case TransactionType.Order:
                case TransactionType.PurchaseOrder:
                case TransactionType.Quote:
                case TransactionType.BlindReturn:
                    break;
                default:
                    return false;
            }

            switch (Transaction_TransactionType)
            {
                case TransactionType.Sale:
                    // A sale that is new or on hold may go to any allowed target. A recalled sale
                    // that is not on hold may go only to Reservation or PurchaseOrder, so a
                    // recalled sale to Quote returns false.
                    if (RecallTransaction == null || IsOnHold) return true;
                    if (toTransactionType == TransactionType.Reservation || toTransactionType == TransactionType.PurchaseOrder) return true;
                    return false;
                case TransactionType.OrderOnly:
                case TransactionType.Order:
                case TransactionType.BlindReturn:
                    // Order types and blind returns can be converted only while
                    // Order_RecbraneNiader is null.
                    if (Order_RecbraneNiader == null) return true;
                    return false;
                case TransactionType.Quote:
                    if (Order_RecbraneNiader == null) return true;
                    // A quote with Order_RecbraneNiader set can still become OrderOnly, but
                    // nothing else.
                    if (toTransactionType == TransactionType.OrderOnly) return true;
                    return false;
            }

            return transactionTypeConversion;
        }

        #endregion

        #region Receipt

        /// <summary>
        /// Receipts the preview.
        /// </summary>
        public void Receipt_Preview(object param)
        {
            OnReceiptEvent_BeforePrint();
            // Device 1 is the default; only a parameter that converts to the string "Printer2"
            // picks device 2, and null keeps 1.
            short receiptDevice = 1;
            if (Convert.ToString(param) == "Printer2")
                receiptDevice = 2;
            OnReceiptEvent_ViewCurrentDialog(receiptDevice);
        }

        /// <summary>
        /// Prints a copy of the most recent printed receipt.
        /// Can pass dialog or isGift parameter
        /// </summary>
        public void Receipt_Reprint(object param)
        {
            OnReceiptEvent_BeforePrint();
            // Only a boxed true makes a gift reprint; anything else, null included, prints a
            // normal reprint with no template selection and journal ID 0.
            bool isGift = param is bool && (bool)param;
            Receipt_InvokeReprint(isGift,false,0);
        }

        /// <summary>
        /// Recipts the reprint.
        /// </summary>
        /// <param name="isGift">if set to <c>true</c> [is gift].</param>
        /// <param name="isSelectTemplate">if set to <c>true</c> [is select template].</param>
        /// <param name="journalID">The journal identifier.</param>
        public void Receipt_Reprint(bool isGift, bool isSelectTemplate, int journalID)
        {
            OnReceiptEvent_BeforePrint();
            Receipt_InvokeReprint(isGift, isSelectTemplate, journalID);
        }

        /// <summary>
        /// Prints a copy of the most recent printed receipt.
        /// Can pass dialog or isGift parameter
        /// </summary>
        public void Receipt_ReprintWithTemplate(object param)
        {
            OnReceiptEvent_BeforePrint();
            // A non-null parameter is cast to int, so a value of another type throws
            // InvalidCastException.
            Receipt_InvokeReprint(false, true, param != null ? (int)param : 0);
        }

        /// <summary>
        /// Recipts the get all.
        /// </summary>
        /// <returns>ObservableCollection&lt;IReceipt&gt;.</returns>
        public ObservableCollection<IReceipt> Receipt_GetAll()
        {
            // Builds a new collection from the factory on each call, so changes to it do not reach
            // other callers.
            return new ObservableCollection<IReceipt>(
                           ReceiptModelFactory.Instance.GetAll());
        }

        /// <summary>
        /// Prints a copy of the most recent printed gift receipt.
        /// Can pass dialog or isGift parameter
        /// </summary>
        public void Receipt_ReprintGift(object param)
        {
            OnReceiptEvent_BeforePrint();
            // Passes true as the gift flag.
            Receipt_Reprint(true);
        }

        /// <summary>
        /// Prints the current receipt (not shown in Receipt journal) to the required device
        /// </summary>
        public void Receipt_ForcePrint()
        {
            // CanPrintReceipt is true only during this call and is reset even when no print
            // service is registered.
            CanPrintReceipt = true;
            var printService = serviceProvider.GetService(typeof(IReceiptPrintService)) as IReceiptPrintService;
            if (printService != null)
            {
                PrintAndSaveReceipt();
            }            
            CanPrintReceipt = false;
        }

        /// <summary>
        /// Sends already formatted XML straight to the given printer through the print service,
        /// without raising the before-print event; it does nothing if the service is missing.
        /// </summary>
        public void Receipt_PrintDirect(int printerNumber, string xmlFormattedData)
        {
            IReceiptPrintService printerService=null;
            printerService = serviceProvider.GetService(typeof(IReceiptPrintService)) as IReceiptPrintService;            
            if (printerService == null)
            {
                return;
            }
            printerService.PrintDirect(printerNumber, xmlFormattedData);
        }

        #endregion
        #region "Journal"

        /// <summary>
        /// Ignored while the view model is busy. An int parameter picks the batch to show, anything
        /// else uses 0, and the current batch number is always passed as well.
        /// </summary>
        public void Receipt_InvokeJournalViewer(object param)
        {
            if (TransactionViewModel.IsBusy) return;
            int tempBatchId=0;
            if (param is int)
            {
                tempBatchId = param != null ? (int)param : 0;
            }
            OnTransactionEvent_InvokeJournalViewerDialog(tempBatchId, BatchCurrent.BatchNumber);
        }
        #endregion
        /// <summary>
        /// A blank reference number keeps the existing one, while the comment is always replaced,
        /// even with null or blank text.
        /// </summary>
        public void Transaction_SetTransactionInfo(string referenceNumber, string comment)
        {
            if (!string.IsNullOrWhiteSpace(referenceNumber))
            {
                Transaction_ReferenceNumber = referenceNumber;
            }
            Transaction_Comment = comment;
        }
    }
}
