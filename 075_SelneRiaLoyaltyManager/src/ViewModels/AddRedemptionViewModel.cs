/*
 * Editor dialog view model for a RedemptionScheduleModel. The parameterless constructor creates an
 * AddRedemptionView and passes it to the base editor-dialog class.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddRedemptionViewModel : EditorDialogViewModelBase<RedemptionScheduleModel>
    {
        #region Consutructors

        public AddRedemptionViewModel()
            :
            this(new AddRedemptionView())
        {
        }

        public AddRedemptionViewModel(AddRedemptionView view)
            :
            base(view)
        {
        }

        #endregion
    }
}
