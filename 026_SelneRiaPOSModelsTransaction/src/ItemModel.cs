/*
 * Holds one sellable item as a bindable model and derives sale-time values from its stored fields.
 * Codes, names, price, cost and the two stock quantities sit behind setters that compare first and
 * call NotifyPropertyChanged only on a real change. The remaining members are plain
 * auto-properties with no notification. Quantity and QuantityCommitted also clear the cached
 * AvailableQuantity and announce it, so MatrixTitle and later reads see fresh stock. Read-only
 * properties work out the profit margin, whether a date or weekly-schedule sale is active now, and
 * how many quantity decimals to show. Others turn the linked quantity discount, extended property
 * text and price-entry rule into flags.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.DataAnnotations;
    using System.Collections.ObjectModel;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Resources;

    /// <summary>
    /// Summary description for ItemModel.
    /// </summary>
    [Export("ItemModel", typeof(IItem))]
    public class ItemModel : BaseValidationModel, IItem
    {
        // Private member variables
        private string alias;
        /// <summary>
        /// Backing fields for the notifying properties below; outside their own setters, only the
        /// Quantity and QuantityCommitted setters touch other state, by resetting
        /// _availableQuantity.
        /// </summary>
        private string categoryCode;
        private string categoryName;

        private string departmentCode;
        private string departmentName;

        private string description;
        private int id;
        private string subID;
        private bool inactive;
        private string itemLookupCode;

        private ItemType itemType;
        private decimal price;
        private double quantity;
        private decimal cost;
        private double quantityCommitted;
        private int tenderID;

        public string Alias
        {
            get { return alias; }
            // The inequality check stops a repeated assignment of the same value from raising a
            // notification; string != compares by value, ordinally, and null equals null.
            set
            {
                if (alias != value)
                {
                    alias = value;
                    NotifyPropertyChanged("Alias");
                }
            }
        }

        /// <summary>
        /// Cache for AvailableQuantity where zero means not yet computed, so a stock difference
        /// that really is zero is recomputed on every read.
        /// </summary>
        private Double _availableQuantity;
        /// <summary>
        /// Once the cache holds a nonzero value, it keeps that value until the setter overwrites
        /// it. A change to Quantity or QuantityCommitted clears it, so the next read
        /// recomputes it.
        /// </summary>
        public Double AvailableQuantity
        {
            get
            {
                // Example: Quantity 10 and QuantityCommitted 3.25 store 6.75 here, and later reads
                // return it without recomputing until one of those two setters clears it.
                if (_availableQuantity == 0)
                {
                    _availableQuantity = Quantity - QuantityCommitted;
                }

                // Rounding to 8 places trims double subtraction noise: 0.3 minus 0.1 is
                // 0.19999999999999998 and is returned as 0.2, while the cached value itself stays
                // unrounded.
                return Math.Round(_availableQuantity, 8);
            }
            // Writes the cache directly and raises no notification; writing 0 makes the next read
            // recompute, and any later change to Quantity or QuantityCommitted discards the
            // written value.
            set { _availableQuantity = value; }
        }

        public string CategoryCode
        {
            get { return categoryCode; }
            set
            {
                if (categoryCode != value)
                {
                    categoryCode = value;
                    NotifyPropertyChanged("CategoryCode");
                }
            }
        }

        public string CategoryName
        {
            get { return categoryName; }
            set
            {
                if (categoryName != value)
                {
                    categoryName = value;
                    NotifyPropertyChanged("CategoryName");
                }
            }
        }

        public string DepartmentCode
        {
            get { return departmentCode; }
            set
            {
                if (departmentCode != value)
                {
                    departmentCode = value;
                    NotifyPropertyChanged("DepartmentCode");
                }
            }
        }

        public string DepartmentName
        {
            get { return departmentName; }
            set
            {
                if (departmentName != value)
                {
                    departmentName = value;
                    NotifyPropertyChanged("DepartmentName");
                }
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// ID and SubID both carry Key, so DataAnnotations-aware consumers treat the pair as a
        /// composite key.
        /// </summary>
        [Key]
        public int ID
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    NotifyPropertyChanged("ID");
                }
            }
        }

        [Key]
        public string SubID
        {
            get { return subID; }
            set
            {
                if (subID != value)
                {
                    subID = value;
                    NotifyPropertyChanged("SubID");
                }
            }
        }

        public bool Inactive
        {
            get { return inactive; }
            set
            {
                if (inactive != value)
                {
                    inactive = value;
                    NotifyPropertyChanged("Inactive");
                }
            }
        }

        public string ItemLookupCode
        {
            get { return itemLookupCode; }
            set
            {
                if (itemLookupCode != value)
                {
                    itemLookupCode = value;
                    NotifyPropertyChanged("ItemLookupCode");
                }
            }
        }

        public ItemType ItemType
        {
            get { return itemType; }
            set
            {
                if (itemType != value)
                {
                    itemType = value;
                    NotifyPropertyChanged("ItemType");
                }
            }
        }

        public decimal Price
        {
            get { return price; }
            set
            {
                if (price != value)
                {
                    price = value;
                    NotifyPropertyChanged("Price");
                }
            }
        }

        public double Quantity
        {
            get { return quantity; }
            set
            {
                if (quantity != value)
                {
                    quantity = value;
                    // The cache is cleared before notifying so that a handler reading
                    // AvailableQuantity in response gets the new difference rather than the old
                    // one.
                    _availableQuantity = 0;
                    NotifyPropertyChanged("Quantity");
                    // AvailableQuantity has no notifying setter of its own, so its change is
                    // announced here along with Quantity.
                    NotifyPropertyChanged("AvailableQuantity");
                }
            }
        }

        public decimal Cost
        {
            get { return cost; }
            set
            {
                if (cost != value)
                {
                    cost = value;
                    NotifyPropertyChanged("Cost");
                }
            }
        }

        public double QuantityCommitted
        {
            get { return quantityCommitted; }
            set
            {
                if (quantityCommitted != value)
                {
                    quantityCommitted = value;
                    // Same order as in Quantity: clear the cache first, then announce both names.
                    _availableQuantity = 0;
                    NotifyPropertyChanged("QuantityCommitted");
                    NotifyPropertyChanged("AvailableQuantity");
                }
            }
        }

        public int TenderID
        {
            get { return tenderID; }
            set
            {
                if (tenderID != value)
                {
                    tenderID = value;
                    NotifyPropertyChanged("TenderID");
                }
            }
        }

        public Boolean IsScaleItem { get; set; }
        public ISchemaDiscount SchemaDiscount { get; set; }
        public string BinLocation { get; set; }
        public decimal BuydownPrice { get; set; }
        public double BuydownQuantity { get; set; }
        public decimal CommissionAmount { get; set; }
        public decimal CommissionMaximum { get; set; }
        public CommissionMode CommissionMode { get; set; }
        public float CommissionPercentProfit { get; set; }
        public float CommissionPercentSale { get; set; }
        public bool FoodStampable { get; set; }
        public int HQID { get; set; }
        public bool ItemNotDiscountable { get; set; }
        public DateTime? LastReceived { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Notes { get; set; }
        public int SerialNumberCount { get; set; }
        public double TareWeightPercent { get; set; }
        public IDepartment Department { get; set; }
        public int DepartmentID { get; set; }
        public ICategory Category { get; set; }
        public int CategoryID { get; set; }
        public int MessageID { get; set; }
        public decimal PriceA { get; set; }
        public decimal PriceB { get; set; }
        public decimal PriceC { get; set; }
        public decimal SalePrice { get; set; }
        public DateTime? SaleStartDate { get; set; }
        public DateTime? SaleEndDate { get; set; }
        public int QuantityDiscountID { get; set; }
        public IItemTax ItemTax { get; set; }
        public int TaxID { get; set; }
        public double ReorderPoint { get; set; }
        public double RestockLevel { get; set; }
        public double TareWeight { get; set; }
        public int SupplierID { get; set; }
        public int TagAlongItem { get; set; }
        public IItem TagAlongItemEntity { get; set; }
        public double TagAlongQuantity { get; set; }
        public int ParentItem { get; set; }
        public IItem ParentItemEntity { get; set; }
        public double ParentQuantity { get; set; }
        public BarcodeFormat BarcodeFormat { get; set; }
        public decimal PriceLowerBound { get; set; }
        public decimal PriceUpperBound { get; set; }
        public string PictureName { get; set; }
        public DateTime? LastSold { get; set; }
        public string ExtendedDescription { get; set; }
        public string SubDescription1 { get; set; }
        public string SubDescription2 { get; set; }
        public string SubDescription3 { get; set; }
        public string UnitOfMeasure { get; set; }
        public int SubCategoryID { get; set; }
        public bool QuantityEntryNotAllowed { get; set; }
        public bool PriceMustBeEntered { get; set; }
        public string BlockSalesReason { get; set; }
        public DateTime? BlockSalesAfterDate { get; set; }
        public double Weight { get; set; }
        public bool Taxable { get; set; }
        public DateTime? BlockSalesBeforeDate { get; set; }
        public decimal LastCost { get; set; }
        public decimal ReplacementCost { get; set; }
        public bool WebItem { get; set; }
        public BlockSalesType BlockSalesType { get; set; }
        public int BlockSalesScheduleID { get; set; }
        public ISchedule BlockSalesSchedule { get; set; }
        public SaleType SaleType { get; set; }
        public int SaleScheduleID { get; set; }
        public ISchedule SaleSchedule { get; set; }
        public bool Consignment { get; set; }
        public DateTime? LastCounted { get; set; }
        public bool DoNotOrder { get; set; }
        public decimal MSRP { get; set; }
        public DateTime DateCreated { get; set; }
        public string Content { get; set; }
        public string UsuallyShip { get; set; }
        public string NumberFormat { get; set; }
        public bool? ItemCannotBeRet { get; set; }
        public bool? ItemCannotBeSold { get; set; }
        public bool? IsAutogenerated { get; set; }
        public bool IsGlobalvoucher { get; set; }
        public bool? DeleteZeroBalanceEntry { get; set; }

        public decimal ProfitMargin
        {
            get
            {
                // A zero price returns 0 instead of dividing, since decimal division by zero
                // throws DivideByZeroException.
                if (Price == 0.00M)
                {
                    return 0.00M;
                }
                else
                {
                    // Margin is profit as a percentage of price, rounded to 2 places with
                    // Math.Round's default midpoint-to-even rule: Price 20 and Cost 15 give 25.00,
                    // Price 10 and Cost 12 give -20.00.
                    return Math.Round((Price - Cost) / Price *
                                      Convert.ToDecimal(100), 2);
                }
            }
        }
        public IQuantityDiscount QuantityDiscount { get; set; }
        public ObservableCollection<IAlias> AliasCollection { get; set; }

        public Boolean IsOnSale
        {
            get
            {
                Boolean isOnSale = false;

                // Only the Date and Schedule sale types can report a sale; any other SaleType
                // leaves the result false.
                if (SaleType == SaleType.Date)
                {
                    // Equal start and end dates make a one-day sale matched on the calendar date
                    // alone, with the time of day ignored.
                    if ((SaleStartDate != null && SaleEndDate != null) &&
                        SaleStartDate == SaleEndDate)
                    {
                        isOnSale = SaleStartDate.Value.Date == DateTime.Now.Date;
                    }
                    else if ((SaleStartDate == null && SaleEndDate == null))
                    {
                        isOnSale = false;
                    }
                    else
                    {
                        // With one bound missing the sale is open-ended on that side. The start is
                        // compared including the current time of day, while the end gets one extra
                        // day, so an end of the 10th at 00:00 stays on sale until 00:00 on the
                        // 11th.
                        isOnSale = (
                             ((SaleStartDate == null) || (SaleStartDate <= DateTime.Now)) &&
                             ((SaleEndDate == null) || ((SaleEndDate.Value.AddDays(1) >= DateTime.Now)))  // Correct up to Midnight
                            );
                    }
                }
                else if (SaleType == SaleType.Schedule &&
                    SaleSchedule != null && SaleSchedule.ScheduleSegments != null)
                {
                    // The first segment that covers the current weekday and time returns true at
                    // once; a null schedule or null segment list skips the loop and yields false.
                    foreach (IScheduleSegment item in SaleSchedule.ScheduleSegments)
                    {
                        // Segment days are offset by one from DayOfWeek, where Sunday is 0:
                        // StartDay 2 and EndDay 6 match DayOfWeek 1 to 5, Monday to Friday. Only
                        // the time of day is compared, with both ends exclusive, so a 09:00 to
                        // 17:00 segment does not match at exactly 09:00.
                        if (item.StartDay - 1 <= Convert.ToInt16(DateTime.Now.DayOfWeek) &&
                            item.EndDay > Convert.ToInt16(DateTime.Now.DayOfWeek) &&
                            item.StartTime.TimeOfDay < DateTime.Now.TimeOfDay &&
                            item.EndTime.TimeOfDay > DateTime.Now.TimeOfDay)
                        {
                            return true;
                        }
                    }
                }

                return isOnSale;
            }
        }

        public ISupplier Supplier { get; set; }

        public IItemMessage Message { get; set; }
        public ITender Tender { get; set; }
        /// <summary>
        /// Three newline-separated lines: lookup code, description and available stock; reading it
        /// can fill the AvailableQuantity cache.
        /// </summary>
        public string MatrixTitle => $"{this.ItemLookupCode}\n{this.Description}\n{this.AvailableQuantity}";
        public string Detail1 { get; set; }
        public string Detail2 { get; set; }
        public string Detail3 { get; set; }
        public IVoucherFormatNumber VoucherFormatNumber { get; set; }
        public decimal ComponentPrice { get; set; }
        public double ComponentQuantity { get; set; }
        public bool IsUseComponentPrice { get; set; }
        public double KitQuantity { get; set; }
        public bool WholeNumber { get; set; }
        public bool IsCustomerDiscount { get; set; }
        public int DecimalPoint
        {
            get
            {
                // Random weight is checked first and gets at least 3 places: WeighedDecimalPoints
                // 2 yields 3, while 4 yields 4. ByWeight and scale items use WeighedDecimalPoints
                // as is, and every other item uses DefaultQuantityDecimalPoints.
                if (IsRandomWeightItem)
                {
                    return Math.Max(3, GlobalParameters.WeighedDecimalPoints);
                }
                else if (this.ItemType == ItemType.ByWeight || IsScaleItem)
                {
                    return GlobalParameters.WeighedDecimalPoints;
                }
                else
                {
                    return GlobalParameters.DefaultQuantityDecimalPoints;
                }
            }
        }

        public decimal PriceDiscountA { get; set; }
        public decimal PriceDiscountB { get; set; }
        public decimal PriceDiscountC { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is mix match or pricing table quantity discount item.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is mix match or pricing table quantity discount item; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsMixMatchOrPricingTableQuantityDiscountItem
        {
            get
            {
                Boolean isMixMatchOrPricingTableQuanityDiscount = false;

                // No quantity discount means false; besides mix and match and pricing table, the
                // Matrix type also counts as true.
                if (QuantityDiscount != null)
                {
                    isMixMatchOrPricingTableQuanityDiscount = (QuantityDiscount.Type == QuantityDiscountType.MixMatch ||
                                                               QuantityDiscount.Type == QuantityDiscountType.Matrix ||
                                                               QuantityDiscount.Type == QuantityDiscountType.PricingTable);
                }

                return isMixMatchOrPricingTableQuanityDiscount;
            }
        }

        public Dictionary<string, string> ExtendedPropertyCollection { get; set; }
        public string ExtendedPropertyXML { get; set; }
        /// <summary>
        /// Null, empty or whitespace-only XML counts as no extended property; the dictionary is not
        /// consulted.
        /// </summary>
        public bool HasExtendedProperty => !string.IsNullOrWhiteSpace(this.ExtendedPropertyXML);
        public ulong DBTimeStamp { get; set; }
        /// <summary>
        /// An item whose price must be entered at sale time reports that it cannot be cached.
        /// </summary>
        public bool CanCache => !this.PriceMustBeEntered;
        /// <summary>
        /// Computed straight from the two quantities rather than from the AvailableQuantity cache,
        /// so a value written through that setter has no effect here; equal quantities such as 5
        /// and 5 give false.
        /// </summary>
        public bool IsInStock => this.Quantity - this.QuantityCommitted > 0;

        public bool IsAssemblyItem { get; set; }
        public bool IsRandomWeightItem { get; set; }
        public bool IsRandomWeightItemWithEvenPrice { get; set; }
    }
}
