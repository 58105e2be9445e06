/*
 * Splits the active stores into two arrays for the choose-stores view: stores whose Id is not in
 * worksheetStores, and stores whose Id is in it. InitializeAsync keeps the view model and fills
 * both lists.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ChooseStoresDetailController : BaseDetailController<DetailContext>{

        IChooseStoresViewModel _viewModel;
        private readonly IStoreQueries _storeQueries;

        public ChooseStoresDetailController(IStoreQueries storeQueries)
        {
            _storeQueries = storeQueries;
        }

        #region Public Methods

        public async Task InitializeAsync(IChooseStoresViewModel viewModel, int[] worksheetStores)
        {
            _viewModel = viewModel;
            var stores = await _storeQueries.GetActiveStoresAsync();

            // Example: active stores 1, 2, 3 with worksheetStores [2] gives SetStores 1 and 3 and
            // recipients 2. IDs that match no active store are dropped, and a null worksheetStores
            // throws.
            var orderFormStores = stores.Where(s => !worksheetStores.Any(ws => ws == s.Id)).ToArray();
            _viewModel.SetStores(orderFormStores);
            _viewModel.SetWorksheetReceipientStores(stores.Where(s => worksheetStores.Any(ws => ws == s.Id)).ToArray());
        }

        #endregion
    }
}
