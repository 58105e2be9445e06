/*
 * Validates a transaction item and either adds it as a new line, merges it into an existing line,
 * or refuses it and returns null. Each check that fails shows a SelvaRel.Show dialog and returns
 * null. Items that pass may get a pending serial or go through the serial lookup dialog. Weighing
 * items have tare removed, kit contents are loaded and return-mode quantities are negated. Buydown
 * limits, buy-X quantity discounts and the roll-up preference then decide where the quantity goes,
 * and a shared tail applies discounts, raises the added event and refreshes bindings.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Transactions;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        #region Transaction_AddToTransaction
        /// <param name="isIgnoreRollUp">
        ///     if this always ignored the preference item roll up, sometimes this is not applicable, 
        ///     like adding tag along items or add money. 
        /// </param>
        ITransactionItem TransactionItem_AddToTransaction(ITransactionItem transactionItem, 
            bool ignoreSerializedItem = false, bool isIgnoreRollUp = true, bool canShowItemMessage = true, bool canShowMustEnterPriceDialog = true, bool isIgnoreBackOrder = false)
        {
            // A null item is refused before any dialog or state change.
            if (transactionItem == null)
                return null;

            // The nested ifs mean the inactive check runs only when Item is set, and a sale is
            // blocked only when the configuration option that prevents selling inactive items is
            // also on.
            if(transactionItem.Item != null)
            if (transactionItem.Item.Inactive && Configuration.ConfigurationOptions.POS_PreventSaleOfInactiveItems)
                {
                SelvaRel.Show(Strings.ITEM_CANNOTBESOLD, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }            

            // ItemCannotBeSold is nullable: both null and false let the item through, and only an
            // explicit true blocks it.
            if (transactionItem.Item != null)
                if(transactionItem.Item.ItemCannotBeSold.HasValue)
                    if (transactionItem.Item.ItemCannotBeSold.Value)
                    { 
                        SelvaRel.Show(Strings.VOUCHERITEM_CANNOTBESOLD, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return null; 
                    
                    }


            // Set only by the buydown step below, when the requested quantity is larger than the
            // buydown quantity still available. It later sends the item down the partial
            // back-order paths.
            bool isPartialBackOrderItem = false;

            // check if GCMS is enabled
            if (transactionItem.Item != null && transactionItem.Item.IsGlobalvoucher == true
                && !serviceProvider.IsRegistered(typeof(IVoucherSerialLookupControl)))
            {
                // A global voucher item needs IVoucherSerialLookupControl to be registered with
                // the service provider. If it is not registered, the item is refused.
                SelvaRel.Show(Strings.GV_NOTENABLECENTRAL_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }

            // A voucher item flagged as not returnable is refused only when all of these hold: it
            // is being returned (negative quantity, return mode or a return transaction), it
            // carries a Voucher, and it is not an add-money line.
            if (transactionItem.Item != null) 
                if (transactionItem.Item.ItemType == ItemType.VOUCHERITEM)
                    if (transactionItem.Item.ItemCannotBeRet.HasValue)
                        if (transactionItem.Item.ItemCannotBeRet.Value)
                            if ((transactionItem.Quantity < 0 || Transaction_IsReturnMode == true || Transaction_IsReturn == true) && transactionItem.Voucher != null && !transactionItem.IsAddMoney)
                            {
                                SelvaRel.Show(Strings.ITEM_CANNOTBERETURNED_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                                return null;
                            }


            


            // In evaluation mode a fourth line is refused: the check fires when the collection
            // already holds exactly three lines.
            if (IsEvaluationMode && TransactionItemCollection.Count == 3)
            {
                SelvaRel.Show(SharedConstants.EVALUATION_ONESERIALIZEDITEMPERLINE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }

            // serialized item should have only 1 quantity per line
            if (transactionItem.Quantity != 1)
                if (transactionItem.Item.ItemType == ItemType.Serialized || transactionItem.Item.ItemType == ItemType.VOUCHERITEM)
                {
                    SelvaRel.Show(Strings.ITEM_SERIAL_ONLYONEITEMMESSAGE_MESSAGE, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return null;
                }


            // ignore preference item roll up if the event is triggered due to quantity discount
            if (transactionItem.Item != null && transactionItem.Item.QuantityDiscount != null)
                isIgnoreRollUp = true;
            
            var quantity = 0.0d;
            // Example: quantity 2.5 on a whole-number item offers to truncate to 2. Yes sets the
            // quantity to 2 and continues, No refuses the item. Weight items skip this check.
            if (!transactionItem.IsWeightItem && transactionItem.Item.WholeNumber && transactionItem.Quantity % 1 != 0)
            {
                var wholeNumber = Math.Truncate(transactionItem.Quantity);
                if (SelvaRel.Show(string.Format(Strings.ITEM_NOTALLOWFRACTIONAL_MESSAGE, transactionItem.Quantity, wholeNumber), Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning)
                    == MessageBoxResult.Yes)
                    transactionItem.SetItemQuantity(wholeNumber);
                else
                    return null;
            }

            // From here on, quantity holds the buydown quantity still available for this lookup
            // code, or 0 when the item has no buydown.
            quantity = 0;
            if (transactionItem.Item.BuydownQuantity > 0)
            {
                // Sums only the lines that are priced from the buydown schema and have the same
                // lookup code. That sum is how much of the buydown allowance is already used.
                var sum = TransactionItemCollection
                     .Where(x => x.PriceSource == PriceSource.SCHEMABUYDOWN && x.ItemLookupCode == transactionItem.Item.ItemLookupCode)
                     .Sum(x => x.Quantity);
                // Example: BuydownQuantity 10 with 7 already on buydown lines leaves quantity 3.
                // Adding 5 gives 3 - 5 < 0, so roll-up is switched on and the item is marked as a
                // partial back order.
                quantity = transactionItem.Item.BuydownQuantity - sum;

                if (quantity - transactionItem.Quantity < 0)
                {
                    isIgnoreRollUp = false;
                    isPartialBackOrderItem = true;
                }
            }

            try
            {
                // Serialized, voucher and weighing items never roll up, even after the buydown
                // step switched roll-up on. Each of these needs its own line.
                if (!isIgnoreRollUp)
                    if (transactionItem.Item.ItemType == ItemType.Serialized
                        || transactionItem.Item.ItemType == ItemType.VOUCHERITEM
                        || transactionItem.Item.ItemType == ItemType.WEIGHINGITEM)
                        isIgnoreRollUp = true;


                // if item is blocked to be sales
                if (TransactionItem_CheckIsBlockSales(transactionItem)
                    && (SelvaRel.Show(string.Format(SharedConstants.ITEM_BLOCKSALES_MESSAGE,
                    transactionItem.Item.BlockSalesReason),
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning)
                    == MessageBoxResult.No))
                    return null;


                // When the caller suppresses the must-enter-price dialog, the flag is cleared on
                // this line. Otherwise it is copied from the item, and false when there is no
                // item.
                if (!canShowMustEnterPriceDialog)
                    transactionItem.PriceMustBeEntered = false;
                else
                    transactionItem.PriceMustBeEntered = transactionItem.Item == null ? false : transactionItem.Item.PriceMustBeEntered;


                // this code is needed to supply the VOUCHER NUMBER
                var isBuySellPawn = Transaction_TransactionType == TransactionType.BUY
                || Transaction_TransactionType == TransactionType.SELLBACK
                || Transaction_TransactionType == TransactionType.INVENTORYADJUSTMENT
                || Transaction_TransactionType == TransactionType.PAWNRETURN;

                // Serial handling only applies to serialized and voucher items in a sale or one of
                // the buy/sell/pawn types, and ignoreSerializedItem skips it completely.
                if ((Transaction_TransactionType == TransactionType.SALE || isBuySellPawn) && transactionItem.Item != null)
                {
                    if (transactionItem.Item.ItemType == ItemType.Serialized
                       || transactionItem.Item.ItemType == ItemType.VOUCHERITEM)
                    {
                        // this will allow the needed EAN code of the voucher item if the
                        // voucher number formats is enabled
                        // generate EAN code if the item is value voucher type
                        if (!ignoreSerializedItem)
                        {
                            #region item is voucher number format

                            if (transactionItem.Item.IsAutogenerated.HasValue)
                                if (transactionItem.Item.IsAutogenerated.Value)
                                    if (transactionItem.Item.VoucherFormatNumber != null)
                                    {
                                        var index = 0;

                                        // Example: existing lines for the same item ID with
                                        // pending indexes 1 and 2 give index 2, so this item gets
                                        // index 3 and the voucher number "Pending-3". With no such
                                        // lines it gets "Pending-1".
                                        var lastPendingData = TransactionItemCollection.Where(x => x.Item.ID == transactionItem.Item.ID);
                                        if (lastPendingData != null)
                                            if (lastPendingData.Any())
                                                index = lastPendingData.Max(x => x.Voucher_PendingIndex);

                                        transactionItem.Voucher_PendingIndex = index + 1;
                                        var VoucherNumber = string.Format("Pending-{0}", transactionItem.Voucher_PendingIndex);

                                        // The expiration date comes from the model-level
                                        // Voucher_ExpirationDate, not from the item.
                                        transactionItem.Voucher_ExpirationDate = Voucher_ExpirationDate;
                                        transactionItem.Voucher_Number = VoucherNumber;

                                        // The new serial is marked Pending and IsPending, with
                                        // zero IDs and this store's ID. It is attached only to the
                                        // transaction item here; nothing in this method saves it.
                                        var newSerial = Serial_Create();
                                        newSerial.Status = SerialStatus.Pending;
                                        newSerial.SerialNumber = VoucherNumber;
                                        newSerial.SerialNumber2 = string.Empty;
                                        newSerial.SerialNumber3 = string.Empty;
                                        newSerial.HQID = 0;
                                        newSerial.StoreID = Configuration.StoreID;
                                        newSerial.ID = 0;
                                        newSerial.TransactionEntryID = 0;
                                        newSerial.ItemID = transactionItem.Item.ID;
                                        newSerial.LastUpdated = DateTime.Now;
                                        newSerial.IsPending = true;
                                        transactionItem.Serial = newSerial;

                                        goto resumeBuySellPawn;
                                    }

                            #endregion

                            // In a sale, the serial lookup dialog decides the outcome and the
                            // method returns straight away. The add, discount and event steps
                            // below do not run on this path.
                            if (Transaction_TransactionType == TransactionType.SALE)
                            {
                                #region Transaction_TransactionType == TransactionType.SALE

                                if (OnItemEvent_InvokeLookupSerialDialog(transactionItem))
                                    return transactionItem;
                                return null;

                                #endregion
                            }
                            else if (Transaction_TransactionType == TransactionType.INVENTORYADJUSTMENT)
                            {
                                // An out-of-stock adjustment item skips the lookup dialog and
                                // falls through to the normal add path with no serial.
                                if (!transactionItem.IsOutOfStock)
                                {
                                    if (OnItemEvent_InvokeLookupSerialDialog(transactionItem))
                                        return transactionItem;
                                    return null;
                                }
                            }
                            else if (isBuySellPawn)
                            {
                                // The buy/sell/pawn types get a pending serial carrying the blank
                                // serial number from GlobalParameters. The user does not pick one.
                                var VoucherNumber = GlobalParameters.BlankSerialNumber;

                                transactionItem.Voucher_ExpirationDate = Voucher_ExpirationDate;
                                transactionItem.Voucher_Number = VoucherNumber;

                                var newSerial = Serial_Create();
                                newSerial.Status = SerialStatus.Pending;
                                newSerial.SerialNumber = VoucherNumber;
                                newSerial.SerialNumber2 = string.Empty;
                                newSerial.SerialNumber3 = string.Empty;
                                newSerial.HQID = 0;
                                newSerial.StoreID = Configuration.StoreID;
                                newSerial.ID = 0;
                                newSerial.TransactionEntryID = 0;
                                newSerial.ItemID = transactionItem.Item.ID;
                                newSerial.LastUpdated = DateTime.Now;
                                newSerial.IsPending = true;
                                transactionItem.Serial = newSerial;
                            }
                        }
                    }
                }


            resumeBuySellPawn:

                if (!OnItemEvent_AddedBefore(transactionItem))
                {
                    // for  weighing items
                    if (transactionItem.Item.ItemType == ItemType.WEIGHINGITEM
                        && Transaction_IsReturn == false
                        && Transaction_IsReturnMode == false)
                    {
                        // Tare is subtracted from the measured quantity. A fixed TareWeight takes
                        // precedence over TareWeightPercent. Example: quantity 1.2 with tare 0.2
                        // sets the weight to 1.0.
                        if (transactionItem.Item.TareWeight > 0)
                        {
                            transactionItem.TareWeightCalculated = transactionItem.Item.TareWeight;
                            TransactionItem_SetWeight_Progress(transactionItem, transactionItem.Quantity - transactionItem.Item.TareWeight, true);
                        }
                        else if (transactionItem.Item.TareWeightPercent > 0)
                        {
                            // Example: quantity 2.0 with TareWeightPercent 10 gives tare 0.2, and
                            // the weight is set to 1.8.
                            var tareWeight = transactionItem.Quantity * (transactionItem.Item.TareWeightPercent / 100);
                            transactionItem.TareWeightCalculated = tareWeight;
                            TransactionItem_SetWeight_Progress(transactionItem, transactionItem.Quantity - tareWeight, true); 
                        }
                        else
                        {
                            // With no item-level tare, the tare dialog is shown only when WAM is
                            // enabled and the item has tare configs or a preset that allows an
                            // open tare.
                            var collectionTareConfigs = TareConfig_GetTareConfigCollection(transactionItem.ID);
                            // if model is valid for WAM
                            var tarePreset = Tare_GetPresetTareByBaseID(transactionItem.ID);

                            if (POSProfile.IsWAMEnabled)
                                if ((collectionTareConfigs != null && collectionTareConfigs.Any()) || (tarePreset != null && tarePreset.AllowOpenTare))
                                {
                                    OnItemEvent_InvokeSelectTareDialog(transactionItem);
                                    // A HOLD model state after the tare dialog means the selection
                                    // did not complete, and the item is refused.
                                    if (transactionItem.GetModelState() == ModelState.HOLD)
                                    {
                                        return null;
                                    }
                                }
                        }

                        // When the net weight is zero or negative after taring, the item is
                        // refused. The message depends on whether tare was applied (tare exceeds
                        // weight) or not (no weight given).
                        if (transactionItem.Quantity <= 0)
                        {
                            if (transactionItem.IsTared)
                            {
                                SelvaRel.Show(Strings.ITEM_TAREWEIGHT_EXEEDS, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            else
                            {
                                SelvaRel.Show(Strings.ITEM_NO_WEIGHT_WAS_PROVIDED, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                            return null;
                        }
                    }

                    // Kit contents are loaded only when none were supplied. KitItems ends up as an
                    // empty list rather than null when the kit has no components.
                    if (transactionItem.Item.ItemType == ItemType.KITITEM && transactionItem.KitItems == null)
                    {
                        var collection = Item_GetCollectionKitItemsByKitItemID(transactionItem.Item.ID);
                        if (collection != null && collection.Any())
                            transactionItem.KitItems = collection;
                        else
                            transactionItem.KitItems = new List<IItem>();
                    }

                    // In return mode, positive quantities are flipped, for example 2 becomes -2.
                    // Negative quantities are left unchanged.
                    if (Transaction_IsReturnMode && transactionItem.Quantity > 0)
                    {
                        transactionItem.SetItemQuantity(transactionItem.Quantity * -1);
                    }

                    // The tag-along item is added before this item reaches the collection. If
                    // adding it fails, this item is refused too.
                    if (transactionItem.Item.TagAlongItemEntity != null && transactionItem.Item.TagAlongItemEntity.ID != 0)
                        if (!TransactionItem_AddTagAlongItem(transactionItem.Item.TagAlongItemEntity, transactionItem.Item.TagAlongQuantity, transactionItem))
                            return null;

                    if (transactionItem.Quantity > 0 && transactionItem.Item != null && transactionItem.Item.QuantityDiscount != null)
                    {
                        // For buy-X-get-Y discounts the item is first priced with the
                        // BUYXYPRICECALCRULE rule, and the price source is recorded with the
                        // price.
                        if (transactionItem.QuantityDiscount.Type == QuantityDiscountType.BUYXGETYFREE ||
                            transactionItem.QuantityDiscount.Type == QuantityDiscountType.BUYXGETYDISCOUNT)
                        {
                            // get item price, set it to BUYXYPRICECALCRULE
                            var priceAndSource =  Item_GetEffectivePrice(transactionItem.Item, PriceCalculationRule.BUYXYPRICECALCRULE);
                            transactionItem.ChangeItemEffectivePrice(priceAndSource.Item1);
                            transactionItem.PriceSource = priceAndSource.Item2;

                            // Lines under the same quantity discount are split into regular lines
                            // and lines already given the buy-X discount. Their quantities plus
                            // this item's quantity give the total that the discount is worked out
                            // from.
                            var similarRowsWithoutFreePrice = TransactionItemCollection.Where(i => i.Item != null
                                    && i.Item.QuantityDiscount != null
                                    && i.Item.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID
                                    && !i.IsBuyXQuantityDiscountItem);

                            var qtyDiscountedItemApplied = TransactionItemCollection.Where(i => i.Item != null
                                   && i.Item.QuantityDiscount != null
                                   && i.Item.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID
                                   && i.IsBuyXQuantityDiscountItem).Sum(i => i.Quantity);

                            // Example: regular lines total 3, discounted lines total 1, and this
                            // item adds 2, so the total is 6. If GetNumberOfBuyXDiscountedItem(6)
                            // is more than 1, the discount is applied again.
                            var totalQtyIncludeCurrentItem = similarRowsWithoutFreePrice.Sum(x => x.Quantity) + qtyDiscountedItemApplied + transactionItem.Quantity;
                            var totalPossibleDiscountedItem = transactionItem.GetNumberOfBuyXDiscountedItem(totalQtyIncludeCurrentItem);

                            // When more discounted units are due,
                            // TransactionItem_ApplyQuantityDiscountForBuyX receives the new count
                            // and this method returns null. It does not add the item to the
                            // collection itself on this path.
                            if (totalPossibleDiscountedItem > qtyDiscountedItemApplied)
                            {
                                // re-apply quantity discount
                                TransactonItem_ValidateAndUpdateIsCustomerDiscount(transactionItem);
                                TransactionItem_ApplyQuantityDiscountForBuyX(transactionItem, totalPossibleDiscountedItem);
                                return null;
                            }
                        }
                    }


                    // Roll-up merges into the first existing line with the same lookup code. Buy-X
                    // discounted lines are ignored on both sides, so discounted and regular
                    // quantities stay on separate lines.
                    if (!isIgnoreRollUp && Preference_ItemRollUp
                        && TransactionItemCollection.Any(i => i.ItemLookupCode == transactionItem.ItemLookupCode && !i.IsBuyXQuantityDiscountItem)
                        && !transactionItem.IsBuyXQuantityDiscountItem)
                    {
                        // An item whose price must be entered never rolls up. It falls through and
                        // gets its own line, so it can carry its own price.
                        if (transactionItem.Item == null || transactionItem.Item.PriceMustBeEntered == false)
                        {
                            var ti = TransactionItemCollection.FirstOrDefault(i => i.ItemLookupCode == transactionItem.ItemLookupCode && !i.IsBuyXQuantityDiscountItem);

                            if (Transaction_TransactionType == TransactionType.INVENTORYADJUSTMENT)
                            {
                                // For inventory adjustments from a recalled ticket, the merge goes
                                // to the line quantity when that line is in stock. When it is out
                                // of stock, it goes to the back-order quantity, adding both the
                                // new item's back-order and its quantity.
                                if (RecallType != RecallType.DEFAULT)
                                {
                                    // if item form ticket is not out of stock
                                    if (ti.IsOutOfStock == false)
                                    {
                                        // increment necessary quantity
                                        ti.SetItemQuantity(ti.Quantity + transactionItem.Quantity);
                                    }
                                    else
                                    {
                                        // increment back order quantity
                                        ti.QuantityOnBackOrder += transactionItem.QuantityOnBackOrder + transactionItem.Quantity;
                                    }
                                }
                                else
                                {
                                    ti.SetItemQuantity(ti.Quantity + transactionItem.Quantity);
                                }
                            }
                            else if (isPartialBackOrderItem)
                            {
                                // For a partial back order merging into a buydown-priced line,
                                // only the remaining buydown quantity goes onto that line.
                                // Example: remaining 3 and adding 5 gives the buydown line +3, and
                                // this item keeps 2.
                                if (ti.PriceSource != PriceSource.SCHEMABUYDOWN)
                                {
                                    ti.SetItemQuantity(ti.Quantity + transactionItem.Quantity);
                                }
                                else 
                                {
                                    if (quantity > 0)
                                    {
                                        ti.SetItemQuantity(ti.Quantity + quantity);
                                        double quan = transactionItem.Quantity - quantity;
                                        transactionItem.SetItemQuantity(quan);
                                    }

                                    // The leftover quantity goes onto an existing non-buydown line
                                    // for the same code if there is one. Otherwise this item is
                                    // added as a new line at Item.Price with POLICY as the price
                                    // source.
                                    var existingRegRow = TransactionItemCollection
                                        .FirstOrDefault(i => i.ItemLookupCode == transactionItem.ItemLookupCode && !i.IsBuyXQuantityDiscountItem && !(i.PriceSource == PriceSource.SCHEMABUYDOWN));

                                    if (existingRegRow == null)
                                    {
                                        if (transactionItem.PriceSource == PriceSource.SCHEMABUYDOWN)
                                        {
                                            transactionItem.ChangeItemEffectivePrice(transactionItem.Item.Price);
                                            transactionItem.PriceSource = PriceSource.POLICY;
                                        }
                                        TransactionItemCollection.Add(transactionItem);
                                    }
                                    else 
                                    {
                                        existingRegRow.SetItemQuantity(existingRegRow.Quantity + transactionItem.Quantity);
                                    }
                                }
                            }
                            else
                            {
                                // increment necessary quantity
                                ti.SetItemQuantity(ti.Quantity + transactionItem.Quantity);
                            }

                            // During duplication the merged line becomes the selected row.
                            if (_isOnDuplicatingProcess)
                            {
                                // highlight the selected row, if necessary
                                SelectedItem = ti;
                            }

                            // A merge skips the new-line code and goes straight to the shared
                            // discount and notification steps.
                            goto transact;
                        }
                    }

                    // if quantity is above the buy quantity
                    if (isPartialBackOrderItem)
                    {
                        // quantity 0 means the buydown allowance is used up, so a positive item is
                        // added at the regular price instead of the buydown price.
                        if (quantity == 0 && transactionItem.Quantity > 0)
                        {
                            if (transactionItem.PriceSource == PriceSource.SCHEMABUYDOWN)
                            {
                                transactionItem.ChangeItemEffectivePrice(transactionItem.Item.Price);
                                transactionItem.PriceSource = PriceSource.POLICY;
                            }
                            TransactionItemCollection.Add(transactionItem);
                        }
                        else if (transactionItem.Quantity > 0 && quantity >= 0 && transactionItem.Quantity > quantity)
                        {
                            var result = SelvaRel.Show(string.Format(Strings.ITEM_VALIDATE_BUYDOWNQTY, quantity)
                                , Strings.GLOBAL_RMHPOS_TITLE
                                , MessageBoxButton.YesNo
                                , MessageBoxImage.Information);

                            if (result == MessageBoxResult.No)
                                return null;

                            if (result == MessageBoxResult.Yes)
                            {
                                var newQty = quantity;
                                transactionItem.SetItemQuantity(newQty);
                                TransactionItemCollection.Add(transactionItem);
                            }
                        }

                    }
                    else
                    {

                        if (Transaction_TransactionType == TransactionType.INVENTORYADJUSTMENT)
                        {
                            if (RecallType != RecallType.DEFAULT)
                            {
                                if (transactionItem.Quantity != 0)
                                {
                                    // For recalled inventory adjustments, a quantity that would
                                    // bring available stock to zero or below moves entirely to
                                    // back order. Example: available 4 and quantity 5 gives back
                                    // order 5 and quantity 0, unless isIgnoreBackOrder is set. A
                                    // zero quantity is left unchanged.
                                    if (transactionItem.Item.AvailableQuantity - transactionItem.Quantity <= 0 && isIgnoreBackOrder == false)
                                    {
                                        transactionItem.QuantityOnBackOrder = transactionItem.Quantity;
                                        transactionItem.SetItemQuantity(0);
                                    }
                                    else
                                    {
                                        transactionItem.QuantityOnBackOrder = 0;
                                        transactionItem.SetItemQuantity(transactionItem.Quantity);
                                    }
                                }
                            }
                            else
                            {
                                transactionItem.SetItemQuantity(transactionItem.Quantity);
                            }
                        }

                        // This is the only place a non-partial, non-merged item reaches the
                        // collection.
                        TransactionItemCollection.Add(transactionItem);
                    }
                    
                // This tail runs for both new and merged lines, always with the incoming item,
                // even when its quantity was merged into another line. The schema quantity
                // discount runs only for positive quantities.
                transact:
                    if (transactionItem.Quantity > 0) 
                        Transaction_ApplyQuantityDiscountForSchema(transactionItem);

                    TransactonItem_ValidateAndUpdateIsCustomerDiscount(transactionItem);

                    // A transaction-wide discount method, when one is set, is also applied to this
                    // item.
                    if (Transaction_DiscountMethod != null)
                        Discount_ApplyTransactionDiscountForItem(Transaction_DiscountMethod, transactionItem);

                    OnItemEvent_Added(transactionItem);

                    // NotifyAll runs after the added event, so bindings refresh once the item and
                    // its discounts are in place.
                    NotifyAll();

                    // The item message is shown only when the caller allows it, after everything
                    // else.
                    if (canShowItemMessage == true)
                        TransactonItem_ValidateAndShowItemMessage(transactionItem);
                }

                return transactionItem;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Only ever sets IsCustomerDiscount to true, or recomputes it from a false starting value;
        /// an item already flagged is left unchanged. For customer-type and buy-X quantity
        /// discounts on positive quantities, the flag becomes whether a customer is set with a
        /// price level or a current discount above zero. In the remaining cases it becomes true for
        /// an open-quantity price or such a customer, and otherwise stays false.
        /// </summary>
        private void TransactonItem_ValidateAndUpdateIsCustomerDiscount(ITransactionItem item)
        {
            if (!item.IsCustomerDiscount)
            {
                if (item.Item != null && item.Quantity > 0 && item.Item.QuantityDiscount != null)
                {
                    if (item.QuantityDiscount.Type == QuantityDiscountType.CUSTOMERMOLBONUSPOINTS
                        || item.QuantityDiscount.Type == QuantityDiscountType.CUSTOMERMATCH
                        || item.QuantityDiscount.Type == QuantityDiscountType.DISCPRICEGROUPMOLBONUSPOINTS)
                    {
                        item.IsCustomerDiscount = (Customer != null && (Customer.PriceLevel != PriceLevel.NONE || Customer.CurrentDiscount > 0));
                        return;
                    }
                }

                if (item.Item != null && item.Quantity > 0 && item.Item.QuantityDiscount != null)
                {
                    if (item.QuantityDiscount.Type == QuantityDiscountType.BUYXGETYFREE
                        || item.QuantityDiscount.Type == QuantityDiscountType.BUYXGETYDISCOUNT)
                    {
                        item.IsCustomerDiscount = (Customer != null) &&
                            (Customer.PriceLevel != PriceLevel.NONE || Customer.CurrentDiscount > 0);
                        return;
                    }
                }

                // The || and && grouping means any customer with a price level or a positive
                // current discount sets the flag, whatever the price source.
                if (item.PriceSource == PriceSource.OPENQUANTITYPRICE ||
                    (Customer != null && Customer.PriceLevel != PriceLevel.NONE
                    || Customer != null && Customer.CurrentDiscount > 0))
                {
                    item.IsCustomerDiscount = true;
                }
            }
        }

        /// <summary>
        /// The item message is shown the first time a lookup code appears, and the code is then
        /// recorded in _itemMesaageShownList. Later adds show it again only while exactly one line
        /// has that code. Example: a second scan that rolls into the single existing line shows the
        /// message again, but a second separate line does not.
        /// </summary>
        private void TransactonItem_ValidateAndShowItemMessage(ITransactionItem transactionItem)
        {
            if (transactionItem != null && transactionItem.Item != null && transactionItem.Item.Message != null)
            {

                if (!_itemMesaageShownList.Contains(transactionItem.ItemLookupCode))
                {
                    TransactionItem_ShowItemMessage(transactionItem.Item.Message);
                    _itemMesaageShownList.Add(transactionItem.ItemLookupCode);
                }
                else if (_itemMesaageShownList.Contains(transactionItem.ItemLookupCode) && TransactionItemCollection.Count(x => x.ItemLookupCode == transactionItem.ItemLookupCode) == 1)
                {
                    TransactionItem_ShowItemMessage(transactionItem.Item.Message);
                }
            }
        }

        #endregion Transaction_AddToTransaction
    }
}
