/*
 * Dialog view for choosing a shipping address, exported through MEF under
 * ISelectShippingAddressControl. It gives BaseRHLookupControl the grid from its XAML and a new
 * SelectShippingAddressViewModel, and adds no behaviour of its own.
 */
using SelneRia.POS.Core.Controls;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Telerik.Windows.Controls;
using System.ComponentModel.Composition;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for SelectShippingAddressControl.xaml
    /// </summary>
    [Export(typeof(ISelectShippingAddressControl))]
    [ExtensionMetadata(nameof(SelectShippingAddressControl), nameof(SelectShippingAddressControl), "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class SelectShippingAddressControl : BaseRHLookupControl, ISelectShippingAddressControl
    {
        public SelectShippingAddressControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The lookup base class works on this PART_DataGrid element from the XAML.
        /// </summary>
        public override RadGridView DataGrid
        {
            get
            {
                return this.PART_DataGrid;
            }
        }

        /// <summary>
        /// Each call returns a new view model instance rather than a shared one.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new SelectShippingAddressViewModel();
        }
    }
}
