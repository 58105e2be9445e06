/*
 * Dialog view for order history, exported through MEF under IViewOrderHistoryControl. It loads its
 * XAML and supplies a new ViewOrderHistoryViewModel, leaving behaviour to BaseRHControl and the
 * view model.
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
    /// Interaction logic for ViewOrderHistoryControl.xaml
    /// </summary>
    [Export(typeof(IViewOrderHistoryControl))]
    [ExtensionMetadata(nameof(ViewOrderHistoryControl), nameof(ViewOrderHistoryControl), "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class ViewOrderHistoryControl : BaseRHControl, IViewOrderHistoryControl
    {
        public ViewOrderHistoryControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A new view model is returned on every call.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new ViewOrderHistoryViewModel();
        }
    }
}
