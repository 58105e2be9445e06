/*
 * Declares the store group detail contract on IBaseToolbarViewModel and IBaseViewModel: a code, a
 * description, InitializeStoreList taking StoreAndStoreGroupListModel rows, and RefreshList.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IStoreGroupsDetailViewModel: IBaseToolbarViewModel, IBaseViewModel
    {
        void InitializeStoreList(IEnumerable<StoreAndStoreGroupListModel> stores);
        void RefreshList();
        string Description { get; set; }
        string Code { get; set; }
    }
}
