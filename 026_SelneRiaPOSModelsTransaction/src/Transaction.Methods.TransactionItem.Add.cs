/*
 * Adds items to the open transaction from a lookup code, an item object or an existing transaction
 * item, and holds helpers for descriptions, comments, sales blocking and voucher expiry. The
 * string overloads resolve the code to an item through ItemFactory and hand it to the item
 * overloads. Those may run an out-of-stock dialog, which can cancel the add, before
 * TransactionItem_AddToTransaction does the actual insertion. Codes that resolve to no sellable
 * item, or to some special item types, are tried as an item class instead. That can open a matrix
 * or lot selection view, or add the members of an assembly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction.Factories;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel
    {
        #region TransactionItem - Add

        /// <summary>
        /// Add transaction item.
        /// </summary>
        /// <param name="ilc">Item look up code</param>
        /// <param name="quantity">Quantity</param>
        /// <returns>Resulting Transaction Item</returns>
        public ITransactionItem TransactionItem_Add(string ilc, double quantity = 1)
        {
            // This stays null on the item-class path, so callers get null there even when a view
            // is opened or assembly items are added.
            ITransactionItem transactionItem = null;

            //Get the 'ITEM'
            var item = ItemFactory.Instance.GetFullByILC(ilc);
            // Unknown codes, ID 0, and the lottery, replenishment-master and gift-card types are
            // not added directly but looked up as an item class with the same code.
            if (item == null || item.ID == 0 || item.ItemType == ItemType.MaxoLotteryItem ||
                item.ItemType == ItemType.AutomaticReplenishmentMasterItem ||
                item.ItemType == ItemType.EGCGiftCard)
            {
                //Check to see if it's an item class, matrix or regular list
                var itemClass = ItemClassFactory.Instance.GetByItemLookupCode(ilc);
                if (itemClass != null && itemClass.ID > 0 && itemClass.ClassType == ClassType.MatrixItem)
                {
                    //Matrix item
                    TransactionItem_InvokeItemMatrixView(itemClass);
                }
                else if (itemClass != null && itemClass.ID > 0 && itemClass.ClassType == ClassType.Lot)
                {
                    //Lot item
                    TransactionItem_InvokeLotMatrixSelectionView(itemClass);
                }
                else if (itemClass != null && itemClass.ID > 0 && itemClass.ClassType == ClassType.Assembly)
                {
                    // For an assembly class, every item in the class is fetched by the same lookup
                    // code and added as a group.
                    var items =
                        new ObservableCollection<IItem>(
                            SelneRia.POS.Models.Transaction.Factories.ItemFactory.Instance.GetItemClassCollectionByItemLookupCode(ilc));

                    // The assembly quantity comes from Item_QuantityMultiply, not from the
                    // quantity argument.
                    if (items != null && items.Any())
                        TransactionItem_AddAssemblyItems(items, this.Item_QuantityMultiply);
                }

                // Raised on every item-class outcome, including when no class matched and nothing
                // was added.
                NotifyAll();

                return transactionItem;
            }
            else
            {
                // With an item and a quantity, this resolves to the overload that checks stock and
                // passes isIgnoreRollUp as false.
                return TransactionItem_Add(item, quantity);
            }
        }

        /// <summary>
        /// Add a transaction Item
        /// </summary>
        /// <param name="ilc">the item' IL code</param>
        /// <param name="quantity">the quantity</param>
        /// <param name="isCheckOutOfStockItem">Check the stock? - Yes by default</param>
        public ITransactionItem TransactionItem_Add(string ilc, double quantity, bool isCheckOutOfStockItem = true, bool isIgnoreRollUp = true)
        {
            IItem item = ItemFactory.Instance.GetFullByILC(ilc);
            // An unknown code returns null quietly, with no message and no stock dialog.
            if (item == null || item.ID == 0) return null;

            return TransactionItem_Add(item, quantity, isCheckOutOfStockItem, isIgnoreRollUp);
        }

        /// <summary>
        /// Add a Transaction Item by ILC
        /// </summary>
        /// <param name="ilc">Item Look Up Code</param>
        /// <param name="quantity">Quantity of the Item</param>
        /// <param name="price">Price</param>
        /// <param name="isCheckOutOfStockItem">Check the stock? - No by default</param>
        /// <returns>The item added</returns>
        public ITransactionItem TransactionItem_Add(string ilc, double quantity, decimal price,
            bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true)
        {
            // Supplying only a price defaults the source to the item MSRP.
            return TransactionItem_Add(ilc, quantity, price, PriceSource.ItemMSRP, isCheckOutOfStockItem, isIgnoreRollUp);
        }

        /// <summary>
        /// Add a Transaction Item
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="quantity">Quantity of the Item</param>
        /// <param name="price">Price</param>
        /// /// <param name="isCheckOutOfStockItem">Check the stock? - No by default</param>
        /// <returns>The item added</returns>
        public ITransactionItem TransactionItem_Add(IItem item, double quantity, decimal price,
            bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true)
        {
            // Same MSRP default as the lookup-code overload above, but it takes the item directly.
            return TransactionItem_Add(item, quantity, price, PriceSource.ItemMSRP, isCheckOutOfStockItem, isIgnoreRollUp);
        }

        /// <summary>
        /// Add a Transaction Item by ILC
        /// </summary>
        /// <param name="ilc">Item Look Up Code</param>
        /// <param name="quantity">Quantity of the Item</param>
        /// <param name="price">Price</param>
        /// <param name="priceSource">Price Source</param>
        /// <param name="isCheckOutOfStockItem">Check the stock? - No by default</param>
        /// <returns>The item added</returns>
        public ITransactionItem TransactionItem_Add(string ilc, double quantity, decimal price,
            PriceSource priceSource, bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true)
        {
            // Unlike the first overload, an unknown code here is not retried as an item class.
            var item = ItemFactory.Instance.GetFullByILC(ilc);
            if (item == null || item.ID == 0) return null;

            return TransactionItem_Add(item, quantity, price, priceSource, isCheckOutOfStockItem, isIgnoreRollUp);
        }

        /// <summary>
        /// Add a transaction Item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="quantity">The quantity</param>
        /// <returns>The resulting Transaction Item added</returns>
        public ITransactionItem TransactionItem_Add(IItem item, double quantity = 1)
        {
            //match to current
            return TransactionItem_Add(item, quantity, true, false);
        }

        /// <summary>
        /// Add a transaction Item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="quantity">the quantity</param>
        public ITransactionItem TransactionItem_Add(IItem item, double quantity, bool isCheckOutOfStockItem = true, bool isIgnoreRollUp = true)
        {
            // When checking stock, random-weight items skip the dialog. Kit items are validated
            // through their components, and every other item goes through the standard
            // out-of-stock dialog.
            if (isCheckOutOfStockItem)
            {
                if (item.ItemType == ItemType.RandomWeight || item.IsRandomWeightItem)
                {
                    // This returns before the final add, so isIgnoreRollUp is not passed for
                    // random-weight items.
                    return TransactionItem_AddToTransaction(item, quantity);
                }
                else if (item.ItemType == ItemType.KitItem)
                {
                    //Validation to Verify if kit Item has Details
                    var itemList = Item_GetCollectionKitItemsByKitItemID(item.ID);
                    // A kit is checked through its component list. A true result from the kit
                    // dialog cancels the add.
                    if (itemList != null && itemList.Any())
                    {
                        if (TransactionItem_InvokeOutOfStockDialog_ForKitItem(item, itemList) == true)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // A kit with no components is never added; the cashier sees an error box
                        // and null is returned.
                        SelvaRel.Show(SelneRia.POS.Resources.Strings.ITEM_EMPTYKITCOMPONENT_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return null;
                    }
                }
                else
                {
                    // A true result from the dialog means the add was declined, so nothing is
                    // added.
                    if (TransactionItem_InvokeOutOfStockDialog(item, quantity, isIgnoreRollUp: isIgnoreRollUp, currentTransactionItem: null) == true) return null;
                }
            }
            else
            {
                // Without the stock check, only ItemType is tested here. An item flagged only by
                // IsRandomWeightItem falls through to the final call with isIgnoreRollUp.
                if (item.ItemType == ItemType.RandomWeight)
                {
                    return TransactionItem_AddToTransaction(item, quantity);
                }
            }

            return TransactionItem_AddToTransaction(item, quantity, isIgnoreRollUp);
        }

        /// <summary>
        /// Flags the item as random-weight, then adds it without the stock check. Because the flag
        /// is set, the random-weight branches above recognise the item.
        /// </summary>
        ITransactionItem TransactionItem_AddRandomWeightItem(IItem item, double quantity)
        {
            item.IsRandomWeightItem = true;
            return TransactionItem_Add(item, quantity, false);
        }
        /// <summary>
        /// Add a transaction Item
        /// </summary>
        /// <param name="item">the item</param>
        /// <param name="quantity">the quantity</param>
        public ITransactionItem TransactionItem_Add_ByAcceptedOnBackOrder(IItem item, double quantity = 1, bool isCheckOutOfStockItem = true, bool isIgnoreRollUp = true)
        {
            // Goes straight to TransactionItem_AddToTransaction with true as the last argument, so
            // no stock dialog runs on this path.
            return TransactionItem_AddToTransaction(item, quantity, isIgnoreRollUp, true);
        }

        /// <summary>
        /// Add a Transaction Item
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="quantity">Quantity of the Item</param>
        /// <param name="price">Price</param>
        /// <param name="priceSource">Price Source</param>
        /// <param name="isCheckOutOfStockItem">Check the stock? - No by default</param>
        /// <returns>The item added</returns>
        public ITransactionItem TransactionItem_Add(IItem item, double quantity, decimal price, PriceSource priceSource,
            bool isCheckOutOfStockItem = false, bool isIgnoreRollUp = true)
        {
            // Both paths add with the same price and source. The only difference is that a true
            // dialog result can cancel first.
            if (isCheckOutOfStockItem)
            {
                if (TransactionItem_InvokeOutOfStockDialog(item, quantity, price, priceSource, isIgnoreRollUp: isIgnoreRollUp) == true) return null;
                return TransactionItem_AddToTransaction(item, quantity, price, priceSource, isIgnoreRollUp);
            }
            else
            {
                return TransactionItem_AddToTransaction(item, quantity, price, priceSource, isIgnoreRollUp);
            }
        }


        /// <summary>
        /// Attaches a chosen serial to a transaction item. Except on the pick-up path, the serial
        /// goes on a newly added clone, and the original item is returned.
        /// </summary>
        public ITransactionItem TransactionItem_Add(ITransactionItem transactionItem, ISerial selectedSerial)
        {
            //Check if transactionItem is pickUp Item
            if (transactionItem.IsPickingUp)
            {
                // An item being picked up already belongs to the transaction, so it just takes the
                // serial and no clone is added.
                transactionItem.Serial = selectedSerial;
                return transactionItem;
            }

            //Validation if Require Serial Number At the POS is Marked
            if ((Configuration.ConfigurationOptions.SerialNumber_RequireSerialNumberAtThePOS) && selectedSerial == null)
            {
                // If the configuration requires a serial and none was chosen, nothing changes and
                // the original item is returned.
                return transactionItem;
            }

            // The serial is taken off the original and given only to the clone, so one serial is
            // never held by both.
            transactionItem.Serial = null;

            //Item is from POS TransactionItem Search
            ITransactionItem newTransactionItem = TransactionItem_Clone(transactionItem);
            newTransactionItem.Serial = selectedSerial;

            // A price the cashier already entered for a must-enter-price item is copied to the
            // clone, and the clone no longer asks for a price.
            if (transactionItem.PriceMustBeEntered && transactionItem.PriceEntered && transactionItem.EffectivePrice != 0)
            {
                newTransactionItem.EffectivePrice = transactionItem.EffectivePrice;
                newTransactionItem.PriceMustBeEntered = false;
            }

            if (transactionItem.Item != null)
            {
                // For vouchers, the serial number also becomes the voucher number on the clone.
                if (transactionItem.Item.ItemType == ItemType.Voucher && selectedSerial != null)
                {
                    newTransactionItem.Voucher_Number = selectedSerial.SerialNumber;
                }
            }

            // The clone, not the original, is the line inserted into the transaction here.
            TransactionItem_AddToTransaction(newTransactionItem, true, true, true, true);

            // If the clone still has a required price that was entered and is nonzero, that price
            // is copied back onto the original without the flag passed as false.
            if (newTransactionItem.PriceMustBeEntered && newTransactionItem.PriceEntered && newTransactionItem.EffectivePrice != 0)
            {
                transactionItem.PriceEntered = true;
                transactionItem.ChangeItemEffectivePrice(newTransactionItem.EffectivePrice, false);
            }

            return transactionItem;
        }

        public void TransactionItem_SetDescription(ITransactionItem transactionItem, string newDescription)
        {
            // Both the shown and the original description are overwritten, so the new text is also
            // what any later restore of the original would use.
            transactionItem.Description = transactionItem.OriginalDescription = newDescription;
            // Listeners are notified so the displayed line refreshes.
            OnItemEvent_Changed(transactionItem);
        }

        public void TransactionItem_CommentAdd(ITransactionItem transactionItem, string comment)
        {
            transactionItem.Comment = comment;
            // Same change notification as for descriptions.
            OnItemEvent_Changed(transactionItem);
        }


        #region Private Methods


        /// <summary>
        /// Reports whether the item is blocked from sale right now, according to its
        /// BlockSalesType. A line with no underlying item is never blocked.
        /// </summary>
        private bool TransactionItem_CheckIsBlockSales(ITransactionItem item)
        {
            if (item.Item == null)
                return false;

            switch (item.Item.BlockSalesType)
            {
                case BlockSalesType.NoBlocking:
                    return false;
                case BlockSalesType.ByDate:
                    // With both dates set, the after-date plus one day is used as a cutoff. Before
                    // that cutoff the item is blocked only while now is earlier than the
                    // before-date; from the cutoff onward it is always blocked. For example, with
                    // an after-date at midnight on day D, a sale at noon on D is blocked only if
                    // the before-date is still ahead, and any sale on D+1 or later is blocked.
                    if ((item.Item.BlockSalesAfterDate != null) && (item.Item.BlockSalesBeforeDate != null))
                    {
                        var beforeDate = (DateTime)item.Item.BlockSalesAfterDate;
                        beforeDate = beforeDate.AddDays(1);

                        if (DateTime.Now < beforeDate)
                        {
                            return DateTime.Now < (DateTime)item.Item.BlockSalesBeforeDate;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else if ((item.Item.BlockSalesAfterDate != null) && (item.Item.BlockSalesBeforeDate == null))
                    {
                        // With only the after-date set, blocking starts at that moment and
                        // includes it.
                        if (DateTime.Now >= (DateTime)item.Item.BlockSalesAfterDate)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if ((item.Item.BlockSalesAfterDate == null) && (item.Item.BlockSalesBeforeDate != null))
                    {
                        // With only the before-date set, the item is blocked up to and including
                        // that moment.
                        if (DateTime.Now <= (DateTime)item.Item.BlockSalesBeforeDate)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // ByDate with neither date set blocks the item outright.
                        return true;
                    }
                case BlockSalesType.BySchedule:
                    if (item.Item.BlockSalesSchedule != null && item.Item.BlockSalesSchedule.ScheduleSegments != null)
                    {
                        // DayOfWeek counts from Sunday as 0. A segment matches when StartDay-1 <=
                        // today < EndDay, so StartDay 2 and EndDay 7 match days 1 to 5, Monday
                        // through Friday.
                        var dayOfWeek = DateTime.Now.DayOfWeek;
                        foreach (IScheduleSegment sgmt in item.Item.BlockSalesSchedule.ScheduleSegments)
                        {
                            if (sgmt.StartDay - 1 <= (int)dayOfWeek && sgmt.EndDay > (int)dayOfWeek)
                            {
                                // Both time bounds are strict, so a sale exactly at a segment's
                                // start or end time is not blocked.
                                if (sgmt.StartTime.TimeOfDay < DateTime.Now.TimeOfDay && sgmt.EndTime.TimeOfDay > DateTime.Now.TimeOfDay)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    // If no segment matches, or there is no schedule, the method falls through to
                    // return false.
                    break;
                default:
                    return false;
            }
            return false;
        }


        private DateTime Voucher_ExpirationDate
        {
            get
            {
                // Without a configuration, vouchers expire today.
                if (Configuration == null) { return DateTime.Now.Date; }
                // Adds the configured number of days and keeps only the date part. For example, 30
                // days gives midnight thirty days from now.
                return DateTime.Now.AddDays(Configuration.VoucherExpirationDays).Date;
            }
        }
        #endregion


        #endregion


    }
}
