/*
 * Declares the item screen's quantity discount tab: the discount type to show, the odd-items flag
 * and a price table DataSet. It also holds id-and-name lists of mix-and-match and buy-X-get-Y
 * discounts, with the selected id of each.
 */
using System.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item screen's quantity discount tab.
    /// </summary>
    public interface IDiscountTabStandardItemDetailViewModel
    {
        ViewQuantityDiscountType ViewQuantityDiscountType { get; set; }
        bool DiscountOddItems { get; set; }
        DataSet DiscountPriceTableDataSource { get; set; }
        IdAndName[] MixAndMatrixDiscounts { get; set; }
        IdAndName[] BuyXGetYDiscounts { get; set; }
        int BuyXGeyYQuantityDiscountSelectedId { get; set; }
        int MixAndMatchQuantityDiscountSelectedId { get; set; }
    }
}
