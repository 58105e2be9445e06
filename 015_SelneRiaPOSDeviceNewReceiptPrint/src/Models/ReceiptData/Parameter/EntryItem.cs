/*
 * Receipt parameter for one item line, built from an IItem. Each public property carries
 * ParameterValue so it can be read as a receipt value. Values are filled by calling Build on the
 * ParameterBase parent, which runs OnGetParameterValue here. With a source item, that method runs
 * the Map helper over the item and then sets the three quantity properties directly. Without a
 * source item, Build changes nothing and the properties keep whatever the caller assigned.
 */
using System;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class EntryItem : ParameterBase
    {
        /// <summary>
        /// Source item; readonly and may be null, in which case the properties are filled only by
        /// direct assignment.
        /// </summary>
        readonly IItem item;

        /// <summary>
        /// Chains to the item constructor with null, so Build on this instance leaves every
        /// property untouched.
        /// </summary>
        public EntryItem() : this(null) { }

        public EntryItem(IItem item)
        {
            this.item = item;
        }

        [ParameterValue]
        public string ItemLookupCode { get; set; }

        [ParameterValue]
        public string BinLocation { get; set; }

        [ParameterValue]
        public decimal Cost { get; set; }

        [ParameterValue]
        public string Description { get; set; }

        [ParameterValue]
        public string ExtendedDescription { get; set; }

        [ParameterValue]
        public bool FoodStampable { get; set; }

        [ParameterValue]
        public ItemTypeEnum ItemType { get; set; }

        [ParameterValue]
        public string MessageAgeLimit { get; set; }

        [ParameterValue]
        public string MessageText { get; set; }

        [ParameterValue]
        public bool NotDiscountable { get; set; }

        [ParameterValue]
        public bool Onsale { get; set; }

        /// <summary>
        /// Price is the only property here that sets IsPriceRealValue on its attribute; PriceA,
        /// PriceB and PriceC do not.
        /// </summary>
        [ParameterValue(IsPriceRealValue = true)]
        public decimal Price { get; set; }

        [ParameterValue]
        public decimal PriceA { get; set; }

        [ParameterValue]
        public decimal PriceB { get; set; }

        [ParameterValue]
        public decimal PriceC { get; set; }

        [ParameterValue]
        public decimal PriceLowerBound { get; set; }

        [ParameterValue]
        public decimal PriceUpperBound { get; set; }

        [ParameterValue]
        public double QuantityCommitted { get; set; }

        [ParameterValue]
        public double QuantityOnHand { get; set; }

        [ParameterValue]
        public double Quantity { get; set; }

        [ParameterValue]
        public DateTime? SaleEndDate { get; set; }

        [ParameterValue]
        public DateTime? SaleStartDate { get; set; }

        [ParameterValue]
        public bool OnSale { get; set; }

        [ParameterValue]
        public string SubDescription1 { get; set; }

        [ParameterValue]
        public string SubDescription2 { get; set; }

        [ParameterValue]
        public string SubDescription3 { get; set; }

        [ParameterValue]
        public string UnitOfMeasure { get; set; }

        [ParameterValue]
        public double Weight { get; set; }

        [ParameterValue]
        public decimal MSRP { get; set; }

        /// <summary>
        /// Runs when Build is called; the null check makes an instance built without an item a
        /// no-op.
        /// </summary>
        protected override void OnGetParameterValue()
        {
            if (null != item)
            {
                this.Map(item);
                // Assigned after Map, so these three values replace anything Map wrote to the same
                // properties.
                Quantity = item.Quantity;
                QuantityCommitted = item.QuantityCommitted;
                QuantityOnHand = item.Quantity;
            }
        }    
    }
}
