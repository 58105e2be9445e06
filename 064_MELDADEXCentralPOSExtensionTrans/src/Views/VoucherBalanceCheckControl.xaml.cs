/*
 * A voucher balance check lookup control. It exposes its search box and grid to the lookup base
 * and creates a new VoucherBalanceCheckViewModel whenever the base asks for one. MEF imports find
 * it under the exported contract IVoucherVerificationControl, together with the attached extension
 * metadata.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;
using Telerik.Windows.Controls;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    [Export(typeof(IVoucherVerificationControl))]
    [ExtensionMetadata("VoucherBalanceCheckControl",
                       "VoucherBalanceCheckControl",
                       "SelneRia",
                       "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00",
                       1, 0, 1)]
    public partial class VoucherBalanceCheckControl : BaseRHLookupControl, IVoucherBalanceCheckControl
    {
        public VoucherBalanceCheckControl()
        {
            InitializeComponent();
        }

        public override System.Windows.UIElement SearchTextBox
        {
            get { return PART_SearchTextBox; }
        }
        public override RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // A new instance is created on every call, so no balance state carries over from one
            // creation to the next.
            return new VoucherBalanceCheckViewModel();
        }
    }
}
