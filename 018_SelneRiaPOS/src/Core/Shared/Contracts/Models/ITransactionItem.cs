/*
 * Contract for a live sale line: it exposes the item, detail, serial, voucher and sales rep it
 * refers to, along with quantities, several price views, discounts, tax collections and scale
 * weights, plus methods that change price or quantity and recompute tax. Price is get-only, so
 * price changes are made through ChangeItemEffectivePrice, ChangeExtendedPrice or
 * ChangeBasePriceVAT, or by setting EffectivePrice or ExtendedPrice. Quantity goes through
 * SetItemQuantity, and tax through CalculateSalesTax or the per-quantity variants. NotifyAll and
 * NotifyByChangePriceOrTax raise change events, and many get-only members are values the
 * implementing class derives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("ITransactionItem", "ITransactionItem", "e20640a9-c0e7-4edd-877c-dd695340aaf8", true, false, "Model")]
    public interface ITransactionItem : IModel, INotifyPropertyChanged
    {
        #region definition in SelneRia.POS.Core.Models.TransactionItem

        int VoucherID { get; set; }
        int TransactionEntryID { get; set; }

        /// <summary>
        /// Marked Obsolete with a message, so every reference to UniqueID outside this contract
        /// raises an obsolete warning carrying that text.
        /// </summary>
        [Obsolete("Not used, remains for compatibility only")]
        Guid UniqueID { get; set; }
        bool IsPickingUp { get; set; }
        bool IsPickUpItem { get; set; }
        bool PriceMustBeEntered { get; set; }
        bool PriceEntered { get; set; }
        decimal FoodStampTaxExcemptPercent { get; set; }
        bool IsScaleItem { get; }
        bool IsAddMoney { get; set; }
        IVoucher Voucher { get; set; }
        /// <summary>
        /// TaxEntryCollection uses the project's ObservableCollectionEx, while the sales-tax
        /// collections use the framework ObservableCollection. Because all of them are settable,
        /// assigning a new instance leaves handlers on the old collection's CollectionChanged
        /// without events from the new one.
        /// </summary>
        ObservableCollectionEx<ITaxEntry> TaxEntryCollection { get; set; }

        ObservableCollection<ITransactionSalesTax> TransactionSalesTaxCollection { get; set; }
        int ID { get; set; }
        int Key { get; set; }
        string ItemLookupCode { get; set; }
        string CurrentDescription { get; }
        bool CanPickUp { get; }
        bool IsDiscountable { get; }
        IItemTax ItemTax { get; }
        /// <summary>
        /// TagAlongItem, ParentTagAlongItem and the IsTagAlongItem flag are three independently
        /// settable members; nothing in the contract keeps them consistent with each other.
        /// </summary>
        ITransactionItem TagAlongItem { get; set; }
        ITransactionItem ParentTagAlongItem { get; set; }
        bool IsTagAlongItem { get; set; }
        bool QuantityEntryNotAllowed { get; }
        string Description { get; set; }
        IItem Item { get; set; }
        decimal Commission { get; }
        IDetail Detail { get; set; }
        DateTime? Voucher_ExpirationDate { get; set; }
        /// <summary>
        /// Quantity is double but QuantityPurchased is decimal, so arithmetic that mixes them needs
        /// an explicit cast.
        /// </summary>
        double Quantity { get; set; }
        string UnitOfMeasure { get; }
        bool IsFoodStampItem { get; }
        bool IsVoucherItem { get; }
        bool IsBuyDownItem { get; set; }
        bool IsWeightItem { get; }
        decimal AppliedDiscount { get; set; }
        double QuantityOnBackOrder { get; set; }
        double PickUpQuantity { get; set; }
        bool IsReturn { get; }
        ISalesRep SalesRep { get; set; }
        bool IsTaxed { get; }
        string Comment { get; set; }
        decimal Discount { get; }

        bool IsDiscounted
        {
            [DebuggerStepThrough]
            get;
        }
        bool IsManuallyDiscount { get; set; }
        bool IsPriceManuallySet { get; set; }
        bool IsRecallOrderItem { get; set; }
        bool IsRecallItem { get; set; }
        int OrderEntryID { get; set; }
        bool IsPickUp { get; set; }
        decimal Deposit { get; }
        decimal Cost { get; }
        IReasonCode DiscountReasonCode { get; set; }
        IReasonCode ReturnReasonCode { get; set; }
        IReasonCode TaxChangeReasonCode { get; set; }
        decimal TaxAmount { get; set; }

        /// <summary>
        /// Tax amount for single quantity item.
        /// </summary>
        decimal TaxAmountForSingleItem { get; set; }
        IQuantityDiscount QuantityDiscount { get; }
        decimal Price { get; }
        decimal EffectivePrice { get; set; }
        string ExtendedPriceFormatted { get; }
        string EffectivePriceFormatted { get; }
        decimal ExtendedPrice { get; set; }
        PriceSource PriceSource { get; set; }

        decimal ItemDiscount { get; }
        decimal ManuallyDiscountAmount { get; }
        TaxSystem TaxSystem { get; set; }

        /// <summary>
        /// KitItems is a plain List, so adding or removing kit items raises no collection-change
        /// notification; only replacing the whole list can be surfaced through PropertyChanged.
        /// </summary>
        List<IItem> KitItems { get; set; }
        /// <summary>
        /// A settable flag next to NotifyAll and NotifyByChangePriceOrTax; the contract offers no
        /// scope or automatic reset for it, so whoever sets it is the only one who can clear it.
        /// </summary>
        bool DoNotRaisePropertyChanged { get; set; }
        ISerial Serial { get; set; }
        double QuantityOnHand { get; set; }
        double QuantityOnOrder { get; set; }
        double QuantityRedeem { get; }
        double QuantityRTD { get; set; }
        decimal QuantityPurchased { get; set; }
        bool IsOutOfStock { get; }
        bool IsInStock { get; }
        string OriginalItemLookupCode { get; set; }
        string OriginalDescription { get; set; }
        string DescriptionAdditionalInfo { get; }
        string ExtendedDescription { get; set; }
        bool IsBuyXQuantityDiscountItem { get; set; }
        bool IsMixMatchOrPricingTableQuantityDiscountItem { get; }
        string Voucher_Number { get; set; }
        decimal TotalSalesTaxPercent { get; }
        ITransactionItemInfo TransactionItemInfo { get; set; }
        string BinLocation { get; }
        #region TransactionItemInfo List
        /// <summary>
        /// Collection for managing item promotions.
        /// Items can have multiple promotions entries because item could be sold without promotion which is base entry.
        /// </summary>
        ObservableCollection<ITransactionItemInfo> TransactionItemInfoCollection { get; }

        /// <summary>
        /// Discount level (entry ID from collection above) for item quantity. 
        /// This property is set while making calculations of item discounts.
        /// </summary>
        SchemaDicountLevel CurrentSchemaDicountLevel { get; set; }
        #endregion

        int Voucher_PendingIndex { get; set; }
        double GetNumberOfBuyXDiscountedItem(double newQuantity);
        void CalculateSalesTax();
        /// <summary>
        /// Two overloads share this name. For a call with only a price, C# picks the one-parameter
        /// void overload because it needs no default argument. The bool-returning version with
        /// isCheckBoundPrices = true is reached only when the flag is passed explicitly, e.g.
        /// ChangeItemEffectivePrice(4.99m, true).
        /// </summary>
        bool ChangeItemEffectivePrice(decimal price, bool isCheckBoundPrices = true);
        void ChangeExtendedPrice(decimal extendedPrice);
        void ChangeItemEffectivePrice(decimal price);
        void ChangeBasePriceVAT(decimal price);
        /// <summary>
        /// isApplyQuantityDiscountSchema defaults to true, so SetItemQuantity(3) takes the true
        /// path. The bool result is the only outcome signal this contract gives for a quantity
        /// change.
        /// </summary>
        bool SetItemQuantity(double quantity, bool isApplyQuantityDiscountSchema = true);
        void SetPickUpQuantity(double quantiy);
        void NotifyAll();
        void NotifyByChangePriceOrTax();
        /// <summary>
        /// WeightFromScale, TareWeightCalculated and WeightEntering are settable doubles, while
        /// IsTared is get-only and derived by the implementation.
        /// </summary>
        double WeightFromScale { get; set; }
        bool IsTared { get; }
        double TareWeightCalculated { get; set; }

        /// <summary>
        /// Discount entered with discount key pad.
        /// </summary>
        bool IsCustomerDiscount { get; set; }

        /// <summary>
        /// No tax maintenance item is considered to be exempt by default.
        /// </summary>
        bool IsExemptTax { get; set; }
        bool WholeNumber { get; }

        bool IsBuyXQuantityDiscountPackItem { get; set; }
        double QuantityDiscountItemOnBuyXPack { get; set; }

        /// <summary>
        /// This field is used for getting weight using scale only.
        /// </summary>
        double WeightEntering { get; set; }
        bool IsCancelDiscount { get; set; }
        bool IsUsedEBT { get; set; }
        decimal FullTaxAmount { get; set; }
        decimal SubTotal { get; }
        decimal BasePrice { get; }
        int GV_SeedNumber { get; set; }
        /// <summary>
        /// Returns a decimal for the given double quantity, with roundPerSalesTax defaulting to
        /// false. CalculateItemSalesTaxWithQuantity takes the same quantity but returns nothing, so
        /// its effect shows only through the item's properties.
        /// </summary>
        decimal CalculateSalesTaxWithQuantity(double quantity, bool roundPerSalesTax = false);
        bool IsDuplicatedItem { get; set; }

        /// <summary>
        /// Get effective price without rounding.
        /// </summary>
        /// <returns></returns>
        decimal Get_EffectivePrice_WithoutRounding();

        /// <summary>
        /// Pairs with Get_EffectivePrice_WithoutRounding and sits beside the settable
        /// EffectivePrice property, so the effective price has two write paths.
        /// </summary>
        void Set_EffectivePrice_WithoutRounding(decimal price);
        void Set_ItemTax(IItemTax itemTax);
        bool IsNoTaxVAT { get; set; }

        /// <summary>
        /// This property is mapped to tax list is disable by current tax.
        /// </summary>
        List<ISalesTax> SalesTaxDisabledList { get; set; }
        decimal GetVAT_Price_BySubTotalPrice(decimal subtotalPrice);
        bool IsAssemblyItem { get; set; }
        string PictureFullFilePath { get; }
        bool IsGasonlineItemChangedExtendedPrice { get; set; }

        /// <summary>
        /// PriceWithoutSalesTaxVAT = Price/(1 + VAT%)
        /// </summary>
        decimal PriceWithoutSalesTaxVAT { get; }
        void Validate_IsNoTaxVAT();
        decimal PriceManuallyChanged { get; set; }
        void CalculateItemSalesTaxWithQuantity(double quantity);
        ObservableCollection<ITransactionSalesTax> ItemSalesTaxCollection { get; set; }
        #endregion
    }
}
