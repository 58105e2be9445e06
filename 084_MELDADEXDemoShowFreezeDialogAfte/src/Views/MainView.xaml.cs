/*
 * Dialog control that gets a new MainViewModel through the base control's OnCreateViewModel hook.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEXDemoShowFreezeDialogAfterTender.ViewModels;

namespace MELDADEXDemoShowFreezeDialogAfterTender.Views
{
    public partial class MainView : BaseRHControl
    {
        public MainView()
        {
            InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new MainViewModel();
        }
    }
}
