/*
 * A voucher balance information lookup control, exported through MEF as IVoucherBalanceInfoControl
 * with extension metadata. It overrides only the grid accessor and leaves the search box to the
 * base. It returns a new VoucherBalanceInfoViewModel each time the base asks for a view model.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using Telerik.Windows.Controls;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    [Export(typeof(IVoucherBalanceInfoControl))]
    [ExtensionMetadata("VoucherBalanceInfoControl", "VoucherBalanceInfoControl", "SelneRia",
                       "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class VoucherBalanceInfoControl : BaseRHLookupControl, IVoucherBalanceInfoControl
    {
        public VoucherBalanceInfoControl()
        {
            InitializeComponent();
        }

        public override RadGridView DataGrid
        {
            get { return this.PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new VoucherBalanceInfoViewModel();
        }
    }
}
