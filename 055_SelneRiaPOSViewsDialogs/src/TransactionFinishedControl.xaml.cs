/*
 * Dialog view exported through MEF under ITransactionFinishedControl. It loads its XAML and pairs
 * it with a new TransactionFinishedViewModel, leaving all behaviour to BaseRHControl and that view
 * model.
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
    /// Interaction logic for TransactionFinishedControl.xaml
    /// </summary>
    [Export(typeof(ITransactionFinishedControl))]
    [ExtensionMetadata(nameof(TransactionFinishedControl), nameof(TransactionFinishedControl), "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class TransactionFinishedControl : BaseRHControl, ITransactionFinishedControl
    {
        public TransactionFinishedControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each call creates a separate view model instance.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new TransactionFinishedViewModel();
        }
    }
}
