namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using SelneRia.POS.Core.Shared.Contracts.Models;
  using SelneRia.POS.Receipt.Framework;
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
  using SelneRia.POS.Receipt.Helpers;

  /// <summary>
  /// The salesrep on-line information
  /// </summary>
  internal class EntrySalesrep : ParameterBase
  {
    /// <summary>
    /// The _salesrep
    /// </summary>
    private readonly ISalesRep salesRep;

    /// <summary>
    /// _salesRep may be null. Build then skips the mapping and keeps the current property values.
    /// </summary>
    public EntrySalesrep(ISalesRep _salesRep)
    {
      this.salesRep = _salesRep;
    }

    /// <summary>
    /// With no sales rep, every property stays null unless a caller sets it. Rates and percentages
    /// are strings here, so templates receive them as text.
    /// </summary>
    public EntrySalesrep()
    {
    }

    #region Public Properties

    /// <summary>
    /// The fixed flat rate for pay per customer salesrep employees..
    /// </summary>
    [ParameterValue]
    public string FixedRate { get; set; }

    /// <summary>
    /// The name of the salesrep.
    /// </summary>
    [ParameterValue]
    public string Name { get; set; }

    /// <summary>
    /// The salesrep’s commission percentage (as profit).
    /// </summary>
    [ParameterValue]
    public string PercentOfProfit { get; set; }

    /// <summary>
    /// The salesrep’s commission percentage (as sales volume).
    /// </summary>
    [ParameterValue]
    public string PercentOfSale { get; set; }

    /// <summary>
    /// The ID number of the salesrep.
    /// </summary>
    [ParameterValue]
    public string Number { get; set; }
    #endregion

    /// <summary>
    /// On the get parameter value.
    /// </summary>
    protected override void OnGetParameterValue()
    {
      if (this.salesRep != null)
      {
        // The values come from the sales rep as it stands when Build runs.
        ParameterExtension.Map(this, this.salesRep);
      }
    }
  }
}
