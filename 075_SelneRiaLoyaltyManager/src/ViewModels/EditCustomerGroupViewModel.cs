/*
 * Editor dialog view model for a CustomerGroupModel. The parameterless constructor creates its
 * EditCustomerGroupView, and all editing behaviour comes from EditorDialogViewModelBase.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class EditCustomerGroupViewModel : EditorDialogViewModelBase<CustomerGroupModel>
    {
        #region Constructors

        public EditCustomerGroupViewModel()
            : this(new EditCustomerGroupView())
        { }

        public EditCustomerGroupViewModel(EditCustomerGroupView view)
            : base(view)
        {
        }
        #endregion
    }
}
