/*
 * Builds transaction line items from recalled purchase history entries and from order entries. It
 * also handles price override prompts and buy-X quantity discount splitting for lines already in
 * the transaction. Both builders resolve a missing item first, copy the entry's fields onto a new
 * TransactionItemModel, apply the recorded price, then restore or reapply tax based on the entry's
 * taxable flag and the tax system. The price bound methods ask the user to confirm and then go
 * through the manual override, which asks for a discount reason code when none is set. The
 * quantity discount method reads and changes TransactionItemCollection, inserting discounted lines
 * at the top and shrinking or removing existing ones.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using SelneRia.POS.Core.BaseDialogs;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.Service.Logging;
    using SelneRia.POS.Models.Transaction.Factories;

    public partial class TransactionModel
    {
        /// <summary>
        /// Rebuilds a recalled sale line from a purchase history entry and returns null when the
        /// quantity cannot be set. Tax handling ends in one of three ways. A non-taxable entry
        /// without fixed tax returns early. A stored ItemTaxID is reapplied directly. Otherwise the
        /// tax found for the history entry's ID is attached and the sales tax is recalculated.
        /// </summary>
        private ITransactionItem TransactionItem_CreateTransactionItem(IPurchaseHistoryEntry purchaseHistoryEntry)
        {
            // The current key is captured before any lookups and stamped on the new line further
            // down.
            var key = this.GetCurrentKey();

            var newTransactionItem = new TransactionItemModel { IsRecallItem = true, ID = purchaseHistoryEntry.ID };

            if (purchaseHistoryEntry.Item == null)
            {
                IItem item = null;
                // Negative item IDs mark charges, and negating the ID gives the charge ID; for
                // example ItemID -7 loads charge 7. The charge becomes an item with quantity 1 at
                // the entry's price.
                if (purchaseHistoryEntry.ItemID < 0)  //charge item
                {
                    var charge = ChargeFactory.Instance.GetByID(purchaseHistoryEntry.ItemID * -1);
                    item = this.Item_CreateFromCharge(charge, 1, purchaseHistoryEntry.Price);
                }
                else
                {
                    item = ItemFactory.Instance.GetFullByID(purchaseHistoryEntry.ItemID);
                }

                // A failed lookup is replaced by an empty ItemModel, so the code below that reads
                // Item properties still has an object.
                if (item == null)
                {
                    item = new ItemModel();
                }
                // The resolved item is written back onto the history entry, so a later call for
                // the same entry skips the lookup.
                purchaseHistoryEntry.Item = item;
            }

            #region set value reason code
            {
                // A reason code ID of zero means none was recorded. In that case a fresh empty
                // ReasonCodeModel is assigned instead of the entry's reason code object; the same
                // rule applies to all three reason codes.
                if (purchaseHistoryEntry.ReturnReasonCodeID != 0)
                {
                    newTransactionItem.ReturnReasonCode = purchaseHistoryEntry.ReturnReasonCode;
                }
                else
                {
                    newTransactionItem.ReturnReasonCode = new ReasonCodeModel();
                }

                if (purchaseHistoryEntry.DiscountReasonCodeID != 0)
                {
                    newTransactionItem.DiscountReasonCode = purchaseHistoryEntry.DiscountReasonCode;
                }
                else
                {
                    newTransactionItem.DiscountReasonCode = new ReasonCodeModel();
                }

                if (purchaseHistoryEntry.TaxChangeReasonCodeID != 0)
                {
                    newTransactionItem.TaxChangeReasonCode = purchaseHistoryEntry.TaxChangeReason;
                }
                else
                {
                    newTransactionItem.TaxChangeReasonCode = new ReasonCodeModel();
                } 
            }
            #endregion

            newTransactionItem.Item = purchaseHistoryEntry.Item;

            if (newTransactionItem.Item != null)
            {
                // The item's list price becomes the entry's full price, while the price actually
                // charged is applied separately below through ChangeItemEffectivePrice.
                newTransactionItem.Item.Price = purchaseHistoryEntry.FullPrice;
            }
            newTransactionItem.ItemLookupCode = purchaseHistoryEntry.Item.ItemLookupCode;
            newTransactionItem.OriginalItemLookupCode = purchaseHistoryEntry.Item.ItemLookupCode;

            // A blank or whitespace description on the entry falls back to the item's own
            // description for both the current and original description.
            if (!string.IsNullOrWhiteSpace(purchaseHistoryEntry.Description))
            {
                newTransactionItem.Description = purchaseHistoryEntry.Description;
                newTransactionItem.OriginalDescription = purchaseHistoryEntry.Description;
            }
            else
            {
                newTransactionItem.Description = newTransactionItem.OriginalDescription = purchaseHistoryEntry.Item.Description;
            }

            newTransactionItem.ExtendedDescription = purchaseHistoryEntry.ExtendedDescription;
            // On-hand quantity is the item's stock minus what is already committed; for example 10
            // in stock with 3 committed gives 7.
            newTransactionItem.QuantityOnHand = purchaseHistoryEntry.Item.Quantity - purchaseHistoryEntry.Item.QuantityCommitted;
            newTransactionItem.Comment = purchaseHistoryEntry.Comment;
            newTransactionItem.Key = key;
            newTransactionItem.SalesRep = this.SalesRep_GetByID(purchaseHistoryEntry.SalesRepID);
            // The line starts with an empty tax entry collection, and tax is reapplied at the end
            // of this method.
            newTransactionItem.TaxEntryCollection = new Core.Shared.Extensions.ObservableCollectionEx<ITaxEntry>();
            newTransactionItem.Serial = purchaseHistoryEntry.Serial;
            // For a return transaction the recorded quantity is negated, so 2 becomes -2. If
            // SetItemQuantity rejects the quantity, the recall of this entry is abandoned and null
            // is returned.
            if (!newTransactionItem.SetItemQuantity(purchaseHistoryEntry.Quantity * (this.Transaction_IsReturn ? -1 : 1)))
            {
                return null;
            }
            // Weighted or scale items whose recorded quantity has more decimal digits than
            // WeighedDecimalPoints are flagged as random-weight items.
            if (newTransactionItem.Item.ItemType == ItemType.Weighted || newTransactionItem.IsScaleItem)
            {
                if (GlobalParameters.CountDoubleDigits(purchaseHistoryEntry.Quantity) > GlobalParameters.WeighedDecimalPoints)
                {
                    newTransactionItem.Item.IsRandomWeightItem = true;
                }
            }

            var originalTransactionItemDiscount = new TransactionDiscount();
            // For a non-taxable entry under Canadian HST, IsNoTaxVAT is switched on only while the
            // effective price and price source are set and is then put back. This keeps setting
            // the recorded price from reapplying tax.
            var originalIsNoTaxVAT = newTransactionItem.IsNoTaxVAT;
            if (!purchaseHistoryEntry.Taxable && newTransactionItem.TaxSystem == TaxSystem.CanadianHST)
            {
                newTransactionItem.IsNoTaxVAT = true;
            }
            newTransactionItem.ChangeItemEffectivePrice(purchaseHistoryEntry.Price);
            newTransactionItem.PriceSource = purchaseHistoryEntry.PriceSource;
            if (!purchaseHistoryEntry.Taxable && newTransactionItem.TaxSystem == TaxSystem.CanadianHST)
            {
                newTransactionItem.IsNoTaxVAT = originalIsNoTaxVAT;
            }

            // Gasoline lines whose extended price differs from the effective price are flagged,
            // and all bindings are notified. Every other line has the flag cleared.
            if (newTransactionItem.Item.ItemType == ItemType.Gasoline && newTransactionItem.ExtendedPrice != newTransactionItem.EffectivePrice)
            {
                newTransactionItem.IsGasonlineItemChangedExtendedPrice = true;
                newTransactionItem.NotifyAll();
            }
            else
            {
                newTransactionItem.IsGasonlineItemChangedExtendedPrice = false;
            }



            // Tax exemption is restored only when the current customer is tax exempt and the entry
            // recorded zero sales tax.
            if (this.Customer != null && this.Customer.TaxExempt && purchaseHistoryEntry.SalesTax == decimal.Zero)
            {
                newTransactionItem.IsExemptTax = true;
            }

            // A discounted line priced from the special or base price is marked as a buy-X
            // discount line if its quantity discount is one of the two buy-X types. Other discount
            // types leave the flag as it was.
            if ((newTransactionItem.IsDiscounted && newTransactionItem.PriceSource == PriceSource.SpecialPrice) ||
                (newTransactionItem.IsDiscounted && newTransactionItem.PriceSource == PriceSource.BasePrice))
            {
                if (newTransactionItem.QuantityDiscount != null)
                {
                    switch (newTransactionItem.QuantityDiscount.Type)
                    {
                        case QuantityDiscountType.BuyXGetYForZ:
                        case QuantityDiscountType.BuyXGetYOffZPercentage:
                            newTransactionItem.IsBuyXQuantityDiscountItem = true;
                            break;
                    }
                }               
            }

            //restore tax applied on transaction entry
            bool hasFixedTax = false;
            // Fixed tax is looked for only when the entry was non-taxable yet still recorded sales
            // tax. It is true if any sales tax in the item's tax collection has a nonzero fixed
            // amount, and each null link in the chain leaves it false.
            if (!purchaseHistoryEntry.Taxable && purchaseHistoryEntry.SalesTax != decimal.Zero)
            {
                if (newTransactionItem.Item != null)
                {
                    if (newTransactionItem.Item.ItemTax != null)
                    {
                        if (newTransactionItem.Item.ItemTax.SalesTaxCollection != null)
                        {
                            hasFixedTax = newTransactionItem.Item.ItemTax.SalesTaxCollection.Any(st => st.FixedAmount != decimal.Zero);
                        }
                    }
                }
            }            

            // Non-taxable entries without fixed tax skip the sales tax recalculation. If the
            // effective price already equals the recorded price, the line is returned as it is.
            if (!purchaseHistoryEntry.Taxable && !hasFixedTax)
            {
                if (newTransactionItem.EffectivePrice == purchaseHistoryEntry.Price)
                {
                    return newTransactionItem;
                }

                // Under HST, when the effective price differs from the item price, the base price
                // is reset to the item price. The item's tax is then applied and cleared again
                // with a null tax before the recorded price is reapplied.
                if (newTransactionItem.TaxSystem == TaxSystem.CanadianHST && newTransactionItem.EffectivePrice != newTransactionItem.Item.Price)
                {
                    newTransactionItem.ChangeBasePriceVAT(newTransactionItem.Item.Price);
                    var newTax = ItemTaxFactory.Instance.GetByID(newTransactionItem.Item.TaxID);
                    this.ItemTax_ApplyItemTaxForItem(newTransactionItem, newTax);
                    this.ItemTax_ApplyItemTaxForItem(newTransactionItem, null);

                    // Both halves of this condition require a price source other than BasePrice,
                    // so the block runs for every non-base price source whatever IsExemptTax
                    // holds. IsExemptTax is forced on while the recorded price is reapplied and
                    // restored afterward.
                    if ((newTransactionItem.IsExemptTax && newTransactionItem.PriceSource != PriceSource.BasePrice) ||
                        (!newTransactionItem.IsExemptTax && newTransactionItem.PriceSource != PriceSource.BasePrice))
                    {
                        var isExemptTax = newTransactionItem.IsExemptTax;
                        newTransactionItem.IsExemptTax = true;
                        newTransactionItem.ChangeItemEffectivePrice(purchaseHistoryEntry.Price);
                        newTransactionItem.PriceSource = purchaseHistoryEntry.PriceSource;
                        newTransactionItem.IsExemptTax = isExemptTax;
                    }
                }
                else
                {
                    // Outside that HST case the non-taxable line simply carries no item tax.
                    newTransactionItem.ItemTax = null;
                }

                return newTransactionItem;
            }
            else
            {
                // A stored ItemTaxID takes precedence. It overwrites the item's tax ID, and that
                // tax is applied and returned without a further sales tax update.
                if (purchaseHistoryEntry.ItemTaxID != 0)
                {
                    newTransactionItem.Item.TaxID = purchaseHistoryEntry.ItemTaxID;
                    var itemTax = ItemTaxFactory.Instance.GetByID(newTransactionItem.Item.TaxID);
                    this.ItemTax_ApplyItemTaxForItem(newTransactionItem, itemTax);                   

                    return newTransactionItem;
                }
                else
                {
                    // Otherwise the tax is looked up by the history entry's ID. A null result or
                    // one with ID 0 leaves the item's tax untouched. The line's sales tax is then
                    // recalculated, and that result is returned.
                    var itemTax = ItemTaxFactory.Instance.GetByTransactionEntryId(purchaseHistoryEntry.ID);
                    if (itemTax != null && itemTax.ID != 0)
                    {
                        newTransactionItem.Item.TaxID = itemTax.ID;
                        newTransactionItem.Item.ItemTax = itemTax;
                    }
                    return this.TransactionItem_UpdateSalesTax(newTransactionItem, false);
                }
            }
        }


        /// <summary>
        /// Convert Order Entry to item transaction.
        /// </summary>
        private ITransactionItem TransactionItem_ConvertFromOrderEntry(IOrderEntry orderEntry, bool isNewOrderEntry = false)
        {
            // Any exception while building the line is logged and rethrown wrapped in a
            // cannot-add-item exception, with the original kept as the inner exception.
            try
            {
                var key = this.GetCurrentKey();

                // Same item resolution as for purchase history: a negative ID means a charge,
                // unknown items become an empty ItemModel, and the result is stored back on the
                // order entry.
                if (orderEntry.Item == null)
                {
                    IItem item = null;
                    if (orderEntry.ItemID < 0)
                    {
                        var charge = ChargeFactory.Instance.GetByID(orderEntry.ItemID * -1);
                        item = this.Item_CreateFromCharge(charge, 1, orderEntry.Price);
                    }
                    else
                    {
                        item = ItemFactory.Instance.GetFullByID(orderEntry.ItemID);
                    }

                    if (item == null)
                    {
                        item = new ItemModel();
                    }
                    orderEntry.Item = item;
                }

                // The line's ID is the order entry's ItemID, while OrderEntryID holds the order
                // entry's own ID. Tax entries are copied into a new collection, and Serial starts
                // null so it can be filled below for vouchers.
                var tie = new TransactionItemModel
                {
                    ID = orderEntry.ItemID,
                    OrderEntryID = orderEntry.ID,
                    ItemLookupCode = orderEntry.Item.ItemLookupCode,
                    OriginalItemLookupCode = orderEntry.Item.ItemLookupCode,
                    Description = orderEntry.Description,
                    OriginalDescription = orderEntry.Description,
                    Key = key,
                    QuantityOnHand = orderEntry.Item.Quantity - orderEntry.Item.QuantityCommitted,
                    QuantityOnOrder = orderEntry.QuantityOnOrder,
                    QuantityRTD = orderEntry.QuantityRTD,
                    Comment = orderEntry.Comment,
                    Item = orderEntry.Item,
                    ExtendedDescription = orderEntry.ExtendedDescription,
                    SalesRep = this.SalesRep_GetByID(orderEntry.SalesRepID),
                    ReturnReasonCode = orderEntry.ReturnReasonCode,
                    DiscountReasonCode = orderEntry.DiscountReasonCode,
                    TaxChangeReasonCode = orderEntry.TaxChangeReason,
                    TaxEntryCollection = new Core.Shared.Extensions.ObservableCollectionEx<ITaxEntry>(orderEntry.TaxEntryCollection),
                    IsRecallOrderItem = true,
                    Serial = null
                };

                // A new order entry starts with zero on-order, back-order and ready quantities,
                // overriding the values copied from the entry above.
                if (isNewOrderEntry)
                {
                    tie.QuantityOnOrder = 0;
                    tie.QuantityOnBackOrder = 0;
                    tie.QuantityRTD = 0;
                }

                #region special handle
                // IsNoTaxVAT is saved here and restored further down, after the price, quantity
                // and exemption have been set.
                var originalIsNoTaxVAT = tie.IsNoTaxVAT;
                if (orderEntry.Taxable == 0 && tie.TaxSystem == TaxSystem.CanadianHST)
                {
                    // issue: if transaction is (HST transaction) 
                    // and draft order item is taxable = 0 
                    // will cause tax to reapplied.
                    tie.IsNoTaxVAT = true;
                }

                // The charged price is applied first. After that, the item's list price is
                // replaced with the entry's full price and the price source is copied.
                tie.ChangeItemEffectivePrice(orderEntry.Price);

                tie.Item.Price = orderEntry.FullPrice;
                tie.PriceSource = orderEntry.PriceSource;
                // Taxable is a number here. A value of 0 means not taxable and drops the item tax;
                // any other value recalculates sales tax.
                if (orderEntry.Taxable == 0)
                {
                    tie.ItemTax = null;
                }
                else
                {
                    this.TransactionItem_UpdateSalesTax(tie);
                } 
                #endregion

                if (orderEntry.Item != null)
                {
                    // Donation and gift card lines need a serial. An existing serial is loaded
                    // when DetailID is set; otherwise a pending serial is built.
                    if (orderEntry.Item.ItemType == ItemType.Donation || orderEntry.Item.ItemType == ItemType.GiftCard)
                    {
                        if (orderEntry.DetailID != 0)
                        {
                            tie.Serial = SerialFactory.Instance.GetByID(orderEntry.DetailID);
                        }
                        else
                        {
                            var voucherNumber = GlobalParameters.BlankSerialNumber;
                            if (tie.Item.IsAutogenerated != null)
                            {
                                if ((bool) tie.Item.IsAutogenerated && tie.Item.VoucherFormatNumber != null)
                                {
                                    var max = 0;
                                    var transactionEntryItems = this.TransactionItemCollection.Where(x => x.Item.ID == tie.Item.ID);
                                    if (transactionEntryItems != null && transactionEntryItems.Any())
                                    {
                                        max = transactionEntryItems.Max(x => x.Voucher_PendingIndex);
                                    }

                                    tie.Voucher_PendingIndex = max + 1;
                                    voucherNumber = $"Pending-{tie.Voucher_PendingIndex}";
                                }
                            }

                            tie.Voucher_ExpirationDate = this.Voucher_ExpirationDate;

                            tie.Voucher_Number = voucherNumber;
                            // The pending serial is marked Issued and pending. It has zero IDs and
                            // no transaction entry, and it belongs to this store and item.
                            var serial = Serial_Create();
                            serial.Status = SerialStatus.Issued;
                            serial.SerialNumber = voucherNumber;
                            serial.SerialNumber2 = string.Empty;
                            serial.SerialNumber3 = string.Empty;
                            serial.HQID = 0;
                            serial.StoreID = this.Configuration.StoreID;
                            serial.ID = 0;
                            serial.TransactionEntryID = 0;
                            serial.ItemID = tie.Item.ID;
                            serial.LastUpdated = DateTime.Now;
                            serial.IsPending = true;
                            tie.Serial = serial;
                        }
                    }
                }

                // A kit item gets its component list, or an empty list when none are found, so
                // KitItems is never null for a kit line.
                if (tie.Item.ItemType == ItemType.KitItem)
                {
                    var kitItems = this.Item_GetCollectionKitItemsByKitItemID(tie.Item.ID);
                    if (kitItems != null && kitItems.Any())
                    {
                        tie.KitItems = kitItems;
                    }
                    else
                    {
                        tie.KitItems = new List<IItem>();
                    }
                }

                if (tie.Item.ItemType == ItemType.Gasoline && tie.ExtendedPrice != tie.EffectivePrice)
                {
                    tie.IsGasonlineItemChangedExtendedPrice = true;
                    tie.NotifyAll();
                }
                else
                {
                    tie.IsGasonlineItemChangedExtendedPrice = false;
                }

                // Quantity comes from the order entry's quantity on order. Unlike the purchase
                // history path, the result of SetItemQuantity is not checked.
                tie.SetItemQuantity(orderEntry.QuantityOnOrder);

                if (tie.Item.ItemType == ItemType.Weighted || tie.IsScaleItem)
                {
                    // Random weight is decided from the line quantity just set, using the same
                    // decimal digit rule as for purchase history.
                    if (GlobalParameters.CountDoubleDigits(tie.Quantity) > GlobalParameters.WeighedDecimalPoints)
                    {
                        tie.Item.IsRandomWeightItem = true;
                    }
                }

                // Unlike the purchase history path, any tax-exempt customer makes the line exempt
                // without checking recorded tax.
                if (this.Customer != null && this.Customer.TaxExempt)
                {
                    tie.IsExemptTax = true;
                }

                // Restores IsNoTaxVAT to the value it had before the price was set.
                if (orderEntry.Taxable == 0 && tie.TaxSystem == TaxSystem.CanadianHST)
                {
                    tie.IsNoTaxVAT = originalIsNoTaxVAT;
                }

                //need to apply tax after recall order
                if (orderEntry.Taxable == 0)
                {
                    // Non-taxable lines are reconciled the same way as recalled history entries:
                    // reset the base price, apply and clear the item tax, then reapply the order
                    // price with exemption forced on for non-base price sources.
                    if (tie.TaxSystem == TaxSystem.CanadianHST && tie.EffectivePrice != tie.Item.Price)
                    {
                        tie.ChangeBasePriceVAT(tie.Item.Price); //ChangeBasePriceVAT by this action to keep changing price (reason code)
                        var newTax = ItemTaxFactory.Instance.GetByID(tie.Item.TaxID);
                        this.ItemTax_ApplyItemTaxForItem(tie, newTax);
                        this.ItemTax_ApplyItemTaxForItem(tie, null);

                        //In VAT always get by last tax, effective price, price because when tax exempt, extended, unit price sometimes different
                        if ((tie.IsExemptTax && tie.PriceSource != PriceSource.BasePrice) ||
                            (!tie.IsExemptTax && tie.PriceSource != PriceSource.BasePrice))
                        {
                            var isExemptTax = tie.IsExemptTax;
                            tie.IsExemptTax = true;
                            tie.ChangeItemEffectivePrice(orderEntry.Price);
                            tie.PriceSource = orderEntry.PriceSource;
                            tie.IsExemptTax = isExemptTax;
                        }
                    }
                    else
                    {
                        tie.ItemTax = null;
                    }

                    // The finished line is linked back to the order entry before it is returned.
                    orderEntry.TransactionItem = tie;

                    // issue: if transaction is (HST transaction) 
                    // and draft order item is taxable = 0 
                    // will cause tax to reapplied.
                    if (orderEntry.Taxable == 0 && tie.TaxSystem == TaxSystem.CanadianHST)
                    {
                        tie.IsNoTaxVAT = true;
                    }

                    return tie;
                }

                // Taxable lines are linked to the order entry and returned as built.
                orderEntry.TransactionItem = tie;

                return tie;

            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTADDITEMINTOTRANSACTION_MESSAGE, ex);
            }
        }


        /// <summary>
        /// Asks the user to confirm a price below the lower bound. Answering No leaves the line
        /// unchanged; any other answer continues with the manual override.
        /// </summary>
        public void TransactionItem_InvokePriceLowerBound(ITransactionItem transactionItem, decimal newPrice)
        {
            var res = SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PRICEBELOWLOWERBOUND_PROMPT,
                SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

            if (res == MessageBoxResult.No)
            {
                return;
            }

            this.TransactionItem_InvokePriceManuallyOverride(transactionItem, newPrice);
        }

        /// <summary>
        /// Asks the user to confirm a price above the upper bound. Answering No leaves the line
        /// unchanged; any other answer continues with the manual override.
        /// </summary>
        public void TransactionItem_InvokePriceUpperBound(ITransactionItem transactionItem, decimal newPrice)
        {
            var res = SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PRICEABOVEUPPERBOUND_PROMPT,
                SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

            if (res == MessageBoxResult.No)
            {
                return;
            }

            this.TransactionItem_InvokePriceManuallyOverride(transactionItem, newPrice);
        }


        public void TransactionItem_InvokePriceManuallyOverride(ITransactionItem transactionItem, decimal newPrice)
        {
            // A price override needs a discount reason code. When the line has none, or one with
            // ID 0, the reason code prompt is shown with the new price instead; otherwise the
            // price is set directly.
            if (transactionItem.DiscountReasonCode == null || (transactionItem.DiscountReasonCode != null && transactionItem.DiscountReasonCode.ID == 0))
            {
                this.ReasonCode_ShowReasonCodeForPriceOverride(transactionItem, newPrice);
                return;
            }
            this.TransactionItem_SetPriceManual(transactionItem, newPrice);
        }

        /// <summary>
        /// Apply quantity discount for entry buy x and get y for.
        /// </summary>
        public double TransactionItem_ApplyQuantityDiscountForBuyXWithSameItem(ITransactionItem transactionItem, double discountedQuantity, bool isAddOneByOne = false)
        {
            // Collects the buy-X discount lines already in the transaction for the same quantity
            // discount, with their total quantity; for example, two lines of 1 give 2.
            var existingTi = TransactionItemCollection.Where(x => x.IsBuyXQuantityDiscountItem && x.QuantityDiscount != null && x.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID).ToList();
            var sumQuantity = existingTi.Sum(x => x.Quantity);
            // A discounted quantity of zero removes the given line and returns 0.
            if (discountedQuantity == 0)
            {
                this.TransactionItem_Remove(transactionItem);
            }
            else
            {
                #region check lowest price 

                // Among lines sharing this quantity discount that are neither buy-X lines nor pack
                // lines, the one with the lowest effective price decides. If its item lookup code
                // differs from this line's, nothing is split and -1 is returned.
                var otherTis = TransactionItemCollection.Where(x => !x.IsBuyXQuantityDiscountPackItem && !x.IsBuyXQuantityDiscountItem && x.QuantityDiscount != null && x.QuantityDiscount.ID == transactionItem.QuantityDiscount.ID).ToList();
                if (otherTis != null && otherTis.Any())
                {
                    var transactionItemLowestPrice = otherTis.OrderBy(x => x.EffectivePrice).FirstOrDefault();
                    if (transactionItem.ItemLookupCode != transactionItemLowestPrice.ItemLookupCode)
                    {
                        isAddOneByOne = true;
                        return -1;
                    }
                }
                #endregion

                switch (transactionItem.Item.QuantityDiscount.Type)
                {
                    case Core.Shared.Enumerations.QuantityDiscountType.BuyXGetYForZ:
                        // For buy X get Y for Z, the difference between the wanted and existing
                        // discounted quantity becomes a new line at Price2, inserted at the top.
                        // For example, wanted 3 with 1 existing gives a new line of 2. Unless
                        // adding one by one, the source line drops by the full discounted
                        // quantity. The difference is returned, and a zero difference changes
                        // nothing.
                        var changedQty = discountedQuantity - sumQuantity;
                        if (changedQty != 0)
                        {
                            var newTransactionItem = this.TransactionItem_CreateNewForBuyXGetYForZ(transactionItem, transactionItem.Item.QuantityDiscount.Price2, changedQty);
                            TransactionItemCollection.Insert(0, newTransactionItem); //insert to top
                            if (!isAddOneByOne)
                            {
                                transactionItem.SetItemQuantity(transactionItem.Quantity - discountedQuantity, true);
                            }
                        }

                        return changedQty;
                    case Core.Shared.Enumerations.QuantityDiscountType.BuyXGetYOffZPercentage:
                        // PercentOffPrice2 is a percentage, so 25 gives 0.25, and an item priced
                        // 8.00 is discounted to 8.00 × 0.75 = 6.00.
                        var percentOff = transactionItem.Item.QuantityDiscount.PercentOffPrice2 / 100d;
                        var discountedPrice = transactionItem.Item.Price * (decimal)(1d - percentOff);
                        var differenceQty = discountedQuantity - sumQuantity;
                        // When more discounted quantity is wanted than exists, a new line at the
                        // discounted price covers the difference, as in the Z price case.
                        if (differenceQty > 0)
                        {
                            var newTransactionItem = this.TransactionItem_CreateNewForBuyXGetYForZ(transactionItem, discountedPrice, differenceQty);
                            TransactionItemCollection.Insert(0, newTransactionItem); //insert to top
                            if (!isAddOneByOne)
                            {
                                transactionItem.SetItemQuantity(transactionItem.Quantity - discountedQuantity, true);
                            }
                            return differenceQty;
                        }
                        else if (differenceQty < 0)
                        {
                            //entry draft order to transaction
                            differenceQty = -(differenceQty);
                            // When less is wanted, the excess is taken off existing buy-X lines in
                            // list order. A line larger than the remaining excess is reduced;
                            // otherwise it is removed with its sales tax. For example, an excess
                            // of 3 over lines of 2 and 2 removes the first line and reduces the
                            // second to 1.
                            if (existingTi.Any())
                            {
                                for (int i = 0; i < existingTi.Count(); i++)
                                {
                                    var item = existingTi[i];
                                    var itemQuantity = item.Quantity;
                                    if (differenceQty < item.Quantity)
                                    {
                                        item.SetItemQuantity(item.Quantity - differenceQty, true);
                                    }
                                    else if (differenceQty >= item.Quantity)
                                    {
                                        this.TransactionItem_RemoveSalesTaxAndRemoveItem(item);
                                    }

                                    differenceQty = differenceQty - itemQuantity;
                                    if (differenceQty <= 0)
                                    {
                                        break;
                                    }
                                }
                            }
                            return 0;
                        }
                        // A difference of exactly zero falls out of the switch and returns 0, as
                        // do discount types not listed.
                        break;
                }
            }
            return 0;
        }
    }
}
