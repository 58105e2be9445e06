/*
 * Lookup control for voucher verification that is exported for composition under its verification
 * interface. It only loads its XAML and supplies a new verification view model to the lookup base.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    /// <summary>
    /// Interaction logic for VoucherVerificationControl.xaml
    /// </summary>
    [Export(typeof(IVoucherVerificationControl))]
    [ExtensionMetadata(ID = "VoucherVerificationControl", UniqueID = "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", Author = "SelneRia", Title = "VoucherVerificationControl", Version = "1.0.0.1")]
    public partial class VoucherVerificationControl : BaseRHLookupControl, IVoucherVerificationControl
    {
        public VoucherVerificationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call creates a fresh view model, so no verification state is carried over from one
        /// use to the next.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new VoucherVerificationViewModel();
        }
    }
}
