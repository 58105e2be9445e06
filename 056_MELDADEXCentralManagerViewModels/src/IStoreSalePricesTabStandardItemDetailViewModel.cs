/*
 * Declares a single read-write StoreSalePrices DataSet for the store sale prices tab of the
 * standard item view.
 */
using System.Data;
using MELDADEX.Central.Models;
using Infragistics.Win.UltraWinGrid;


namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IStoreSalePricesTabStandardItemDetailViewModel
    {
        DataSet StoreSalePrices { get; set; }     
    }
}
