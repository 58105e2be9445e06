/*
 * Declares the commission settings as one CommissionMode plus amounts and percentages. The amount
 * and maximum are decimal, while both percentages are float.
 */
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item screen's sales commission tab.
    /// </summary>
    public interface ICommissionTabStandardItemDetailViewModel
    {
        CommissionMode CommissionMode { get; set; }
        decimal CommissionAmount { get; set; }
        float CommissionPercentSale { get; set; }
        float CommissionPercentProfit { get; set; }
        decimal CommissionMaximum { get; set; }
    }
}
