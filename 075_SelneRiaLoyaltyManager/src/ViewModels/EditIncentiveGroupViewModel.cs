/*
 * Editor dialog view model for an IncentiveGroupModel. The parameterless constructor creates its
 * EditIncentiveGroupView, and all editing behaviour comes from EditorDialogViewModelBase.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class EditIncentiveGroupViewModel : EditorDialogViewModelBase<IncentiveGroupModel>
    {
        #region Constructors
        public EditIncentiveGroupViewModel()
            : this(new EditIncentiveGroupView())
        { }

        public EditIncentiveGroupViewModel(EditIncentiveGroupView view)
            : base(view)
        {
        }
        #endregion
    }
}
