/*
 * Resolves which tax applies to each transaction item, builds items from charges, checks stock
 * before items are added, and rebuilds transaction items from stored purchase history entries.
 * TransactionItem_UpdateSalesTax combines the configured tax system, the customer's exempt flag,
 * the TransactionItemTax override and the store's TaxBasis, then hands the chosen rate to
 * ItemTax_ApplyItemTaxForItem or ItemTax_ApplyToItem_Process. The stock checks compute free
 * quantity from available, reserved and held stock, then configuration decides whether to block
 * with an error, raise the out-of-stock dialog or let the item through, resetting
 * Item_QuantityMultiply on most exits. The purchase history conversion copies IDs, reason codes,
 * serials, vouchers and kit components onto a freshly created item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Models.Transaction
{
    #region Transaction Base Model

    /// <summary>
    /// Represent a transaction, the data model that contain all items
    /// </summary>
    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// Transaction-wide tax override read by TransactionItem_UpdateSalesTax. When null, tax
        /// follows the item or the customer according to TaxBasis; an ID of -1 makes it pass a null
        /// tax; any other value is applied to taxable items. It is compared by reference with
        /// _destinationTax to detect a manually chosen ship-to rate.
        /// </summary>
        public IItemTax TransactionItemTax { get; set; }

        #region Private Methods

        /// <summary>
        /// Validate and update sales tax in the transaction item.
        /// </summary>
        /// <param name="transactionItem">ITransactionItem. Represents the current transaction item to validate and modify if necessary.</param>
        /// <returns>Represents the current transaction item to validate and modify if necessary.</returns>
        private ITransactionItem TransactionItem_UpdateSalesTax(ITransactionItem transactionItem, bool isTaxableChecking = true, bool isTaxExemptChecking = true)
        {
            // The item's TaxSystem is set from configuration first, because every later branch,
            // including the exemption passes, tests the item's copy rather than Configuration.
            transactionItem.TaxSystem = Configuration.TaxSystem;
            if(transactionItem.TaxSystem == TaxSystem.VAT)
            {
                // Under VAT an item whose TaxID is 0 is flagged IsNoTaxVAT before any rate is
                // chosen; nothing later in this method clears the flag.
                if(transactionItem.Item.TaxID == 0)
                {
                    transactionItem.IsNoTaxVAT = true;
                }
            }

            // First exemption pass, gated by isTaxableChecking, acts only under SalesTax and
            // returns early, so none of the normal rate rules below run for an exempt sales-tax
            // customer. VAT exemption is handled by the second pass at the end instead.
            if (Customer != null && Customer.TaxExempt && isTaxableChecking)
            {
                //tax exempt is Yes: the ‘No Tax’ tax group/rate and only ‘No Tax’ will be applied to every item in the transaction (regardless of the customer’s others tax fields)
                if (transactionItem.TaxSystem == TaxSystem.SalesTax)
                {
                    transactionItem.IsExemptTax = true;
                    //If the store’s Tax Basis configuration option is set to: Based on customer’s ship to zip code, 
                    //and the customer has the Set Ship To Manually data field checked, 
                    //and the Ship To tax rate has already been selected, the Ship To tax rate will be used rather than ‘No Tax’.
                    if (Configuration.TaxBasis == TaxBasisEnum.PerCustomer && Customer != null && Customer.SetShipToManually &&
                        TransactionItemTax == _destinationTax)
                    {
                        // The ship-to rate is kept only when the override is the very
                        // _destinationTax instance; the final true argument is passed only on
                        // these exempt ship-to paths.
                        ItemTax_ApplyItemTaxForItem(transactionItem, TransactionItemTax, true, false, true);
                        return transactionItem;
                    }
                    // Otherwise the shared _noItemTax is applied and the method returns, skipping
                    // the rules below.
                    ItemTax_ApplyToItem_Process(_noItemTax, transactionItem, null, false, false);
                    return transactionItem;
                }
            }


            // No override: the rate comes from the item or the customer, depending on TaxBasis.
            if (TransactionItemTax == null)
            {
                // Items without an Item are returned untouched. A non-taxable item is skipped only
                // when isTaxableChecking is true; passing false lets it still receive a rate.
                if (transactionItem.Item == null || ((!transactionItem.Item.Taxable) && isTaxableChecking))
                {
                    return transactionItem;
                }

                //If the store’s Tax Basis configuration option is set to: Based on item’s Tax Group, the item's tax rate will be used.
                if (Configuration.TaxBasis == TaxBasisEnum.PerItem)
                {
                    // PerItem basis uses the item's own default ItemTax.
                    ItemTax_ApplyItemTaxForItem(transactionItem, transactionItem.Item.ItemTax, true, false, false);
                }
                //If the store’s Tax Basis configuration option is set to: Based on customer’s ship to zip code and the customer has selected a tax rate, that rate will be used. 
                //If the customer does not have a tax group/rate selected, the item’s default tax rate will be used. If there is no customer in the transaction, the item’s default tax rate will be used.
                else if (Configuration.TaxBasis == TaxBasisEnum.PerCustomer)
                {
                    // PerCustomer basis picks the customer's rate when one is found, passing false
                    // so the taxable flag is not checked there.
                    ApplyTax_PerCustomer(transactionItem, false);
                }
            }
            else
            {
                // An override with ID -1 sends a null tax for every item, and this happens before
                // any taxable check, so non-taxable items are processed too.
                if (TransactionItemTax.ID == -1)
                {
                    ItemTax_ApplyItemTaxForItem(transactionItem, null, true, false, false);
                }
                else
                {
                    // Any other override skips non-taxable items regardless of isTaxableChecking,
                    // unlike the no-override path above.
                    if (transactionItem.Item == null || !transactionItem.Item.Taxable)
                    {
                        return transactionItem;
                    }

                    // The override rate is applied to the item.
                    ItemTax_ApplyItemTaxForItem(transactionItem, TransactionItemTax, true, false, false);
                }
            }


            //tax exempt is Yes: the ‘No Tax’ tax group/rate and only ‘No Tax’ will be applied to every item in the transaction (regardless of the customer’s others tax fields)
            if (Customer != null && Customer.TaxExempt && isTaxExemptChecking)
            {
                //tax exempt is Yes: the ‘No Tax’ tax group/rate and only ‘No Tax’ will be applied to every item in the transaction (regardless of the customer’s others tax fields)
                if (transactionItem.TaxSystem == TaxSystem.VAT)
                {
                    // Second exemption pass, gated by isTaxExemptChecking, acts only under VAT and
                    // runs after the normal rate was applied, so it replaces that rate with the
                    // ship-to rate or with _noItemTax.
                    transactionItem.IsExemptTax = true;
                    //If the store’s Tax Basis configuration option is set to: Based on customer’s ship to zip code, 
                    //and the customer has the Set Ship To Manually data field checked, 
                    //and the Ship To tax rate has already been selected, the Ship To tax rate will be used rather than ‘No Tax’.
                    if (Configuration.TaxBasis == TaxBasisEnum.PerCustomer && Customer != null && Customer.SetShipToManually &&
                        TransactionItemTax == _destinationTax)
                    {
                        ItemTax_ApplyItemTaxForItem(transactionItem, TransactionItemTax, true, false, true);
                        return transactionItem;
                    }
                    // No early return here; control falls through to the shared return below with
                    // the No Tax rate in place.
                    ItemTax_ApplyToItem_Process(_noItemTax, transactionItem, null, false, false);
                }
            }
            return transactionItem;
        }

        /// <summary>
        /// Chooses a per-customer rate: with no customer, the item's default ItemTax is used;
        /// otherwise the rate from the customer's tax field is used, falling back to the item's
        /// default when that lookup returns null. Only the customer-derived rate forwards
        /// isTaxableChecking.
        /// </summary>
        private void ApplyTax_PerCustomer(ITransactionItem transactionItem, bool isTaxableChecking = true)
        {
            if (Customer == null)
            {
                ItemTax_ApplyItemTaxForItem(transactionItem, transactionItem.Item.ItemTax, true, false, false);
                return;
            }
            var ItemTax = ItemTax_GetByCustomerTaxField(Customer, Configuration);
            if (ItemTax != null)
            {
                ItemTax_ApplyItemTaxForItem(transactionItem, ItemTax, true, isTaxableChecking, false);
            }
            else
            {
                ItemTax_ApplyItemTaxForItem(transactionItem, transactionItem.Item.ItemTax, true, false, false);
            }
        }

        #endregion Private Methods

        #region Public Transaction methods

        /// <summary>
        /// Builds an IItem from a charge so a charge can sit in the transaction like any other
        /// item. Its ID is the negated charge ID, so charge 7 becomes item -7, and the price
        /// defaults to 0 when not given.
        /// </summary>
        public IItem Item_CreateFromCharge(ICharge charge, double quantity = 1, decimal price = default(decimal))
        {
            var item = ItemFactory.Instance.Create();
            item.ID = (charge.ID * -1);
            item.ItemType = ItemType.Charges;
            item.ItemTax = charge.ItemTax;
            item.ItemLookupCode = charge.Code;
            item.Description = charge.Description;
            item.Quantity = quantity;
            item.Price = price;
            item.TaxID = charge.TaxGroupID;
            // Taxability is derived only from the charge's tax group: TaxGroupID 3 gives Taxable
            // true, TaxGroupID 0 gives false.
            item.Taxable = item.TaxID != 0;
            return item;
        }

        /// <summary>
        /// Create a transaction item using a charge object using the ID taking your negative.
        /// </summary>
        /// <param name="charge">ICharge. Represents the charge used to create the transaction item.</param>
        /// <param name="price">Decimal. Represents the price of the charge.</param>
        /// <returns>ITransactionItem. Represents the transaction item created.</returns>
        private ITransactionItem TransactionItem_CreateFromCharge(ICharge charge, double quantity = 1, decimal price = default(decimal))
        {
            // The charge item is wrapped in a TransactionItemModel whose lookup code and
            // description are copied from the charge into both current and original fields.
            IItem item = Item_CreateFromCharge(charge, quantity, price);
            // Transaction-level reason codes are copied, and each missing one is replaced with an
            // empty ReasonCodeModel so these fields are never null on a new charge item.
            var transactionItem = new TransactionItemModel
            {
                ItemTax = charge.ItemTax,
                ItemLookupCode = charge.Code,
                OriginalItemLookupCode = charge.Code,
                Description = charge.Description,
                OriginalDescription = charge.Description,
                Key = this.GetCurrentKey(),
                Comment = "",
                Item = item,
                SalesRep = this.SalesRep,
                ReturnReasonCode = this.Transaction_ReturnReasonCode ?? new ReasonCodeModel(),
                DiscountReasonCode = this.Transaction_DiscountReasonCode ?? new ReasonCodeModel(),
                TaxChangeReasonCode = this.Transaction_TaxChangeReasonCode ?? new ReasonCodeModel(),
                TaxEntryCollection = new ObservableCollectionEx<ITaxEntry>()
            };
            // Quantity is applied through SetItemQuantity after construction, not through the
            // initializer.
            transactionItem.SetItemQuantity(quantity);
            // The customer-discount flag mirrors the price source that the item ends up with.
            if (transactionItem.PriceSource == PriceSource.CustomerDiscount)
            {
                transactionItem.IsCustomerDiscount = true;
            }
            // Tax is resolved last, with both the taxable and the exempt checks enabled.
            return TransactionItem_UpdateSalesTax(transactionItem);
        }
        /// <summary>
        /// Public overload that checks stock at the database price source with roll-up ignored and
        /// no current transaction item.
        /// </summary>
        public bool TransactionItem_InvokeOutOfStockDialog(IItem item, double requestedQuantity = 1.00,
            bool isIncreaseItemQuantity = false)
        {
            return TransactionItem_InvokeOutOfStockDialog(item, requestedQuantity, null, PriceSource.Database, true,
                isIncreaseItemQuantity);
        }

        /// <summary>
        /// Same as above, but lets the caller pass the transaction item whose quantity is being
        /// changed.
        /// </summary>
        public bool TransactionItem_InvokeOutOfStockDialog(IItem item, double requestedQuantity,
           bool isIncreaseItemQuantity,
           ITransactionItem currentTransactionItem = null)
        {
            return TransactionItem_InvokeOutOfStockDialog(item, requestedQuantity, null, PriceSource.Database, true,
                isIncreaseItemQuantity, currentTransactionItem);
        }

        /// <summary>
        /// Core stock check. It returns true after showing the blocking error when configuration
        /// forbids out-of-stock sales, returns the dialog's answer when the dialog is shown, and
        /// false otherwise.
        /// </summary>
        private bool TransactionItem_InvokeOutOfStockDialog(IItem item, double requestedQuantity = 1.00,
            decimal? price = null, PriceSource priceSource = PriceSource.Database, bool isIgnoreRollUp = true, bool isIncreaseItemQuantity = false,
            ITransactionItem currentTransactionItem = null)
        {
            // A null item is treated as nothing to check.
            if (item == null)
            {
                return false;
            }
            // Free stock is available minus requested, reserved on all registers and held, plus
            // what the recalled hold itself recorded.
            var availableItemQuantity = Item_GetAvailableItemQuantity(item);

            var sumReservedQuantity = ItemReserveFactory.Instance.ItemReserver_GetSumOfAllRegister(item);
            var holdingQuantity = ItemFactory.Instance.Item_HoldingQuantity(item);
            double sumHoldQuantityByTransaction = 0;
            // Only when a held transaction was recalled are its own entries for this item summed
            // and added back, offsetting part of the held quantity.
            if (RecallTransaction != null && TransactionHoldId != 0)
            {
                sumHoldQuantityByTransaction = RecallTransaction.PurchaseHistoryEntryCollection
                           .Where(o => o.ItemID == item.ID)
                           .Sum(o => o.Quantity); // get quantity by item only in transaction. don't use holdingQuantity for get info
            }
            // Example: available 10, requested 3, reserved 4, holding 5, this hold carried 1 gives
            // 10-3-4-5+1 = -1, so the item is short. Tips and charges are never short, and only
            // Sale and BackOrder transactions are checked.
            var result = (availableItemQuantity - requestedQuantity) - sumReservedQuantity - holdingQuantity + sumHoldQuantityByTransaction < 0D
                          && item.ItemType != ItemType.Tip
                          && item.ItemType != ItemType.Charges
                          && (Transaction_TransactionType == TransactionType.Sale ||
                              Transaction_TransactionType == TransactionType.BackOrder);

            // In return mode with no recalled transaction, the check stops with false unless the
            // call is increasing an existing item's quantity.
            if (Transaction_IsReturn || Transaction_IsReturnMode)
            {
                if (RecallTransaction == null && !isIncreaseItemQuantity)
                {
                    return false;
                }
            }
            // With the dialog disabled, a short item either shows the blocking error and returns
            // true, or passes silently with false; both paths reset Item_QuantityMultiply to 0.
            if (!Configuration.ConfigurationOptions.Item_DisplayOutOfStock && result)
            {
                if (Configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_ITEMOUTOFSTOCK_ERROR,
                     SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, false);
                    this.Item_QuantityMultiply = 0.0D;
                    return true; 
                }
                this.Item_QuantityMultiply = 0.0D;
                return false;
            }


            // Back orders get their own handling: recalled back orders use a dedicated message,
            // others follow the dialog rule.
            if (Transaction_TransactionType == TransactionType.BackOrder)
            {
                // Transaction_IsRecbraneNiader selects the recall path, whose result is the
                // negation of the message call's return value.
                if (Transaction_IsRecbraneNiader)
                {
                    return !Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(item);
                }
                else
                {
                    if (Configuration.ConfigurationOptions.Item_DisplayOutOfStock && result)
                    {
                        // The dialog's answer is returned after resetting the multiplier to 0.
                        var mult = OnItemEvent_InvokeOutOfStockDialog(item, requestedQuantity, price,
                           priceSource, isIgnoreRollUp, isIncreaseItemQuantity, currentTransactionItem);
                        Item_QuantityMultiply = 0.0D;
                        return mult;
                    }
                    Item_QuantityMultiply = 0.0D;
                    return false;
                }
            }
            else
            {
                // Sale path: the dialog is raised only when it is enabled and the item is short.
                if (Configuration.ConfigurationOptions.Item_DisplayOutOfStock && result)
                {
                    var myAnswer = OnItemEvent_InvokeOutOfStockDialog(item, requestedQuantity, price,
                        priceSource, isIgnoreRollUp, isIncreaseItemQuantity, currentTransactionItem);
                    Item_QuantityMultiply = 0.0D;
                    return myAnswer;
                }
                // This exit leaves Item_QuantityMultiply as it was, unlike the back-order exits.
                return false;
            }
        }
        /// <summary>
        /// Reports whether a kit is short, without any message or dialog. Non-kits, null or empty
        /// component lists, and return mode all give false.
        /// </summary>
        private bool CheckOutOfStockForKitItem(IItem parentItem, List<IItem> kitItems)
        {
            if (parentItem == null || parentItem.ItemType != ItemType.Kit || kitItems == null || !kitItems.Any())
            {
                return false;
            }
            if (Transaction_IsReturn || Transaction_IsReturnMode)
            {
                return false;
            }
            var result = false;

            foreach (var item in kitItems)
            {
                // Each component's KitQuantity is the requested amount; for example KitQuantity 2
                // with 1 free gives -1, so that component is short.
                var requestedQuantity = item.KitQuantity;
                var availableItemQuantity = Item_GetAvailableItemQuantity(item);

                var sumReservedQuantity = ItemReserveFactory.Instance.ItemReserver_GetSumOfAllRegister(item);
                var holdingQuantity = ItemFactory.Instance.Item_HoldingQuantity(item);
                double sumHoldQuantityByTransaction = 0;
                if (RecallTransaction != null && TransactionHoldId != 0)
                {
                    sumHoldQuantityByTransaction = RecallTransaction.PurchaseHistoryEntryCollection
                               .Where(o => o.ItemID == item.ID)
                               .Sum(o => o.Quantity); // get quantity by item only in transaction. don't use holdingQuantity for get info
                }
                // The same shortage rule as the single-item check, applied per component.
                result = (availableItemQuantity - requestedQuantity) - sumReservedQuantity - holdingQuantity + sumHoldQuantityByTransaction < 0D
                              && item.ItemType != ItemType.Tip
                              && item.ItemType != ItemType.Charges
                              && (Transaction_TransactionType == TransactionType.Sale ||
                                  Transaction_TransactionType == TransactionType.BackOrder);
                // The loop stops at the first short component, so result stays true once set.
                if(result)
                {
                    break;
                }
            }
            // A short component counts only when the parent kit itself is not marked in stock.
            return result && !parentItem.IsInStock;
        }

        /// <summary>
        /// Kit counterpart of the single-item stock check: it finds the first short component with
        /// the same formula, then applies the same configuration rules to the parent kit, also
        /// requiring that the parent is not marked in stock.
        /// </summary>
        private bool TransactionItem_InvokeOutOfStockDialog_ForKitItem(IItem parentItem, List<IItem> kitItems)
        {
            if (parentItem == null || parentItem.ItemType != ItemType.Kit || kitItems == null || !kitItems.Any())
            {
                return false;
            }
            if (Transaction_IsReturn || Transaction_IsReturnMode)
            {
                return false;
            }
            var result = false;

            foreach(var item in kitItems)
            {
                var requestedQuantity = item.KitQuantity;
                var availableItemQuantity = Item_GetAvailableItemQuantity(item);

                var sumReservedQuantity = ItemReserveFactory.Instance.ItemReserver_GetSumOfAllRegister(item);
                var holdingQuantity = ItemFactory.Instance.Item_HoldingQuantity(item);
                double sumHoldQuantityByTransaction = 0;
                if (RecallTransaction != null && TransactionHoldId != 0)
                {
                    sumHoldQuantityByTransaction = RecallTransaction.PurchaseHistoryEntryCollection
                               .Where(o => o.ItemID == item.ID)
                               .Sum(o => o.Quantity); // get quantity by item only in transaction. don't use holdingQuantity for get info
                }
                result = (availableItemQuantity - requestedQuantity) - sumReservedQuantity - holdingQuantity + sumHoldQuantityByTransaction < 0D
                              && item.ItemType != ItemType.Tip
                              && item.ItemType != ItemType.Charges
                              && (Transaction_TransactionType == TransactionType.Sale ||
                                  Transaction_TransactionType == TransactionType.BackOrder);
                if (result)
                {
                    break;
                }
            }

            // With the dialog disabled, a short kit either shows the blocking error and returns
            // true or passes with false, resetting the multiplier either way.
            if (!Configuration.ConfigurationOptions.Item_DisplayOutOfStock && result && !parentItem.IsInStock)
            {
                if (Configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock)
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_ITEMOUTOFSTOCK_ERROR,
                                SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Error, false);
                    this.Item_QuantityMultiply = 0.0D;
                    return true;
                }
                this.Item_QuantityMultiply = 0.0D;
                return false;
            }

            if (Transaction_TransactionType == TransactionType.BackOrder)
            {
                if (Transaction_IsRecbraneNiader)
                {
                    // Recalled back orders show the dedicated message for the parent kit, not for
                    // the short component.
                    return !Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(parentItem);
                }
                else
                {
                    if (Configuration.ConfigurationOptions.Item_DisplayOutOfStock && result && !parentItem.IsInStock)
                    {
                        // The dialog is raised for the parent with quantity 1, database price
                        // source and no current transaction item.
                        var mult = OnItemEvent_InvokeOutOfStockDialog(parentItem, 1.00, null, PriceSource.Database, true, false);
                        Item_QuantityMultiply = 0.0D;
                        return mult;
                    }
                    Item_QuantityMultiply = 0.0D;
                    return false;
                }
            }
            else
            {
                if (Configuration.ConfigurationOptions.Item_DisplayOutOfStock && result && !parentItem.IsInStock)
                {
                    // Same dialog call for sale transactions.
                    var myAnswer = OnItemEvent_InvokeOutOfStockDialog(parentItem, 1.00, null, PriceSource.Database, true, false);
                    Item_QuantityMultiply = 0.0D;
                    return myAnswer;
                }
                // Unlike the single-item check, this final exit also resets the multiplier.
                this.Item_QuantityMultiply = 0.0D;
                return false;
            }
        }

        /// <summary>
        /// Convert from SelneRia.POS.Core.Shared.Contracts.Models.IPurchaseHistoryEntry to TransactionItem
        /// </summary>
        /// <param name="purchaseHistoryEntry">SelneRia.POS.Core.Shared.Contracts.Models.IPurchaseHistoryEntry</param>
        /// <returns>TransactionItem</returns>
        private ITransactionItem TransactionItem_ConvertFromPurchaseHistoryEntry(IPurchaseHistoryEntry purchaseHistoryEntry, bool isOnHoldTransaction = false)
        {
            // Any exception below is logged and rethrown with a shared message.
            try
            {
                // When no transaction item can be created from the entry, null is returned and
                // nothing else is copied.
                var transactionItemModel = TransactionItem_CreateTransactionItem(purchaseHistoryEntry);

                if (transactionItemModel == null)
                {
                    return null;
                }

                // The stored entry ID, voucher data and add-money flag are copied, and the item is
                // marked as recalled.
                transactionItemModel.TransactionEntryID = purchaseHistoryEntry.ID;
                transactionItemModel.VoucherID = purchaseHistoryEntry.VoucherID;
                transactionItemModel.IsAddMoney = purchaseHistoryEntry.IsAddMoney;
                transactionItemModel.IsRecallItem = true;

                // Discount and tax-change reason codes are looked up by the IDs stored on the
                // entry and applied through their own helpers.
                DiscountItem_SetReasonCode(transactionItemModel, ReasonCode_GetByID(purchaseHistoryEntry.DiscountReasonCodeID));
                ReasonCode_ApplyReasonCodeForItem(transactionItemModel, ReasonCode_GetByID(purchaseHistoryEntry.TaxChangeReasonCodeID));

                if (purchaseHistoryEntry.Item != null)
                {
                    // Only gift and voucher entries get serial and voucher restoration.
                    if (purchaseHistoryEntry.Item.ItemType == ItemType.Gift || purchaseHistoryEntry.Item.ItemType == ItemType.Voucher)
                    {
                        var isPendingVoucher = isOnHoldTransaction &&
                            transactionItemModel.Item != null &&
                            transactionItemModel.Item.ItemType == ItemType.Voucher &&
                            transactionItemModel.Item.IsAutogenerated.HasValue &&
                            transactionItemModel.Item.IsAutogenerated.Value &&
                            transactionItemModel.Item.VoucherFormatNumber != null;

                        if (isPendingVoucher)
                        {
                            // The pending index is one more than the highest index among
                            // transaction items with the same item ID, or 1 if there are none;
                            // existing indexes 1 and 2 give 3 and the number "Pending-3".
                            var maxIndex = 0;

                            var pendingTrItems = this.TransactionItemCollection.Where(x => x.Item.ID == transactionItemModel.Item.ID);
                            if (pendingTrItems != null && pendingTrItems.Any())
                            {
                                maxIndex = pendingTrItems.Max(x => x.Voucher_PendingIndex);
                            }
                            transactionItemModel.Voucher_PendingIndex = maxIndex + 1;
                            var pending_VoucherNumber = string.Format("Pending-{0}", transactionItemModel.Voucher_PendingIndex);
                            transactionItemModel.Voucher_ExpirationDate = this.Voucher_ExpirationDate;
                            transactionItemModel.Voucher_Number = pending_VoucherNumber;
                            // A placeholder serial is created as Available and IsPending, with ID
                            // and TransactionEntryID 0, carrying the pending number and the
                            // current store.
                            var serial = this.Serial_Create();
                            serial.Status = SerialStatus.Available;
                            serial.SerialNumber = pending_VoucherNumber;
                            serial.SerialNumber2 = string.Empty;
                            serial.SerialNumber3 = string.Empty;
                            serial.HQID = 0;
                            serial.StoreID = this.Configuration.StoreID;
                            serial.ID = 0;
                            serial.TransactionEntryID = 0;
                            serial.ItemID = transactionItemModel.Item.ID;
                            serial.LastUpdated = System.DateTime.Now;
                            serial.IsPending = true;
                            transactionItemModel.Serial = serial;
                        }
                        else
                        {
                            // A completed transaction's serial is looked up by the entry ID; for
                            // an on-hold transaction it is cleared so the lookup by serial numbers
                            // below runs instead.
                            if (!isOnHoldTransaction)
                            {
                                transactionItemModel.Serial = Serial_GetByTransactionEntryID(purchaseHistoryEntry.ID);
                            }
                            else
                            {
                                transactionItemModel.Serial = null;
                            }

                            // Fallback when no serial was found: look it up by item and the three
                            // stored serial numbers, and if that fails build an unsaved
                            // SerialModel from them. An entry with a blank first serial number
                            // keeps a null serial.
                            if (transactionItemModel.Serial == null)
                            {
                                if (!string.IsNullOrWhiteSpace(purchaseHistoryEntry.SerialNumber1))
                                {
                                    transactionItemModel.Serial = SerialFactory.Instance.GetByItemIDAndSerialNumber(purchaseHistoryEntry.ItemID, purchaseHistoryEntry.SerialNumber1, purchaseHistoryEntry.SerialNumber2, purchaseHistoryEntry.SerialNumber3);

                                    if (transactionItemModel.Serial == null)
                                    {
                                        transactionItemModel.Serial = new SerialModel
                                        {
                                            SerialNumber = purchaseHistoryEntry.SerialNumber1,
                                            SerialNumber2 = purchaseHistoryEntry.SerialNumber2,
                                            SerialNumber3 = purchaseHistoryEntry.SerialNumber3,
                                            ItemID = purchaseHistoryEntry.ItemID,
                                            StoreID = Configuration.StoreID
                                        };
                                    }
                                }
                            }

                            // Vouchers are looked up by item, transaction number and entry ID, but
                            // only when the transaction number is non-zero.
                            if (purchaseHistoryEntry.Item.ItemType == ItemType.Voucher)
                            {
                                if (purchaseHistoryEntry.TransactionNumber != 0)
                                {
                                    transactionItemModel.Voucher = VoucherFactory.Instance.GetByItemIDAndTransactionNumberAndTransactionEntryId(purchaseHistoryEntry.ItemID, purchaseHistoryEntry.TransactionNumber, purchaseHistoryEntry.ID);
                                }
                                else
                                {
                                    transactionItemModel.Voucher = null;
                                }

                                // A found voucher supplies the expiration date and number.
                                if (transactionItemModel.Voucher != null)
                                {
                                    transactionItemModel.Voucher_ExpirationDate = transactionItemModel.Voucher.ExpirationDate;
                                    transactionItemModel.Voucher_Number = transactionItemModel.Voucher.Number;
                                }
                                else
                                {
                                    // Without a voucher, the number comes from the serial stored
                                    // for the entry ID, then from the item's serial, and otherwise
                                    // stays unset.
                                    var tempSerial = SerialFactory.Instance.GetByTransactionEntryID(purchaseHistoryEntry.ID);
                                    if (tempSerial != null)
                                    {
                                        transactionItemModel.Voucher_Number = tempSerial.SerialNumber;
                                    }
                                    else if (transactionItemModel.Serial != null)
                                    {
                                        transactionItemModel.Voucher_Number = transactionItemModel.Serial.SerialNumber;
                                    }
                                }
                            }
                        }
                    }
                }

                // Kits get their component list loaded, with an empty list when none are found, so
                // KitItems is never null for a kit.
                if (transactionItemModel.Item.ItemType == ItemType.Kit)
                {
                    var kitItems = Item_GetCollectionKitItemsByKitItemID(transactionItemModel.Item.ID);
                    if (kitItems != null && kitItems.Any())
                    {
                        transactionItemModel.KitItems = kitItems;
                    }
                    else
                    {
                        transactionItemModel.KitItems = new List<IItem>();
                    }
                }

                // Entries stored as non-taxable are flagged IsNoTaxVAT under VAT; under sales tax
                // this flag is left unchanged.
                if (purchaseHistoryEntry.Taxable == false)
                {
                    if (transactionItemModel.TaxSystem == TaxSystem.VAT)
                    {
                        transactionItemModel.IsNoTaxVAT = true;
                    }
                }

                return transactionItemModel;
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception of the one thrown.
                Logger.WriteException(ex);
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTADDITEMINTOTRANSACTION_MESSAGE, ex);
            }
        }

        #endregion Public Transaction methods
    }

    #endregion Transaction Base Model
}
