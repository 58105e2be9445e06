/*
 * Dialog view model for an accelerator group. All behaviour comes from EditorDialogViewModelBase,
 * and the parameterless constructor builds its own AddAcceleratorView.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddAcceleratorViewModel : EditorDialogViewModelBase<AcceleratorModel>
    {
        public AddAcceleratorViewModel()
            : this(new AddAcceleratorView())
        {
        }

        public AddAcceleratorViewModel(AddAcceleratorView view)
            : base(view)
        {
        }
    }
}
