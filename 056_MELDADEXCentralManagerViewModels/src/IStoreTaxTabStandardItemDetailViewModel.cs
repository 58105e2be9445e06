/*
 * Declares a void SetStoreTax, which takes a tax DataSet and the full IdAndName tax list, and a
 * get-only StoreTaxes DataSet for reading back.
 */
using System.Data;
using MELDADEX.Central.Models;
using Infragistics.Win.UltraWinGrid;


namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IStoreTaxTabStandardItemDetailViewModel
    {
        void SetStoreTax(DataSet itemTaxes, IdAndName[] allItemTaxes);
        DataSet StoreTaxes { get; }

    }
}
