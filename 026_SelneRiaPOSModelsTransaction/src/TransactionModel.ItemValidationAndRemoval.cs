/*
 * Checks each item before it joins the sale and takes items back out of it, keeping sales-tax
 * totals, buy-X quantity discounts, discount schemas and new serial numbers in step.
 * TransactionModel_ItemEvent_AddedBefore tests an item against the cashier's return limit,
 * non-returnable vouchers and a required price entry, then runs Item_ValidateWeightedItem, and
 * cancels through CancelEventArgs. Each removal that goes ahead ends in
 * TransactionItem_RemoveSalesTaxAndRemoveItem, which removes the line from
 * TransactionItemCollection, recomputes tax totals and raises the deleted event. The public
 * removal entry points return at once while TransactionViewModel.IsBusy is true, and the
 * redemption variants skip the OnItemEvent_Deleting veto. Charges and batches of lookup codes are
 * added here as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;

using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using System.Windows;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Methods
        #region Item Events

        #region Handler

        /// <summary>
        /// Validate if the item can be added according to :
        /// => Return Limit
        /// => If the item is not returnable
        /// => If the price must be entered 
        /// => Is the item is Weighted item
        /// </summary>
        private void TransactionModel_ItemEvent_AddedBefore(object sender, CancelEventArgs e)
        {
            // The handler needs the sender to be the item about to be added; any other sender
            // leaves e.Cancel untouched, so the add goes ahead.
            var transactionItem = sender as ITransactionItem;
            if (transactionItem == null)
                return;

            // Return-limit checks run only for return transactions, and in both branches a
            // Cashier.ReturnLimit of 0 means no limit is enforced.
            if (Transaction_TransactionType == TransactionType.Return)
            {
                // For a transaction recalled from an internal invoice, the limit is tested against
                // the current total alone, without the incoming item's price.
                if (RecallTransaction != null && RecallType == RecallType.InternalInvoice)
                {
                    if (Transaction_Total  < 0)
                    {
                        // Return totals are negative, so the sign is flipped before the
                        // comparison: with Transaction_Total at -120 and a limit of 100, 120 >
                        // 100, the prompt is shown and the add is cancelled.
                        var transactionReturnTotal = Transaction_Total * -1;
                        if (Cashier.ReturnLimit != 0 && transactionReturnTotal > Cashier.ReturnLimit)
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PAYMENTLARGERTHANRETURNLIMIT_PROMPT,
                                        SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else
                {
                    // In this branch the incoming item's ExtendedPrice is counted in. A total of
                    // -50 plus an item at -70 gives -120, which is over a limit of 100 and cancels
                    // the add. A sum of zero or more skips the check entirely.
                    var transactionReturnTotal = Transaction_Total + transactionItem.ExtendedPrice;
                    if (transactionReturnTotal < 0)// means there is one item returnable
                    {
                        var checkTransactionReturnTotal = transactionReturnTotal * -1;
                        if (Cashier.ReturnLimit != 0 && checkTransactionReturnTotal > Cashier.ReturnLimit)
                        {
                            SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PAYMENTLARGERTHANRETURNLIMIT_PROMPT,
                                        SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            

            // A voucher is refused only when every nested condition holds: it is flagged as not
            // returnable, it is being returned (negative quantity or either return flag), it
            // carries a Voucher, and it is not an add-money entry.
            if (transactionItem.Item != null && transactionItem.Item.ItemType == ItemType.Voucher)
            {
                if (transactionItem.Item.ItemCannotBeRet != null)
                {
                    if (transactionItem.Item.ItemCannotBeRet.Value)
                    {
                        // Check also if the Item is being returned or in return mode
                        if (transactionItem.Quantity < 0 || Transaction_IsReturnMode || Transaction_IsReturn)
                        {
                            if (transactionItem.Voucher != null)
                            {
                                //unless it's add money
                                if (!transactionItem.IsAddMoney)
                                {
                                    SelvaRel.Show(Resources.Strings.ITEM_CANNOTBERETURNED_MESSAGE
                                        , Resources.Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    e.Cancel = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // When a price must be typed and has not been, the price dialog runs first, and
            // declining it cancels the add before any weight is read. On both paths the final
            // e.Cancel comes from Item_ValidateWeightedItem.
            if (transactionItem.PriceMustBeEntered && !transactionItem.PriceEntered)
            {
                e.Cancel = !OnItemEvent_InvokeEnterPriceDialog(transactionItem);
                if (e.Cancel)
                    return;

                e.Cancel = Item_ValidateWeightedItem(transactionItem);
            }
            else//item price is already entered/non-changeable retail price
            {
                e.Cancel = Item_ValidateWeightedItem(transactionItem);
            }
        }

        /// <summary>
        /// Validates weighted item before adding it to the transaction:
        /// => if with weigh scale or no weigh scale
        /// </summary>
        private bool Item_ValidateWeightedItem(ITransactionItem transactionItem)
        {
            // Returns true to cancel the add. Items that are not weighted fall straight through
            // with false.
            bool cancel = false;
            if (transactionItem.Item.ItemType == ItemType.WeightedItem)
            {
                // With a scale enabled, the automatic path uses the Weight value already held,
                // while the manual path asks for a fresh reading first.
                if (IsWeightScaleEnabled == true)
                {
                    //Get the weight from the weigh scale automatically
                    if (IsWeightAutomatic == true)
                    {
                        // On a return, automatic weighing is switched off for the whole model, not
                        // just this item, and the weight is entered in the dialog. A declined
                        // dialog cancels the add.
                        if(Transaction_IsReturn)
                        {
                            IsWeightAutomatic = false;

                            //Launch Weight Dialog to return by weight
                            cancel = TransactionItem_InvokeWeightDialog(transactionItem, transactionItem.UnitOfMeasure) == false;
                        }
                        else
                        {
                            // Records the held scale weight on the item and applies it through
                            // TransactionItem_SetWeight. Weight is not reset here, unlike on the
                            // manual path.
                            transactionItem.WeightFromScale = Weight;
                            TransactionItem_SetWeight(transactionItem, Weight);
                            cancel = false;
                        }
                    }
                    else
                    {
                        // Read the weight from the weigh scale
                        double quantity = 0;
                        // The checks below read the Weight property after this call. The local
                        // quantity passed in is not read again in this method.
                        OnTransactionEvent_ReadWeight(quantity);

                        // call the invoke weigth dialog if weight is 0
                        if (Weight == 0 || Transaction_IsReturn)
                        {
                            // Launch Weight Dialog
                            cancel = TransactionItem_InvokeWeightDialog(transactionItem, transactionItem.UnitOfMeasure) == false;
                        }
                        else if (Weight == -1) //for manually added item
                        {
                            // A Weight of -1 marks a manually added item: the item is given weight
                            // 0, Weight is left at 0, and the add is cancelled.
                            Weight = 0;
                            transactionItem.WeightFromScale = Weight;
                            TransactionItem_SetWeight(transactionItem, Weight);

                            cancel = true;
                        }
                        else
                        {
                            // Any other non-zero reading is applied, and Weight is then reset to 0
                            // so the next weighted item needs a new reading instead of reusing
                            // this one.
                            transactionItem.WeightFromScale = Weight;
                            TransactionItem_SetWeight(transactionItem, Weight);
                            Weight = 0; // reset weight
                        }
                    }
                }
                else
                {
                    // call the invoke weigth dialog if quantity is 0
                    if (transactionItem.Quantity == 0)
                    {
                        // Launch Weight Dialog
                        cancel = TransactionItem_InvokeWeightDialog(transactionItem, transactionItem.UnitOfMeasure) == false;
                    }
                    else
                    {
                        // Without a scale, an item that arrives with a non-zero quantity is
                        // accepted as it is; only a zero quantity opens the weight dialog.
                        cancel = false;
                    }
                }
            }

            return cancel;
        }

        #endregion // Handler

        /// <summary>
        /// Adds a fixed test item carrying two sales taxes, at 10 and 50 percent with IDs -1 and
        /// -2. Any failure is logged and not rethrown.
        /// </summary>
        public void TransactionItem_AddTestItem()
        {
            try
            {
                var testItem = ItemFactory.Instance.zCreateTestItem("000", "0", 1, 4m, 3m);
                IItemTax itemTax = ItemTaxFactory.Instance.Create();
                // The tax collection is created here because both taxes are added to it directly.
                itemTax.SalesTaxCollection = new System.Collections.ObjectModel.ObservableCollection<ISalesTax>();

                //tax1
                ISalesTax salesTax = SalesTaxFactory.Instance.Create();
                salesTax.ID = -1;
                salesTax.Percentage = 10;
                salesTax.Description = "Tax1";
                itemTax.SalesTaxCollection.Add(salesTax);

                //tax2
                ISalesTax salesTax2 = SalesTaxFactory.Instance.Create();
                salesTax2.ID = -2;
                salesTax2.Percentage = 50;
                salesTax2.Description = "Tax2";
                itemTax.SalesTaxCollection.Add(salesTax2);

                testItem.ItemTax = itemTax;

                // The test item goes through the ordinary TransactionItem_Add overload with
                // quantity 1.
                TransactionItem_Add(testItem, 1);
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        #region Transaction Item

        /// <summary>
        /// Removes the first line whose item lookup code equals ilc; an unknown code does nothing.
        /// Any exception, including one raised for a line with no Item, is rethrown wrapped in the
        /// delete-by-entered-code message.
        /// </summary>
        public void TransactionItem_Remove(string ilc)
        {
            try
            {
                if (TransactionViewModel.IsBusy)
                    return;

                // FirstOrDefault means that when several lines share the code, only the earliest
                // one in the collection is removed.
                var transactionItemSelected = TransactionItemCollection.FirstOrDefault(x => x.Item.ItemLookupCode == ilc);

                if (transactionItemSelected == null)
                    return;

                TransactionItem_Remove(transactionItemSelected);
            }
            catch (Exception ex)
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTDELETEITEMBYENTEREDILC_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Deletes one line only after three checks pass: the busy check, the
        /// Transaction_IsRecbraneNiader/QuantityRTD block and the OnItemEvent_Deleting veto. It
        /// then rebalances buy-X discounts, replaces the general discount-schema dictionary,
        /// reapplies the schema for the removed item and drops a matching new serial. Failures are
        /// logged and not rethrown.
        /// </summary>
        public void TransactionItem_Remove(ITransactionItem itemToDelete)
        {
            try
            {
                if (TransactionViewModel.IsBusy)
                    return;

                // Check the transaction is recalled and the item has been quantity to task
                if (Transaction_IsRecbraneNiader && itemToDelete.QuantityRTD != 0)
                {
                    SelvaRel.Show(Resources.Strings.ITEM_DELETE_PICKEDUP
                        , Resources.Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                // Launch an event to apply any extra stuff before deletion
                bool cancel = OnItemEvent_Deleting();

                // Proceed with deletion if not cancelled
                if (!cancel)
                {
                    // A tag-along partner is removed first, and only if it is still in the
                    // collection; the item itself follows. Buy-X rebalancing is skipped on this
                    // path, and the totals are rebuilt once more afterwards.
                    if (itemToDelete.TagAlongItem != null)
                    {
                        if (TransactionItemCollection.Contains(itemToDelete.TagAlongItem))
                        {
                            TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete.TagAlongItem);                            
                        }

                        TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);                    

                        // Recalculate totals
                        RepopulateTransactionSalesTaxTotalsCollection();
                    }
                    else
                    {
                        #region RemoveBuyXQuantityDiscountItem

                        // Only lines under a specific-items buy-X discount need rebalancing; any
                        // other line is removed directly at the final else.
                        if (itemToDelete.QuantityDiscount != null &&
                            (itemToDelete.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFreeSpecificItems ||
                            itemToDelete.QuantityDiscount.Type == QuantityDiscountType.BuyXForYPriceSpecificItems))
                        {
                            //there is a possibility that there are some regular items with same BuyX QtyDiscountID.

                            var buyXItems = TransactionItemCollection
                                .Where(x => x.QuantityDiscount != null && x.QuantityDiscount.ID == itemToDelete.QuantityDiscount.ID &&
                                (x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFreeSpecificItems ||
                                x.QuantityDiscount.Type == QuantityDiscountType.BuyXForYPriceSpecificItems));

                            // buyXItems includes itemToDelete itself while it is in the
                            // collection. If no matching line is found, nothing is removed on this
                            // path.
                            if (buyXItems.Any())
                            {
                                double totalBuyXItemQuantity = buyXItems.Sum(x => x.Quantity);
                                // itemToAdjust is the number of discounted units the group loses
                                // once this line's quantity leaves it. If
                                // GetNumberOfBuyXDiscountedItem gives 2 for a total of 5 and 1 for
                                // 5 - 2 = 3, itemToAdjust is 1. A value of 0 means the discount
                                // count is unchanged, and the line is simply removed.
                                double oldNoOfBuyXItem = itemToDelete.GetNumberOfBuyXDiscountedItem(totalBuyXItemQuantity);
                                double newNoOfBuyXItem = itemToDelete.GetNumberOfBuyXDiscountedItem(totalBuyXItemQuantity - itemToDelete.Quantity);
                                var itemToAdjust = oldNoOfBuyXItem - newNoOfBuyXItem;

                                if (itemToAdjust > 0)
                                {
                                    // A line that is itself a discounted unit is removed outright;
                                    // a paying line instead gives its discounted units back
                                    // through the loop below.
                                    if (itemToDelete.IsBuyXQuantityDiscountItem)
                                    {
                                        TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                                    }
                                    else
                                    {
                                        // Before the discounted lines are trimmed, itemToDelete's
                                        // own quantity is set to itemToAdjust. If the loop ends
                                        // through its first branch, the line stays in the
                                        // collection with this quantity.
                                        itemToDelete.SetItemQuantity(itemToAdjust, false);

                                        var buyXDiscountedItemCollection = TransactionItemCollection
                                            .Where(x => x.IsBuyXQuantityDiscountItem && x.QuantityDiscount != null &&
                                            x.QuantityDiscount.ID == itemToDelete.QuantityDiscount.ID &&
                                            (x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFreeSpecificItems ||
                                            x.QuantityDiscount.Type == QuantityDiscountType.BuyXForYPriceSpecificItems)).ToList();

                                        if (buyXDiscountedItemCollection.Any())
                                        {
                                            // Walks the discounted lines in collection order,
                                            // using up itemToAdjust. With 1 to adjust and a line
                                            // of quantity 3, that line drops to 2 and the loop
                                            // ends. With a line of quantity 1, itemToDelete is
                                            // removed, the line is repriced from
                                            // Item_GetEffectivePrice and loses its discounted
                                            // flag, and itemToAdjust falls to 0.
                                            for (int i = 0; i < buyXDiscountedItemCollection.Count(); i++)
                                            {
                                                var buyXDiscountedItem = buyXDiscountedItemCollection[i];
                                                if (itemToAdjust < buyXDiscountedItem.Quantity)
                                                {
                                                    buyXDiscountedItem.SetItemQuantity(buyXDiscountedItem.Quantity - itemToAdjust, true);
                                                    break;
                                                }
                                                else if (itemToAdjust >= buyXDiscountedItem.Quantity)
                                                {
                                                    // This call can be reached on several iterations,
                                                    // but the Contains guard in
                                                    // TransactionItem_RemoveSalesTaxAndRemoveItem means
                                                    // only the first one removes the line.
                                                    TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);

                                                    var price = Item_GetEffectivePrice(buyXDiscountedItem.Item);
                                                    buyXDiscountedItem.PriceSource = price.Item2;
                                                    buyXDiscountedItem.ChangeItemEffectivePrice(price.Item1);
                                                    buyXDiscountedItem.IsBuyXQuantityDiscountItem = false;
                                                }

                                                //reduce item quantity
                                                itemToAdjust -= buyXDiscountedItem.Quantity;
                                                // The subtraction follows only the >= branch, so
                                                // itemToAdjust never drops below 0. A remainder
                                                // above 0 carries on to the next discounted line.
                                                if (itemToAdjust == 0)
                                                    break;
                                            }


                                        }
                                        else
                                        {
                                            // No discounted lines exist for this discount, so the
                                            // paying line is simply removed.
                                            TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                                        }
                                    }
                                }
                                else
                                {
                                    TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                                }
                            }
                        }
                        else
                        {
                            TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                        }

                        #endregion // RemoveBuyXQuantityDiscountItem
                    }

                    // Reset item discount combinations before removed item (just for this user session)
                    _itemDiscountSchemaDictionaryGeneral = new Dictionary<string, Dictionary<SchemaDicountLevel, Tuple<decimal, PriceSource>>>();

                    // Apply discount schema for removed item.
                    Transaction_ApplyQuantityDiscountForSchema(itemToDelete);

                    //Remove new serials
                    //Check if the item does not have the same new serials then remove
                    if ((itemToDelete.Item.ItemType == ItemType.Standard ||
                        itemToDelete.Item.ItemType == ItemType.Voucher) &&
                        itemToDelete.Serial != null &&
                        NewSerials.Any())
                    {
                        // The lookup matches on ItemID and all three serial numbers, but Remove is
                        // given itemToDelete.Serial itself, so what leaves NewSerials depends on
                        // how that collection compares entries. Only standard and voucher lines
                        // that carry a serial reach this check.
                        var isSerialExists = NewSerials.FirstOrDefault(x => 
                        x.ItemID == itemToDelete.Serial.ItemID &&
                        x.SerialNumber == itemToDelete.Serial.SerialNumber &&
                        x.SerialNumber2 == itemToDelete.Serial.SerialNumber2 &&
                        x.SerialNumber3 == itemToDelete.Serial.SerialNumber3);


                        if (isSerialExists != null)
                            NewSerials.Remove(itemToDelete.Serial);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs a fixed message followed by the exception; the caller gets no signal that
                // the delete failed.
                Logger.WriteError(SharedConstants.TRANSACTION_ACTION_CANNOTDELETETHISITEM_MESSAGE);
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Performs the same removal as TransactionItem_Remove but without the OnItemEvent_Deleting
        /// veto, so listeners cannot stop a redemption line from being removed.
        /// </summary>
        public void TransactionItem_RemoveRedemption(ITransactionItem itemToDelete)
        {
            try
            {
                if (TransactionViewModel.IsBusy)
                    return;

                // Check the transaction is recalled and the item has been quantity to task
                if (Transaction_IsRecbraneNiader == true && itemToDelete.QuantityRTD != 0)
                {
                    SelvaRel.Show(Resources.Strings.ITEM_DELETE_PICKEDUP
                        , Resources.Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                // The tag-along, buy-X, schema and serial steps below repeat
                // TransactionItem_Remove step for step, including the example traced there.
                if (itemToDelete.TagAlongItem != null)
                {
                    if (TransactionItemCollection.Contains(itemToDelete.TagAlongItem))
                    {
                        TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete.TagAlongItem);                        
                    }

                    TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);                    

                    // Recalculate totals
                    RepopulateTransactionSalesTaxTotalsCollection();
                }
                else
                {
                    #region RemoveBuyXQuantityDiscountItem

                    if (itemToDelete.QuantityDiscount != null &&
                        (itemToDelete.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFreeSpecificItems ||
                        itemToDelete.QuantityDiscount.Type == QuantityDiscountType.BuyXForYPriceSpecificItems))
                    {
                        //there is a possibility that there are some regular items with same BuyX QtyDiscountID.

                        var buyXItems = TransactionItemCollection
                            .Where(x => x.QuantityDiscount != null && x.QuantityDiscount.ID == itemToDelete.QuantityDiscount.ID &&
                            (x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFreeSpecificItems ||
                            x.QuantityDiscount.Type == QuantityDiscountType.BuyXForYPriceSpecificItems));

                        if (buyXItems.Any())
                        {
                            double totalBuyXItemQuantity = buyXItems.Sum(x => x.Quantity);
                            double oldNoOfBuyXItem = itemToDelete.GetNumberOfBuyXDiscountedItem(totalBuyXItemQuantity);
                            double newNoOfBuyXItem = itemToDelete.GetNumberOfBuyXDiscountedItem(totalBuyXItemQuantity - itemToDelete.Quantity);
                            var itemToAdjust = oldNoOfBuyXItem - newNoOfBuyXItem;

                            if (itemToAdjust > 0)
                            {
                                if (itemToDelete.IsBuyXQuantityDiscountItem)
                                {
                                    TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                                }
                                else
                                {
                                    itemToDelete.SetItemQuantity(itemToAdjust, false);

                                    var buyXDiscountedItemCollection = TransactionItemCollection
                                        .Where(x => x.IsBuyXQuantityDiscountItem && x.QuantityDiscount != null &&
                                        x.QuantityDiscount.ID == itemToDelete.QuantityDiscount.ID &&
                                        (x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFreeSpecificItems ||
                                        x.QuantityDiscount.Type == QuantityDiscountType.BuyXForYPriceSpecificItems)).ToList();

                                    if (buyXDiscountedItemCollection.Any())
                                    {
                                        for (int i = 0; i < buyXDiscountedItemCollection.Count(); i++)
                                        {
                                            var buyXDiscountedItem = buyXDiscountedItemCollection[i];
                                            if (itemToAdjust < buyXDiscountedItem.Quantity)
                                            {
                                                buyXDiscountedItem.SetItemQuantity(buyXDiscountedItem.Quantity - itemToAdjust, true);
                                                break;
                                            }
                                            else if (itemToAdjust >= buyXDiscountedItem.Quantity)
                                            {
                                                // As in TransactionItem_Remove, the Contains guard
                                                // makes repeated calls for the same line harmless.
                                                TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);

                                                var price = Item_GetEffectivePrice(buyXDiscountedItem.Item);
                                                buyXDiscountedItem.PriceSource = price.Item2;
                                                buyXDiscountedItem.ChangeItemEffectivePrice(price.Item1);
                                                buyXDiscountedItem.IsBuyXQuantityDiscountItem = false;
                                            }

                                            //reduce item quantity
                                            itemToAdjust -= buyXDiscountedItem.Quantity;
                                            if (itemToAdjust == 0)
                                                break;
                                        }


                                    }
                                    else
                                    {
                                        TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                                    }
                                }
                            }
                            else
                            {
                                TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                            }
                        }
                    }
                    else
                    {
                        TransactionItem_RemoveSalesTaxAndRemoveItem(itemToDelete);
                    }

                    #endregion // RemoveBuyXQuantityDiscountItem
                }

                // Reset item discount combinations before removed item (just for this user session)
                _itemDiscountSchemaDictionaryGeneral = new Dictionary<string, Dictionary<SchemaDicountLevel, Tuple<decimal, PriceSource>>>();

                // Apply discount schema for removed item.
                Transaction_ApplyQuantityDiscountForSchema(itemToDelete);

                //Remove new serials
                //Check if the item does not have the same new serials then remove
                if ((itemToDelete.Item.ItemType == ItemType.Standard ||
                    itemToDelete.Item.ItemType == ItemType.Voucher) &&
                    itemToDelete.Serial != null &&
                    NewSerials.Any())
                {
                    // Serial matching works the same way as in TransactionItem_Remove: four fields
                    // are compared, but the item's own Serial is what gets removed.
                    var isSerialExists = NewSerials.FirstOrDefault(x =>
                    x.ItemID == itemToDelete.Serial.ItemID &&
                    x.SerialNumber == itemToDelete.Serial.SerialNumber &&
                    x.SerialNumber2 == itemToDelete.Serial.SerialNumber2 &&
                    x.SerialNumber3 == itemToDelete.Serial.SerialNumber3);


                    if (isSerialExists != null)
                        NewSerials.Remove(itemToDelete.Serial);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, the same as for a normal delete.
                Logger.WriteError(SharedConstants.TRANSACTION_ACTION_CANNOTDELETETHISITEM_MESSAGE);
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Removes the item and all sales tax including any Tags info associated to the item
        /// </summary>
        /// <param name="transactionItem">The transaction item to delete</param>
        private void TransactionItem_RemoveSalesTaxAndRemoveItem(ITransactionItem transactionItem)
        {
            // The Contains guard makes repeated calls for one line harmless: only the first call
            // removes it, recomputes tax totals and raises OnItemEvent_Deleted.
            if (TransactionItemCollection.Contains(transactionItem))
            {
                TransactionItemCollection.Remove(transactionItem);

                // Totals are rebuilt after each single removal, so deleting several lines
                // recomputes them once per line.
                RepopulateTransactionSalesTaxTotalsCollection();

                // Launch event after deleted item
                OnItemEvent_Deleted(transactionItem);
            }
        }

        /// <summary>
        /// Removes list of items from transaction
        /// </summary>
        /// <param name="transactionItems">The list of items to be deleted</param>
        public void TransactionItems_Remove(List<ITransactionItem> transactionItems)
        {
            // A busy model ignores the whole batch without any message.
            if (TransactionViewModel.IsBusy)
                return;

            // OnItemEvent_Deleting is asked once for the batch and then again inside
            // TransactionItem_Remove for each line, so a listener can still veto individual lines
            // after approving the batch.
            var cancel = OnItemEvent_Deleting();

            if (!cancel)
            {
                if (transactionItems != null && transactionItems.Any())
                {
                    //clone items to list to avoid collection modification error
                    List<ITransactionItem> itemsToDelete = transactionItems.ToList();

                    // Looping over a copy matters when the caller passes TransactionItemCollection
                    // itself, which shrinks with each removal.
                    for (int i = 0; i < itemsToDelete.Count; i++)
                    {
                        var itemToDelete = itemsToDelete[i];
                        TransactionItem_Remove(itemToDelete);
                    }
                }
            }
        }

        /// <summary>
        /// Removes list of items from transaction
        /// </summary>
        /// <param name="transactionItems">The list of items to be deleted</param>
        public void TransactionItems_RemoveRedemptions(List<ITransactionItem> transactionItems)
        {
            // The redemption batch has no OnItemEvent_Deleting check at all; each line goes
            // through TransactionItem_RemoveRedemption.
            if (TransactionViewModel.IsBusy)
                return;

            if (transactionItems != null && transactionItems.Any())
            {
                //clone items to list to avoid collection modification error
                List<ITransactionItem> itemsToDelete = transactionItems.ToList();

                for (int i = 0; i < itemsToDelete.Count; i++)
                {
                    var itemToDelete = itemsToDelete[i];
                    TransactionItem_RemoveRedemption(itemToDelete);
                }
            }
        }

        /// <summary>
        /// Remove all items in the transaction
        /// </summary>
        public void TransactionItem_RemoveAll()
        {
            // The busy check sits outside the try, so a busy model returns without logging or
            // throwing.
            if (TransactionViewModel.IsBusy)
                return;

            try
            {
                var cancel = OnItemEvent_Deleting();

                if (!cancel)
                {
                    // Takes a snapshot because the loop removes lines from the live collection.
                    List<ITransactionItem> itemsToDelete = TransactionItemCollection.ToList();

                    for (int i = 0; i < itemsToDelete.Count; i++)
                    {
                        var itemToDelete = itemsToDelete[i];
                        TransactionItem_Remove(itemToDelete);
                        // This direct Remove takes the line out even when TransactionItem_Remove
                        // returned early (picked-up prompt, per-item veto or caught error). In
                        // that case no tax recompute and no deleted event follow for that line.
                        TransactionItemCollection.Remove(itemToDelete);
                    }

                    // lastKey is set back to 0 once the lines are gone, before
                    // OnItemEvent_ItemsCleared fires.
                    lastKey = 0;
                    // Launch event after cleared the items
                    OnItemEvent_ItemsCleared();
                }
            }
            catch (Exception ex)
            {
                // Unlike the single-item remove, errors here are logged and then rethrown wrapped
                // in the clear-all message.
                Logger.WriteException(ex);
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTCLEARALLITEM_MESSAGE, ex);
            }
        }

        #endregion //Transaction Item

        #region Charges

        /// <summary>
        /// Builds a line from the charge. A price of 0 means the user must enter one, and
        /// cancelling that dialog returns null with nothing added; any other price is set directly.
        /// The line is then added and OnChargeEvent_Added is raised.
        /// </summary>
        public ITransactionItem TransactionItem_Add(ICharge charge, double quantity = 1, decimal price = 0)
        {
            var transactionItem = TransactionItem_CreateFromCharge(charge, quantity);

            if (price == 0)
            {
                if (!OnItemEvent_InvokeEnterPriceDialog(transactionItem))
                    return null;
            }
            else
            {
                TransactionItem_SetPriceInternal(transactionItem, price);
            }

            TransactionItem_AddToTransaction(transactionItem, true);
            OnChargeEvent_Added(charge);
            return transactionItem;
        }

        #endregion //Charges

        public void TransactionItem_Add(IEnumerable<string> itemLookupCodes)
        {
            double quantity = 1;

            // A non-zero Item_QuantityMultiply applies to every code in this call: with 3 set and
            // codes A and B, each is added with quantity 3. When it is 0, each code is added with
            // quantity 1.
            if (Item_QuantityMultiply != 0)
            {
                quantity = Item_QuantityMultiply;
            }

            // Enumerates the input once into a list before any item is added.
            IEnumerable<String> items = itemLookupCodes.ToList();
            foreach (string item in items)
            {
                TransactionItem_Add(item, quantity);                
            }

            // Resetting the multiplier here makes it last for a single call only.
            Item_QuantityMultiply = 0;
        }

        /// <summary>
        /// Returns a new, empty line that is not added to the transaction.
        /// </summary>
        public ITransactionItem TransactionItem_Create()
        {
            return new TransactionItemModel();
        }

        #endregion // Item Events
        #endregion //Methods
    }
}
