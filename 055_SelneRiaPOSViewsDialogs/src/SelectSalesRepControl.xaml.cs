/*
 * Code-behind for the sales rep lookup dialog, exported under ISelectSalesRepControl, that pairs
 * its XAML with a SelectSalesRepViewModel. Overriding SearchTextBox and DataGrid exposes the
 * markup's search box and Telerik grid to the base lookup control.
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
    [ExtensionMetadata("SelectSalesRepControl",
        "SelectSalesRepControl",
        "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00",
        1,
        0,
        1)]
    [Export(typeof(ISelectSalesRepControl))]
    public partial class SelectSalesRepControl: BaseRHLookupControl, ISelectSalesRepControl
    {
        public SelectSalesRepControl()
            : base()
        {
            InitializeComponent();
        }

        public override System.Windows.UIElement SearchTextBox
        {
            // Both PART_ fields are set by InitializeComponent in the constructor and are null
            // before that call.
            get { return PART_SearchTextBox; }
        }

        public override Telerik.Windows.Controls.RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Each call builds a new view model; nothing is cached here.
            return new SelectSalesRepViewModel();
        }
    }
}
