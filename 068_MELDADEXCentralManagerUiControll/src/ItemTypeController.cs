/*
 * Keeps the view model and item detail context for an item type choice and writes the selected
 * item type into the context on OK. InitializeAsync must run before either handler and completes
 * synchronously.
 */
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemTypeController
    {
        private IItemTypeViewModel _viewModel;
        private ItemDetailContext _context;

        public Task InitializeAsync(IItemTypeViewModel viewModel, ItemDetailContext context)
        {
            _viewModel = viewModel;
            _context = context;

            return Task.FromResult(0);
        }

        public void OnItemTypeSelectionChanged()
        {
            if (_viewModel == null) { return; }

            var _ = _viewModel.SelectedItemType;
        }

        public void OnOkButtonClick()
        {
            _context.ItemType = _viewModel.SelectedItemType;
        }
    }
}
