/*
 * Dialog view for data sync, exported through MEF under ISyncDataControl. It only loads its XAML
 * and supplies a SyncDataViewModel, leaving all behaviour to BaseRHControl and the view model.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.ComponentModel.Composition;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SyncDataControl.xaml
    /// </summary>
    [Export(typeof(ISyncDataControl))]
    [ExtensionMetadata(nameof(SyncDataControl), nameof(SyncDataControl), "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class SyncDataControl : BaseRHControl, ISyncDataControl
    {
        public SyncDataControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A new view model is created on every call.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new SyncDataViewModel();
        }
    }
}
