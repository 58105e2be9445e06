/*
 * Duplicates, clones and splits transaction lines, builds the discounted second line of a buy-X
 * quantity discount, and reverts a line to its standard price. It also wraps item lookups and
 * saves through ItemFactory, and composes the multi-line "additional description" shown under a
 * line. Duplication checks stock, then calls TransactionItem_Clone, which calls
 * TransactionItem_Clone_Process, and then adds the copy through TransactionItem_AddToTransaction;
 * splitting clones the same way. TransactionViewModel.IsBusy acts as a shared re-entry guard, and
 * _isOnDuplicatingProcess is raised only while a duplicate is being added. The three
 * Item_GetAdditionalDescription overloads gather fields from a transaction line, an order entry or
 * a purchase-history entry and all pass them to GetItemDescription.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core;
using SelneRia.POS.Core.Helpers;


#pragma warning disable 1591

namespace SelneRia.POS.Models.Transaction
{

    public partial class TransactionModel : BaseModel, ITransaction
    {
        #region Methods

        /// <summary>
        /// Builds the quantity-discount companion line: it clones the source, flags the clone, sets
        /// its quantity, overrides the price levels with the discount tier's prices, reprices using
        /// discountPrice, stamps the price source and returns whatever
        /// TransactionItem_UpdateSalesTax returns.
        /// </summary>
        private ITransactionItem TransactionItem_CreateNewForBuyXGetYForZ(ITransactionItem transactionItem, decimal discountPrice, double discountedQuantity)
        {
            IItem item = transactionItem.Item;

            // Passing true skips the VAT re-tax block in TransactionItem_Clone_Process, so the
            // clone's price and tax are not reset there before the discount price is applied
            // below.
            ITransactionItem cloneTransactionItem = TransactionItem_Clone(transactionItem, true);
            cloneTransactionItem.IsBuyXQuantityDiscountItem = true;
            cloneTransactionItem.SetItemQuantity(discountedQuantity, true);

            // A zero second-tier price is treated as unset, and the clone keeps its copied level
            // price. For example, Price2A 0 and Price2B 8.50 leave PriceA unchanged and set PriceB
            // to 8.50.
            if (item.QuantityDiscount.Price2A != 0)
                cloneTransactionItem.Item.PriceA = item.QuantityDiscount.Price2A;

            if (item.QuantityDiscount.Price2B != 0)
                cloneTransactionItem.Item.PriceB = item.QuantityDiscount.Price2B;

            if (item.QuantityDiscount.Price2C != 0)
                cloneTransactionItem.Item.PriceC = item.QuantityDiscount.Price2C;

            // Only Item1, the effective price, is used; the computed source in Item2 is ignored
            // because the source is set explicitly to ItemQuantityDiscount on the next lines.
            var priceInfo = Item_GetEffectivePrice(cloneTransactionItem.Item, PriceCalculationRule.None, discountPrice);
            cloneTransactionItem.ChangeItemEffectivePrice(priceInfo.Item1);
            cloneTransactionItem.PriceSource = PriceSource.ItemQuantityDiscount;
            return TransactionItem_UpdateSalesTax(cloneTransactionItem);
        }

        /// <summary>
        /// Recomputes the item's standard price with no rule and no discount price, takes both the
        /// price and its source from the result, and clears the discount reason code. The cleared
        /// code also means GetItemDescription no longer prints a discount line for it. Sales tax is
        /// then refreshed, and its return value is not used.
        /// </summary>
        public void TransactionItem_RevertChanges(ITransactionItem transactionItem)
        {
            var priceInfo = Item_GetEffectivePrice(transactionItem.Item, PriceCalculationRule.None);
            transactionItem.ChangeItemEffectivePrice(priceInfo.Item1);
            transactionItem.PriceSource = priceInfo.Item2;
            transactionItem.DiscountReasonCode = null;
            TransactionItem_UpdateSalesTax(transactionItem);
        }

        public void TransactionItem_Duplicate(ITransactionItem transactionItem)
        {
            // A handler of the duplicate event can take over the action by returning true; this
            // check runs before the busy check, so nothing else happens and IsBusy is never set.
            if (OnItemEvent_ActionDuplicate(transactionItem))
            {
                return;
            }

            // IsBusy is the re-entry guard; while another operation runs, the request is dropped
            // silently.
            if (TransactionViewModel.IsBusy)
            {
                return;
            }

            TransactionViewModel.IsBusy = true;

            try
            {
                // With item roll-up on, the duplicate is always one unit, so a line of 5 yields a
                // new quantity of 1. Otherwise it copies the full quantity, so a line of 5 yields
                // another 5.
                double quantityToDuplcate = Preference_ItemRollUp
                    ? 1
                    : transactionItem.Quantity;

                // Refreshes are deferred until this block is disposed, which also happens on each
                // early return inside it.
                using (DeferRefresh())
                {
                    // In recall back-order mode, the back-order prompt is used; a false result
                    // (the operator declined) aborts. Otherwise the regular out-of-stock dialog
                    // aborts when it returns true.
                    if (Transaction_IsRecbraneNiader && this.Transaction_TransactionType == TransactionType.BackOrder)
                    {
                        if (!this.Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(transactionItem))
                        {
                            TransactionViewModel.IsBusy = false;
                            return;
                        }
                    }
                    else if (TransactionItem_InvokeOutOfStockDialog(transactionItem.Item, quantityToDuplcate, false))
                    {
                        TransactionViewModel.IsBusy = false;
                        return;
                    }

                    // The clone is null for gift cards and quantity-discount lines; such lines are
                    // never duplicated, and the Duplicated event is not raised.
                    ITransactionItem cloneTransactionItem = TransactionItem_Clone(transactionItem);
                    if (cloneTransactionItem == null)
                    {
                        TransactionViewModel.IsBusy = false;
                        return;
                    }

                    // Overwrites the quantity copied from the source with the amount chosen above.
                    cloneTransactionItem.Quantity = quantityToDuplcate;

                    // A clone with zero quantity and zero back-order quantity is not added, but
                    // OnItemEvent_Duplicated below still fires for it.
                    if ((cloneTransactionItem.Quantity != 0) || (cloneTransactionItem.QuantityOnBackOrder != 0))
                    {
                        // The flag is raised only for the span of the add, so code reached from
                        // TransactionItem_AddToTransaction can tell a duplicate apart from an
                        // ordinary add.
                        _isOnDuplicatingProcess = true;
                        // Serial and sold-voucher lines drop the copied serial and voucher, so the
                        // new line does not carry the source line's numbers, and they use a
                        // different set of add flags.
                        if ((cloneTransactionItem.Item.ItemType == ItemType.Serial) || (cloneTransactionItem.Item.ItemType == ItemType.VoucherSold))
                        {
                            cloneTransactionItem.Serial = null;
                            cloneTransactionItem.Voucher = null;
                            TransactionItem_AddToTransaction(cloneTransactionItem, false, true, true);
                        }
                        else
                        {
                            TransactionItem_AddToTransaction(cloneTransactionItem);
                        }
                        _isOnDuplicatingProcess = false;
                    }




                    OnItemEvent_Duplicated(cloneTransactionItem);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clears the busy flag on every exit path, including the early returns and
                // exceptions above.
                TransactionViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Duplicate the transaction item
        /// </summary>
        /// <param name="itemLookupCode">item lookup code</param>
        public void TransactionItem_Duplicate(string itemLookupCode)
        {
            if (TransactionViewModel.IsBusy)
            {
                return;
            }

            // When several lines share the lookup code, only the first one in collection order is
            // duplicated; no match does nothing.
            var item = TransactionItemCollection.FirstOrDefault(x => x.Item.ItemLookupCode == itemLookupCode);
            if (item == null)
            {
                return;
            }

            this.TransactionItem_Duplicate(item);
        }

        /// <summary>
        /// Gift cards and buy-X quantity-discount lines cannot be cloned and return null; callers
        /// must handle that null. Otherwise a new line is copied from the source, and then the
        /// fields tied to the source's order state, pricing tier, tax and kit contents are reset or
        /// rebuilt.
        /// </summary>
        private ITransactionItem TransactionItem_Clone_Process(ITransactionItem transactionItem, bool ignoreTaxChangeValidation = false)
        {
            if (transactionItem.Item.ItemType == ItemType.GiftCard)
            {
                return null;
            }

            if (transactionItem.IsBuyXQuantityDiscountItem || transactionItem.IsBuyXQuantityDiscountPackItem)
            {
                return null;
            }

            var item = this.TransactionItem_Create();

            // Change notifications are suppressed on both lines while fields are copied and reset;
            // they are switched back on and raised together at the end.
            transactionItem.DoNotRaisePropertyChanged = true;
            item.DoNotRaisePropertyChanged = true;

            item.CopyFrom(transactionItem);
            item.Description = transactionItem.Description;// 确保设置跟原项目一致
            item.IsDuplicatedItem = true;

            item.EffectivePrice = transactionItem.EffectivePrice;

            // Pickup, back-order and on-order quantities and the order entry ID are zeroed, so the
            // copy is not linked to the source's order entry or fulfilment state.
            item.PickUpQuantity = 0;

            // The clone gets the Item returned by Clone(), and its SyncGuid is set from the source
            // item's GetSyncGuid().
            item.Item = transactionItem.Item.Clone();
            item.Item.SyncGuid = transactionItem.Item.GetSyncGuid();

            item.QuantityOnBackOrder = 0;
            item.QuantityOnOrder = 0;

            item.OrderEntryID = 0;

            // Only back-order transactions keep the source's back-order quantity on the copy.
            if (this.Transaction_TransactionType == TransactionType.BackOrder)
            {
                item.QuantityOnBackOrder = transactionItem.QuantityOnBackOrder;
            }

            // If CopyFrom carried over the key, the clone gets a new key, so the two lines have
            // different keys.
            if (transactionItem.Key == item.Key)
            {
                item.Key = GetCurrentKey();
            }

            // With a schema discount, the clone starts again at level 0 and at the line's base
            // Price rather than its discounted effective price. For example, Price 10 with an
            // effective price of 8 sets the clone to 10. Quantity-discount items get the same
            // price reset below.
            if (transactionItem.Item != null && transactionItem.Item.SchemaDiscount != null)
            {
                item.CurrentSchemaDicountLevel = SchemaDicountLevel.Level0;
                item.EffectivePrice = transactionItem.Price;
            }

            if (transactionItem.Item != null && transactionItem.Item.QuantityDiscount != null)
            {
                item.EffectivePrice = transactionItem.Price;
            }


            // A buydown price is kept only while buydown lines for this lookup code have not yet
            // reached the buydown quantity. For example, with BuydownQuantity 3 and existing
            // buydown lines totalling 3, the clone is repriced to the standard price and source;
            // with a total of 2 it keeps the copied buydown price. The clone is not in the
            // collection yet, so it is not counted.
            if (item.PriceSource == PriceSource.Buydown)
            {
                if (transactionItem.Item.BuydownPrice > 0 && transactionItem.Item.BuydownQuantity > 0)
                {
                    if (TransactionItemCollection.Where(x => x.PriceSource == PriceSource.Buydown && x.ItemLookupCode == transactionItem.Item.ItemLookupCode).Sum(x => x.Quantity) >= transactionItem.Item.BuydownQuantity)
                    {
                        var PriceInfo = this.Item_GetEffectivePrice(transactionItem.Item);
                        item.EffectivePrice = PriceInfo.Item1;
                        item.PriceSource = PriceInfo.Item2;
                    }
                }
            }
            else
            {
                // For every other price source, the source's unrounded effective price value is
                // copied across.
                decimal effectivePrice_WithoutRounding = transactionItem.Get_EffectivePrice_WithoutRounding();
                item.Set_EffectivePrice_WithoutRounding(effectivePrice_WithoutRounding);
            }

            // Builds a new tax collection with a new TransactionSalesTax per source entry, so the
            // clone's tax lines are separate objects; Amount and TaxableAmount are set after
            // CopyFrom.
            item.TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();

            foreach (var tax in transactionItem.TransactionSalesTaxCollection)
            {
                ITransactionSalesTax newTax = new TransactionSalesTax();
                newTax.CopyFrom(tax);
                newTax.Amount = tax.Amount;
                newTax.TaxableAmount = tax.TaxableAmount;
                item.TransactionSalesTaxCollection.Add(newTax);
            }

            item.Description = transactionItem.Description;

            // A clone is never flagged as a recall-order item, even when its source was.
            item.IsRecallOrderItem = false;

            // Carry over kit items

            if (item.Item.ItemType == ItemType.Kit && item.KitItems == null)
            {
                // A kit with no copied components loads them by kit ID; when none are found it
                // gets an empty list rather than null.
                List<IItem> kitItems = this.Item_GetCollectionKitItemsByKitItemID(item.Item.ID);
                if (kitItems != null && kitItems.Any())
                {
                    item.KitItems = kitItems;
                }
                else
                {
                    item.KitItems = new List<IItem>();
                }
            }



            // Under VAT this block runs only when the price differs from the item price,
            // validation is not skipped, the item has a tax ID, and the line's tax is missing or
            // is not that tax. It resets the base price and reapplies the item's tax. Then, for
            // any price source other than Item, whatever the exemption, it restores the source's
            // price and source. Example: item price 10 and a line at 9 from another source with a
            // changed tax gives a clone back on the item's tax, still priced at 9.
            if (item.TaxSystem == TaxSystem.VAT)
            {
                if (item.EffectivePrice != item.Item.Price)
                {
                    if (!ignoreTaxChangeValidation)
                    {
                        if (item.Item.TaxID != 0)
                        {
                            if (item.ItemTax == null || item.ItemTax.ID != item.Item.TaxID)
                            {
                                item.ChangeBasePriceVAT(item.Item.Price);
                                var itemTax = ItemTaxFactory.Instance.GetByID(item.Item.TaxID);
                                ItemTax_ApplyItemTaxForItem(item, itemTax, true);
                                ItemTax_ApplyItemTaxForItem(item, null, false, true);

                                if ((item.IsExemptTax && item.PriceSource != PriceSource.Item) || (!item.IsExemptTax && item.PriceSource != PriceSource.Item))
                                {
                                    // IsExemptTax is forced to true only while the price is
                                    // changed, and is then set to the source line's exemption
                                    // value.
                                    bool wasExemptTax = transactionItem.IsExemptTax;
                                    item.IsExemptTax = true;
                                    item.ChangeItemEffectivePrice(transactionItem.Price);
                                    item.PriceSource = transactionItem.PriceSource;
                                    item.IsExemptTax = wasExemptTax;
                                }
                            }
                        }
                    }
                }
            }

            // Notifications are re-enabled on both lines, and NotifyAll raises the changes held
            // back during copying for the clone only.
            item.DoNotRaisePropertyChanged = false;
            transactionItem.DoNotRaisePropertyChanged = false;
            item.NotifyAll(); // Trigger the property changes suppressed by the DoNotRaisePropertyChanged flag

            return item;
        }
        /// <summary>
        /// This overload keeps the VAT tax validation in TransactionItem_Clone_Process turned on.
        /// </summary>
        public ITransactionItem TransactionItem_Clone(ITransactionItem transactionItem)
        {
            return TransactionItem_Clone_Process(transactionItem);
        }

        public ITransactionItem TransactionItem_Clone(ITransactionItem transactionItem, bool ignoreTaxChangeValidation)
        {
            return TransactionItem_Clone_Process(transactionItem, ignoreTaxChangeValidation);
        }

        /// <summary>
        /// Returns true only when at least one extra line was created; a rejected split, or a list
        /// with a single quantity, returns false.
        /// </summary>
        public bool TransactionItem_Split(ITransactionItem transactionItem, List<double> quantities)
        {
            return this.TransactionItem_SplitQuantity(transactionItem, quantities).Count > 1;
        }

        /// <summary>
        /// Returns the original line first, followed by any new lines. Serial, sold-voucher,
        /// gift-card and quantity-discount lines are returned unsplit, as is a line whose
        /// quantities do not sum exactly to its quantity. Example: quantity 5 with [2, 3] sets the
        /// original to 2 and adds one clone of 3; [2, 2] sums to 4 and changes nothing.
        /// </summary>
        public List<ITransactionItem> TransactionItem_SplitQuantity(ITransactionItem transactionItem, List<double> quantities)
        {
            List<ITransactionItem> transactionItems = new List<ITransactionItem>();
            transactionItems.Add(transactionItem);
            if ((transactionItem.Item.ItemType == ItemType.Serial)
                || (transactionItem.Item.ItemType == ItemType.VoucherSold)
                || (transactionItem.Item.ItemType == ItemType.GiftCard)
                || transactionItem.IsBuyXQuantityDiscountItem
                || transactionItem.IsBuyXQuantityDiscountPackItem)
            {
                return transactionItems;
            }

            if (quantities.Sum() != transactionItem.Quantity)
            {
                return transactionItems;
            }

            // The original is reduced to the first part before cloning, so each clone copies from
            // the reduced line and then overwrites its own quantity.
            transactionItem.Quantity = quantities[0];

            for (int i = 1; i < quantities.Count; i++)
            {
                // The type checks above exclude the cases where cloning returns null.
                ITransactionItem cloneTransactionItem = TransactionItem_Clone(transactionItem);
                transactionItems.Add(cloneTransactionItem);
                cloneTransactionItem.Quantity = quantities[i];
                // Each part is added and announced on its own, so listeners see one Added event
                // per new line.
                TransactionItem_AddToTransaction(cloneTransactionItem, true, true, false, true);
                OnItemEvent_Added(cloneTransactionItem);
            }

            return transactionItems;
        }

        /// <summary>
        /// Loads the full item by ID; the overload below passes true to read through the cache
        /// vault.
        /// </summary>
        public IItem Item_GetByID(int id)
        {
            return ItemFactory.Instance.GetFullByID(id);
        }

        public IItem Item_GetByIDFromCacheVault(int id)
        {
            // to get cache from vault
            return ItemFactory.Instance.GetFullByID(id, true);
        }

        /// <summary>
        /// Launches the Lookup for Items
        /// </summary>
        public void Item_Lookup()
        {
            if (TransactionViewModel.IsBusy)
            {
                return;
            }
            OnItemEvent_InvokeLookupDialog(string.Empty);
        }

        public IItem Item_GetByILC(string ilc)
        {
            return ItemFactory.Instance.GetFullByILC(ilc);
        }

        /// <summary>
        /// Returns the factory's success flag for the whole list.
        /// </summary>
        public bool Item_SaveList(IList<IItem> items)
        {
            return ItemFactory.Instance.Save(items);
        }

        public bool Item_ValidateLookupCode(string lookupCode)
        {
            return ItemFactory.Instance.ValidateLookupCode(lookupCode);
        }

        /// <summary>
        /// Returns the Transaction Item description, in a showable string format.
        /// </summary>
        /// <param name="transactionItem">Transaction item</param>
        /// <returns>Item Description</returns>
        public string Item_GetAdditionalDescription(ITransactionItem transactionItem)
        {
            // A transaction line supplies its own kit items, serial and voucher expiration date
            // instead of loading them.
            return this.GetItemDescription(transactionItem.DiscountReasonCode, transactionItem.ReturnReasonCode,
                transactionItem.TaxChangeReasonCode, transactionItem.Item, transactionItem.KitItems, transactionItem.Serial,
                transactionItem.Comment, transactionItem.Voucher_ExpirationDate, transactionItem.ExtendedDescription);
        }

        /// <summary>
        /// Returns the OrderEntry Item description, in a showable string format.
        /// </summary>
        /// <param name="orderEntry">Item</param>
        /// <returns>Item Description</returns>
        public string Item_GetAdditionalDescription(IOrderEntry orderEntry, IItem item)
        {
            // For an order entry, kit components are loaded from the item ID, the serial is
            // fetched by entry ID, no voucher expiration is passed, and the extended description
            // comes from the optional item argument.
            List<IItem> kitItems = this.Item_GetCollectionKitItemsByKitItemID(orderEntry.Item.ID);

            ISerial serial = Serial_GetByTransactionEntryID(orderEntry.ID);
            string extendedDescription = string.Empty;
            if (item != null)
            {
                extendedDescription = item.ExtendedDescription;
            }

            return this.GetItemDescription(orderEntry.DiscountReasonCode, orderEntry.ReturnReasonCode,
                orderEntry.TaxChangeReason, orderEntry.Item, kitItems, serial, orderEntry.Comment,
                null, extendedDescription);
        }

        /// <summary>
        /// Returns the PurchaseHistoryEntry Item description, in a showable string format.
        /// </summary>
        /// <param name="purchaseHistoryEntry">Item</param>
        /// <returns>Item Description</returns>
        public string Item_GetAdditionalDescription(IPurchaseHistoryEntry purchaseHistoryEntry, IItem item)
        {
            // The serial and any voucher found are written back onto the entry object, so the
            // caller's entry changes as a side effect. A voucher is looked up only for
            // sold-voucher items and replaces the entry's voucher only when one is found.
            List<IItem> kitItems = purchaseHistoryEntry != null && purchaseHistoryEntry.Item != null ? Item_GetCollectionKitItemsByKitItemID(purchaseHistoryEntry.Item.ID) : null;
            purchaseHistoryEntry.Serial = Serial_GetByTransactionEntryID(purchaseHistoryEntry.ID);
            if (purchaseHistoryEntry != null && purchaseHistoryEntry.Item != null && purchaseHistoryEntry.Item.ItemType == ItemType.VoucherSold)
            {
                IVoucher voucher = VoucherFactory.Instance.GetByItemIDAndTransactionNumber(purchaseHistoryEntry.ItemID, purchaseHistoryEntry.TransactionNumber);
                if (voucher != null)
                    purchaseHistoryEntry.Voucher = voucher;
            }
            DateTime? expirationDate = null;
            if (purchaseHistoryEntry.Voucher != null)
            {
                if (purchaseHistoryEntry.Voucher.ExpirationDate != null)
                {
                    if (purchaseHistoryEntry.TransactionTime != null)
                    {
                        // The expiration date is passed only when it falls on a different day from
                        // the sale; a voucher sold and expiring on the same date gets no expiry
                        // line.
                        if (purchaseHistoryEntry.Voucher.ExpirationDate.Value.Date != purchaseHistoryEntry.TransactionTime.Value.Date)
                        {
                            expirationDate = purchaseHistoryEntry.Voucher.ExpirationDate.Value;
                        }
                    }
                }

            }
            string extendedDescription = string.Empty;
            if (item != null)
            {
                extendedDescription = item.ExtendedDescription;
            }

            return this.GetItemDescription(purchaseHistoryEntry.DiscountReasonCode, purchaseHistoryEntry.ReturnReasonCode,
               purchaseHistoryEntry.TaxChangeReason, purchaseHistoryEntry.Item, kitItems, purchaseHistoryEntry.Serial,
                purchaseHistoryEntry.Comment, expirationDate, extendedDescription);
        }


        /// <summary>
        /// Builds the text from independent parts. The output order is extended description,
        /// serials, sub-descriptions, kit components, comment, voucher expiry, tax change,
        /// discount, return code, and then notes, which differs from the variable numbering. Each
        /// non-empty part starts with Environment.NewLine, so a non-empty result begins with a line
        /// break.
        /// </summary>
        private string GetItemDescription(IReasonCode discountReasonCode, IReasonCode returnReasonCode,
            IReasonCode taxchangeReasonCode, IItem item, List<IItem> kitItems,
            ISerial serial, string comment, DateTime? voucherExpiritaionTime = null, string extendedDescription = "")
        {
            string descriptionLine1 = string.Empty;
            string descriptionLine2 = string.Empty;
            string descriptionLine3 = string.Empty;
            string descriptionLine4 = string.Empty;
            string descriptionLine5 = string.Empty;
            string descriptionLine6 = string.Empty;
            string descriptionLine7 = string.Empty;
            string descriptionLine9 = string.Empty;
            string descriptionLine10 = string.Empty;
            string notes = string.Empty;


            // The extended description appears only when the configuration option is on and the
            // text is not blank.
            if (Configuration.ConfigurationOptions.Item_ShowItemExtendedDescription && !string.IsNullOrWhiteSpace(extendedDescription))
            {
                descriptionLine1 += Environment.NewLine + extendedDescription;
            }

            // Each reason code is printed only when its Type matches the expected category, and
            // only when its Code is not empty.
            if (discountReasonCode != null)
            {
                if (discountReasonCode.Type == ReasonCodeType.ITEM_Discount)
                {
                    descriptionLine2 = string.IsNullOrEmpty(discountReasonCode.Code) ? string.Empty : SharedConstants.ITEM_ACTION_DISCOUNTCODE_MESSAGE + discountReasonCode.Code;
                }
            }

            if (returnReasonCode != null)
            {
                if (returnReasonCode.Type == ReasonCodeType.ITEM_ReturnReturn || returnReasonCode.Type == ReasonCodeType.ITEM_ReturnOffline)
                {
                    // Offline returns get a different message prefix from regular returns.
                    string returnMessage = returnReasonCode.Type == ReasonCodeType.ITEM_ReturnOffline
                        ? SharedConstants.ITEM_ACTION_RETURNOFFLINECODE_MESSAGE
                        : SharedConstants.ITEM_ACTION_RETURNCODE_MESSAGE;
                    descriptionLine3 = string.IsNullOrEmpty(returnReasonCode.Code) ? string.Empty : returnMessage + returnReasonCode.Code;
                }
            }

            if (taxchangeReasonCode != null)
            {
                if (taxchangeReasonCode.Type == ReasonCodeType.ITEM_ActionTaxChange)
                {
                    descriptionLine4 = string.IsNullOrEmpty(taxchangeReasonCode.Code) ? string.Empty : SharedConstants.ITEM_ACTION_TAXCHANGECODE_MESSAGE + taxchangeReasonCode.Code;
                }
            }

            if (kitItems != null && kitItems.Any())
            {
                foreach (IItem kitItem in kitItems)
                {
                    // Kit components are joined by line breaks, with no break before the first
                    // one; the assembly adds that break. For example, A with quantity 2 and B with
                    // quantity 1 produce two lines, one per component, each followed by its
                    // quantity in brackets.
                    descriptionLine5 += string.IsNullOrEmpty(descriptionLine5) ? kitItem.Description + " (" + SharedConstants.ITEM_ACTION_QTY_MESSAGE + kitItem.KitQuantity.ToString() + ")" : Environment.NewLine + kitItem.Description + " (" + SharedConstants.ITEM_ACTION_QTY_MESSAGE + kitItem.KitQuantity.ToString() + ")";
                }
            }

            if (item != null)
            {
                // Sub-descriptions and notes depend on separate configuration options, and blank
                // sub-descriptions are skipped.
                if (Configuration.ConfigurationOptions.Item_ShowItemSubDescriptions)
                {
                    if (!string.IsNullOrWhiteSpace(item.SubDescription1))
                    {
                        descriptionLine6 += Environment.NewLine + item.SubDescription1;
                    }
                    if (!string.IsNullOrWhiteSpace(item.SubDescription2))
                    {
                        descriptionLine6 += Environment.NewLine + item.SubDescription2;
                    }
                    if (!string.IsNullOrWhiteSpace(item.SubDescription3))
                    {
                        descriptionLine6 += Environment.NewLine + item.SubDescription3;
                    }
                }

                if (Configuration.ConfigurationOptions.Item_ShowItemNotes)
                {
                    notes = item.Notes;
                }
            }

            if (serial != null)
            {
                string serialMessage = SharedConstants.ITEM_ACTION_SN_MESSAGE;
                // Sold-voucher items use the number prefix instead of the serial-number prefix; up
                // to three numbers are listed, one per line.
                if (item != null && item.ItemType == ItemType.VoucherSold)
                {
                    serialMessage = SharedConstants.ITEM_ACTION_NUMBER;
                }

                if (!string.IsNullOrEmpty(serial.SerialNumber))
                {
                    descriptionLine7 += Environment.NewLine + serialMessage + serial.SerialNumber; // Serial Number
                }
                if (!string.IsNullOrEmpty(serial.SerialNumber2))
                {
                    descriptionLine7 += Environment.NewLine + serialMessage + serial.SerialNumber2;
                }
                if (!string.IsNullOrEmpty(serial.SerialNumber3))
                {
                    descriptionLine7 += Environment.NewLine + serialMessage + serial.SerialNumber3;
                }
            }

            if (!string.IsNullOrEmpty(comment))
            {
                descriptionLine9 += Environment.NewLine + comment;
            }

            if (item != null)
            {
                if (item.ItemType == ItemType.VoucherSold)
                {
                    // The expiry line is limited to sold-voucher items. It is skipped when there
                    // is no date, the date is DateTime.MinValue or DateTime.MaxValue, or it falls
                    // on today's local date.
                    if (voucherExpiritaionTime.HasValue && voucherExpiritaionTime.Value != DateTime.MaxValue && voucherExpiritaionTime.Value != DateTime.MinValue)
                    {
                        if (voucherExpiritaionTime.Value.Date != DateTime.Now.Date)
                        {
                            descriptionLine10 += Environment.NewLine + SharedConstants.ITEM_ACTION_EXPIRATIONDATE + voucherExpiritaionTime.Value.ToShortDateString();
                        }
                    }
                }
            }

            // Parts 5, 4, 2, 3 and the notes get their line break here; parts 1, 7, 6, 9 and 10
            // already carry their own leading breaks.
            return (string.IsNullOrEmpty(descriptionLine1) ? string.Empty : descriptionLine1) + (string.IsNullOrEmpty(descriptionLine7) ? string.Empty : descriptionLine7) + (string.IsNullOrEmpty(descriptionLine6) ? string.Empty : descriptionLine6)
               + (string.IsNullOrEmpty(descriptionLine5) ? string.Empty : Environment.NewLine + descriptionLine5)
               + (string.IsNullOrEmpty(descriptionLine9) ? string.Empty : descriptionLine9) + (string.IsNullOrEmpty(descriptionLine10) ? string.Empty : descriptionLine10)
               + (string.IsNullOrEmpty(descriptionLine4) ? string.Empty : Environment.NewLine + descriptionLine4) + (string.IsNullOrEmpty(descriptionLine2) ? string.Empty : Environment.NewLine + descriptionLine2)
               + (string.IsNullOrEmpty(descriptionLine3) ? string.Empty : Environment.NewLine + descriptionLine3) + (string.IsNullOrEmpty(notes) ? string.Empty : Environment.NewLine + notes);
        }

        public ObservableCollection<ICustomerItemSaleHistory> Item_GetItemHistoryByItemIDAndCustomerID(int itemID, int customerID)
        {
            // Wraps the factory's history result in a new ObservableCollection.
            return new ObservableCollection<ICustomerItemSaleHistory>(CustomerItemSaleHistoryFactory.Instance.GetItemHistoryByItemIDAndCustomerID(itemID, customerID));
        }

        private bool Item_CheckIfItemIsOutOfStockForRecallBackOrder(IItem item)
        {
            // For an item, out of stock means recall back-order mode on a back-order transaction,
            // an inventory-tracked item, and an AvailableQuantity of zero or less.
            return Transaction_IsRecbraneNiader
                && this.Transaction_TransactionType == TransactionType.BackOrder
                && item != null
                && item.ItemType != ItemType.NonInventory
                && item.AvailableQuantity <= 0;
        }

        private bool Item_CheckIfItemIsOutOfStockForRecallBackOrder(ITransactionItem transactionItem)
        {
            // For a line, stock is the item's Quantity minus the line's back-order quantity. For
            // example, 3 on hand with 3 on back order gives 0 and counts as out of stock, while 2
            // on back order gives 1 and does not.
            return Transaction_IsRecbraneNiader
                && this.Transaction_TransactionType == TransactionType.BackOrder
                && transactionItem.Item != null
                && transactionItem.Item.ItemType != ItemType.NonInventory
                && (transactionItem.Item.Quantity - transactionItem.QuantityOnBackOrder) <= 0;
        }

        public bool Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(ITransactionItem transactionItem)
        {
            // Returns true to proceed. The Yes/No warning is shown only when the line is out of
            // stock, because the || short-circuits, and proceeding then needs a Yes answer.
            return !Item_CheckIfItemIsOutOfStockForRecallBackOrder(transactionItem)
                || SelvaRel.Show(string.Format(Strings.ITEM_MESSAGEBOX_OUTOFSTOCK, transactionItem.Item.Description), Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning, false) == MessageBoxResult.Yes;
        }

        private bool Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(IItem item)
        {
            // Same rule as the line overload, but the stock test uses the item's
            // AvailableQuantity.
            return !Item_CheckIfItemIsOutOfStockForRecallBackOrder(item)
                || SelvaRel.Show(string.Format(Strings.ITEM_MESSAGEBOX_OUTOFSTOCK, item.Description), Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Warning, false) == MessageBoxResult.Yes;
        }
        #endregion
    }
}
#pragma warning restore 1591
