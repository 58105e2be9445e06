/*
 * Loads every store into the view model and preselects the first one, or null when there are none.
 * It also resets ShowDifferentOnly to false, so each initialization starts from the same state.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.UiControllers.Taskes
{
    public class Task190StoreSelectorController : BaseDetailController<DetailContext>
    {
        private readonly IStoreQueries storeQueries;

        public Task190StoreSelectorController(IStoreQueries storeQueries)
        {
            this.storeQueries = storeQueries;
        }

        public async Task InitializeAsync(ITask190StoreSelectorViewModel viewModels)
        {
            var stores = await storeQueries.GetStoreList();
            // The query result is copied into a new List, so later changes to StoreList do not
            // alter the sequence the query returned.
            viewModels.StoreList = new System.Collections.Generic.List<Central.Models.StoreModel>(stores);
            if (viewModels.StoreList.Count > 0)
            {
                viewModels.SelectedStore = viewModels.StoreList[0];
            }
            else
            {
                viewModels.SelectedStore = null;
            }
            viewModels.ShowDifferentOnly = false;
        }
    }
}
