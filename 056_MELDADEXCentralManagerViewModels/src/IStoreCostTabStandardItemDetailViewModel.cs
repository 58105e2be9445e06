/*
 * Declares a single read-write StoreCost DataSet for the store cost tab of the standard item view.
 */
using System.Data;
using MELDADEX.Central.Models;
using Infragistics.Win.UltraWinGrid;


namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IStoreCostTabStandardItemDetailViewModel
    {
        DataSet StoreCost { get; set; }  
    }
}
