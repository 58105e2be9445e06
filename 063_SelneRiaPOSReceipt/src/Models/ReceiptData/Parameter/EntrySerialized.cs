namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using SelneRia.POS.Core.Shared.Contracts.Models;
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;


  /// <summary>
  /// Information about a serialized item added in the receipt
  /// </summary>
  /// <seealso cref="SelneRia.POS.Receipt.Models.ReceiptData.Parameter.ParameterBase" />
  internal class EntrySerialized : ParameterBase
  {
    /// <summary>
    /// Only the constructor that takes a serial sets this field. The parameterless constructor
    /// leaves it null.
    /// </summary>
    private ISerial _serial;

    /// <summary>
    /// An instance made here has no serial. OnGetParameterValue reads _serial without a null check,
    /// so Build needs an instance made with the other constructor.
    /// </summary>
    public EntrySerialized()
    {

    }

    public EntrySerialized(ISerial serial)
    {
      this._serial = serial;
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>
    /// The description.
    /// </value>
    [ParameterValue]
    public string Description { get; set; }
    /// <summary>
    /// Gets or sets the number1.
    /// </summary>
    /// <value>
    /// The number1.
    /// </value>
    [ParameterValue]
    public string Number1 { get; set; }
    /// <summary>
    /// Gets or sets the number2.
    /// </summary>
    /// <value>
    /// The number2.
    /// </value>
    [ParameterValue]
    public string Number2 { get; set; }
    /// <summary>
    /// Gets or sets the number3.
    /// </summary>
    /// <value>
    /// The number3.
    /// </value>
    [ParameterValue]
    public string Number3 { get; set; }
    /// <summary>
    /// true or false, indicating if this serialized item was sold  
    /// </summary>
    /// <value>
    /// The sold.
    /// </value>
    [ParameterValue]
    public bool Sold { get; set; }
    /// <summary>
    /// Gets or sets the sn1.
    /// </summary>
    /// <value>
    /// The sn1.
    /// </value>
    [ParameterValue]
    public string SN1 { get; set; }
    /// <summary>
    /// Gets or sets the sn2.
    /// </summary>
    /// <value>
    /// The sn2.
    /// </value>
    [ParameterValue]
    public string SN2 { get; set; }

    /// <summary>
    /// Gets or sets the sn3.
    /// </summary>
    /// <value>
    /// The sn3.
    /// </value>
    [ParameterValue]
    public string SN3 { get; set; }

    /// <summary>
    /// On the get parameter value.
    /// </summary>
    protected override void OnGetParameterValue()
    {
      // Number1-3 and SN1-3 receive the same three serial numbers, so a template may use either
      // set of names. For example, SerialNumber "A1" gives Number1 = SN1 = "A1".
      this.Number1 = _serial.SerialNumber;
      this.Number2 = _serial.SerialNumber2;
      this.Number3 = _serial.SerialNumber3;
      this.SN1 = _serial.SerialNumber;
      this.SN2 = _serial.SerialNumber2;
      this.SN3 = _serial.SerialNumber3;
      // The base hook runs after the serial fields are set, and ParameterBase's version is empty.
      // Description and Sold are not filled here and keep what a caller set.
      base.OnGetParameterValue();
    }
  }
}
