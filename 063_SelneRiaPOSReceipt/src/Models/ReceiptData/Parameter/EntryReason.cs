namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
  using System;

  /// <summary>
  /// A class to hold attributes of a reason added in the receipt
  /// </summary>
  internal class EntryReason
  {
    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>
    /// The description.
    /// </value>
    [ParameterValue]
    public string Description { get; set; }
    /// <summary>
    /// Gets or sets the code.
    /// </summary>
    /// <value>
    /// The code.
    /// </value>
    [ParameterValue]
    public string Code { get; set; }
    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    [ParameterValue]
    public SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums.ReasonEnum Type { get; set; }
  }
}
