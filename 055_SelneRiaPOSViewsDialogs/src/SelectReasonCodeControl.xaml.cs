/*
 * Code-behind for the reason code selection dialog, exported under ISelectReasonCodeControl on the
 * lookup base class: the constructor loads the XAML and OnCreateViewModel supplies a
 * SelectReasonCodeViewModel. It does not override SearchTextBox or DataGrid, so the base class
 * versions of those are used.
 */
using System.ComponentModel.Composition;
using System.Windows;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(ISelectReasonCodeControl))]
    [ExtensionMetadata("ReasonCodeControl",
        "ReasonCodeControl",
        "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00",
        1,
        0,
        1)]
    public partial class SelectReasonCodeControl : BaseRHLookupControl, ISelectReasonCodeControl
    {
        private IInputElement currentlyFocusedControl;
        public SelectReasonCodeControl()
            : base()
        {
            InitializeComponent();         
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Each call builds a new view model; nothing is cached here.
            return new SelectReasonCodeViewModel();
        }
    }
}
