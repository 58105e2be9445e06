namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using SelneRia.POS.Core.Shared.Contracts.Models;
  using SelneRia.POS.Receipt.Framework;
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
  using SelneRia.POS.Receipt.Helpers;
  using SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums;
  using System;

  /// <summary>
  /// A line item sold on a specific receipt.
  /// </summary>
  internal class EntryItem : ParameterBase
  {
    /// <summary>
    /// The item
    /// </summary>
    private readonly IItem item;

    /// <summary>
    /// Initializes a new instance of the <see cref="EntryItem"/> class.
    /// </summary>
    public EntryItem() : this(null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EntryItem"/> class.
    /// </summary>
    public EntryItem(IItem item)
    {
      // item may be null, since the parameterless constructor passes null. Until Build runs, every
      // property keeps whatever a caller set, or its default.
      this.item = item;
    }

    #region Public Properties
    /// <summary>
    /// The lookup code for the item sold.
    /// </summary>
    [ParameterValue]
    public string ItemLookupCode { get; set; }

    /// <summary>
    /// The bin location of the item.
    /// </summary>
    [ParameterValue]
    public string Binlocation { get; set; }

    /// <summary>
    /// The unit cost of the item at the time of sale.
    /// </summary>
    [ParameterValue]
    public Decimal Cost { get; set; }

    /// <summary>
    /// The item description.
    /// </summary>
    [ParameterValue]
    public string Description { get; set; }

    /// <summary>
    /// The extended description.
    /// </summary>
    [ParameterValue]
    public string ExtendedDescription { get; set; }

    /// <summary>
    /// true or false, indicating if this item was food stampable when it was sold 
    /// </summary>
    [ParameterValue]
    public bool FootStampable { get; set; }

    /// <summary>
    /// Gets or sets the type of the item.
    /// </summary>
    /// <value>
    /// The type of the item.
    /// </value>
    [ParameterValue]
    public ItemTypeEnum ItemType { get; set; }

    /// <summary>
    /// Finite time limit on the amount of time email messages are valid. Specified in "dd hh:mm".
    /// </summary>
    [ParameterValue]
    public string MessageAgeLimit { get; set; }

    /// <summary>
    /// Text of email message that was added with the item.
    /// </summary>
    [ParameterValue]
    public string MessageText { get; set; }

    /// <summary>
    /// true or false, indicating if this item will be eligible for discounting.
    /// </summary>
    [ParameterValue]
    public bool NotDiscountable { get; set; }

    /// <summary>
    /// true or false, indicating if this item has sale pricing.
    /// </summary>
    [ParameterValue]
    public bool Onsale { get; set; }

    /// <summary>
    /// The current retail price of the item.
    /// </summary>
    [ParameterValue]
    public Decimal Price { get; set; }

    /// <summary>
    /// Item’s alternative cost value.
    /// </summary>
    [ParameterValue]
    public Decimal PriceA { get; set; }

    /// <summary>
    /// Item’s alternative cost value.
    /// </summary>
    [ParameterValue]
    public Decimal PriceB { get; set; }

    /// <summary>
    /// Item’s alternative cost value.
    /// </summary>
    [ParameterValue]
    public Decimal PriceC { get; set; }

    /// <summary>
    /// Lower limit of prices for which open prices can be submitted for this item
    /// </summary>
    [ParameterValue]
    public Decimal PriceLowerBound { get; set; }

    /// <summary>
    /// Upper limit of prices for which open prices can be submitted for this item
    /// </summary>
    [ParameterValue]
    public Decimal PriceUpperBound { get; set; }

    /// <summary>
    /// The item’s committed quantity.
    /// </summary>
    [ParameterValue]
    public int QuantityCommitted { get; set; }

    /// <summary>
    /// The item’s on-hand quantity.
    /// </summary>
    [ParameterValue]
    public int QuantityOnHand { get; set; }

    /// <summary>
    /// The quantity of an item sold as entered by the operator. Always in the negative value for negative quantity.
    /// </summary>
    [ParameterValue]
    public int Quantity { get; set; }

    /// <summary>
    /// The sale end date.
    /// </summary>
    [ParameterValue]
    public DateTime SaleEndDate { get; set; }

    /// <summary>
    /// Subdescription1 of the item.
    /// </summary>
    [ParameterValue]
    public string SubDescription1 { get; set; }

    /// <summary>
    /// Subdescription2 of the item.
    /// </summary>
    [ParameterValue]
    public string SubDescription2 { get; set; }

    /// <summary>
    /// Subdescription3 of the item.
    /// </summary>
    [ParameterValue]
    public string SubDescription3 { get; set; }

    /// <summary>
    /// Unit of Measure of the item’s weight.
    /// </summary>
    [ParameterValue]
    public string UnitOfMeasure { get; set; }

    /// <summary>
    /// Item weight.
    /// </summary>
    [ParameterValue]
    public double Weight { get; set; }
    #endregion

    /// <summary>
    /// On the get parameter value.
    /// </summary>
    protected override void OnGetParameterValue()
    {
      // With no item, Build leaves the properties as they are. Strings stay null, numbers stay
      // zero and flags stay false. SaleEndDate stays DateTime.MinValue and ItemType stays the
      // enum's zero value. A template bound to an item-less entry prints those defaults.
      if (this.item != null)
      {
        // The values are filled from the item when Build runs, not when the entry is constructed,
        // because only the reference is kept. If the item changes afterwards, call Build again to
        // pick up the new values.
        ParameterExtension.Map(this, this.item);
      }
    }
  }
}
