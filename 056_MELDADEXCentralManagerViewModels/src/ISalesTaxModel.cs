/*
 * Declares the sales tax contract on top of IBaseToolbarViewModel and IBaseViewModel. It has a
 * code, a description, a double percentage, a fixed amount, item minimum and maximum, four flags,
 * and a list of PartialTaxTable rows.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISalesTaxModel : IBaseToolbarViewModel, IBaseViewModel
    {
        List<PartialTaxTable> _PartialTaxTable { get; set; }
        decimal FixedAmount { get; set; }
        string Description { get; set; }
        double Percentage { get; set; }
        bool UsePartialDollar { get; set; }
        decimal ItemMaximum { get; set; }
        bool IncludePreviousTax { get; set; }
        string Code { get; set; }
        decimal ItemMinimum { get; set; }
        bool ApplyOverMinimum { get; set; }
        bool IsEnable { get; set; }
    }
}
