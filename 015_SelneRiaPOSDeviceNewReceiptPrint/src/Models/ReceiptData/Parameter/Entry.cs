/*
 * Holds the values for one receipt line as [ParameterValue] properties. It has no
 * OnGetParameterValue override, so every value comes from whoever creates the object or from a
 * subclass. The only constructor input is a gift flag, kept in a readonly field and exposed to
 * subclasses through the protected IsGift property. Item, SalesRep, Serialized and the three
 * EntryReason properties hold nested parameter objects of their own.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;


    public class Entry : ParameterBase
    {
        /// <summary>
        /// Fixed at construction. Because this is the only constructor, every entry has to state
        /// whether it is a gift line.
        /// </summary>
        private readonly bool isGift;

        public Entry(bool isGift)
        {
            this.isGift = isGift;
        }
        [ParameterValue]
        public string Description { get; set; }

        /// <summary>
        /// Typed as object, so it accepts any quantity value, unlike the double QuantityOnOrder,
        /// QuantityRTD and QuantityPurchased.
        /// </summary>
        [ParameterValue]
        public object Quantity { get; set; }

        [ParameterValue]
        public decimal Price { get; set; }

        [ParameterValue]
        public decimal ExtendedPrice { get; set; }

        [ParameterValue]
        public string ItemLookupCode { get; set; }

        [ParameterValue]
        public decimal ExtendedDiscountNegative { get; set; }

        [ParameterValue]
        public decimal ExtendedDiscount { get; set; }

        [ParameterValue]
        public EntryItem Item { get; set; }

        [ParameterValue]
        public double Taxable { get; set; }

        [ParameterValue]
        public double QuantityOnOrder { get; set; }

        [ParameterValue]
        public double QuantityRTD { get; set; }

        [ParameterValue]
        public double QuantityPurchased { get; set; }

        [ParameterValue]
        public decimal ExtendedExclsvPrice { get; set; }

        [ParameterValue]
        public string Comment { get; set; }

        /// <summary>
        /// One of four properties marked IsCurrency = true, together with FullPrice,
        /// ExtendedFullPrice and Discount. The other money values use the plain attribute.
        /// </summary>
        [ParameterValue(IsCurrency = true)]
        public decimal ExtendedBasePrice { get; set; }

        [ParameterValue]
        public decimal ExtendedPriceOnOrder { get; set; }

        [ParameterValue]
        public decimal ExtendedPricePurchased { get; set; }

        [ParameterValue]
        public decimal Tax { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal FullPrice { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal ExtendedFullPrice { get; set; }

        [ParameterValue]
        public decimal ExtendedFullPriceOnOrder { get; set; }

        [ParameterValue]
        public decimal ExtendedFullPricePurchased { get; set; }

        [ParameterValue]
        public decimal ExtendedExclsvPricePurchased { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal Discount { get; set; }

        [ParameterValue]
        public string DiscountPercentage { get; set; }

        /// <summary>
        /// A string, while ExtendedDiscountPurchased just below is a decimal, so callers supply the
        /// on-order discount as text.
        /// </summary>
        [ParameterValue]
        public string ExtendedDiscountOnOrder { get; set; }

        [ParameterValue]
        public decimal ExtendedDiscountPurchased { get; set; }

        [ParameterValue]
        public decimal DiscountNegative { get; set; }

        /// <summary>
        /// This and ExtendedDiscountPurchasedNegative are strings, while DiscountNegative and
        /// ExtendedDiscountNegative are decimals.
        /// </summary>
        [ParameterValue]
        public string ExtendedDiscountOnOrderNegative { get; set; }

        [ParameterValue]
        public string ExtendedDiscountPurchasedNegative { get; set; }

        [ParameterValue]
        public string PriceSource { get; set; }

        [ParameterValue]
        public string TaxRate { get; set; }

        [ParameterValue]
        public EntrySalesrep SalesRep { get; set; }

        [ParameterValue]
        public EntrySerialized Serialized { get; set; }

        [ParameterValue]
        public EntryReason ReasonTaxChange { get; set; }

        [ParameterValue]
        public EntryReason ReasonDiscount { get; set; }

        [ParameterValue]
        public EntryReason ReasonReturn { get; set; }

        [ParameterValue]
        public double WeightFromScale { get; set; }

        [ParameterValue]
        public decimal NewBalance { get; set; }

        [ParameterValue]
        public string NetTextInReceipt { get; set; }

        /// <summary>
        /// Read-only and protected. Subclasses see the gift flag, but it cannot change after
        /// construction and carries no [ParameterValue] attribute.
        /// </summary>
        protected bool IsGift
        {
            get
            {
                return isGift;
            }
        }
    }
}
