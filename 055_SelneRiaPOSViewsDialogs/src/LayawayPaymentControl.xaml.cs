/*
 * Code-behind for the layaway payment dialog, exported through MEF under ILayawayPaymentControl:
 * the constructor loads the XAML and OnCreateViewModel gives the base control a
 * LayawayPaymentViewModel when it needs one.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(ILayawayPaymentControl))]
    [ExtensionMetadata("LayawayPaymentControl",
        "LayawayPaymentControl",
        "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00",
        1,
        0,
        1)]
    public partial class LayawayPaymentControl : BaseRHControl, ILayawayPaymentControl
    {
        public LayawayPaymentControl()
            : base()
        {
            InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Each call builds a new view model; this control caches nothing.
            return new LayawayPaymentViewModel();
        }
    }
}
