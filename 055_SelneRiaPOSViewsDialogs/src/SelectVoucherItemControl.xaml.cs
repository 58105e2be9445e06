namespace SelneRia.POS.Views.Dialogs
{
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using SelneRia.POS.Core.Controls;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;
    using SelneRia.POS.Views.Dialogs.ViewModels;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for SelectVoucherItemControl.xaml
    /// </summary>
    [Export(typeof(ISelectVoucherItemControl))]
    [ExtensionMetadata("SelectVoucherItemControl", "SelectVoucherItemControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class SelectVoucherItemControl : BaseRHLookupControl, ISelectVoucherItemControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectVoucherItemControl"/> class. 
        /// </summary>
        public SelectVoucherItemControl()
        {
            // InitializeComponent assigns PART_SearchTextBox and PART_DataGrid. Until it has run,
            // the overrides below return null.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the search text box.
        /// </summary>
        public override System.Windows.UIElement SearchTextBox
        {
            get
            {
                // The lookup base class reads the search box through this override. The name must
                // match the element in the XAML.
                return this.PART_SearchTextBox;
            }
        }

        /// <summary>
        /// Gets the data grid.
        /// </summary>
        public override RadGridView DataGrid
        {
            get
            {
                // Same rule as SearchTextBox: the grid is supplied by the XAML element named
                // PART_DataGrid.
                return this.PART_DataGrid;
            }
        }

        /// <summary>
        /// The on create view model.
        /// </summary>
        /// <returns>
        /// The <see cref="RHDialogViewModelBase" />.
        /// </returns>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // Returns a new view model on every call. This control keeps no reference to it.
            return new SelectVoucherItemViewModel();
        }
    }
}
