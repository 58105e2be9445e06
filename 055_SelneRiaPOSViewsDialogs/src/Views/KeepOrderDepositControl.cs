/*
 * Dialog for keeping an order deposit. It adds no view logic and only supplies a
 * KeepOrderDepositViewModel to the base dialog control.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Views.Dialogs.ViewModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Views.Dialogs.Views
{
    [Export(typeof(IKeepOrderDepositControl))]
    [ExtensionMetadata("KeepOrderDepositControl", "KeepOrderDepositControl", "SelneRia", "B7F378B4-AE1D-4EBB-B3E9-FBC588EBD9A8", 1, 0, 1)]
    public partial class KeepOrderDepositControl : BaseRHControl, IKeepOrderDepositControl
    {
        public KeepOrderDepositControl() : base()
        {
            InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new KeepOrderDepositViewModel();
        }
    }
}
