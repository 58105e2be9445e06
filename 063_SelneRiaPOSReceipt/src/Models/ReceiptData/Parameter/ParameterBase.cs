namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using SelneRia.POS.Core.Shared.Contracts.Models;
  using SelneRia.POS.Receipt.Framework;
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
  using System.Globalization;

  /// <summary>
  /// Base parameter class
  /// </summary>
  /// <seealso cref="SelneRia.POS.Receipt.Framework.UIBase" />
  /// <seealso cref="SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter.IParameter" />
  public abstract class ParameterBase : UIBase, IParameter
  {
    private IConfiguration configuration;

    /// <summary>
    /// Gets the cofiguration settings
    /// </summary>
    /// <value>The cofiguration settings</value>
    public IConfiguration Configuration
    {
      // This value is not stored. Each read goes to ReceiptPrinterManager.Instance, so it follows
      // whatever configuration the manager holds at that moment.
      get
      {
        return ReceiptPrinterManager.Instance.Configuration;
      }
    }

    /// <summary>
    /// Gets or sets the culture.
    /// </summary>
    /// <value>
    /// The culture.
    /// </value>
    public CultureInfo Culture { get; set; }

    /// <summary>
    /// Gets or sets the change culture.
    /// </summary>
    /// <value>
    /// The change culture.
    /// </value>
    public CultureInfo ChangeCulture { get; set; }

    /// <summary>
    /// Build the base parameters
    /// </summary>
    public void Build()
    {
      // Subclasses fill their values in this hook. The values therefore reflect the moment of this
      // call, and calling Build again fills them again.
      this.OnGetParameterValue();
    }


    #region Events
    /// <summary>
    /// Gets the parameter value.
    /// </summary>
    protected virtual void OnGetParameterValue()
    {

    }

    #endregion
  }
}
