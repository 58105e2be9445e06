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

    /// <summary>
    /// Interaction logic for VoucherBalanceInfoControl.xaml
    /// </summary>
    [Export(typeof(IVoucherBalanceInfoControl))]
    [ExtensionMetadata("VoucherBalanceInfoControl", "VoucherBalanceInfoControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class VoucherBalanceInfoControl : BaseRHLookupControl, IVoucherBalanceInfoControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="VoucherBalanceInfoControl"/> class.
        /// </summary>
        public VoucherBalanceInfoControl()
        {
            // InitializeComponent assigns PART_DataGrid. Until it has run, DataGrid returns null.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the data grid.
        /// </summary>
        public override RadGridView DataGrid
        {
            get
            {
                // Only the grid is overridden here. SearchTextBox is not overridden, so the base
                // class member applies.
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
            return new VoucherBalanceInfoViewModel();
        }

    }
}
