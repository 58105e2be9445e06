/*
 * Dialog view implementing IItemCommentControl whose constructor loads the XAML layout and whose
 * OnCreateViewModel override supplies a new ItemCommentViewModel on each call.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for ItemCommentControl.xaml
    /// </summary>
    public partial class ItemCommentControl : BaseRHControl, IItemCommentControl
    {
        public ItemCommentControl()
        {
            InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new ItemCommentViewModel();
        }
    }
}
