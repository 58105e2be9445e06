/*
 * Models one line of a point-of-sale transaction: the item, its quantities (sold, back-ordered,
 * RTD, picked up), the price pair _effectivePrice/_priceForVAT and the line's applied sales taxes,
 * from which it derives display values, discounts, deposits and commission. Most changes call back
 * into the ITransaction registered in ServiceProvider.Instance, which receives quantity,
 * description and price-override events and handles the quantity-discount bookkeeping.
 * CalculateSalesTax is the tax hub: CalculateSalesTaxFor1Item fills per-unit amounts,
 * CalculateSalesTax scales them by total quantity and, under tax-included pricing, rewrites
 * _effectivePrice from _priceForVAT. Setters raise property-change notifications. The
 * DoNotRaisePropertyChanged flag switches the Quantity, EffectivePrice and PickUpQuantity setters
 * to direct stores without prompts or transaction events.
 */
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Attributes;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Helpers;
using SelneRia.POS.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using ROP = SelneRia.POS.Resources.Strings;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// MEF exports the class under the ITransactionItem contract. Many members read Item members
    /// and the registered transaction directly, so a line is expected to have an item and a
    /// registered ITransaction before those members run.
    /// </summary>
    [Export(typeof(ITransactionItem))]
    public class TransactionItemModel : BaseModel, ITransactionItem
    {
        // Get the ServiceProvider instance to talk to other components
        private ServiceProvider serviceProvider = ServiceProvider.Instance;

        /// <summary>
        /// Generated once per instance and only read back through the obsolete UniqueID property.
        /// </summary>
        private Guid _uniqueID = Guid.NewGuid();

        // This is default picture path if RHSetting not contain Pictures setting
        const string DEFAULT_PICTURE_PATH = @"C:\Program Files(x86)\SelneRia\MELDADEX Store Manager\Pictures\";

        private string _ilc;
        /// <summary>
        /// Holds the description with DescriptionAdditionalInfo removed; the Description getter
        /// re-appends the current additional info on every read.
        /// </summary>
        private string _description;
        private string _originalDescription;
        private double _quantity;
        private double _quantityOnBackOrder;
        private string _comment;
        private IReasonCode _discountReasonCode;
        private IReasonCode _returnReasonCode;
        /// <summary>
        /// Raw unit price before the getter's rounding. Under tax-included pricing
        /// CalculateSalesTax rewrites it from _priceForVAT, so depending on the branch taken it
        /// holds either a gross or a net price.
        /// </summary>
        private decimal _effectivePrice;
        private PriceSource _priceSource;
        private bool _isRecallOrderItem;
        private bool _isPickUp;
        /// <summary>
        /// Stored by the PickUpQuantity setter after its stock check, or directly by
        /// SetPickUpQuantity.
        /// </summary>
        private double _pickUpQuantity;
        private ISalesRep _salesRep;
        private IReasonCode _taxChangeReasonCode;
        private IItem _item;
        private ISerial _serial;
        private List<IItem> _kitItems;
        private ObservableCollection<ITransactionItemInfo> _transactionItemInfoCollection;
        private ITransactionItemInfo _transactionItemInfo;
        private double _quantityOnHand;
        private decimal _taxAmountForSingleItem;
        /// <summary>
        /// Unit price as entered, kept unrounded. Tax-included calculations start from it and
        /// derive _effectivePrice from it, and tax-added calculations use it in place of
        /// EffectivePrice only when IsNoTaxVAT is set.
        /// </summary>
        private decimal _priceForVAT;
        private double weightFromScale;
        private bool _isManuallyDiscount;
        private IItemTax _itemTax;
        private bool _isPriceManuallySet;
        /// <summary>
        /// Null means no override, so ExtendedDescription falls back to the item's own text.
        /// </summary>
        private string _extendedDescription;
        private bool _isExemptTax;

        /// <summary>
        /// Not read or written anywhere else in this class.
        /// </summary>
        public SchemaDicountLevel CurrentSchemaDicountLevel { get; set; }
        
        public int Voucher_PendingIndex { get; set; }

        /// <summary>
        /// Together with a PriceOverride price source, this makes IsDiscounted report false even
        /// when the entered price is below Price.
        /// </summary>
        public bool PriceMustBeEntered { get; set; }

        public bool PriceEntered { get; set; }

        private decimal _foodStampTaxExcemptPercent;

        /// <summary>
        /// Used as a fraction rather than a percent: every tax amount is multiplied by (1 - value),
        /// so 0.25 keeps 75% of each tax and 1 removes it completely. Setting it reruns
        /// CalculateSalesTax at once, so amounts and the stored price follow immediately.
        /// </summary>
        public decimal FoodStampTaxExcemptPercent
        {
            get
            {
                return _foodStampTaxExcemptPercent;

            }
            set
            {
                _foodStampTaxExcemptPercent = value;

                CalculateSalesTax();
            }
        }

        public bool IsScaleItem
        {
            get
            {
                if (Item == null)
                    return false;
                return Item.IsScaleItem;
            }
        }
        /// <summary>
        /// When a voucher is attached, Quantity_ValidateValidAmount refuses negative quantities for
        /// voucher items flagged as not returnable, unless IsAddMoney is set.
        /// </summary>
        public IVoucher Voucher { get; set; }

        public int VoucherID { get; set; }

        /// <summary>
        /// Every add, remove or reset on this collection raises the price and tax notifications,
        /// through the handler subscribed in the constructor.
        /// </summary>
        public ObservableCollectionEx<ITaxEntry> TaxEntryCollection { get; set; }

        /// <summary>
        /// Applied tax entries for this line. CalculateSalesTax writes their line-level Amount and
        /// TaxableAmount, and reading _totalVATSalesTaxPercent rewrites their VATPercentage.
        /// </summary>
        [IgnoreCopy]
        public ObservableCollection<ITransactionSalesTax> TransactionSalesTaxCollection { get; set; }

        /// <summary>
        /// Copies of the applied entries carrying amounts for a given quantity;
        /// CalculateItemSalesTaxWithQuantity replaces the whole collection on each call.
        /// </summary>
        [IgnoreCopy]
        public ObservableCollection<ITransactionSalesTax> ItemSalesTaxCollection { get; set; }

        [Key]
        public int ID { get; set; }

        public int Key { get; set; }

        public string ItemLookupCode
        {
            get
            {
                return _ilc;
            }
            set
            {
                _ilc = value;
            }
        }

        /// <summary>
        /// Description already ends with DescriptionAdditionalInfo, so when that info is non-blank
        /// the Replace strips it again, every occurrence, and returns the bare text. For example,
        /// "Shirt" with info " - Gift" reads back as "Shirt".
        /// </summary>
        public string CurrentDescription
        {
            get
            {
                string currentDescription = Description;
                if (!string.IsNullOrWhiteSpace(Description) && !string.IsNullOrWhiteSpace(DescriptionAdditionalInfo) && Description.Contains(DescriptionAdditionalInfo))
                {
                    currentDescription = Description.Replace(DescriptionAdditionalInfo, string.Empty);
                }
                return currentDescription;
            }
        }

        /// <summary>
        /// With no IConfiguration registered, pick-up is always allowed. Otherwise it is blocked
        /// only when the store forbids selling out-of-stock items and IsInStock is false; a line
        /// with no item counts as not in stock.
        /// </summary>
        public bool CanPickUp
        {
            get
            {
                if (!serviceProvider.IsRegistered(typeof(IConfiguration)))
                    return true;

                IConfiguration configuration = (IConfiguration)serviceProvider.GetService(typeof(IConfiguration));
                return !configuration.ConfigurationOptions.Item_DoNotAllowSaleOfItemsWhenOutOfStock || IsInStock;
            }
        }

        /// <summary>
        /// A line without an item is treated as discountable; otherwise the item's not-discountable
        /// flag decides.
        /// </summary>
        public bool IsDiscountable
        {
            get
            {
                if (Item == null)
                    return true;
                return !Item.ItemNotDiscountable;
            }
        }

        /// <summary>
        /// IsTaxed is raised as well because that getter requires an ItemTax with a positive ID.
        /// </summary>
        public IItemTax ItemTax
        {
            get
            {
                return _itemTax;
            }
            set
            {
                _itemTax = value;
                NotifyPropertyChanged("ItemTax");
                NotifyPropertyChanged("IsTaxed");
            }
        }

        /// <summary>
        /// Linked line whose quantity and back-order quantity follow this line's, scaled by
        /// Item.TagAlongQuantity.
        /// </summary>
        public ITransactionItem TagAlongItem { get; set; }

        public ITransactionItem ParentTagAlongItem { get; set; }

        public bool IsTagAlongItem { get; set; }

        public bool QuantityEntryNotAllowed
        {
            get
            {
                return Item != null && Item.QuantityEntryNotAllowed;
            }
        }

        /// <summary>
        /// Both reads and writes keep the additional info out of the stored text, so the info is
        /// never appended twice.
        /// </summary>
        public string Description
        {
            get
            {
                // The getter strips the info from the field itself before appending it, so the
                // result carries the info exactly once. For example, a field of "Shirt - Gift"
                // with info " - Gift" is stored back as "Shirt" and read as "Shirt - Gift".
                if (!string.IsNullOrWhiteSpace(_description) && !string.IsNullOrWhiteSpace(DescriptionAdditionalInfo) && _description.Contains(DescriptionAdditionalInfo))
                {
                    _description = _description.Replace(DescriptionAdditionalInfo, string.Empty);
                }
                return _description + DescriptionAdditionalInfo;
            }
            set
            {
                string description = value;
                // The incoming text is stripped the same way, so writing back the displayed text
                // does not store the info inside the field.
                if (!string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(DescriptionAdditionalInfo) && value.Contains(DescriptionAdditionalInfo))
                {
                    description = value.Replace(DescriptionAdditionalInfo, string.Empty);
                }

                // The override event fires only when a non-blank description is replaced by
                // different text, so the first assignment on an empty line is not reported. The
                // comparison uses the stripped value, so re-saving the displayed text unchanged is
                // not a change.
                if (!string.IsNullOrWhiteSpace(_description) && _description != description && serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    ITransaction transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                    transaction.OnItemEvent_DescriptionOverride(this, description);
                }

                _description = description;
                NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// The setter raises the names of getters that derive from Item, so listeners refresh
        /// weight, bin location and picture values together.
        /// </summary>
        public IItem Item
        {
            get
            {
                return _item;
            }
            set
            {
                _item = value;
                NotifyPropertyChanged("Item");
                NotifyPropertyChanged("IsWeightItem");
                NotifyPropertyChanged("BinLocation");
                NotifyPropertyChanged("PictureFullFilePath");
            }
        }

        /// <summary>
        /// Worked example in item mode: EffectivePrice 10 under tax-added pricing and Cost 6 give
        /// 40% profit. With CommissionPercentProfit 50, CommissionPercentSale 5 and
        /// CommissionAmount 1, the per-unit commission is 1 + 2 + 0.5 = 3.5, capped by
        /// CommissionMaximum when that is positive.
        /// </summary>
        public decimal Commission
        {
            get
            {
                decimal commission = 0;
                if (Item != null && Item.CommissionMode != CommissionMode.None)
                {
                    // Under tax-included pricing the single-item tax is removed first, so
                    // commission is earned on the net unit price.
                    decimal price = EffectivePrice;
                    if (TaxSystem == TaxSystem.TaxIncluded)
                        price = EffectivePrice - TaxAmountForSingleItem;

                    decimal profitPercent = 0;
                    // Profit percent stays 0 unless both cost and price are positive; price 10 and
                    // cost 6 give (10 - 6) / 10 * 100 = 40.
                    if (Item.Cost > 0 && price > 0)
                        profitPercent = (price - Item.Cost) / price * 100;

                    // Sales-rep mode with no rep assigned falls through to the item's own rates in
                    // the else branch.
                    if (Item.CommissionMode == CommissionMode.SalesRep && SalesRep != null)
                    {
                        // Rep rates for price 10 and 40% profit: PercentOfProfit 50 gives 2,
                        // PercentOfSale 5 gives 0.5, and the rep's FixedRate is added. This branch
                        // applies no maximum.
                        decimal profitCommission = SalesRep.PercentOfProfit > 0 ? price * profitPercent / 100 * (decimal)SalesRep.PercentOfProfit / 100 : 0;
                        decimal saleCommission = SalesRep.PercentOfSale > 0 ? price * (decimal)SalesRep.PercentOfSale / 100 : 0;
                        commission = SalesRep.FixedRate + profitCommission + saleCommission;
                    }
                    else
                    {
                        decimal profitCommission = Item.CommissionPercentProfit > 0 ? price * profitPercent / 100 * (decimal)Item.CommissionPercentProfit / 100 : 0;
                        decimal saleCommission = Item.CommissionPercentSale > 0 ? price * (decimal)Item.CommissionPercentSale / 100 : 0;
                        commission = Item.CommissionAmount + profitCommission + saleCommission;
                        // Only the item-rate branch is capped, and only when CommissionMaximum is
                        // positive.
                        if (Item.CommissionMaximum > 0 && commission > Item.CommissionMaximum)
                            commission = Item.CommissionMaximum;
                    }

                    // The per-unit figure is multiplied by sold + back-ordered + RTD quantity and
                    // rounded away from zero; 3.5 per unit for 2 units gives 7. A negative
                    // quantity gives a negative commission.
                    commission = Math.Round(commission * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                }
                return commission;
            }
        }

        public IDetail Detail { get; set; }

        public int TransactionEntryID { get; set; }

        [Obsolete("Not used, remains for compatibility only")]
        public Guid UniqueID
        {
            get
            {
                return _uniqueID;
            }
            set
            {
                _uniqueID = value;
            }
        }

        public bool IsPickUpItem { get; set; }

        public bool IsPickingUp { get; set; }

        public DateTime? Voucher_ExpirationDate { get; set; }

        public bool IsGasonlineItemChangedExtendedPrice { get; set; }

        public double Quantity
        {
            get
            {
                // Gasoline lines whose extended price was edited round to their own precision
                // setting first. The next check reads Item.DecimalPoint directly, so every other
                // line needs an item.
                if (IsGasonlineItemChangedExtendedPrice)
                    return Math.Round(_quantity, GlobalParameters.QuantityOfGasolineItemDecimalRound_FromExtendedPrice);
                // Recalled items and recalled orders keep the stored precision. Other lines round
                // to a positive DecimalPoint, so 1.2345 with DecimalPoint 2 reads 1.23; Math.Round
                // on double uses round-half-to-even.
                if (Item.DecimalPoint > 0 && !IsRecallItem && !IsRecallOrderItem)
                    return Math.Round(_quantity, Item.DecimalPoint);
                return _quantity;
            }
            // Interactive path: validates the value, lets the transaction react, keeps buy-X
            // lines, back orders and tag-along lines in step, and then stores through
            // SetItemQuantity. Calling SetItemQuantity alone skips every step above its own
            // discount check.
            set
            {
                // Quantity_ValidateValidAmount returns true for a rejected value after showing its
                // message, so the assignment is dropped and the old quantity stays.
                if (Quantity_ValidateValidAmount(value))
                    return;

                // With the flag set the value is stored raw and only tax is recomputed; no events,
                // buy-X handling, tag-along update or serial check run.
                if (DoNotRaisePropertyChanged)
                {
                    _quantity = value;
                    CalculateSalesTax();
                    return;
                }

                double oldQuantity = _quantity;
                double newQuantity = value;
                ITransaction transaction = null;
                if (serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                }

                // An equal value returns here, before any prompt or transaction event.
                if (newQuantity == oldQuantity)
                    return;

                // Serialized and voucher items allow one unit per line, so 2 or more is refused
                // with a message and the old quantity stays. Negative values pass this check and
                // are limited by SetItemQuantity instead.
                if (newQuantity >= 2 && Item != null && (Item.ItemType == ItemType.Serial || Item.ItemType == ItemType.Voucher))
                {
                    SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_ONESERIALIZEDITEMPERLINE_MESSAGE, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                    return;
                }

                // A line flagged IsBuyXQuantityDiscountItem does not keep what is typed: the value
                // is added to the first line with the same lookup code that is not flagged, so
                // typing 2 raises that parent by 2. If no parent exists nothing changes.
                if (IsBuyXQuantityDiscountItem)
                {
                    ITransactionItem parentItem = transaction.TransactionItemCollection.FirstOrDefault(x => x.ItemLookupCode == ItemLookupCode && !x.IsBuyXQuantityDiscountItem);
                    if (parentItem != null)
                        parentItem.Quantity += value;
                    return;
                }

                // In a non-recalled back-order transaction, the first quantity entered for an
                // out-of-stock item that is not picked up goes to QuantityOnBackOrder instead, and
                // Quantity stays 0.
                if (transaction.RecallType == RecallType.None && transaction.Transaction_TransactionType == TransactionType.BackOrder && IsOutOfStock && oldQuantity == 0 && newQuantity != 0 && !IsPickUp)
                {
                    QuantityOnBackOrder = value;
                    NotifyAll();
                    return;
                }

                // The tag-along line gets the typed value times TagAlongQuantity, applying the
                // quantity-discount schema there; 3 units with TagAlongQuantity 2 set it to 6. It
                // uses the typed value, not the buy-X-adjusted one.
                if (TagAlongItem != null)
                    TagAlongItem.SetItemQuantity(value * Item.TagAlongQuantity, true);

                double discountedQuantity = 0;
                // Buy-X handling runs only for positive quantities on a non-flagged, non-assembly
                // line whose item has a quantity discount.
                if (Item != null && newQuantity > 0 && Item.QuantityDiscount != null && !IsBuyXQuantityDiscountItem && !Item.IsAssemblyItem)
                {
                    QuantityDiscountType discountType = Item.QuantityDiscount.Type;
                    if (discountType == QuantityDiscountType.BuyXGetYFree || discountType == QuantityDiscountType.BuyXGetYAtDiscount)
                    {
                        // Counts every line sharing this discount ID plus the change being made;
                        // this line, if already in the transaction, contributes its old quantity
                        // to the sum.
                        double totalQuantity = transaction.TransactionItemCollection
                            .Where(x => x.QuantityDiscount != null && x.QuantityDiscount.ID == QuantityDiscount.ID &&
                                        (x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYAtDiscount || x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFree))
                            .Sum(x => x.Quantity) + (newQuantity - oldQuantity);

                        // Exceeding the buy quantity X means at least one unit qualifies; X=2, Y=1
                        // and a new total of 3 give 1 discounted unit.
                        if (totalQuantity > Item.QuantityDiscount.Quantity1)
                        {
                            double numberOfDiscountedItems = GetNumberOfBuyXDiscountedItem(totalQuantity);
                            // The returned count is taken off this line, so typing 3 with 1
                            // returned leaves 2 here. A return of -1 leaves newQuantity as typed
                            // and triggers the follow-up pass after the value is stored.
                            discountedQuantity = transaction.TransactionItem_ApplyQuantityDiscountForBuyXWithSameItem(this, numberOfDiscountedItems, false);
                            if (discountedQuantity != -1)
                                newQuantity -= discountedQuantity;
                        }
                        else
                        {
                            // At or below X no unit qualifies, so every flagged buy-X line for
                            // this discount is removed from the transaction.
                            List<ITransactionItem> discountedItems = transaction.TransactionItemCollection
                                .Where(x => x.QuantityDiscount != null && x.QuantityDiscount.ID == QuantityDiscount.ID &&
                                            (x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYAtDiscount || x.QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFree) &&
                                            x.IsBuyXQuantityDiscountItem)
                                .ToList();
                            if (discountedItems != null && discountedItems.Any())
                            {
                                for (int i = 0; i < discountedItems.Count; i++)
                                {
                                    transaction.TransactionItem_Remove(discountedItems[i]);
                                }
                            }
                        }
                    }
                }

                // Orders report the change as a quantity-on-order change and other transactions as
                // a plain quantity change. Both fire before the value is stored and receive the
                // old and the adjusted new value.
                if (!transaction.IsOrder)
                    transaction.OnItemEvent_QuantityChanged(this, oldQuantity, newQuantity);
                else
                    transaction.OnItemEvent_QuantityOnOrderChanged(this, oldQuantity, newQuantity);

                // Stored through SetItemQuantity, which may still refuse the value on its
                // manual-discount check and set IsCancelDiscount instead; the changed event fires
                // in either case.
                SetItemQuantity(newQuantity);
                transaction.OnItemEvent_Changed(this);

                // Follow-up when the buy-X call returned -1, skipped if this line has left the
                // collection. It recounts full-price and flagged quantities for the discount and
                // calls TransactionItem_ApplyQuantityDiscountForBuyX when more units now qualify
                // than the flagged lines hold.
                if (discountedQuantity == -1 && transaction.TransactionItemCollection.Contains(this) && Item != null && Item.QuantityDiscount != null &&
                    (QuantityDiscount.Type == QuantityDiscountType.BuyXGetYAtDiscount || QuantityDiscount.Type == QuantityDiscountType.BuyXGetYFree))
                {
                    IEnumerable<ITransactionItem> notDiscountedItems = transaction.TransactionItemCollection
                        .Where(i => i.Item != null && i.Item.QuantityDiscount != null && i.Item.QuantityDiscount.ID == QuantityDiscount.ID && !i.IsBuyXQuantityDiscountItem);
                    double discountedItemsQuantity = transaction.TransactionItemCollection
                        .Where(i => i.Item != null && i.Item.QuantityDiscount != null && i.Item.QuantityDiscount.ID == QuantityDiscount.ID && i.IsBuyXQuantityDiscountItem)
                        .Sum(i => i.Quantity);
                    double totalQuantity = notDiscountedItems.Sum(x => x.Quantity) + discountedItemsQuantity;
                    double numberOfDiscountedItems = GetNumberOfBuyXDiscountedItem(totalQuantity);
                    // For X=2, Y=1, full-price lines of 5 and flagged lines of 1 give a total of 6
                    // and 2 qualifying units, so the call is made because 2 is more than 1.
                    if (numberOfDiscountedItems > discountedItemsQuantity)
                    {
                        transaction.TransactionItem_ApplyQuantityDiscountForBuyX(this, numberOfDiscountedItems, false);
                    }
                }
            }
        }

        /// <summary>
        /// Only weighted items report a unit. A unit of measure made of two single quotes is
        /// treated as no value.
        /// </summary>
        public string UnitOfMeasure
        {
            get
            {
                if (Item != null && Item.ItemType == ItemType.Weighted && Item.UnitOfMeasure != "''")
                    return Item.UnitOfMeasure;
                return string.Empty;
            }
        }

        /// <summary>
        /// Counts the units priced at the Y rate for a "buy X get Y" discount. Each whole (X+Y) set
        /// yields Y, and a trailing partial set yields whatever exceeds X. With X=2, Y=1: 7 gives
        /// remainder 1 and 2 sets, so max(0, 1 - 2) + 2 = 2, and 9 gives 3. The result is 0 when
        /// the item has no quantity discount.
        /// </summary>
        public double GetNumberOfBuyXDiscountedItem(double newQuantity)
        {
            if (Item != null && Item.QuantityDiscount != null)
            {
                double buyQuantity = Item.QuantityDiscount.Quantity1;
                double getQuantity = Item.QuantityDiscount.Quantity2;
                double remainder = newQuantity % (buyQuantity + getQuantity);
                double completeSets = Math.Floor((newQuantity - remainder) / (buyQuantity + getQuantity));
                return Math.Max(0, remainder - buyQuantity) + completeSets * getQuantity;
            }
            return 0;
        }

        public bool IsFoodStampItem
        {
            get
            {
                return Item != null && Item.FoodStampable;
            }
        }

        public bool IsVoucherItem
        {
            get
            {
                return Item != null && Item.ItemType == ItemType.Voucher;
            }
        }

        public bool IsBuyDownItem { get; set; }

        public bool IsWeightItem
        {
            get
            {
                return Item != null && Item.ItemType == ItemType.Weighted;
            }
        }

        public decimal AppliedDiscount { get; set; }

        /// <summary>
        /// On a change, the value is propagated to the tag-along line scaled by TagAlongQuantity,
        /// tax is recomputed, and every property is raised. NotifyAll runs CalculateSalesTax a
        /// second time when the line is not a pick-up.
        /// </summary>
        public double QuantityOnBackOrder
        {
            get
            {
                return _quantityOnBackOrder;
            }
            set
            {
                if (_quantityOnBackOrder == value)
                    return;

                _quantityOnBackOrder = value;
                if (TagAlongItem != null)
                    TagAlongItem.QuantityOnBackOrder = value * Item.TagAlongQuantity;

                CalculateSalesTax();
                NotifyAll();
            }
        }

        /// <summary>
        /// Positive values go through the transaction's out-of-stock check unless notifications are
        /// suppressed. If that check returns false, the line is marked as not picking up and the
        /// previous quantity is kept. SetPickUpQuantity stores without this check.
        /// </summary>
        public double PickUpQuantity
        {
            get
            {
                return _pickUpQuantity;
            }
            set
            {
                ITransaction transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                if (value > 0 && !DoNotRaisePropertyChanged && !transaction.Item_ShowOutOfStockMessageForRecallBackOrderWhenAddOrPickupItem(this))
                {
                    IsPickUp = false;
                    return;
                }

                _pickUpQuantity = value;
                // IsPickUp follows the stored value: any positive quantity sets it, and 0 or a
                // negative value clears it.
                IsPickUp = _pickUpQuantity > 0;
                NotifyPropertyChanged("PickUpQuantity");
            }
        }

        /// <summary>
        /// Only a negative Quantity marks a return; back-ordered and RTD quantities are not
        /// considered.
        /// </summary>
        public bool IsReturn
        {
            get
            {
                return Quantity < 0;
            }
        }

        public ISalesRep SalesRep
        {
            get
            {
                return _salesRep;
            }
            set
            {
                if (_salesRep != value)
                {
                    _salesRep = value;
                    NotifyPropertyChanged("SalesRep");
                }
            }
        }

        /// <summary>
        /// Exemption wins. Otherwise the line needs an item tax with a positive ID and at least one
        /// applied entry. When the percentages sum to 0, the line is taxed only if its fixed
        /// amounts sum to non-zero, so a 0% tax with a 0.05 fixed fee still counts.
        /// </summary>
        public bool IsTaxed
        {
            get
            {
                if (IsExemptTax)
                    return false;

                if (ItemTax != null && ItemTax.ID > 0 && TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
                {
                    // Entries without a SalesTax are ignored in both sums.
                    IEnumerable<ITransactionSalesTax> salesTaxes = TransactionSalesTaxCollection.Where(x => x.SalesTax != null);
                    if (salesTaxes.Sum(x => x.SalesTax.Percentage) == 0)
                        return salesTaxes.Sum(x => x.SalesTax.FixedAmount) != 0;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The setter also raises Description, as the reason-code setters below do, so Description
        /// listeners refresh when an annotation changes.
        /// </summary>
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
                NotifyPropertyChanged("Comment");
                NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// The unit difference is rounded away from zero and multiplied by sold + back-ordered +
        /// RTD quantity; Price 10, EffectivePrice 8.5 and 2 units give 3.
        /// </summary>
        public decimal Discount
        {
            get
            {
                if (IsDiscounted)
                    return Math.Round(Price - EffectivePrice, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero) * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD);
                return 0;
            }
        }

        public bool IsDiscounted
        {
            get
            {
                if (Item == null)
                    return false;

                // An entered price with a PriceOverride source is never reported as discounted,
                // even when it is below Price.
                if (PriceMustBeEntered && PriceSource == PriceSource.PriceOverride)
                    return false;

                // Compares the raw _effectivePrice, so the discount-amount and discount-percent
                // sources count even when the price has not dropped.
                if (TaxSystem == TaxSystem.TaxAdded)
                    return Price > _effectivePrice || PriceSource == PriceSource.DiscountAmount || PriceSource == PriceSource.DiscountPercent;

                if (TaxSystem == TaxSystem.TaxIncluded)
                {
                    // Without ItemTax the single-item tax is added back to _effectivePrice before
                    // comparing with Price; Price 11, _effectivePrice 10 and tax 1 therefore count
                    // as not discounted.
                    if (ItemTax == null)
                        return Price > _effectivePrice + TaxAmountForSingleItem || PriceSource == PriceSource.DiscountAmount || PriceSource == PriceSource.DiscountPercent;
                    return Price > _effectivePrice || PriceSource == PriceSource.DiscountAmount || PriceSource == PriceSource.DiscountPercent;
                }

                // Any other tax system never reports a discount.
                return false;
            }
        }

        public bool IsManuallyDiscount
        {
            get
            {
                return _isManuallyDiscount;
            }
            set
            {
                _isManuallyDiscount = value;
                NotifyPropertyChanged("IsManuallyDiscount");
            }
        }

        public bool IsPriceManuallySet
        {
            get
            {
                return _isPriceManuallySet;
            }
            set
            {
                _isPriceManuallySet = value;
                NotifyPropertyChanged("IsPriceManuallySet");
            }
        }

        public bool IsRecallOrderItem
        {
            get
            {
                return _isRecallOrderItem;
            }
            set
            {
                if (_isRecallOrderItem != value)
                {
                    _isRecallOrderItem = value;
                    NotifyPropertyChanged("IsRecallOrderItem");
                }
            }
        }

        public bool IsRecallItem { get; set; }

        public int OrderEntryID { get; set; }

        public bool IsPickUp
        {
            get
            {
                return _isPickUp;
            }
            set
            {
                if (_isPickUp != value)
                {
                    _isPickUp = value;
                    NotifyPropertyChanged("IsPickUp");
                }
            }
        }

        /// <summary>
        /// Money taken now for the line, at the unit price including tax. Pick-up lines carry a
        /// deposit only when they are recalled orders.
        /// </summary>
        public decimal Deposit
        {
            get
            {
                // Tax-added pricing adds the single-item tax, while tax-included pricing already
                // contains it. Any other tax system leaves the price at 0, so the deposit is 0.
                decimal price = 0;
                switch (TaxSystem)
                {
                    case TaxSystem.TaxAdded:
                        price = EffectivePrice + TaxAmountForSingleItem;
                        break;
                    case TaxSystem.TaxIncluded:
                        price = EffectivePrice;
                        break;
                }

                // For a recalled order being picked up, the deposit covers the units neither
                // picked up nor on order. A unit price of 10.825, Quantity 3, PickUpQuantity 1 and
                // QuantityOnOrder 0 give 21.65.
                if (IsPickUp)
                {
                    double remainingQuantity = Quantity - PickUpQuantity;
                    // Picking up more than the line holds clamps the remainder to 0 instead of
                    // letting it go negative.
                    if (PickUpQuantity > Quantity)
                        remainingQuantity = 0;

                    decimal deposit = Math.Round(price * (decimal)(remainingQuantity - QuantityOnOrder), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                    if (!IsRecallOrderItem)
                        return 0;
                    return deposit;
                }

                // Ordinary lines deposit the full Quantity at the unit price.
                if (!IsRecallOrderItem)
                    return Math.Round(price * (decimal)Quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);

                // Recalled orders leave out the QuantityOnOrder units.
                return Math.Round(price * (decimal)(Quantity - QuantityOnOrder), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// A line without an item costs 0, which also sends ByCost taxes to a zero base.
        /// </summary>
        public decimal Cost
        {
            get
            {
                if (Item == null)
                    return 0;
                return Item.Cost;
            }
        }

        public IReasonCode DiscountReasonCode
        {
            get
            {
                return _discountReasonCode;
            }
            set
            {
                _discountReasonCode = value;
                NotifyPropertyChanged("DiscountReasonCode");
                NotifyPropertyChanged("Description");
            }
        }

        public IReasonCode ReturnReasonCode
        {
            get
            {
                return _returnReasonCode;
            }
            set
            {
                _returnReasonCode = value;
                NotifyPropertyChanged("ReturnReasonCode");
                NotifyPropertyChanged("Description");
            }
        }

        public IReasonCode TaxChangeReasonCode
        {
            get
            {
                return _taxChangeReasonCode;
            }
            set
            {
                _taxChangeReasonCode = value;
                NotifyPropertyChanged("TaxChangeReasonCode");
                NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Line total tax: CalculateSalesTax sets it to total quantity times
        /// TaxAmountForSingleItem, rounded to 7 places, and zeroes it for exempt or untaxed lines.
        /// </summary>
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// Per-unit tax after the food-stamp exemption, filled by CalculateSalesTax. BasePrice,
        /// Deposit, Commission and IsDiscounted add it to or subtract it from the unit price.
        /// </summary>
        public decimal TaxAmountForSingleItem
        {
            get
            {
                return _taxAmountForSingleItem;
            }
            set
            {
                _taxAmountForSingleItem = value;
            }
        }

        public IQuantityDiscount QuantityDiscount
        {
            get
            {
                if (Item != null)
                    return Item.QuantityDiscount;
                return null;
            }
        }

        /// <summary>
        /// Regular item price. Numeric items are rounded to 3 places away from zero, other items
        /// are returned as stored, and a line with no item gives 0.
        /// </summary>
        public decimal Price
        {
            get
            {
                if (Item != null)
                {
                    if (Item.ItemType == ItemType.Numeric)
                        return Math.Round(Item.Price, 3, MidpointRounding.AwayFromZero);
                    return Item.Price;
                }
                return 0;
            }
        }

        /// <summary>
        /// Asks a yes/no question through SelvaRel.Show. Any answer other than No returns true and
        /// lets the price go below the item's lower bound.
        /// </summary>
        private bool TransactionItem_CheckPriceLowerBound(ITransactionItem transactionItem, decimal newPrice)
        {
            if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PRICEBELOWLOWERBOUND_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, false) == MessageBoxResult.No)
                return false;
            return true;
        }

        /// <summary>
        /// Same yes/no prompt for a price above the item's upper bound; only a No answer returns
        /// false.
        /// </summary>
        private bool TransactionItem_InvokePriceUpperBound(ITransactionItem transactionItem, decimal newPrice)
        {
            if (SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_PRICEABOVEUPPERBOUND_PROMPT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, false) == MessageBoxResult.No)
                return false;
            return true;
        }

        public decimal EffectivePrice
        {
            get
            {
                // Numeric items round to 3 places with Math.Round's default half-to-even rule.
                // Discounted lines use PriceOnDiscoutingDecimalRound away from zero, and all other
                // lines go through PriceHelper.Round.
                if (Item.ItemType == ItemType.Numeric)
                    return Math.Round(_effectivePrice, 3);
                if (IsDiscounted)
                    return Math.Round(_effectivePrice, GlobalParameters.PriceOnDiscoutingDecimalRound, MidpointRounding.AwayFromZero);
                return PriceHelper.Round(_effectivePrice);
            }
            // Two modes. With notifications on and a changed value, the price is bound-checked and
            // handed to the transaction as a manual override instead of being stored here.
            // Otherwise the value is stored directly as both the effective and the VAT price.
            set
            {
                decimal oldPrice = _effectivePrice;
                decimal newPrice = value;
                if (!DoNotRaisePropertyChanged && oldPrice != newPrice)
                {
                    // The flag stays set for the whole override. A nested assignment of
                    // EffectivePrice made during TransactionItem_InvokePriceManuallyOverride
                    // therefore takes the direct-store branch and does not re-enter this path.
                    DoNotRaisePropertyChanged = true;
                    ITransaction transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                    if (serviceProvider.IsRegistered(typeof(ITransaction)))
                    {
                        // Only one bound is tested: a price below a non-zero lower bound skips the
                        // upper-bound test. A bound of 0 means no limit on that side.
                        if (Item != null && Item.PriceLowerBound != 0 && newPrice < Item.PriceLowerBound)
                        {
                            // When the prompt is refused, the flag is restored, the stored price
                            // is left untouched, and IsCancelDiscount is set for the caller to
                            // read.
                            if (!TransactionItem_CheckPriceLowerBound(this, newPrice))
                            {
                                DoNotRaisePropertyChanged = false;
                                IsCancelDiscount = true;
                                return;
                            }
                        }
                        else if (Item != null && Item.PriceUpperBound != 0 && newPrice > Item.PriceUpperBound && !TransactionItem_InvokePriceUpperBound(this, newPrice))
                        {
                            DoNotRaisePropertyChanged = false;
                            IsCancelDiscount = true;
                            return;
                        }

                        // Returns before the shared tail below, so the customer-discount reset and
                        // the tax pass happen only through whatever nested assignment the override
                        // makes.
                        transaction.TransactionItem_InvokePriceManuallyOverride(this, newPrice);
                        DoNotRaisePropertyChanged = false;
                        return;
                    }
                    DoNotRaisePropertyChanged = false;
                }
                else
                {
                    // A direct store keeps both prices equal. CalculateSalesTax below may then
                    // rewrite _effectivePrice from _priceForVAT under tax-included pricing.
                    _effectivePrice = value;
                    _priceForVAT = value;
                }

                // Any stored price change drops the customer-discount marker on the item, which
                // also reclassifies IsManuallyDiscount.
                IsCustomerDiscount = false;
                CalculateSalesTax();
            }
        }

        /// <summary>
        /// Numeric items format with three currency decimals; all other items use the current
        /// culture's currency decimals.
        /// </summary>
        public string ExtendedPriceFormatted
        {
            get
            {
                if (Item.ItemType == ItemType.Numeric)
                    return string.Format("{0:C3}", ExtendedPrice);
                return string.Format("{0:C}", ExtendedPrice);
            }
        }

        public string EffectivePriceFormatted
        {
            get
            {
                if (Item.ItemType == ItemType.Numeric)
                    return string.Format("{0:C3}", EffectivePrice);
                return string.Format("{0:C}", EffectivePrice);
            }
        }

        public decimal ExtendedPrice
        {
            get
            {
                // Numeric items round the line total to 3 places and weighted items to
                // PriceDecimalRound, both away from zero, without pre-rounding the unit price.
                if (Item.ItemType == ItemType.Numeric)
                    return Math.Round(EffectivePrice * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD), 3, MidpointRounding.AwayFromZero);
                if (Item.ItemType == ItemType.Weighted)
                    return Math.Round(EffectivePrice * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                // Other items round the unit price to EffectivePriceDecimalRound first, then
                // multiply and apply PriceHelper.Round, so the line total follows the rounded unit
                // price.
                return PriceHelper.Round(Math.Round(EffectivePrice, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero) * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD));
            }
            set
            {
                // Backs a unit price out of the total through PriceHelper and assigns it through
                // the EffectivePrice setter, so the bound prompts and the manual-override path
                // apply.
                EffectivePrice = PriceHelper.CalculatePriceByQuantityAndExtendedPrice(Quantity + QuantityOnBackOrder + QuantityRTD, value);
            }
        }

        /// <summary>
        /// Regular price times total quantity, before any discount. Numeric items round to 3 places
        /// half-to-even and others to PriceDecimalRound away from zero; Price 2.50 times 3 gives
        /// 7.50.
        /// </summary>
        public decimal SubTotal
        {
            get
            {
                if (Item.ItemType == ItemType.Numeric)
                    return Math.Round(Price * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD), 3);
                return Math.Round(Price * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Net unit price: tax-included lines subtract the single-item tax, so 11.55 with 1.55 tax
        /// gives 10.00. Tax-added EffectivePrice is already net.
        /// </summary>
        public decimal BasePrice
        {
            get
            {
                if (TaxSystem == TaxSystem.TaxIncluded)
                    return EffectivePrice - TaxAmountForSingleItem;
                return EffectivePrice;
            }
        }

        public int GV_SeedNumber { get; set; }

        /// <summary>
        /// Order matters. IsManuallyDiscount is reclassified first, then IsPriceManuallySet becomes
        /// true only for PriceOverride, and the current EffectivePrice is captured in
        /// PriceManuallyChanged. A price assigned after the source is not what gets captured.
        /// </summary>
        public PriceSource PriceSource
        {
            get
            {
                return _priceSource;
            }
            set
            {
                _priceSource = value;
                Update_IsManuallyDiscount();
                IsPriceManuallySet = _priceSource == PriceSource.PriceOverride;
                if (IsPriceManuallySet)
                    PriceManuallyChanged = EffectivePrice;
                NotifyPropertyChanged("PriceSource");
                NotifyPropertyChanged("TransactionItemInfoCollection");
            }
        }

        /// <summary>
        /// Regular, setting, sale, level and customer-discount prices count as automatic. Levels A
        /// to C count as automatic only while the item carries the customer-discount flag. Every
        /// other source, such as DiscountAmount, DiscountPercent or PriceOverride, counts as
        /// manual.
        /// </summary>
        private void Update_IsManuallyDiscount()
        {
            if (_priceSource == PriceSource.Regular || _priceSource == PriceSource.PriceFromSetting || _priceSource == PriceSource.SalePrice ||
                _priceSource == PriceSource.PriceLevel || _priceSource == PriceSource.CustomerDiscount)
            {
                IsManuallyDiscount = false;
                return;
            }

            if (IsCustomerDiscount &&
                (_priceSource == PriceSource.PriceLevelA || _priceSource == PriceSource.PriceLevelB || _priceSource == PriceSource.PriceLevelC))
            {
                IsManuallyDiscount = false;
                return;
            }

            IsManuallyDiscount = true;
        }

        /// <summary>
        /// Per-unit discount, not rounded beyond EffectivePrice's own rounding; Discount gives the
        /// rounded line-total form.
        /// </summary>
        public decimal ItemDiscount
        {
            get
            {
                if (IsDiscounted)
                    return Price - EffectivePrice;
                return 0;
            }
        }

        /// <summary>
        /// Same per-unit amount, but only for manual price sources, so automatic discounts report 0
        /// here.
        /// </summary>
        public decimal ManuallyDiscountAmount
        {
            get
            {
                if (IsDiscounted && IsManuallyDiscount)
                    return Price - EffectivePrice;
                return 0;
            }
        }

        /// <summary>
        /// Copied from the transaction configuration in the constructor. When IsNoTaxVAT is set,
        /// the tax routines treat a tax-included line as tax-added.
        /// </summary>
        public TaxSystem TaxSystem { get; set; }

        public List<IItem> KitItems
        {
            get
            {
                return _kitItems;
            }
            set
            {
                if (_kitItems != value)
                {
                    _kitItems = value;
                    NotifyPropertyChanged("KitItems");
                }
            }
        }

        /// <summary>
        /// Switches the Quantity, EffectivePrice and PickUpQuantity setters to direct stores that
        /// skip prompts, checks and transaction events. Tax recalculation and the notifications it
        /// raises still run.
        /// </summary>
        public bool DoNotRaisePropertyChanged { get; set; }

        public ISerial Serial
        {
            get
            {
                return _serial;
            }
            set
            {
                if (_serial != value)
                {
                    _serial = value;
                    NotifyPropertyChanged("Serial");
                }
            }
        }

        /// <summary>
        /// The setter also refreshes the info collection, which copies the on-hand count into its
        /// snapshot.
        /// </summary>
        public double QuantityOnHand
        {
            get
            {
                return _quantityOnHand;
            }
            set
            {
                _quantityOnHand = value;
                NotifyPropertyChanged("QuantityOnHand");
                NotifyPropertyChanged("TransactionItemInfoCollection");
            }
        }

        /// <summary>
        /// Subtracted from Quantity in Deposit for recalled orders.
        /// </summary>
        public double QuantityOnOrder { get; set; }

        /// <summary>
        /// Picked-up units capped at Quantity; PickUpQuantity 5 on a line of 3 redeems 3.
        /// </summary>
        public double QuantityRedeem
        {
            get
            {
                double quantityRedeem = PickUpQuantity;
                if (PickUpQuantity > Quantity)
                    quantityRedeem = Quantity;
                return quantityRedeem;
            }
        }

        /// <summary>
        /// Added to Quantity and QuantityOnBackOrder in the total-quantity sums used for extended
        /// price, discount, commission and tax.
        /// </summary>
        public double QuantityRTD { get; set; }

        public decimal QuantityPurchased { get; set; }

        /// <summary>
        /// Derived from an AvailableQuantity at or below zero, ignoring non-inventory and service
        /// items. IsInStock below reads the item's own flag, so the two are computed independently.
        /// </summary>
        public bool IsOutOfStock
        {
            get
            {
                return Item != null && Item.AvailableQuantity <= 0 && Item.ItemType != ItemType.NonInventory && Item.ItemType != ItemType.Service;
            }
        }

        public bool IsInStock
        {
            get
            {
                return Item != null && Item.IsInStock;
            }
        }

        public string OriginalItemLookupCode { get; set; }

        public string OriginalDescription
        {
            get
            {
                return _originalDescription;
            }
            set
            {
                _originalDescription = value;
            }
        }

        /// <summary>
        /// Asked from the transaction on every read, so it can change between reads; Description
        /// and CurrentDescription read it several times each. Without a registered transaction it
        /// is empty.
        /// </summary>
        public string DescriptionAdditionalInfo
        {
            get
            {
                if (serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    ITransaction transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                    return transaction.Item_GetAdditionalDescription(this);
                }
                return string.Empty;
            }
        }

        public string ExtendedDescription
        {
            get
            {
                if (Item == null)
                    return string.Empty;
                if (_extendedDescription == null)
                    return Item.ExtendedDescription;
                return _extendedDescription;
            }
            set
            {
                // An assignment is stored when it differs from either the item's text or the
                // current override, and it raises Description rather than ExtendedDescription.
                // With no item the value is discarded.
                if (Item != null && (Item.ExtendedDescription != value || _extendedDescription != value))
                {
                    _extendedDescription = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Marks a line holding the discounted units of a buy-X offer. The Quantity setter
        /// redirects edits on such a line to its full-price parent, and SetItemQuantity stores its
        /// quantity without the manual-discount check.
        /// </summary>
        public bool IsBuyXQuantityDiscountItem { get; set; }

        public bool IsMixMatchOrPricingTableQuantityDiscountItem
        {
            get
            {
                return Item != null && Item.IsMixMatchOrPricingTableQuantityDiscountItem;
            }
        }

        public string Voucher_Number { get; set; }

        public TransactionItemModel()
        {
            TransactionSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();

            // Subscribing here makes any add, remove or reset of tax entries re-raise the price
            // and tax notifications.
            TaxEntryCollection = new ObservableCollectionEx<ITaxEntry>();
            TaxEntryCollection.CollectionChanged += TaxEntryCollection_CollectionChanged;

            // The setter runs CalculateSalesTax, so this assignment performs a first tax pass with
            // an empty tax collection, before TaxSystem has been assigned and while it still holds
            // the enum's default value.
            FoodStampTaxExcemptPercent = 0.0M;
            SalesTaxDisabledList = new List<ISalesTax>();

            // Reads the registered ITransaction's configuration. _transaction is null when none is
            // registered, so one must exist when the model is created.
            TaxSystem = this._transaction.Configuration.TaxSystem;
        }

        void TaxEntryCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            NotifyByChangePriceOrTax();
        }


        #region VATCalculation

        /// <summary>
        /// Calcuate Sales Tax by price for VAT_Base
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        private decimal CalculateSalesTaxForVAT_Base_ByPrice(decimal price)
        {
            // Computes the tax contained in a gross price from the item's configured taxes, not
            // from TransactionSalesTaxCollection. CalculateSalesTax subtracts the result from
            // _priceForVAT to get a net price when the line's own entries carry no rate. An item
            // without a tax gives 0.
            if (Item == null || Item.TaxID == 0 || Item.ItemTax == null) return decimal.Zero;

            decimal fullTaxAmount = 0;

            // Clone and assign values from ItemTax
            ObservableCollection<ITransactionSalesTax> transactionSalesTaxes = new ObservableCollection<ITransactionSalesTax>();

            // Builds temporary TransactionSalesTax objects so the line's own entries are left
            // untouched. The item tax's Options become the compute type of every entry.
            foreach (ISalesTax salesTax in Item.ItemTax.SalesTaxCollection)
            {
                var transactionSalesTax = new TransactionSalesTax();
                transactionSalesTax.SalesTax = salesTax;
                transactionSalesTax.ComputeTaxType = (SelneRia.POS.Core.Shared.Enumerations.ComputeTaxType)Item.ItemTax.Options;
                transactionSalesTax.IncludePreviousTax = salesTax.IncludePreviousTax;
                transactionSalesTax.ItemMaximum = salesTax.ItemMaximum;
                transactionSalesTax.ItemMinimum = salesTax.ItemMinimum;
                transactionSalesTax.ApplyOverMinimum = salesTax.ApplyOverMinimum;
                transactionSalesTax.UsePartialDollar = salesTax.UsePartialDollar;
                transactionSalesTax.Bracket00 = salesTax.Bracket00;
                transactionSalesTax.Bracket01 = salesTax.Bracket01;
                transactionSalesTax.Bracket02 = salesTax.Bracket02;
                transactionSalesTax.Bracket03 = salesTax.Bracket03;
                transactionSalesTax.Bracket04 = salesTax.Bracket04;
                transactionSalesTax.Bracket05 = salesTax.Bracket05;
                transactionSalesTax.Bracket06 = salesTax.Bracket06;
                transactionSalesTax.Bracket07 = salesTax.Bracket07;
                transactionSalesTax.Bracket08 = salesTax.Bracket08;
                transactionSalesTax.Bracket09 = salesTax.Bracket09;
                transactionSalesTax.Bracket10 = salesTax.Bracket10;
                transactionSalesTaxes.Add(transactionSalesTax);
            }

            if (transactionSalesTaxes != null && transactionSalesTaxes.Any())
            {
                decimal totalSalesTaxPercent = 0;
                // Rates compound: an entry that includes previous tax is scaled by 1 plus the
                // fractions accumulated so far. For 10% followed by 5% including previous, the VAT
                // percentages are 10 and 5.5 and the total fraction is 0.155.
                foreach (ITransactionSalesTax t in transactionSalesTaxes)
                {
                    if (!t.IncludePreviousTax)
                        t.VATPercentage = t.SalesTax.Percentage;
                    else
                        t.VATPercentage = (float)(1 + totalSalesTaxPercent) * t.SalesTax.Percentage;
                    totalSalesTaxPercent += (decimal)(t.VATPercentage / 100.0F);
                }

                // IsNoTaxVAT lines are handled as tax-added. Only the tax-included branch computes
                // anything, so tax-added pricing returns 0.
                TaxSystem taxSystem = TaxSystem;
                if (IsNoTaxVAT) taxSystem = TaxSystem.TaxAdded;

                if (taxSystem == TaxSystem.TaxIncluded)
                {
                    // The fixed amounts of all entries are taken off the gross before the
                    // percentage part is divided out.
                    decimal fixedAmount = transactionSalesTaxes.Sum(x => x.SalesTax.FixedAmount);
                    decimal grossPrice = price;

                    foreach (var transactionSalesTax in transactionSalesTaxes)
                    {
                        // Reset for each entry because the ByPriceCost and ByCost cases overwrite
                        // price.
                        price = grossPrice;
                        decimal calculatedSalesTax = 0;

                        decimal fixedSalesTax = transactionSalesTax.SalesTax.FixedAmount;
                        var computeTaxType = transactionSalesTax.ComputeTaxType;

                        switch (computeTaxType)
                        {
                            // Tax contained in the gross for the whole set of entries: a gross of
                            // 11.55 with no fixed amount and a total of 0.155 gives 11.55 - 10.00
                            // = 1.55.
                            case ComputeTaxType.ByPrice:
                                calculatedSalesTax = price - ((price - fixedAmount) / (1 + totalSalesTaxPercent));
                                break;
                            case ComputeTaxType.ByPriceCost:
                                // Only the margin above Cost is taxed, using the same
                                // contained-tax formula.
                                price -= Cost;
                                calculatedSalesTax = price - ((price - fixedAmount) / (1 + totalSalesTaxPercent));
                                break;
                            case ComputeTaxType.ByCost:
                                // Cost is taxed forward at the full compounded rate instead of
                                // being divided out.
                                price = Cost;
                                calculatedSalesTax = price * (totalSalesTaxPercent);
                                break;
                            case ComputeTaxType.FoodStamp:
                                // Weight-based entries charge weight times the fixed amount,
                                // reduced by the exemption fraction, and skip the percentage
                                // logic. A weight or fixed amount of 0 gives 0.
                                if (Item.Weight == 0 || transactionSalesTax.SalesTax.FixedAmount == 0)
                                {
                                    transactionSalesTax.Amount = 0;
                                    continue; // Skip this SalesTax
                                }
                                decimal salesTaxAmount = (decimal)Item.Weight * fixedSalesTax;
                                transactionSalesTax.Amount = Math.Round(salesTaxAmount, 7, MidpointRounding.AwayFromZero);
                                transactionSalesTax.Amount = transactionSalesTax.Amount * (1 - FoodStampTaxExcemptPercent);

                                transactionSalesTax.TaxableAmount -= transactionSalesTax.Amount;
                                fullTaxAmount += transactionSalesTax.Amount;
                                continue; // Skip this SalesTax
                            default:
                                break;
                        }

                        // TaxableAmount starts as the price for this entry scaled by the exemption
                        // fraction; the entry's own tax is taken off further down.
                        transactionSalesTax.TaxableAmount = price * (1 - FoodStampTaxExcemptPercent);

                        if (totalSalesTaxPercent > 0 || fixedAmount > 0)
                        {
                            // Partial-dollar entries tax the whole-line amount, unit price times
                            // absolute quantity. Whole dollars are taxed at the rate, a bracket
                            // surcharge is added for the cents, and the result is divided back to
                            // one unit.
                            if (transactionSalesTax.UsePartialDollar && _totalAbsoluteQuantity != 0)
                            {
                                decimal priceTotalFixedSalesTaxAmount = (price * (decimal)_totalAbsoluteQuantity);

                                decimal cents = priceTotalFixedSalesTaxAmount % 1;
                                decimal extraFixedSalesTaxCents = 0;
                                decimal dolars = priceTotalFixedSalesTaxAmount - cents;

                                // The first non-zero bracket at or above the cents picks an extra
                                // 0.00 to 0.10; if none fits, the cents are taxed at the rate with
                                // the dollars. With 2.37 for 1 unit, 8%, and brackets
                                // 0.10/0.20/0.40, cents of 0.37 fall in Bracket02, so tax is 2 ×
                                // 0.08 + 0.02 = 0.18.
                                if (transactionSalesTax.Bracket00 != 0 && cents <= transactionSalesTax.Bracket00)
                                    extraFixedSalesTaxCents = 0.00M;
                                else if (transactionSalesTax.Bracket01 != 0 && cents <= transactionSalesTax.Bracket01)
                                    extraFixedSalesTaxCents = 0.01M;
                                else if (transactionSalesTax.Bracket02 != 0 && cents <= transactionSalesTax.Bracket02)
                                    extraFixedSalesTaxCents = 0.02M;
                                else if (transactionSalesTax.Bracket03 != 0 && cents <= transactionSalesTax.Bracket03)
                                    extraFixedSalesTaxCents = 0.03M;
                                else if (transactionSalesTax.Bracket04 != 0 && cents <= transactionSalesTax.Bracket04)
                                    extraFixedSalesTaxCents = 0.04M;
                                else if (transactionSalesTax.Bracket05 != 0 && cents <= transactionSalesTax.Bracket05)
                                    extraFixedSalesTaxCents = 0.05M;
                                else if (transactionSalesTax.Bracket06 != 0 && cents <= transactionSalesTax.Bracket06)
                                    extraFixedSalesTaxCents = 0.06M;
                                else if (transactionSalesTax.Bracket07 != 0 && cents <= transactionSalesTax.Bracket07)
                                    extraFixedSalesTaxCents = 0.07M;
                                else if (transactionSalesTax.Bracket08 != 0 && cents <= transactionSalesTax.Bracket08)
                                    extraFixedSalesTaxCents = 0.08M;
                                else if (transactionSalesTax.Bracket09 != 0 && cents <= transactionSalesTax.Bracket09)
                                    extraFixedSalesTaxCents = 0.09M;
                                else if (transactionSalesTax.Bracket10 != 0 && cents <= transactionSalesTax.Bracket10)
                                    extraFixedSalesTaxCents = 0.10M;
                                else
                                {
                                    extraFixedSalesTaxCents = 0.00M;
                                    dolars = priceTotalFixedSalesTaxAmount;
                                }

                                // Calculate Tax Amount by Formula.
                                transactionSalesTax.Amount = Math.Round((dolars * (decimal)(transactionSalesTax.SalesTax.Percentage / 100.0F) + fixedSalesTax + extraFixedSalesTaxCents)
                                    / (decimal)_totalAbsoluteQuantity, 7, MidpointRounding.AwayFromZero);
                            }
                            else if (totalSalesTaxPercent > 0)
                            {
                                // Each entry gets its share of the combined tax by VAT percentage,
                                // plus its own fixed amount. Continuing the 11.55 example, 1.55
                                // splits into 1.00 for the 10 entry and 0.55 for the 5.5 entry.
                                transactionSalesTax.Amount = Math.Round((calculatedSalesTax - fixedAmount) * ((decimal)transactionSalesTax.VATPercentage / totalSalesTaxPercent / 100)
                                    + fixedSalesTax, 7, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                // With only fixed amounts configured, the entry's fixed amount is
                                // its whole tax.
                                transactionSalesTax.Amount = Math.Round(fixedSalesTax, 7, MidpointRounding.AwayFromZero);
                            }

                            // The exemption is applied per entry before summing, and the entry's
                            // tax is then removed from its taxable amount.
                            transactionSalesTax.Amount = transactionSalesTax.Amount * (1 - FoodStampTaxExcemptPercent);
                            transactionSalesTax.TaxableAmount -= transactionSalesTax.Amount;
                            fullTaxAmount += transactionSalesTax.Amount;
                        }
                        else // when sales tax percent < 0
                        {
                            // With no positive rate and no fixed amount, the entry charges
                            // nothing.
                            transactionSalesTax.Amount = 0;
                        }
                    }
                }
            }
            return fullTaxAmount;
        }

        /// <summary>
        /// Calculate sales tax for 1 items
        /// </summary>
        private decimal CalculateSalesTaxFor1Item()
        {
            // Per-unit tax over TransactionSalesTaxCollection. It writes each entry's Amount and
            // TaxableAmount for one unit, which CalculateSalesTax scales afterwards. The
            // pre-exemption total is kept in _fullTaxAmountFor1Item, and the post-exemption total
            // is returned.
            decimal totalTaxFoodStamp = 0; // The total tax before the food stamp exemption
            decimal fullTaxAmount = 0;

            if (TransactionSalesTaxCollection != null)
            {
                TaxSystem taxSystem = TaxSystem;
                if (IsNoTaxVAT) taxSystem = TaxSystem.TaxAdded;

                switch (taxSystem)
                {
                    case TaxSystem.TaxAdded:
                        {
                            // Running total of earlier entries' per-unit tax, added to the base of
                            // entries that include previous tax. For 10% on a price of 10, the
                            // first entry gives 1.00, so a following 5% compounding entry taxes 11
                            // and gives 0.55.
                            decimal relatedSalesTaxAmount = 0M;

                            foreach (var transactionSalesTax in TransactionSalesTaxCollection)
                            {
                                // Tax-added lines tax the effective price, or _priceForVAT when
                                // IsNoTaxVAT reroutes a tax-included line to this branch.
                                decimal show_price = this.EffectivePrice;
                                decimal fixedSalesTax = transactionSalesTax.SalesTax.FixedAmount;

                                if (IsNoTaxVAT) show_price = _priceForVAT;
                                transactionSalesTax.TaxableAmount = show_price * (1 - FoodStampTaxExcemptPercent);

                                var computeTaxType = transactionSalesTax.ComputeTaxType;

                                switch (computeTaxType)
                                {
                                    case ComputeTaxType.ByPriceCost:
                                        show_price = this.EffectivePrice - this.Cost;
                                        break;
                                    case ComputeTaxType.ByCost:
                                        show_price = this.Cost;
                                        break;
                                    case ComputeTaxType.FoodStamp:
                                        if (Item.Weight == 0 || transactionSalesTax.SalesTax.FixedAmount == 0)
                                        {
                                            transactionSalesTax.Amount = 0;

                                            continue; // Skip this SalesTax
                                        }
                                        decimal totalWeightTaxAmount = (decimal)Item.Weight * fixedSalesTax;
                                        transactionSalesTax.Amount = Math.Round(totalWeightTaxAmount, 7, MidpointRounding.AwayFromZero);
                                        totalTaxFoodStamp += transactionSalesTax.Amount;
                                        transactionSalesTax.Amount = transactionSalesTax.Amount * (1 - FoodStampTaxExcemptPercent);

                                        relatedSalesTaxAmount += transactionSalesTax.Amount;
                                        fullTaxAmount += transactionSalesTax.Amount;

                                        continue; // Skip this SalesTax
                                    default:
                                        break;
                                }

                                if (transactionSalesTax.IncludePreviousTax)
                                {
                                    show_price += relatedSalesTaxAmount;
                                }

                                transactionSalesTax.TaxableAmount = show_price * (1 - FoodStampTaxExcemptPercent);

                                // Below a non-zero ItemMinimum the entry charges nothing.
                                if (transactionSalesTax.ItemMinimum != 0 && transactionSalesTax.ItemMinimum > show_price)
                                {
                                    transactionSalesTax.Amount = 0;
                                }
                                else
                                {
                                    // Above a non-zero ItemMaximum only the maximum is taxed.
                                    if (transactionSalesTax.ItemMaximum != 0 && transactionSalesTax.ItemMaximum < show_price)
                                    {
                                        show_price = transactionSalesTax.ItemMaximum;
                                        transactionSalesTax.TaxableAmount = show_price * (1 - FoodStampTaxExcemptPercent);
                                    }
                                    // ApplyOverMinimum taxes only the part above the minimum:
                                    // price 12 with minimum 5 at 8% gives 7 × 0.08 = 0.56.
                                    if (transactionSalesTax.ApplyOverMinimum)
                                    {
                                        show_price = Math.Max(show_price - transactionSalesTax.ItemMinimum, 0);
                                        transactionSalesTax.TaxableAmount = Math.Max(transactionSalesTax.TaxableAmount - transactionSalesTax.ItemMinimum, 0);
                                    }

                                    // Compute partial dollar
                                    if (show_price != 0)
                                    {
                                        // Same bracket rule as the VAT base routine, applied to
                                        // the whole-line amount and divided back per unit.
                                        if (transactionSalesTax.UsePartialDollar && _totalAbsoluteQuantity != 0)
                                        {
                                            decimal priceTotalFixedSalesTaxAmount = show_price * (decimal)_totalAbsoluteQuantity;

                                            decimal cents = priceTotalFixedSalesTaxAmount % 1;
                                            decimal extraFixedSalesTaxCents = 0;
                                            decimal dolars = priceTotalFixedSalesTaxAmount - cents;

                                            if (transactionSalesTax.Bracket00 != 0 && cents <= transactionSalesTax.Bracket00)
                                                extraFixedSalesTaxCents = 0.00M;
                                            else if (transactionSalesTax.Bracket01 != 0 && cents <= transactionSalesTax.Bracket01)
                                                extraFixedSalesTaxCents = 0.01M;
                                            else if (transactionSalesTax.Bracket02 != 0 && cents <= transactionSalesTax.Bracket02)
                                                extraFixedSalesTaxCents = 0.02M;
                                            else if (transactionSalesTax.Bracket03 != 0 && cents <= transactionSalesTax.Bracket03)
                                                extraFixedSalesTaxCents = 0.03M;
                                            else if (transactionSalesTax.Bracket04 != 0 && cents <= transactionSalesTax.Bracket04)
                                                extraFixedSalesTaxCents = 0.04M;
                                            else if (transactionSalesTax.Bracket05 != 0 && cents <= transactionSalesTax.Bracket05)
                                                extraFixedSalesTaxCents = 0.05M;
                                            else if (transactionSalesTax.Bracket06 != 0 && cents <= transactionSalesTax.Bracket06)
                                                extraFixedSalesTaxCents = 0.06M;
                                            else if (transactionSalesTax.Bracket07 != 0 && cents <= transactionSalesTax.Bracket07)
                                                extraFixedSalesTaxCents = 0.07M;
                                            else if (transactionSalesTax.Bracket08 != 0 && cents <= transactionSalesTax.Bracket08)
                                                extraFixedSalesTaxCents = 0.08M;
                                            else if (transactionSalesTax.Bracket09 != 0 && cents <= transactionSalesTax.Bracket09)
                                                extraFixedSalesTaxCents = 0.09M;
                                            else if (transactionSalesTax.Bracket10 != 0 && cents <= transactionSalesTax.Bracket10)
                                                extraFixedSalesTaxCents = 0.10M;
                                            else
                                            {
                                                extraFixedSalesTaxCents = 0.00M;
                                                dolars = priceTotalFixedSalesTaxAmount;
                                            }

                                            // Calculate Tax Amount by Formula.
                                            transactionSalesTax.Amount = Math.Round((dolars * (decimal)(transactionSalesTax.SalesTax.Percentage / 100.0F) + fixedSalesTax + extraFixedSalesTaxCents)
                                                / (decimal)_totalAbsoluteQuantity, 7, MidpointRounding.AwayFromZero);
                                        }
                                        else
                                        {
                                            // Plain rate on the adjusted price plus the entry's
                                            // fixed amount, kept to 7 places.
                                            transactionSalesTax.Amount = Math.Round(show_price * (decimal)(transactionSalesTax.SalesTax.Percentage / 100.0F) + fixedSalesTax, 7, MidpointRounding.AwayFromZero);
                                        }
                                    }
                                    // The show_price = 0
                                    else
                                    {
                                        transactionSalesTax.Amount = 0;
                                    }
                                }

                                // The pre-exemption amount feeds FullTaxAmount, while the reduced
                                // amount feeds TaxAmount and the compounding total.
                                totalTaxFoodStamp += transactionSalesTax.Amount;
                                transactionSalesTax.Amount = transactionSalesTax.Amount * (1 - FoodStampTaxExcemptPercent);

                                relatedSalesTaxAmount += transactionSalesTax.Amount;
                                fullTaxAmount += transactionSalesTax.Amount;
                            }
                            break;
                        }
                    // Tax-included: tax contained in _priceForVAT is backed out at the compounded
                    // rate and then split across the entries.
                    case TaxSystem.TaxIncluded: // totlaPercent current = 0.
                        decimal fixedAmount = TransactionSalesTaxCollection.Sum(x => x.SalesTax.FixedAmount);

                        foreach (var transactionSalesTax in TransactionSalesTaxCollection)
                        {
                            decimal calculatedSalesTax = 0;
                            decimal showPrice = this._priceForVAT;
                            transactionSalesTax.TaxableAmount = showPrice * (1 - FoodStampTaxExcemptPercent);

                            decimal fixedSalesTax = transactionSalesTax.SalesTax.FixedAmount;

                            var computeTaxType = transactionSalesTax.ComputeTaxType;

                            switch (computeTaxType)
                            {
                                case ComputeTaxType.ByPrice:
                                    // Reading _totalVATSalesTaxPercent recomputes and stores
                                    // VATPercentage on every entry, and the per-entry split below
                                    // depends on those values.
                                    calculatedSalesTax = showPrice - (showPrice - fixedAmount) / (1 + _totalVATSalesTaxPercent);
                                    break;
                                case ComputeTaxType.FoodStamp:
                                    if (Item.Weight == 0 || transactionSalesTax.SalesTax.FixedAmount == 0)
                                    {
                                        transactionSalesTax.Amount = 0;

                                        continue; // Skip this SalesTax
                                    }
                                    decimal salesTaxAmount = (decimal)Item.Weight * fixedSalesTax;
                                    transactionSalesTax.Amount = Math.Round(salesTaxAmount, 7, MidpointRounding.AwayFromZero);
                                    totalTaxFoodStamp += transactionSalesTax.Amount;
                                    transactionSalesTax.Amount = transactionSalesTax.Amount * (1 - FoodStampTaxExcemptPercent);

                                    transactionSalesTax.TaxableAmount -= transactionSalesTax.Amount;

                                    fullTaxAmount += transactionSalesTax.Amount;
                                    continue; // Skip this SalesTax
                                case ComputeTaxType.ByPriceCost:
                                    showPrice = this._priceForVAT - this.Cost;
                                    calculatedSalesTax = showPrice - (showPrice - fixedAmount) / (1 + _totalVATSalesTaxPercent);
                                    break;
                                case ComputeTaxType.ByCost:
                                    showPrice = this.Cost;
                                    calculatedSalesTax = showPrice * _totalVATSalesTaxPercent;
                                    break;
                                default:
                                    break;
                            }

                            transactionSalesTax.TaxableAmount = showPrice * (1 - FoodStampTaxExcemptPercent);

                            // A positive compounded rate or any fixed amount is required;
                            // otherwise the entry gets 0.
                            if (_totalVATSalesTaxPercent > 0 || HasFixedAmount)
                            {
                                // The partial-dollar branch works on the net price left after the
                                // contained tax is removed.
                                showPrice -= calculatedSalesTax;


                                if (transactionSalesTax.UsePartialDollar && _totalAbsoluteQuantity != 0)
                                {
                                    decimal totalFixedAmount = showPrice * (decimal)_totalAbsoluteQuantity;

                                    decimal cents = totalFixedAmount % 1;
                                    decimal extraFixedSalesTaxCents = 0;
                                    decimal dolars = Math.Truncate(totalFixedAmount);

                                    if (transactionSalesTax.Bracket00 != 0 && cents <= transactionSalesTax.Bracket00)
                                        extraFixedSalesTaxCents = 0.00M;
                                    else if (transactionSalesTax.Bracket01 != 0 && cents <= transactionSalesTax.Bracket01)
                                        extraFixedSalesTaxCents = 0.01M;
                                    else if (transactionSalesTax.Bracket02 != 0 && cents <= transactionSalesTax.Bracket02)
                                        extraFixedSalesTaxCents = 0.02M;
                                    else if (transactionSalesTax.Bracket03 != 0 && cents <= transactionSalesTax.Bracket03)
                                        extraFixedSalesTaxCents = 0.03M;
                                    else if (transactionSalesTax.Bracket04 != 0 && cents <= transactionSalesTax.Bracket04)
                                        extraFixedSalesTaxCents = 0.04M;
                                    else if (transactionSalesTax.Bracket05 != 0 && cents <= transactionSalesTax.Bracket05)
                                        extraFixedSalesTaxCents = 0.05M;
                                    else if (transactionSalesTax.Bracket06 != 0 && cents <= transactionSalesTax.Bracket06)
                                        extraFixedSalesTaxCents = 0.06M;
                                    else if (transactionSalesTax.Bracket07 != 0 && cents <= transactionSalesTax.Bracket07)
                                        extraFixedSalesTaxCents = 0.07M;
                                    else if (transactionSalesTax.Bracket08 != 0 && cents <= transactionSalesTax.Bracket08)
                                        extraFixedSalesTaxCents = 0.08M;
                                    else if (transactionSalesTax.Bracket09 != 0 && cents <= transactionSalesTax.Bracket09)
                                        extraFixedSalesTaxCents = 0.09M;
                                    else if (transactionSalesTax.Bracket10 != 0 && cents <= transactionSalesTax.Bracket10)
                                        extraFixedSalesTaxCents = 0.10M;
                                    else
                                    {
                                        extraFixedSalesTaxCents = 0.00M;
                                        dolars = totalFixedAmount;
                                    }

                                    // Calculate Tax Amount by Formula.
                                    transactionSalesTax.Amount = Math.Round((dolars * (decimal)(transactionSalesTax.SalesTax.Percentage / 100.0F) + fixedSalesTax + extraFixedSalesTaxCents)
                                        / (decimal)_totalAbsoluteQuantity, 7, MidpointRounding.AwayFromZero);
                                }
                                else if (_totalVATSalesTaxPercent > 0)
                                {
                                    // Each entry's share of the contained tax, weighted by its VAT
                                    // percentage, plus its own fixed amount, as in the VAT base
                                    // split.
                                    transactionSalesTax.Amount =
                                        Math.Round((calculatedSalesTax - fixedAmount) * ((decimal)transactionSalesTax.VATPercentage / _totalVATSalesTaxPercent / 100) +
                                                   fixedSalesTax, 7, MidpointRounding.AwayFromZero);
                                }
                                else
                                {
                                    transactionSalesTax.Amount = Math.Round(fixedSalesTax, 7, MidpointRounding.AwayFromZero);
                                }

                                totalTaxFoodStamp += transactionSalesTax.Amount;
                                transactionSalesTax.Amount = transactionSalesTax.Amount * (1 - FoodStampTaxExcemptPercent);

                                transactionSalesTax.TaxableAmount -= transactionSalesTax.Amount;

                                fullTaxAmount += transactionSalesTax.Amount;
                            }
                            else // when sales tax percent < 0
                            {
                                transactionSalesTax.Amount = 0;
                            }
                        }
                        break;
                }
            }

            // Stored for CalculateSalesTax, which multiplies it by quantity to give FullTaxAmount.
            _fullTaxAmountFor1Item = totalTaxFoodStamp;

            return fullTaxAmount;
        }


        /// <summary>
        /// Turns a net amount into its tax-included gross; only tax-included lines change it. With
        /// applied entries the compounded rate is used, so 10.00 × 1.155 gives 11.55.
        /// </summary>
        public decimal GetVAT_Price_BySubTotalPrice(decimal subtotalPrice)
        {
            if (TaxSystem == TaxSystem.TaxIncluded && TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
            {
                return subtotalPrice * (1 + _totalVATSalesTaxPercent);
            }
            else if (TaxSystem == TaxSystem.TaxIncluded)
            {
                // Exempt lines without applied entries still gross up by the item's configured
                // total percentage, so 10.00 at 15% gives 11.50.
                if (_isExemptTax)
                {
                    if ((Item == null || Item.TaxID == 0 || Item.ItemTax == null)) return subtotalPrice;
                    return subtotalPrice * (1 + (decimal)(Item.ItemTax.TotalTaxPercentage / 100.0F));
                }

                // A line without a usable ItemTax (null, ID 0 or -1) falls back to the item's tax
                // percentage when the item names a tax.
                if ((ItemTax == null) || ((ItemTax != null) && (ItemTax.ID == 0 || ItemTax.ID == -1)))
                {
                    if (Item != null && Item.TaxID != 0)
                    {
                        return subtotalPrice * (1 + (decimal)(Item.ItemTax.TotalTaxPercentage / 100.0F));
                    }
                }
            }

            // Tax-added pricing and lines without any tax return the amount unchanged.
            return subtotalPrice;
        }


        /// <summary>
        /// Pre-exemption per-unit tax from the last CalculateSalesTaxFor1Item run.
        /// </summary>
        private decimal _fullTaxAmountFor1Item { get; set; }

        /// <summary>
        /// Line tax before the food-stamp exemption; TaxAmount is the reduced figure.
        /// </summary>
        public decimal FullTaxAmount { get; set; }

        /// <summary>
        /// The absolute value lets partial-dollar brackets work on returns too, so -2 units give 2.
        /// </summary>
        private double _totalAbsoluteQuantity
        {
            get
            {
                return Math.Abs(this.Quantity + this.QuantityOnBackOrder + this.QuantityRTD);
            }
        }

        /// <summary>
        /// Central tax pass, run after price, quantity, back-order and exemption changes. It fills
        /// per-unit and line tax and scales each entry by quantity. For tax-included lines it then
        /// sets _effectivePrice from _priceForVAT according to exemption, IsNoTaxVAT and the
        /// transaction's disabled-tax mode, and finally raises the price and tax notifications.
        /// </summary>
        public void CalculateSalesTax()
        {
            if (TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
            {
                // The gate uses the plain percentage sum, so a line whose entries are all 0% with
                // no fixed amount goes to the no-rate branch below.
                if (TotalSalesTaxPercent > 0 || HasFixedAmount) // replace: use "> 0" replace "!= 0"
                {
                    TaxAmountForSingleItem = CalculateSalesTaxFor1Item();
                    // Line tax is total quantity times the per-unit tax, rounded to 7 places, so 3
                    // × 0.825 gives 2.475.
                    TaxAmount = Math.Round((decimal)(Quantity + QuantityOnBackOrder + QuantityRTD) * TaxAmountForSingleItem, 7);

                    FullTaxAmount = Math.Round((decimal)(Quantity + QuantityOnBackOrder + QuantityRTD) * _fullTaxAmountFor1Item, 7);

                    // Converts the per-unit TaxableAmount and Amount just left by
                    // CalculateSalesTaxFor1Item into line values.
                    foreach (var transactionSalesTax in TransactionSalesTaxCollection)
                    {
                        transactionSalesTax.TaxableAmount = Math.Round(transactionSalesTax.TaxableAmount *
                            (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        // Exempt lines keep their taxable amount, but their tax is set to zero.
                        if (!IsExemptTax)
                        {
                            transactionSalesTax.Amount = Math.Round(transactionSalesTax.Amount, 7, MidpointRounding.AwayFromZero) * (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD);
                        }
                        else
                        {
                            transactionSalesTax.Amount = 0;
                        }
                    }

                    // Tax-included lines re-derive the stored unit price from the entered gross.
                    if (TaxSystem == TaxSystem.TaxIncluded)
                    {
                        if (!IsExemptTax)
                        {
                            if (!IsNoTaxVAT)
                            {
                                // Normally the entered gross stays the price. When the transaction
                                // has selected disabled sales taxes, the price is rebuilt as the
                                // price without all taxes plus this line's tax.
                                if (!_transaction.Transaction_OnSelectedDisabledSalesTaxes)
                                    _effectivePrice = _priceForVAT;
                                else
                                    _effectivePrice = PriceWithoutSalesTaxVAT + TaxAmountForSingleItem;
                            }
                            else
                            {
                                // IsNoTaxVAT lines were taxed with tax-added logic, so their tax
                                // is added on top of the entered price.
                                _effectivePrice = _priceForVAT + TaxAmountForSingleItem;
                            }
                        }
                        else
                        {
                            // Exempt tax-included lines drop the contained tax from the price, so
                            // 11.55 with 1.55 tax charges 10.00 and carries no tax.
                            if (!_transaction.Transaction_OnSelectedDisabledSalesTaxes)
                                _effectivePrice = _priceForVAT - TaxAmountForSingleItem;
                            else
                                _effectivePrice = PriceWithoutSalesTaxVAT;
                            decimal zero_price = 0;
                            TaxAmount = zero_price;
                            TaxAmountForSingleItem = zero_price;
                        }
                    }
                    else if (TaxSystem == TaxSystem.TaxAdded && IsExemptTax == true)
                    {
                        // Exempt tax-added lines keep their price and lose only the tax; per-entry
                        // amounts were already zeroed above.
                        decimal zero_price = 0;
                        TaxAmount = zero_price;
                        TaxAmountForSingleItem = zero_price;
                    }
                }
                else if (TaxSystem == TaxSystem.TaxIncluded)
                {
                    // No effective rate: the price is reduced by the VAT contained under the
                    // item's configured taxes. Exempt recalled lines, either not priced from a
                    // setting or being picked up, use the price without taxes instead.
                    if (!IsNoTaxVAT)
                    {
                        if (!_transaction.Transaction_OnSelectedDisabledSalesTaxes)
                        {
                            if (_isExemptTax && PriceSource != PriceSource.PriceFromSetting && ((IsRecallItem || IsRecallOrderItem)))
                            {
                                _effectivePrice = PriceWithoutSalesTaxVAT;
                            }
                            else if (_isExemptTax && (IsRecallItem || IsRecallOrderItem) && IsPickUpItem)
                            {
                                _effectivePrice = PriceWithoutSalesTaxVAT;
                            }
                            else
                            {
                                _effectivePrice = _priceForVAT - Math.Round(CalculateSalesTaxForVAT_Base_ByPrice(_priceForVAT), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            }
                        }
                        else
                        {
                            _effectivePrice = PriceWithoutSalesTaxVAT;
                        }
                    }
                    else
                    {
                        _effectivePrice = _priceForVAT;
                    }
                    // Only the line total is cleared here; TaxAmountForSingleItem keeps its
                    // previous value.
                    TaxAmount = 0.0M;
                }
                else
                {
                    // Lines that are neither tax-included nor carrying a positive rate or fixed
                    // amount have both tax figures cleared.
                    TaxAmount = TaxAmountForSingleItem = 0;
                }
            }
            else if (TaxSystem == TaxSystem.TaxIncluded)
            {
                // With no applied entries at all, a tax-included line follows the same price rules
                // as the no-rate branch above.
                if (!IsNoTaxVAT)
                {
                    if (!_transaction.Transaction_OnSelectedDisabledSalesTaxes)
                    {
                        if (_isExemptTax && PriceSource != PriceSource.PriceFromSetting && ((IsRecallItem || IsRecallOrderItem)))
                        {
                            _effectivePrice = PriceWithoutSalesTaxVAT;
                        }
                        else if (_isExemptTax && (IsRecallItem || IsRecallOrderItem) && IsPickUpItem)
                        {
                            _effectivePrice = PriceWithoutSalesTaxVAT;
                        }
                        else
                        {
                            _effectivePrice = _priceForVAT - Math.Round(CalculateSalesTaxForVAT_Base_ByPrice(_priceForVAT), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        }
                    }
                    else
                    {
                        _effectivePrice = PriceWithoutSalesTaxVAT;
                    }
                }
                else
                {
                    _effectivePrice = _priceForVAT;
                }

                TaxAmount = 0.0M;
            }
            else
            {
                TaxAmount = TaxAmountForSingleItem = 0;
            }

            // Notifications are raised on every call, whether or not anything changed.
            NotifyByChangePriceOrTax();
        }

        /// <summary>
        /// Fills ItemSalesTaxCollection with copies of the applied entries and sets each copy's
        /// Amount for the given quantity, leaving TransactionSalesTaxCollection's amounts
        /// unchanged. Per-unit tax is rounded to 4 places after the exemption and then multiplied,
        /// so 0.8250 × 3 gives 2.475. Nothing happens when no taxes are applied.
        /// </summary>
        public void CalculateItemSalesTaxWithQuantity(double quantity)
        {
            if (TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
            {

                TaxSystem taxSystem = TaxSystem;
                if (IsNoTaxVAT) taxSystem = TaxSystem.TaxAdded;

                // A new collection is created on every call, so copies from an earlier call are
                // dropped.
                ItemSalesTaxCollection = new ObservableCollection<ITransactionSalesTax>();
                foreach (ITransactionSalesTax t in TransactionSalesTaxCollection)
                {
                    ITransactionSalesTax cloneTransactionSalesTax = new TransactionSalesTax();
                    cloneTransactionSalesTax.CopyFrom(t);

                    ItemSalesTaxCollection.Add(cloneTransactionSalesTax);
                }

                switch (taxSystem)
                {
                    case TaxSystem.TaxAdded:
                        // itemSalesTaxPercent accumulates earlier entries' per-unit tax amounts,
                        // which compounding entries add to their base.
                        decimal itemSalesTaxPercent = 0;
                        foreach (var itemTax in ItemSalesTaxCollection)
                        {
                            decimal tempTax = 0;
                            decimal calcTotalFixedPlusPrice = this.EffectivePrice;
                            decimal calcFixedPrice = itemTax.SalesTax.FixedAmount;
                            if (IsNoTaxVAT) calcTotalFixedPlusPrice = _priceForVAT;
                            switch (itemTax.ComputeTaxType)
                            {
                                case ComputeTaxType.ByPriceCost:
                                    calcTotalFixedPlusPrice = this.EffectivePrice - this.Cost;
                                    break;
                                case ComputeTaxType.ByCost:
                                    calcTotalFixedPlusPrice = this.Cost;
                                    break;
                                case ComputeTaxType.FoodStamp:
                                    if (Item.Weight == 0 || itemTax.SalesTax.FixedAmount == 0)
                                    {
                                        itemTax.Amount = 0;

                                        continue; // Skip this SalesTax
                                    }
                                    tempTax = Math.Round(((decimal)(Item.Weight) * itemTax.SalesTax.FixedAmount), 7, MidpointRounding.AwayFromZero);
                                    tempTax = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4);
                                    itemTax.Amount = tempTax * (decimal)quantity;
                                    itemSalesTaxPercent += tempTax;
                                    continue; //we will skip the rest 
                                default:
                                    break;
                            }
                            if (itemTax.IncludePreviousTax)
                            {
                                calcTotalFixedPlusPrice += itemSalesTaxPercent;
                            }
                            if (itemTax.ItemMinimum != 0 && itemTax.ItemMinimum > calcTotalFixedPlusPrice)
                            {
                                tempTax = 0;
                            }
                            else
                            {
                                if (itemTax.ItemMaximum != 0 && itemTax.ItemMaximum < calcTotalFixedPlusPrice)
                                {
                                    calcTotalFixedPlusPrice = itemTax.ItemMaximum;
                                }
                                if (itemTax.ApplyOverMinimum)
                                {
                                    calcTotalFixedPlusPrice = Math.Max(calcTotalFixedPlusPrice - itemTax.ItemMinimum, 0);
                                }
                                if (calcTotalFixedPlusPrice != 0)
                                {
                                    // Partial dollar here works on the unit price, not the line
                                    // amount, so the brackets apply per unit.
                                    if (itemTax.UsePartialDollar)
                                    {
                                        decimal cents = calcTotalFixedPlusPrice % 1;
                                        decimal extra = 0;
                                        decimal dolars = Math.Truncate(calcTotalFixedPlusPrice);
                                        if (itemTax.Bracket00 != 0 && cents <= itemTax.Bracket00)
                                        {
                                            extra = 0.00M;
                                        }
                                        else if (itemTax.Bracket01 != 0 && cents <= itemTax.Bracket01)
                                        {
                                            extra = 0.01M;
                                        }
                                        else if (itemTax.Bracket02 != 0 && cents <= itemTax.Bracket02)
                                        {
                                            extra = 0.02M;
                                        }
                                        else if (itemTax.Bracket03 != 0 && cents <= itemTax.Bracket03)
                                        {
                                            extra = 0.03M;
                                        }
                                        else if (itemTax.Bracket04 != 0 && cents <= itemTax.Bracket04)
                                        {
                                            extra = 0.04M;
                                        }
                                        else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket05)
                                        {
                                            extra = 0.05M;
                                        }
                                        else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket06)
                                        {
                                            extra = 0.06M;
                                        }
                                        else if (itemTax.Bracket06 != 0 && cents <= itemTax.Bracket07)
                                        {
                                            extra = 0.07M;
                                        }
                                        else if (itemTax.Bracket07 != 0 && cents <= itemTax.Bracket08)
                                        {
                                            extra = 0.08M;
                                        }
                                        else if (itemTax.Bracket08 != 0 && cents <= itemTax.Bracket09)
                                        {
                                            extra = 0.09M;
                                        }
                                        else if (itemTax.Bracket10 != 0 && cents <= itemTax.Bracket10)
                                        {
                                            extra = 0.10M;
                                        }
                                        else
                                        {
                                            extra = 0.00M;
                                            dolars = calcTotalFixedPlusPrice;
                                        }
                                        tempTax = Math.Round(((dolars * (decimal)(itemTax.SalesTax.Percentage / 100.0F)) + calcFixedPrice + extra), 7, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        tempTax = Math.Round(calcTotalFixedPlusPrice * (decimal)(itemTax.SalesTax.Percentage / 100.0F) + calcFixedPrice, 7, MidpointRounding.AwayFromZero);
                                    }
                                }
                                else
                                {
                                    tempTax = 0;
                                }
                            }
                            // The exemption is applied and the result rounded to 4 places before
                            // it is multiplied by the quantity.
                            tempTax = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4);
                            itemTax.Amount = tempTax * (decimal)quantity;
                            itemSalesTaxPercent += tempTax;
                        }
                        break;
                    case TaxSystem.TaxIncluded:
                        // Tax-included copies: the contained tax is backed out of _priceForVAT, as
                        // in CalculateSalesTaxFor1Item.
                        decimal fixedAmount = ItemSalesTaxCollection.Sum(x => x.SalesTax.FixedAmount);
                        foreach (var itemTax in ItemSalesTaxCollection)
                        {
                            decimal tempTax = 0;
                            decimal calcTotalFixedPlusPrice = this._priceForVAT;
                            decimal calcFixedPrice = itemTax.SalesTax.FixedAmount;
                            decimal calcTaxAmountWithoutQuantity = 0;
                            switch (itemTax.ComputeTaxType)
                            {
                                case ComputeTaxType.ByPrice:
                                    calcTaxAmountWithoutQuantity = calcTotalFixedPlusPrice - (calcTotalFixedPlusPrice - fixedAmount) / (1 + _totalVATSalesTaxPercent);
                                    break;
                                case ComputeTaxType.FoodStamp:
                                    if (Item.Weight == 0 || itemTax.SalesTax.FixedAmount == 0)
                                    {
                                        itemTax.Amount = 0;

                                        continue; // Skip this SalesTax
                                    }
                                    tempTax = Math.Round(((decimal)(Item.Weight) * itemTax.SalesTax.FixedAmount), 7, MidpointRounding.AwayFromZero);
                                    itemTax.Amount = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4) * (decimal)quantity;
                                    continue;
                                case ComputeTaxType.ByPriceCost:
                                    calcTotalFixedPlusPrice = this._priceForVAT - this.Cost;
                                    calcTaxAmountWithoutQuantity = calcTotalFixedPlusPrice - (calcTotalFixedPlusPrice - fixedAmount) / (1 + _totalVATSalesTaxPercent);
                                    break;
                                case ComputeTaxType.ByCost:
                                    calcTotalFixedPlusPrice = this.Cost;
                                    calcTaxAmountWithoutQuantity = calcTotalFixedPlusPrice * _totalVATSalesTaxPercent;
                                    break;
                                default:
                                    break;
                            }
                            // With no rate and no fixed amount, the copy's Amount is not assigned.
                            if (_totalVATSalesTaxPercent > 0 || HasFixedAmount) // replace: use "> 0" replace "!= 0"
                            {
                                calcTotalFixedPlusPrice -= calcTaxAmountWithoutQuantity;
                                if (itemTax.UsePartialDollar)
                                {
                                    decimal cents = calcTotalFixedPlusPrice % 1;
                                    decimal extra = 0;
                                    decimal dolars = Math.Truncate(calcTotalFixedPlusPrice);
                                    if (itemTax.Bracket00 != 0 && cents <= itemTax.Bracket00)
                                    {
                                        extra = 0.00M;
                                    }
                                    else if (itemTax.Bracket01 != 0 && cents <= itemTax.Bracket01)
                                    {
                                        extra = 0.01M;
                                    }
                                    else if (itemTax.Bracket02 != 0 && cents <= itemTax.Bracket02)
                                    {
                                        extra = 0.02M;
                                    }
                                    else if (itemTax.Bracket03 != 0 && cents <= itemTax.Bracket03)
                                    {
                                        extra = 0.03M;
                                    }
                                    else if (itemTax.Bracket04 != 0 && cents <= itemTax.Bracket04)
                                    {
                                        extra = 0.04M;
                                    }
                                    else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket05)
                                    {
                                        extra = 0.05M;
                                    }
                                    else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket06)
                                    {
                                        extra = 0.06M;
                                    }
                                    else if (itemTax.Bracket06 != 0 && cents <= itemTax.Bracket07)
                                    {
                                        extra = 0.07M;
                                    }
                                    else if (itemTax.Bracket07 != 0 && cents <= itemTax.Bracket08)
                                    {
                                        extra = 0.08M;
                                    }
                                    else if (itemTax.Bracket08 != 0 && cents <= itemTax.Bracket09)
                                    {
                                        extra = 0.09M;
                                    }
                                    else if (itemTax.Bracket10 != 0 && cents <= itemTax.Bracket10)
                                    {
                                        extra = 0.10M;
                                    }
                                    else
                                    {
                                        extra = 0.00M;
                                        dolars = calcTotalFixedPlusPrice;
                                    }

                                    tempTax = Math.Round(((dolars * (decimal)(itemTax.SalesTax.Percentage / 100.0F)) + calcFixedPrice + extra), 7, MidpointRounding.AwayFromZero);
                                }
                                else if (_totalVATSalesTaxPercent > 0)
                                {
                                    tempTax = Math.Round((calcTaxAmountWithoutQuantity - fixedAmount) * ((decimal)itemTax.VATPercentage / _totalVATSalesTaxPercent / 100) + calcFixedPrice, 7, MidpointRounding.AwayFromZero);
                                }
                                else
                                {
                                    tempTax = Math.Round(calcFixedPrice, 7, MidpointRounding.AwayFromZero);
                                }
                                tempTax = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4);
                                //Enventually apply the quantity beeing sold
                                itemTax.Amount = tempTax * (decimal)quantity;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Same per-unit math as CalculateItemSalesTaxWithQuantity, but it returns the total for
        /// the given quantity instead of storing amounts. With roundPerSalesTax, each entry's
        /// amount for the quantity is rounded to PriceDecimalRound before summing, so 0.3333 × 3 =
        /// 0.9999 becomes 1.00 at 2 places.
        /// </summary>
        public decimal CalculateSalesTaxWithQuantity(double quantity, bool roundPerSalesTax = false)
        {
            if (TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
            {

                decimal totalSalesTaxAmount = 0;
                TaxSystem taxSystem = TaxSystem;
                if (IsNoTaxVAT) taxSystem = TaxSystem.TaxAdded;

                switch (taxSystem)
                {
                    case TaxSystem.TaxAdded:
                        decimal itemSalesTaxPercent = 0;
                        foreach (var itemTax in TransactionSalesTaxCollection)
                        {
                            decimal tempTax = 0;
                            decimal calcTotalFixedPlusPrice = this.EffectivePrice;
                            decimal calcFixedPrice = itemTax.SalesTax.FixedAmount;
                            if (IsNoTaxVAT) calcTotalFixedPlusPrice = _priceForVAT;
                            switch (itemTax.ComputeTaxType)
                            {
                                case ComputeTaxType.ByPriceCost:
                                    calcTotalFixedPlusPrice = this.EffectivePrice - this.Cost;
                                    break;
                                case ComputeTaxType.ByCost:
                                    calcTotalFixedPlusPrice = this.Cost;
                                    break;
                                case ComputeTaxType.FoodStamp:
                                    // A zero-weight or zero-fee food-stamp entry writes 0 into the
                                    // applied entry's Amount; this is the only Amount the method
                                    // writes.
                                    if (Item.Weight == 0 || itemTax.SalesTax.FixedAmount == 0)
                                    {
                                        itemTax.Amount = 0;

                                        continue; // Skip this SalesTax
                                    }
                                    tempTax = Math.Round(((decimal)(Item.Weight) * itemTax.SalesTax.FixedAmount), 7, MidpointRounding.AwayFromZero);
                                    tempTax = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4);
                                    if (roundPerSalesTax)
                                    {
                                        totalSalesTaxAmount += Math.Round(tempTax * (decimal)quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        totalSalesTaxAmount += tempTax * (decimal)quantity;
                                    }
                                    itemSalesTaxPercent += tempTax;
                                    continue; // Skip this SalesTax
                                default:
                                    break;

                            }
                            // itemSalesTaxPercent holds earlier entries' per-unit tax, so
                            // compounding entries tax price plus that tax.
                            if (itemTax.IncludePreviousTax)
                            {
                                calcTotalFixedPlusPrice += itemSalesTaxPercent;
                            }
                            if (itemTax.ItemMinimum != 0 && itemTax.ItemMinimum > calcTotalFixedPlusPrice)
                            {
                                tempTax = 0;
                            }
                            else
                            {
                                if (itemTax.ItemMaximum != 0 && itemTax.ItemMaximum < calcTotalFixedPlusPrice)
                                {
                                    calcTotalFixedPlusPrice = itemTax.ItemMaximum;
                                }
                                if (itemTax.ApplyOverMinimum)
                                {
                                    calcTotalFixedPlusPrice = Math.Max(calcTotalFixedPlusPrice - itemTax.ItemMinimum, 0);
                                }
                                if (calcTotalFixedPlusPrice != 0)
                                {
                                    if (itemTax.UsePartialDollar)
                                    {
                                        decimal cents = calcTotalFixedPlusPrice % 1;
                                        decimal extra = 0;
                                        decimal dolars = Math.Truncate(calcTotalFixedPlusPrice);
                                        if (itemTax.Bracket00 != 0 && cents <= itemTax.Bracket00)
                                        {
                                            extra = 0.00M;
                                        }
                                        else if (itemTax.Bracket01 != 0 && cents <= itemTax.Bracket01)
                                        {
                                            extra = 0.01M;
                                        }
                                        else if (itemTax.Bracket02 != 0 && cents <= itemTax.Bracket02)
                                        {
                                            extra = 0.02M;
                                        }
                                        else if (itemTax.Bracket03 != 0 && cents <= itemTax.Bracket03)
                                        {
                                            extra = 0.03M;
                                        }
                                        else if (itemTax.Bracket04 != 0 && cents <= itemTax.Bracket04)
                                        {
                                            extra = 0.04M;
                                        }
                                        else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket05)
                                        {
                                            extra = 0.05M;
                                        }
                                        else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket06)
                                        {
                                            extra = 0.06M;
                                        }
                                        else if (itemTax.Bracket06 != 0 && cents <= itemTax.Bracket07)
                                        {
                                            extra = 0.07M;
                                        }
                                        else if (itemTax.Bracket07 != 0 && cents <= itemTax.Bracket08)
                                        {
                                            extra = 0.08M;
                                        }
                                        else if (itemTax.Bracket08 != 0 && cents <= itemTax.Bracket09)
                                        {
                                            extra = 0.09M;
                                        }
                                        else if (itemTax.Bracket10 != 0 && cents <= itemTax.Bracket10)
                                        {
                                            extra = 0.10M;
                                        }
                                        else
                                        {
                                            extra = 0.00M;
                                            dolars = calcTotalFixedPlusPrice;
                                        }

                                        tempTax = Math.Round(((dolars * (decimal)(itemTax.SalesTax.Percentage / 100.0F)) + calcFixedPrice + extra), 7, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        tempTax = Math.Round(calcTotalFixedPlusPrice * (decimal)(itemTax.SalesTax.Percentage / 100.0F) + calcFixedPrice, 7, MidpointRounding.AwayFromZero);
                                    }
                                }
                                else
                                {
                                    tempTax = 0;
                                }
                            }
                            tempTax = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4);
                            if (roundPerSalesTax)
                            {
                                totalSalesTaxAmount += Math.Round(tempTax * (decimal)quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                totalSalesTaxAmount += tempTax * (decimal)quantity;
                            }
                            itemSalesTaxPercent += tempTax;
                        }
                        break;
                    // Tax-included: the contained tax is backed out of _priceForVAT at the
                    // compounded rate, whose getter also refreshes each entry's VATPercentage.
                    case TaxSystem.TaxIncluded:
                        decimal fixedAmount = TransactionSalesTaxCollection.Sum(x => x.SalesTax.FixedAmount);
                        foreach (var itemTax in TransactionSalesTaxCollection)
                        {
                            decimal tempTax = 0;
                            decimal calcTotalFixedPlusPrice = this._priceForVAT;
                            decimal calcFixedPrice = itemTax.SalesTax.FixedAmount;
                            decimal calcTaxAmountWithoutQuantity = 0;
                            switch (itemTax.ComputeTaxType)
                            {
                                case ComputeTaxType.ByPrice:
                                    calcTaxAmountWithoutQuantity = calcTotalFixedPlusPrice - (calcTotalFixedPlusPrice - fixedAmount) / (1 + _totalVATSalesTaxPercent);
                                    break;
                                case ComputeTaxType.FoodStamp:
                                    if (Item.Weight == 0 || itemTax.SalesTax.FixedAmount == 0)
                                    {
                                        itemTax.Amount = 0;

                                        continue; // Skip this SalesTax
                                    }
                                    tempTax = Math.Round(((decimal)(Item.Weight) * itemTax.SalesTax.FixedAmount), 7, MidpointRounding.AwayFromZero);
                                    tempTax = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4);
                                    if (roundPerSalesTax)
                                    {
                                        totalSalesTaxAmount += Math.Round(tempTax * (decimal)quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        totalSalesTaxAmount += tempTax * (decimal)quantity;
                                    }

                                    continue; // Skip this SalesTax
                                case ComputeTaxType.ByPriceCost:
                                    calcTotalFixedPlusPrice = this._priceForVAT - this.Cost;
                                    calcTaxAmountWithoutQuantity = calcTotalFixedPlusPrice - (calcTotalFixedPlusPrice - fixedAmount) / (1 + _totalVATSalesTaxPercent);
                                    break;
                                case ComputeTaxType.ByCost:
                                    calcTotalFixedPlusPrice = this.Cost;
                                    calcTaxAmountWithoutQuantity = calcTotalFixedPlusPrice * _totalVATSalesTaxPercent;
                                    break;
                                default:
                                    break;
                            }
                            // Entries with no rate and no fixed amount add nothing to the total.
                            if (_totalVATSalesTaxPercent > 0 || HasFixedAmount) // replace: use "> 0" replace "!= 0"
                            {
                                calcTotalFixedPlusPrice -= calcTaxAmountWithoutQuantity;
                                if (itemTax.UsePartialDollar)
                                {
                                    decimal cents = calcTotalFixedPlusPrice % 1;
                                    decimal extra = 0;
                                    decimal dolars = Math.Truncate(calcTotalFixedPlusPrice);
                                    if (itemTax.Bracket00 != 0 && cents <= itemTax.Bracket00)
                                    {
                                        extra = 0.00M;
                                    }
                                    else if (itemTax.Bracket01 != 0 && cents <= itemTax.Bracket01)
                                    {
                                        extra = 0.01M;
                                    }
                                    else if (itemTax.Bracket02 != 0 && cents <= itemTax.Bracket02)
                                    {
                                        extra = 0.02M;
                                    }
                                    else if (itemTax.Bracket03 != 0 && cents <= itemTax.Bracket03)
                                    {
                                        extra = 0.03M;
                                    }
                                    else if (itemTax.Bracket04 != 0 && cents <= itemTax.Bracket04)
                                    {
                                        extra = 0.04M;
                                    }
                                    else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket05)
                                    {
                                        extra = 0.05M;
                                    }
                                    else if (itemTax.Bracket05 != 0 && cents <= itemTax.Bracket06)
                                    {
                                        extra = 0.06M;
                                    }
                                    else if (itemTax.Bracket06 != 0 && cents <= itemTax.Bracket07)
                                    {
                                        extra = 0.07M;
                                    }
                                    else if (itemTax.Bracket07 != 0 && cents <= itemTax.Bracket08)
                                    {
                                        extra = 0.08M;
                                    }
                                    else if (itemTax.Bracket08 != 0 && cents <= itemTax.Bracket09)
                                    {
                                        extra = 0.09M;
                                    }
                                    else if (itemTax.Bracket10 != 0 && cents <= itemTax.Bracket10)
                                    {
                                        extra = 0.10M;
                                    }
                                    else
                                    {
                                        extra = 0.00M;
                                        dolars = calcTotalFixedPlusPrice;
                                    }

                                    tempTax = Math.Round(((dolars * (decimal)(itemTax.SalesTax.Percentage / 100.0F)) + calcFixedPrice + extra), 7, MidpointRounding.AwayFromZero);
                                }
                                else if (_totalVATSalesTaxPercent > 0)
                                {
                                    tempTax = Math.Round((calcTaxAmountWithoutQuantity - fixedAmount) * ((decimal)itemTax.VATPercentage / _totalVATSalesTaxPercent / 100) + calcFixedPrice, 7, MidpointRounding.AwayFromZero);
                                }
                                else
                                {
                                    tempTax = Math.Round(calcFixedPrice, 7, MidpointRounding.AwayFromZero);
                                }
                                tempTax = Math.Round(tempTax * (1 - FoodStampTaxExcemptPercent), 4);
                                if (roundPerSalesTax)
                                {
                                    totalSalesTaxAmount += Math.Round(tempTax * (decimal)quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                                }
                                else
                                {
                                    totalSalesTaxAmount += tempTax * (decimal)quantity;
                                }
                            }
                        }
                        break;
                }

                return totalSalesTaxAmount;
            }
            return 0;
        }

        public bool IsDuplicatedItem { get; set; }

        /// <summary>
        /// Plain sum of rate fractions, without compounding, over the applied entries plus
        /// SalesTaxDisabledList. 10% and 5% give 0.15, against 0.155 compounded.
        /// </summary>
        private decimal _totalItemSalesTaxPercent
        {
            get
            {
                decimal totalSalesTaxPercent = 0.0M;
                if (TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
                {
                    totalSalesTaxPercent += TransactionSalesTaxCollection.Sum(x => (decimal)(x.SalesTax.Percentage / 100.0F));
                }

                if (SalesTaxDisabledList != null && SalesTaxDisabledList.Any())
                {
                    totalSalesTaxPercent += SalesTaxDisabledList.Sum(x => (decimal)(x.Percentage / 100.0F));
                }

                return totalSalesTaxPercent;
            }
        }

        /// <summary>
        /// Compounded total fraction. Reading it also rewrites VATPercentage on every applied
        /// entry, which the per-entry VAT split relies on.
        /// </summary>
        private decimal _totalVATSalesTaxPercent
        {
            get
            {
                if (TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
                {
                    decimal totalPreviousSalesTaxPercent = 0;
                    foreach (ITransactionSalesTax t in TransactionSalesTaxCollection)
                    {
                        if (!t.IncludePreviousTax)
                            t.VATPercentage = t.SalesTax.Percentage;
                        else
                            t.VATPercentage = (float)(1 + totalPreviousSalesTaxPercent) * t.SalesTax.Percentage;
                        totalPreviousSalesTaxPercent += (decimal)(t.VATPercentage / 100.0F);
                    }

                    return totalPreviousSalesTaxPercent;
                }
                return 0;
            }
        }

        /// <summary>
        /// Plain sum of the applied rate fractions only, without the disabled list;
        /// CalculateSalesTax uses it as its gate.
        /// </summary>
        public decimal TotalSalesTaxPercent
        {
            get
            {
                if (TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
                {
                    return TransactionSalesTaxCollection.Sum(x => (decimal)(x.SalesTax.Percentage / 100.0F));
                }
                return 0.0M;
            }
        }

        private bool HasFixedAmount
        {
            get
            {
                if (TransactionSalesTaxCollection != null && TransactionSalesTaxCollection.Any())
                {
                    return TransactionSalesTaxCollection.Any(x => x.SalesTax.FixedAmount != 0);
                }
                return false;
            }
        }

        /// <summary>
        /// Raw stored unit price, bypassing the getter's rounding.
        /// </summary>
        public decimal Get_EffectivePrice_WithoutRounding()
        {
            return _effectivePrice;
        }

        /// <summary>
        /// Stores the raw price only; _priceForVAT, tax and notifications are left untouched.
        /// </summary>
        public void Set_EffectivePrice_WithoutRounding(decimal price)
        {
            _effectivePrice = price;
        }

        public void Set_ItemTax(IItemTax itemTax)
        {
            ItemTax = itemTax;
        }

        /// <summary>
        /// Marks tax-included lines whose item names no tax and whose line has no usable ItemTax
        /// (null, ID 0 or -1); the tax calculations then treat such lines as tax-added. Item.TaxID
        /// is read directly, so Item must be set.
        /// </summary>
        public void Validate_IsNoTaxVAT()
        {
            if (TaxSystem == TaxSystem.TaxIncluded && Item.TaxID == 0)
            {
                if ((ItemTax == null) || ((ItemTax != null) && (ItemTax.ID == 0 || ItemTax.ID == -1)))
                {
                    IsNoTaxVAT = true;
                    return;
                }
            }
            IsNoTaxVAT = false;
        }

        /// <summary>
        /// Changes the price directly, without the transaction's override call: optional bound
        /// prompts, rounding, a tax pass and a notification. It returns false only when a bound
        /// prompt is refused, and unlike the EffectivePrice setter it does not set IsCancelDiscount
        /// in that case.
        /// </summary>
        public bool ChangeItemEffectivePrice(decimal price, bool isCheckBoundPrices = true)
        {
            // A price equal to the raw stored price counts as success and does no work.
            if (price == _effectivePrice)
                return true;

            if (isCheckBoundPrices)
            {
                if (Item != null && Item.PriceLowerBound != 0 && price < Item.PriceLowerBound)
                {
                    if (!TransactionItem_CheckPriceLowerBound(this, price))
                    {
                        return false;
                    }
                }
                else if (Item != null && Item.PriceUpperBound != 0 && price > Item.PriceUpperBound)
                {
                    if (!TransactionItem_InvokePriceUpperBound(this, price))
                    {
                        return false;
                    }
                }
            }

            // Numeric items keep 3 places half-to-even and other items 4 places away from zero,
            // while _priceForVAT keeps the unrounded input. 10.12345 is stored as 10.1235 and
            // 10.12345.
            if (Item.ItemType == ItemType.Numeric)
                _effectivePrice = Math.Round(price, 3);
            else
                // Change round by Criteria 21/09/2017
                _effectivePrice = Math.Round(price, 4, MidpointRounding.AwayFromZero);

            _priceForVAT = price;

            // Tax runs before the notification, so listeners read the tax-derived price.
            CalculateSalesTax();
            NotifyPropertyChanged("EffectivePrice");

            // Clearing the customer-discount marker also reclassifies IsManuallyDiscount.
            IsCustomerDiscount = false;

            return true;
        }

        /// <summary>
        /// Always checks bounds and discards the result.
        /// </summary>
        public void ChangeItemEffectivePrice(decimal price)
        {
            ChangeItemEffectivePrice(price, true);
        }

        public void ChangeExtendedPrice(decimal extendedPrice)
        {
            // Compared with the rounded ExtendedPrice, so a value equal to the shown total does
            // nothing.
            if (extendedPrice == this.ExtendedPrice)
                return;

            // Change round by Criteria 21/09/2017
            _effectivePrice = Math.Round(extendedPrice / (decimal)(Quantity + QuantityOnBackOrder + QuantityRTD), GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero);
            _priceForVAT = _effectivePrice;

            CalculateSalesTax();
            NotifyPropertyChanged("EffectivePrice");
            IsCustomerDiscount = false;
        }

        /// <summary>
        /// Only the VAT base changes; no tax pass or notification runs here, so the new gross takes
        /// effect at the next CalculateSalesTax.
        /// </summary>
        public void ChangeBasePriceVAT(decimal price)
        {
            if (price == _priceForVAT)
                return;
            _priceForVAT = price;
            IsCustomerDiscount = false;
        }

        public bool SetItemQuantity(double quantity)
        {
            return SetItemQuantity(quantity, true);
        }

        /// <summary>
        /// Sets the quantity.
        /// </summary>
        public bool SetItemQuantity(double quantity, bool isApplyQuantityDiscountSchema = true)
        {
            // Serialized and voucher items are limited to -1, 0 or 1. The two checks differ only
            // in the recalled-order flag, so the limit holds either way.
            if (IsRecallOrderItem && ((quantity != 1) && (quantity != 0) && (quantity != -1)))
                if (Item.ItemType == ItemType.Serial || Item.ItemType == ItemType.Voucher)
                {
                    SelvaRel.Show(ROP.ITEM_SERIAL_ONLYONEITEMMESSAGE_MESSAGE, ROP.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                    return false;
                }

            if (!IsRecallOrderItem && (quantity != 1 && quantity != -1 && quantity != 0))
                if (Item.ItemType == ItemType.Serial || Item.ItemType == ItemType.Voucher)
                {
                    SelvaRel.Show(ROP.ITEM_SERIAL_ONLYONEITEMMESSAGE_MESSAGE, ROP.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand, false);
                    return false;
                }

            // A rejected quantity returns false after its message has been shown.
            if (Quantity_ValidateValidAmount(quantity))
                return false;

            // The quantity is stored when the line is a buy-X, pack or mix-match/pricing-table
            // line, carries a customer-discount price, or the transaction's manual-discount check
            // returns false; that check runs only when the earlier conditions fail. When the check
            // returns true, the quantity is kept unchanged and IsCancelDiscount is set, yet the
            // method still returns true.
            if (IsBuyXQuantityDiscountItem || IsBuyXQuantityDiscountPackItem || IsMixMatchOrPricingTableQuantityDiscountItem ||
                this.PriceSource == PriceSource.CustomerDiscount || (!_transaction.OnDiscountEvent_CheckManuallyDiscount(this, EffectivePrice, quantity)))
            {
                _quantity = quantity;

                NotifyPropertyChanged("Quantity");
                NotifyPropertyChanged("IsTared");
                CalculateSalesTax();

                // The schema is applied after the tax pass, so it sees the new quantity and tax.
                if (isApplyQuantityDiscountSchema)
                {
                    _transaction.Transaction_ApplyQuantityDiscountForSchema(this);
                }
            }
            else
            {
                IsCancelDiscount = true;
            }

            return true;
        }

        /// <summary>
        /// Resolved on every access and null when no ITransaction is registered, so members that
        /// dereference it need one registered.
        /// </summary>
        private ITransaction _transaction
        {
            get
            {
                if (serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    return (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                }
                return null;
            }
        }

        public bool IsAddMoney { get; set; }

        /// <summary>
        /// Returns true when the quantity is rejected, after showing the reason. The limits are
        /// ±1,000,000 inclusive, so 1000000 passes and 1000001 fails. Voucher items flagged as not
        /// returnable refuse negative quantities while a voucher is attached, unless money is being
        /// added.
        /// </summary>
        private bool Quantity_ValidateValidAmount(double quantity)
        {
            if (quantity > 1000000 || quantity < -1000000)
            {
                SelvaRel.Show(ROP.ITEM_NOTAVALIDQUANTITY, ROP.GLOBAL_RMHPOS_TITLE);
                return true;
            }

            if (Item != null && Item.ItemType == ItemType.Voucher)
            {
                // A null ItemCannotBeRet skips the return check entirely.
                if (Item.ItemCannotBeRet != null)
                    if (Item.ItemCannotBeRet == true && quantity < 0 && Voucher != null && !IsAddMoney)
                    {
                        SelvaRel.Show(ROP.ITEM_CANNOTBERETURNED_MESSAGE, ROP.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
                        return true;
                    }
            }


            return false;
        }

        /// <summary>
        /// Sets the pick up quantity.
        /// </summary>
        public void SetPickUpQuantity(double quantiy)
        {
            // Direct form of PickUpQuantity: no stock check runs, and the price and tax
            // notifications are also raised.
            _pickUpQuantity = quantiy;
            // Any non-zero value, negative included, marks the line as a pick-up.
            this.IsPickUp = !(_pickUpQuantity == 0.0);
            this.NotifyPropertyChanged("PickUpQuantity");
            NotifyByChangePriceOrTax();
        }

        /// <summary>
        /// Notify to UI update all field on TransactionItemModel
        /// </summary>
        public void NotifyAll()
        {
            // Raises every public property name found by reflection, including the derived names
            // the override adds, then recomputes tax unless the line is a pick-up.
            foreach (PropertyInfo p in this.GetType().GetProperties())
            {
                this.NotifyPropertyChanged(p.Name);
            }

            if (!IsPickUp)
            {
                CalculateSalesTax();
            }
        }

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected override void NotifyPropertyChanged(string propertyName)
        {
            // Some names fan out: price-related names also raise IsDiscounted and the two info
            // properties, and Quantity raises IsReturn. None of the fan-out names matches a
            // trigger name, so the recursion stops after one level.
            base.NotifyPropertyChanged(propertyName);
            if (propertyName == "PriceMustBeEntered" || propertyName == "PriceSource" || propertyName == "Price" || propertyName == "TaxSystem" || propertyName == "EffectivePrice")
            {
                base.NotifyPropertyChanged("IsDiscounted");
                this.NotifyPropertyChanged("TransactionItemInfoCollection");
                this.NotifyPropertyChanged("TransactionItemInfo");
            }
            if (propertyName == "Quantity")
                this.NotifyPropertyChanged("IsReturn");
        }

        /// <summary>
        /// Price, EffectivePrice and PriceSource each fan out again in the override, so one call
        /// raises the info notifications three times.
        /// </summary>
        public void NotifyByChangePriceOrTax()
        {
            NotifyPropertyChanged("Price");
            NotifyPropertyChanged("EffectivePriceFormatted");
            NotifyPropertyChanged("EffectivePrice");
            NotifyPropertyChanged("PriceSource");
            NotifyPropertyChanged("ExtendedPrice");
            NotifyPropertyChanged("ExtendedPriceFormatted");
            NotifyPropertyChanged("IsTaxed");
        }

        /// <summary>
        /// Gets the price without sales taxation.
        /// </summary>
        /// <value>The price without sales taxation.</value>
        public decimal PriceWithoutSalesTaxVAT
        {
            // Divides the VAT base by 1 plus the plain rate sum, disabled taxes included, so 11.50
            // with 10% and 5% gives 10.00. Numeric items round to 3 places half-to-even and others
            // to PriceDecimalRound away from zero.
            get
            {
                // Change round by Criteria 21/09/2017
                var value = _priceForVAT / (1 + _totalItemSalesTaxPercent);
                if (Item != null && Item.ItemType == ItemType.Numeric)
                    value = Math.Round(value, 3);
                else
                    value = Math.Round(value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                return value;
            }
        }

        /// <summary>
        /// Gets the status indicator image.
        /// </summary>
        /// <value>The status indicator image.</value>
        public ITransactionItemInfo TransactionItemInfo
        {
            get
            {
                return _transactionItemInfo;
            }
            set
            {
                _transactionItemInfo = value;
                NotifyPropertyChanged("TransactionItemInfo");
            }
        }

        /// <summary>
        /// A bin location made of two single quotes counts as none, as in UnitOfMeasure.
        /// </summary>
        public string BinLocation
        {
            get
            {
                if (Item == null)
                    return string.Empty;
                if (Item.BinLocation != "''")
                    return Item.BinLocation;
                return string.Empty;
            }
        }

        public ObservableCollection<ITransactionItemInfo> TransactionItemInfoCollection
        {
            get
            {
                // Every read builds a fresh info snapshot and a fresh one-element collection, and
                // assigns TransactionItemInfo, which raises its own notification. Item is read
                // directly, so the line needs an item.
                TransactionItemInfo = new TransactionItemInfoModel
                {
                    CurrentPrice = this.EffectivePrice,
                    IsOnSale = Item.IsOnSale,
                    QuantityOnHand = this.QuantityOnHand,
                    RetailPrice = Item.Price,
                    PriceSource = this.PriceSource,
                    BinLocation = this.BinLocation,
                    ItemType = Item.ItemType,
                    UnitOfMeasure = this.UnitOfMeasure
                };

                // This is an observable collection in case we need to have multiple indicator images later
                _transactionItemInfoCollection = new ObservableCollection<ITransactionItemInfo>
                {
                    // the order of indicators being added to the collection will determine the order they are displayed on screen from left to right
                    TransactionItemInfo
                };

                return _transactionItemInfoCollection;
            }
        }

        public double WeightFromScale
        {
            get
            {
                return weightFromScale;
            }
            set
            {
                if (weightFromScale != value)
                {
                    weightFromScale = value;
                    NotifyPropertyChanged("WeightFromScale");
                }
            }
        }

        public bool IsTared
        {
            get
            {
                // Only weighted items with a positive calculated tare can count as tared.
                if (Item != null && Item.ItemType == ItemType.Weighted && TareWeightCalculated > 0)
                {
                    // A tare weight or tare percent on the item is enough on its own.
                    if (Item.TareWeight > 0 || Item.TareWeightPercent > 0)
                    {
                        return true;
                    }
                    else if (serviceProvider.IsRegistered(typeof(ITransaction)))
                    {
                        ITransaction transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                        ObservableCollection<WaM_TareConfig> tareConfigList = transaction.TareConfig_GetTareConfigCollection(Item.ID);
                        WaM_PresetTare presetTare = transaction.Tare_GetPresetTareByBaseID(Item.ID);

                        // Otherwise the profile must have WAM enabled, and the item must have tare
                        // configurations or a preset tare that allows open tare.
                        if (transaction.POSProfile.IsWAMEnabled && ((tareConfigList != null && tareConfigList.Any()) || (presetTare != null && presetTare.AllowOpenTare)))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        public double TareWeightCalculated { get; set; }

        /// <summary>
        /// The flag is stored on the Item rather than the line, and setting it reclassifies
        /// IsManuallyDiscount. With no item, reads give false and writes are ignored.
        /// </summary>
        public bool IsCustomerDiscount
        {
            get
            {
                if (Item == null) return false;
                return Item.IsCustomerDiscount;
            }
            set
            {
                if (Item != null)
                {
                    Item.IsCustomerDiscount = value;
                    Update_IsManuallyDiscount();
                }
            }
        }

        /// <summary>
        /// The setter changes only the flag and the IsTaxed notification; amounts and price update
        /// on the next CalculateSalesTax.
        /// </summary>
        public bool IsExemptTax
        {
            get
            {
                return _isExemptTax;
            }
            set
            {
                _isExemptTax = value;
                NotifyPropertyChanged("IsTaxed");
            }
        }

        public bool WholeNumber
        {
            get
            {
                if (Item == null)
                {
                    return false;
                }

                return Item.WholeNumber;
            }
        }

        /// <summary>
        /// Will be true if this item is a Buy X pack item for a quantity discount
        /// </summary>
        public bool IsBuyXQuantityDiscountPackItem { get; set; }

        /// <summary>
        /// Used for child item of Qty Discount so we know what is the total quantity of the items that can be discounted on this parent item
        /// </summary>
        public double QuantityDiscountItemOnBuyXPack { get; set; }

        public double WeightEntering { get; set; }

        public bool IsCancelDiscount { get; set; }

        public bool IsUsedEBT { get; set; }

        /// <summary>
        /// Set by Validate_IsNoTaxVAT. When true, the tax routines run tax-added logic on
        /// _priceForVAT even for a tax-included line.
        /// </summary>
        public bool IsNoTaxVAT { get; set; }

        /// <summary>
        /// Rates in this list count only toward the divisor in PriceWithoutSalesTaxVAT.
        /// </summary>
        public List<ISalesTax> SalesTaxDisabledList { get; set; }

        public bool IsAssemblyItem { get; set; }

        /// <summary>
        /// Empty without an item or picture name. Otherwise the configured pictures folder, or the
        /// default folder when that setting is blank, is combined with the picture name;
        /// Path.Combine returns the name alone when it is already a rooted path.
        /// </summary>
        public string PictureFullFilePath
        {
            get
            {
                if (Item == null || (Item != null && string.IsNullOrWhiteSpace(Item.PictureName)))
                    return string.Empty;

                string picFullFilePath = RHSettings.Path_Pictures;
                // Replace fix error get full picture path include default case and case set another picture path
                if (string.IsNullOrWhiteSpace(picFullFilePath))
                    picFullFilePath = DEFAULT_PICTURE_PATH;

                return Path.Combine(picFullFilePath, Item.PictureName);
            }
        }

        /// <summary>
        /// Captured by the PriceSource setter when the source becomes PriceOverride.
        /// </summary>
        public decimal PriceManuallyChanged { get; set; }

        #endregion
    }
}
