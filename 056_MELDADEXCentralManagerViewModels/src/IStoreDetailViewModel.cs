/*
 * Declares the store detail contract on IStore, IBaseToolbarViewModel and IBaseViewModel. It adds
 * store-group ids, the assigned store, a store key, and methods to select a record, load a
 * StoreModel and fill the region.
 */
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
	public interface IStoreDetailViewModel: IStore, IBaseToolbarViewModel, IBaseViewModel
    {
        int BaseSGId { get; set; }
        int SelectedSGId { get; set; }
        int SelectedAssignStore { get; set; }	
        void SelectRecordWithID(int currentRecordId);
        void LoadFields(StoreModel store);
        void FillStoreRegion(string region);
        string StoreKey { get; set; }
    }
}
