/*
 * Code-behind for the tax selection dialog, exported under ISelectTaxControl: the constructor
 * loads the XAML and OnCreateViewModel gives the base control a SelectTaxViewModel.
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
    [Export(typeof(ISelectTaxControl))]
    [ExtensionMetadata("ISelectTaxControl",
        "ISelectTaxControl",
        "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00",
        1,
        0,
        1)]
    public partial class SelectTaxControl : BaseRHControl, ISelectTaxControl
    {
        public SelectTaxControl()
            : base()
        {
            InitializeComponent();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Each call builds a new view model; nothing is cached here.
            return new SelectTaxViewModel();
        }
    }
}
