/*
 * Editor dialog view model for a PointsHistoryModel. It has no parameterless constructor, so
 * callers either pass a title, which builds an AddRemovePointsView with it, or supply a ready
 * view.
 */
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddRemovePointsViewModel : ManagerEditorDialogViewModelBase<PointsHistoryModel>
    {
        #region Consutructors

        public AddRemovePointsViewModel(string title)
            :
            base(new AddRemovePointsView(title))
        {
        }

        public AddRemovePointsViewModel(AddRemovePointsView view)
            :
            base(view)
        {
        }

        #endregion
    }
}
