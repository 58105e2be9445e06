namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using SelneRia.POS.Core.Shared.Enumerations;
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
  using SelneRia.POS.Receipt.Helpers;
  using SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums;

  /// <summary>
  /// Represents the receipt schema
  /// </summary>
  internal class Receipt : ParameterBase
  {
    /// <summary>
    /// Gets or sets the tax system.
    /// </summary>
    /// <value>
    /// The tax system.
    /// </value>
    [ParameterValue]
    public TaxSystemEnum TaxSystem { get; set; }

    /// <summary>
    /// The number of receipts
    /// </summary>
    [ParameterValue]
    public int Count { get; set; }
    /// <summary>
    /// The type of purchase limit
    /// </summary>
    [ParameterValue]
    public PurchaseLimitTypeEnum PurchaseLimitType { get; set; }
  }
}
