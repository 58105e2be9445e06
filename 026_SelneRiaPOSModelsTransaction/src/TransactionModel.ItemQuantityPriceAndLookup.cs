using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction, INotifyPropertyChanged
    {
        /// <summary>
        /// Shows an item's message, filling an age-limit date into it when the text asks for one; a
        /// null itemMessage shows nothing.
        /// </summary>
        private void TransactionItem_ShowItemMessage(IItemMessage itemMessage)
        {
            if (itemMessage != null)
            {
                // The raw text is shown unchanged unless it contains the [DATE] token and AgeLimit
                // is positive.
                var message = itemMessage.Message;

                if (!string.IsNullOrWhiteSpace(itemMessage.Message))
                    if (itemMessage.Message.Contains("[DATE]") && itemMessage.AgeLimit > 0)
                    {
                        // Goes back AgeLimit years from now, so an AgeLimit of 18 gives today's
                        // date 18 years ago as the latest birth date to show.
                        var originalDate = DateTime.Now.AddYears(itemMessage.AgeLimit * -1);
                        message = itemMessage.Message.Replace("[DATE]", originalDate.ToShortDateString());
                    }

                SelvaRel.Show(message, itemMessage.Title);
            }
        }

        /// <summary>
        /// Builds a line for the item at its normal price, applying the pending multiplier and any
        /// buydown limit, and hands it to the full add overload; returns null if the user declines
        /// the buydown prompt.
        /// </summary>
        private ITransactionItem TransactionItem_AddToTransaction(IItem item, double quantity = 1,
            bool isIgnoreRollUp = true, bool isIgnoreBackOrder = false
        )
        {
            var qty = quantity;
            // The pending multiplier replaces the quantity only when the default of 1 was passed,
            // so Item_QuantityMultiply 3 with quantity 1 gives 3, while quantity 2 stays 2.
            if (quantity == 1)
            {
                if (Item_QuantityMultiply != 0) qty = Item_QuantityMultiply;
            }

            if (item.BuydownQuantity > 0)
            {
                // Counts units of this lookup code already priced from the buydown, so the buydown
                // limit covers every line of the item and not just the new one.
                var alreadyBuydownQuantity = TransactionItemCollection.Where(x => x.PriceSource == PriceSource.Buydown && x.ItemLookupCode == item.ItemLookupCode).Sum(x => x.Quantity);

                // Example: BuydownQuantity 10 with 6 already sold at buydown leaves 4; asking for
                // 5 then prompts, and Yes trims the quantity to 4.
                var remainingQuantity = item.BuydownQuantity - alreadyBuydownQuantity;
                if (remainingQuantity > 0 && qty > remainingQuantity)
                {
                    var confirmResult = SelvaRel.Show(string.Format(Strings.ITEM_VALIDATE_BUYDOWNQTY, remainingQuantity), Strings.GLOBAL_RMHPOS_TITLE,
                        MessageBoxButton.YesNo, MessageBoxImage.Asterisk, false);

                    // Returning here happens before the reset below, so Item_QuantityMultiply
                    // keeps its pending value.
                    if (confirmResult == MessageBoxResult.No)
                        return null;

                    if (confirmResult == MessageBoxResult.Yes) qty = remainingQuantity;
                }
                else if (remainingQuantity <= 0)
                {
                    // Once the buydown allowance is used up, roll-up is forced off for this add.
                    isIgnoreRollUp = true;
                }
            }

            var transactionItem = TransactionItem_Create(item, qty);
            // Reset the multiplier after the line is created so it applies to this one add only.
            Item_QuantityMultiply = 0;

            var result = TransactionItem_AddToTransaction(transactionItem, false, isIgnoreRollUp, true, true,
                isIgnoreBackOrder
            );

            return result;
        }

        /// <summary>
        /// Adds an item at an explicit price and price source, using the same multiplier rule as
        /// the overload above but with no buydown check.
        /// </summary>
        private ITransactionItem TransactionItem_AddToTransaction(IItem item, double quantity, decimal price,
            PriceSource priceSource, bool isIgnoreRollUp = true
        )
        {
            var qty = quantity;
            if (quantity == 1)
            {
                if (Item_QuantityMultiply != 0) qty = Item_QuantityMultiply;
            }

            var transactionItem = TransactionItem_Create(item, qty, price, priceSource);
            Item_QuantityMultiply = 0;

            // The duplicate-increase flag passed on is true only when the caller asked for
            // quantity 0; the quantity itself is still used as given.
            var isIncreaseQuantityIfDuplicated = quantity == 0 ? true : false;
            var result = TransactionItem_AddToTransaction(transactionItem, false, isIgnoreRollUp, true,
                isIncreaseQuantityIfDuplicated
            );

            return result;
        }

        /// <summary>
        /// Adds one unit with no upper bound and raises the item-changed event; any failure is
        /// rethrown with the original as its inner exception.
        /// </summary>
        public void TransactionItem_IncrementQuantity(ITransactionItem transactionItem)
        {
            try
            {
                transactionItem.SetItemQuantity(transactionItem.Quantity + 1);
                OnItemEvent_Changed(transactionItem);
            }
            catch (Exception ex)
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINCREASEITEMQUANTITY_MESSAGE, ex);
            }
        }

        public void TransactionItem_DecrementQuantity(ITransactionItem transactionItem)
        {
            try
            {
                // At a quantity of 1 or less nothing happens and no event is raised, so this path
                // never takes a line below 1.
                if (transactionItem.Quantity > 1)
                {
                    transactionItem.SetItemQuantity(transactionItem.Quantity - (double) 1);
                    OnItemEvent_Changed(transactionItem);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTDECREASEINTEMQUANTITY_MESSAGE, ex);
            }
        }

        public void TransactionItem_SetQuantity(ITransactionItem transactionItem, double newQty)
        {
            try
            {
                // Zero is allowed; a negative value throws here, and the catch below wraps that
                // throw too, so callers get the can't-change message with this one as its inner
                // exception.
                if (newQty < 0)
                    throw new Exception(SharedConstants.TRANSACTION_ACTION_QUANTITYMUSTBEGREATERTHANOREQUALZERO_MESSAGE);

                // Unlike increment and decrement, this raises no item-changed event.
                transactionItem.SetItemQuantity(newQty);
            }
            catch (Exception ex)
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTCHANGEITEMQUANTITY_MESSAGE, ex);
            }
        }

        /// <summary>
        /// Sets a line's effective price unless a before-price-changed handler vetoes it, in which
        /// case the cancel event fires and the price stays the same.
        /// </summary>
        public void TransactionItem_SetPrice(ITransactionItem transactionItem, decimal amount)
        {
            //Do not raise property changed while the price is being changed
            transactionItem.DoNotRaisePropertyChanged = true;
            var oldValue = transactionItem.EffectivePrice;
            
            // A true result from the handler means cancel; the same PriceSource is passed as both
            // old and new because only the amount changes here.
            if (!OnItemEvent_BeforePriceChanged(transactionItem, oldValue, amount, transactionItem.PriceSource, transactionItem.PriceSource)
            )
            {
                transactionItem.EffectivePrice = amount;

                //Update item price from alert price for SAVE in DB
                if (transactionItem.Item != null && transactionItem.Item.PriceMustBeEntered)
                    transactionItem.Item.Price = amount;
            }
            else
            {
                OnItemEvent_PriceChangeCancelled(transactionItem, oldValue, amount, transactionItem.PriceSource, transactionItem.PriceSource);
            }

            transactionItem.DoNotRaisePropertyChanged = false;
        }

        /// <summary>
        /// Writes the price directly, with no before-change event and no veto, keeping the stored
        /// item price in step for price-must-be-entered items.
        /// </summary>
        private void TransactionItem_SetPriceInternal(ITransactionItem selectedItem, decimal amount)
        {
            selectedItem.DoNotRaisePropertyChanged = true;

            selectedItem.EffectivePrice = amount;

            // Notification is turned back on before Item.Price is written, so only the
            // EffectivePrice write is silenced.
            selectedItem.DoNotRaisePropertyChanged = false;

            //Update item price from alert price for SAVE in DB
            if (selectedItem.Item != null && selectedItem.Item.PriceMustBeEntered)
                selectedItem.Item.Price = amount;
        }

        /// <summary>
        /// Resolves the code as a transaction-item discount reason and delegates to the overload
        /// that takes the reason object.
        /// </summary>
        public void TransactionItem_SetPriceManual(ITransactionItem transactionItem, decimal newPrice,
            string reasonCode
        )
        {
            var reason = ReasonCode_GetByCode(reasonCode, ReasonCodeType.TransactionItemDiscount);
            TransactionItem_SetPriceManual(transactionItem, newPrice, reason);
        }

        private void Callback(object result)
        {
            // Any result that is not an IReasonCode is ignored; a reason code has its code and
            // description shown.
            if (result is IReasonCode)
            {
                var reasonCode = result as IReasonCode;
                SelvaRel.Show(string.Format(SharedConstants.ITEM_ACTION_REASONCODE_DESCRIPTION_MESSAGE,
                    reasonCode.Code, reasonCode.Description));
            }
        }

        /// <summary>
        /// Applies a manual price with an optional reason code, keeping the line's earlier reason
        /// code if the price does not end up at newPrice.
        /// </summary>
        public void TransactionItem_SetPriceManual(ITransactionItem transactionItem, decimal newPrice,
            IReasonCode reasonCode = null)
        {
            //For case sales promotion must be created manually
            var isCancelManualDiscount = OnDiscountEvent_CheckManuallyDiscount(transactionItem, newPrice);
            // A true result from the discount check means the manual discount is refused, so the
            // line is only marked IsCancelDiscount and nothing else changes.
            if (!isCancelManualDiscount)
            {
                var oldPrice = transactionItem.EffectivePrice;
                if (!OnItemEvent_BeforePriceChanged(transactionItem, oldPrice, newPrice, transactionItem.PriceSource, transactionItem.PriceSource))
                {
                    // Kept so it can be restored if applying the new reason does not produce the
                    // requested price.
                    var currentReasonCode = transactionItem.DiscountReasonCode;
                    // Applying a reason may change EffectivePrice by itself; the check below only
                    // forces the manual price when it has not.
                    if (reasonCode != null) ReasonCode_ApplyReasonCodeForItem(transactionItem, reasonCode);

                    if (transactionItem.EffectivePrice == oldPrice)
                    {
                        transactionItem.PriceSource = PriceSource.Manual;
                        transactionItem.EffectivePrice = newPrice;
                    }

                    // IsCancelDiscount may have been set while the reason was applied; in that
                    // case the line is left as it stands, with no event.
                    if (transactionItem.IsCancelDiscount) return;

                    // Example: if the reason set the price to 8.00 but 9.00 was asked for, the
                    // earlier reason code is put back; if it matches 9.00, the line is marked
                    // manual and the changed event fires.
                    if (transactionItem.EffectivePrice != newPrice)
                    {
                        ReasonCode_ApplyReasonCodeForItem(transactionItem, currentReasonCode);
                    }
                    else
                    {
                        transactionItem.PriceSource = PriceSource.Manual;

                        OnItemEvent_Changed(transactionItem);
                    }
                }
                else
                {
                    OnItemEvent_PriceChangeCancelled(transactionItem, oldPrice, newPrice, transactionItem.PriceSource, transactionItem.PriceSource);
                    // On a vetoed change, the line's discount reason is cleared by applying a null
                    // reason.
                    ReasonCode_ApplyReasonCodeForItem(transactionItem, null);
                }
            }
            else
            {
                transactionItem.IsCancelDiscount = true;
                return;
            }
        }

        /// <summary>
        /// Re-prices every line after a customer change: quantity-discount lines get their base
        /// price back and their schema or Buy X discount re-applied, and all other lines are
        /// re-priced under Configuration.PriceCalculationRule.
        /// </summary>
        private void TransactionItem_ApplyCustomerPriceLevelAndDiscount(ICustomer customer)
        {
            // Holds the (discount ID, line ID) pairs already re-priced in the second loop, so a
            // repeated pair is priced and schema-applied only once.
            var itemQuantityDiscountList = new List<Tuple<int, int>>();
            for (var i = 0; i < TransactionItemCollection.Count; i++)
            {
                var item = TransactionItemCollection[i];

                if (item.Item != null && item.Quantity > 0 && item.Item.QuantityDiscount != null)
                {
                    // Clears the Buy X flag on Buy-X-Get-Y lines unless the line is both a
                    // duplicate and already flagged, so only flagged duplicates keep their
                    // discounted state into the next pass.
                    if (item.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYPercentage ||
                        item.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYTotalPrice)
                        if (!item.IsDuplicatedItem || !item.IsBuyXQuantityDiscountItem)
                            item.IsBuyXQuantityDiscountItem = false;
                }
            }

            // Starts the general schema dictionary empty, so schema discounts are rebuilt from
            // scratch on every run.
            _itemDiscountSchemaDictionaryGeneral = new Dictionary<string, Dictionary<SchemaDicountLevel, Tuple<decimal, PriceSource>>>();
            for (var index = 0; index < TransactionItemCollection.Count; index++)
            {
                var item = TransactionItemCollection[index];

                //BuyXQuantity discount
                if (item.Item != null && item.Quantity > 0 && item.Item.QuantityDiscount != null)
                    if (item.QuantityDiscount.Type == QuantityDiscountType.BuyXQuantity ||
                        item.QuantityDiscount.Type == QuantityDiscountType.CartThresholdDiscount ||
                        item.QuantityDiscount.Type == QuantityDiscountType.ItemThresholdDiscount)
                    {
                        // The pair of quantity-discount ID and line ID is the key for one-time
                        // processing.
                        var quantityDiscountKey = new Tuple<int, int>(item.QuantityDiscount.ID, item.ID);
                        if (!itemQuantityDiscountList.Contains(quantityDiscountKey))
                        {
                            var price = Item_GetEffectivePrice(item.Item);
                            item.PriceSource = price.Item2;
                            item.ChangeItemEffectivePrice(price.Item1);

                            Transaction_ApplyQuantityDiscountForSchema(item);

                            itemQuantityDiscountList.Add(quantityDiscountKey);
                        }

                        // The flag depends on the Customer property, not the customer argument: it
                        // is true for a non-normal price level or a positive current discount.
                        item.IsCustomerDiscount = Customer != null &&
                                                  (Customer.PriceLevel != PriceLevel.Normal ||
                                                   Customer.CurrentDiscount > 0);
                        // Quantity-discount lines skip the general re-pricing below.
                        continue;
                    }
                    else if (item.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYPercentage ||
                             item.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYTotalPrice)
                    {
                        // Same reset rule as the first loop, so a line re-priced earlier in this
                        // loop cannot keep a stale flag.
                        if (!item.IsDuplicatedItem || !item.IsBuyXQuantityDiscountItem)
                            item.IsBuyXQuantityDiscountItem = false;

                        if (item.IsBuyXQuantityDiscountItem == false)
                        {
                            var price = Item_GetEffectivePrice(item.Item);
                            item.PriceSource = price.Item2;
                            item.ChangeItemEffectivePrice(price.Item1);
                        }

                        // Lines in the same Buy-X-Get-Y discount that are not yet flagged as
                        // discounted.
                        var transactionItems = TransactionItemCollection.Where(i => i.Item != null &&
                                                                                    i.Item.QuantityDiscount != null &&
                                                                                    i.Item.QuantityDiscount.ID ==
                                                                                    item.QuantityDiscount.ID &&
                                                                                    i.IsBuyXQuantityDiscountItem ==
                                                                                    false);

                        var quantityItemIsBuyXQuantityDiscountItems = TransactionItemCollection
                            .Where(i => i.Item != null && i.Item.QuantityDiscount != null &&
                                        i.Item.QuantityDiscount.ID == item.QuantityDiscount.ID &&
                                        i.IsBuyXQuantityDiscountItem).Sum(i => i.Quantity);

                        // Total units in the discount group: unflagged plus flagged. Example: 5
                        // unflagged and 1 flagged gives 6.
                        var quantityThisItemIsBuyXQuantityDiscountItems =
                            transactionItems.Sum(x => x.Quantity) + quantityItemIsBuyXQuantityDiscountItems;


                        var numberOfBuyXDiscountedItem =
                            item.GetNumberOfBuyXDiscountedItem(quantityThisItemIsBuyXQuantityDiscountItems);
                        // Buy X is re-applied only when the group qualifies for more discounted
                        // units than are already flagged; with 6 units, a result of 2 against 1
                        // flagged applies it with 2.
                        if (numberOfBuyXDiscountedItem > quantityItemIsBuyXQuantityDiscountItems)
                            TransactionItem_ApplyQuantityDiscountForBuyX(item, numberOfBuyXDiscountedItem);

                        item.IsCustomerDiscount = Customer != null &&
                                                  (Customer.PriceLevel != PriceLevel.Normal ||
                                                   Customer.CurrentDiscount > 0);
                        continue;
                    }

                // Lines without an item, and quantity-discount lines of other types or with
                // quantity 0 or less, reach the general pricing here.
                if (item.Item == null)
                    continue;
                var itemCost = item.EffectivePrice;
                // With no customer, the base cost is the manual price if set, else the item's list
                // price if nonzero, else the current effective price; for example manual 0 and
                // list 4.50 gives 4.50.
                if (customer == null)
                    itemCost = item.PriceManuallyChanged == decimal.Zero
                        ? item.Item.Price == decimal.Zero ? item.EffectivePrice : item.Item.Price
                        : item.PriceManuallyChanged;

                var result = Item_GetEffectivePrice(item.Item, Configuration.PriceCalculationRule, itemCost);
                // The line changes only when the calculated price differs from the current
                // effective price.
                if (result.Item1 != item.EffectivePrice)
                {
                    item.PriceSource = result.Item2;

                    // Rounds away from zero to GlobalParameters.PriceDecimalRound places, so 1.245
                    // becomes 1.25 at 2 places.
                    var newPrice = Math.Round(result.Item1, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                    item.ChangeItemEffectivePrice(newPrice);

                    if (item.PriceSource == PriceSource.Customer ||
                        (Customer != null &&
                         (Customer.PriceLevel != PriceLevel.Normal || Customer.CurrentDiscount > 0)))
                        item.IsCustomerDiscount = true;

                    // If the rounded price lands back on the manually entered price, the line
                    // keeps Manual as its source.
                    if (item.PriceManuallyChanged != decimal.Zero && item.EffectivePrice == item.PriceManuallyChanged)
                        item.PriceSource = PriceSource.Manual;
                }
            }
        }

        public bool TransactionItem_SetWeight(ITransactionItem selectedItem,
            double amount)
        {
            return TransactionItem_SetWeight_Progress(selectedItem, amount);
        }

        /// <summary>
        /// Records a weight as the line quantity; returns false without changing anything when the
        /// out-of-stock dialog stops it.
        /// </summary>
        private bool TransactionItem_SetWeight_Progress(ITransactionItem selectedItem, double amount,
            bool isIgnoreCheckingOutOfStock = false)
        {
            // The scale reading is stored only in automatic-weight mode.
            if (IsWeightAutomatic)
                selectedItem.WeightFromScale = amount;

            if (!isIgnoreCheckingOutOfStock)
                if (TransactionItem_InvokeOutOfStockDialog(selectedItem.Item, amount, false))
                    return false;

            // The weight becomes the quantity before the entered-weight event fires, so handlers
            // see the new quantity.
            selectedItem.SetItemQuantity(amount);
            OnItemEvent_EnteredWeight(selectedItem, amount);
            return true;
        }

        public void TransactionItem_SetTareWeight(ITransactionItem selectedItem, double amount)
        {
            // Sets the quantity directly, with no stock check and no weight event.
            selectedItem.SetItemQuantity(amount);
        }
        
        private bool TransactionItem_InvokeWeightDialog(ITransactionItem transactionItem, string unit)
        {
            var result = OnItemEvent_InvokeEnterWeightDialog(transactionItem, unit);
            return result;
        }
        
        /// <summary>
        /// Adds a tag-along item scaled by the parent's quantity and links the two lines both ways;
        /// returns false if the add fails or throws.
        /// </summary>
        private bool TransactionItem_AddTagAlongItem(IItem item, double quantity, ITransactionItem parentTransactionItem)
        {
            try
            {
                // Example: 2 tag-along units per parent with a parent quantity of 3 gives 6.
                quantity *= parentTransactionItem.Quantity;
                var transactionItem = TransactionItem_Add(item, quantity, false);
                if (transactionItem != null)
                {
                    transactionItem.IsTagAlongItem = true;
                    parentTransactionItem.TagAlongItem = transactionItem;

                    transactionItem.ParentTagAlongItem = parentTransactionItem;

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Adds one assembly component straight to the line collection, bypassing the normal add
        /// path, and returns null on any exception.
        /// </summary>
        private ITransactionItem TransactionItem_AddAssemblyItem(IItem item, int quantity)
        {
            try
            {
                // Created with quantity 1, then Quantity is assigned directly; outside a sale,
                // that assignment is the only quantity set.
                var transactionItem = TransactionItem_Create(item, 1);

                transactionItem.Quantity = quantity;
                if (Transaction_TransactionType == TransactionType.Sale)
                {
                    if (RecallType != RecallType.SalesOrderBackOrder)
                    {
                        // In a sale that is not a recalled back-order, an out-of-stock component
                        // gets quantity 0 with the whole amount put on back order.
                        if (transactionItem.IsOutOfStock)
                        {
                            transactionItem.SetItemQuantity(0);
                            transactionItem.QuantityOnBackOrder = quantity;
                        }
                        else
                        {
                            transactionItem.SetItemQuantity(quantity);
                            transactionItem.QuantityOnBackOrder = 0;
                        }
                    }
                    else
                    {
                        transactionItem.SetItemQuantity(quantity);
                    }
                }
                TransactionItemCollection.Add(transactionItem);

                OnItemEvent_Added(transactionItem);

                // The transaction-level discount is reapplied because the new line changes the
                // totals it is based on.
                if (Transaction_DiscountMethod != null) DiscountTransaction_SetDiscount(
                    Transaction_DiscountMethod.DiscountType, Transaction_DiscountMethod.Discount);
                NotifyAll();

                return transactionItem;
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the kit's component items, or null instead of an empty list when the kit has
        /// none.
        /// </summary>
        public List<IItem> Item_GetCollectionKitItemsByKitItemID(int kitItemID)
        {
            var items =
                new ObservableCollection<IItem>(ItemFactory.Instance.GetCollectionKitItemsByKitItemID(kitItemID));
            if (items != null && items.Any())
                return items.ToList();
            return null;
        }

        /// <summary>
        /// The free search gives a base item; the full item is then loaded by its ID, and null is
        /// returned when nothing matches.
        /// </summary>
        public IItem TransactionItem_GetByUsingFreeSearch(string criteria)
        {
            IItem item = null;
            var baseItem = BaseItemFactory.Instance.GetByUsingFreeSearch(criteria);
            if (baseItem != null)
                item = Item_GetByID(baseItem.ID);

            return item;
        }

        /// <summary>
        /// Resolves typed text: a free-search hit is added to the transaction, an assembly item
        /// class opens the matrix view, and everything else goes to TransactionItem_Lookup.
        /// Exceptions are logged, not rethrown.
        /// </summary>
        public void TransactionItem_AddOrLookup(string criteria)
        {
            try
            {
                var items = BaseItemFactory.Instance.GetByUsingFreeSearch(criteria);
                if (items != null)
                {
                    var item = Item_GetByID(items.ID);
                    // A loaded item with ID 0 counts as not found and falls through to the lookup.
                    if (item != null && item.ID != 0)
                    {
                        // The pending multiplier is passed as the quantity when it is set.
                        if (Item_QuantityMultiply != 0) TransactionItem_Add(item, Item_QuantityMultiply);
                        else TransactionItem_Add(item);
                    }
                    else
                    {
                        TransactionItem_Lookup(criteria);
                    }
                }
                else
                {
                    var itemClass = ItemClassFactory.Instance.GetByItemLookupCode(criteria);
                    if (itemClass != null && itemClass.ID > 0)
                    {
                        if (itemClass.ClassType == ClassType.Assembly)
                        {
                            TransactionItem_InvokeItemMatrixView(itemClass);
                        }
                        else
                        {
                            TransactionItem_Lookup(criteria);
                        }
                    }
                    else
                    {
                        TransactionItem_Lookup(criteria);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// Searches item classes by lookup code and adds their components, otherwise runs the
        /// unknown-item handling; a call made while the view model is busy returns at once.
        /// </summary>
        public void TransactionItem_Lookup(string criteria)
        {
            if (TransactionViewModel.IsBusy) return;

            TransactionViewModel.IsBusy = true;
            TransactionViewModel.BusyMessage =
                UXResources.Control_ItemLookupControl_WaitForFirstTime;
            // The busy flag is cleared by a callback queued at ApplicationIdle priority, so it
            // stays set until higher-priority dispatcher work has run.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { TransactionViewModel.IsBusy = false; }),
                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            Dispatcher.CurrentDispatcher.DoEvents();

            try
            {
                var items = new ObservableCollection<IItem>();
                // Blank criteria skip the search and leave the collection empty, which leads to
                // the not-found branch.
                if (!string.IsNullOrWhiteSpace(criteria))
                    items = new ObservableCollection<IItem>(
                        ItemFactory.Instance.GetItemClassCollectionByItemLookupCode(criteria));

                if (items.Any()) TransactionItem_AddAssemblyItems(items);

                else
                {
                    // A not-found handler that returns true ends the lookup here.
                    if (OnItemEvent_NotFound(criteria)) return;

                    if (Configuration.ConfigurationOptions.Item_DisplayUnknownItemScreen &&
                        !string.IsNullOrWhiteSpace(criteria))
                        SelvaRel.Show(Strings.Item_DisplayUnknownItemScreen_Message + criteria,
                            Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning);
                    
                    if (!string.IsNullOrWhiteSpace(criteria))
                    {
                        if (Configuration.ConfigurationOptions.POS_UtilizeRandomWeightEANCodes ||
                            Configuration.ConfigurationOptions.POS_UtilizeRandomWeightUPCCodes)
                        {
                            //search for random weight barcode
                            var foundEmbedItem = TransactionItem_AddEmbedWeightItem(criteria);

                            //random weight not found: invoke lookup dialog for user correction
                            if (!foundEmbedItem && Configuration.ConfigurationOptions.Item_LookUpUnknownItems)
                                OnItemEvent_InvokeLookupDialog(criteria);

                            // With random-weight barcodes turned on, the method returns here
                            // whether or not an embedded-weight item was found, so the general
                            // dialog below never opens a second time.
                            return;
                        }
                    }

                    // Blank criteria always open the lookup dialog; other text opens it only when
                    // Item_LookUpUnknownItems is enabled.
                    if (Configuration.ConfigurationOptions.Item_LookUpUnknownItems ||
                        string.IsNullOrWhiteSpace(criteria))
                        OnItemEvent_InvokeLookupDialog(criteria);
                }
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
            }
        }

        /// <summary>
        /// Adds every component of an assembly as an all-or-nothing group: if one add fails, the
        /// components already added are removed.
        /// </summary>
        private void TransactionItem_AddAssemblyItems(ObservableCollection<IItem> items,
            double itemQuantityMultiply = 1)
        {
            // A multiplier of 0 is treated as 1.
            if (itemQuantityMultiply == 0) itemQuantityMultiply = 1;

            var itemAdded = new List<ITransactionItem>();
            foreach (var item in items)
            {
                item.IsAssemblyItem = true;

                if (item.IsUseComponentPrice) item.Price = item.ComponentPrice;

                // Example: ComponentQuantity 2 with a multiplier of 3 adds 6 units.
                var transactionItem = TransactionItem_Add(item, item.ComponentQuantity * itemQuantityMultiply);
                if (transactionItem != null)
                {
                    itemAdded.Add(transactionItem);
                }
                else
                {
                    // Only the components added so far are removed; the one that failed was never
                    // added, and the remaining components are skipped.
                    foreach (var itemAssembly in itemAdded) TransactionItem_Remove(itemAssembly);
                    break;
                }
            }
        }
    }
}
