/*
 * Customer item sales history lookup. It gives the lookup base class its result grid and a new
 * CustomerItemSalesHistoryViewModel.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for CustomerItemSalesHistoryControl.xaml
    /// </summary>
    public partial class CustomerItemSalesHistoryControl : BaseRHLookupControl, ICustomerItemSalesHistoryControl
    {
        public CustomerItemSalesHistoryControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the grid is supplied here; unlike the other lookups, this class does not override
        /// SearchTextBox.
        /// </summary>
        public override RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new CustomerItemSalesHistoryViewModel();
        }
    }
}
