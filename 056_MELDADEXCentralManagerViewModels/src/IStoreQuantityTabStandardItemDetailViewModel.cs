/*
 * Declares a single read-write StoreQuantity DataSet for the store quantity tab of the standard
 * item view.
 */
using System.Data;
using MELDADEX.Central.Models;
using Infragistics.Win.UltraWinGrid;


namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IStoreQuantityTabStandardItemDetailViewModel
    {
        DataSet StoreQuantity { get; set; }  
    }
}
