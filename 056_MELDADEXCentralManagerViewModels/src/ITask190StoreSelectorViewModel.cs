/*
 * Declares a store selector on IBaseViewModel with a list of StoreModel, a selected store, and a
 * show-different-only flag.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ITask190StoreSelectorViewModel : IBaseViewModel
    {
        List<StoreModel> StoreList { get; set; }
        StoreModel SelectedStore { get; set; }
        bool ShowDifferentOnly { get; set; }
    }
}
