namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;

  /// <summary>
  /// Register number of receipt generator
  /// </summary>
  internal class Register : ParameterBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Register"/> class.
    /// </summary>
    /// <param name="number">The number.</param>
    public Register(int number)
    {
      // The number is fixed at construction. Register does not override the hook, so Build leaves
      // Number unchanged.
      this.Number = number;
    }

    #region Public Properties
    /// <summary>
    /// Gets or sets the number.
    /// </summary>
    /// <value>
    /// The number.
    /// </value>
    [ParameterValue]
    public int Number { get; set; }

    #endregion
  }
}
