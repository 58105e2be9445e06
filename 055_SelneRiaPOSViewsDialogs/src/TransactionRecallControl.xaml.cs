/*
 * Code-behind for the transaction recall lookup dialog, exported under ITransactionRecallControl.
 * It exposes the markup's search box and Telerik grid to the base lookup control and creates a
 * TransactionRecallViewModel. When the grid is sorted, it passes the sorted column's header text
 * to the view model's SelectedColunm.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(ITransactionRecallControl))]
    [ExtensionMetadata("SelectRecallControl",
        "SelectRecallControl",
        "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00",
        1,
        0,
        1)]
    public partial class TransactionRecallControl : BaseRHLookupControl, ITransactionRecallControl
    {
        public TransactionRecallControl()
            : base()
        {
            InitializeComponent();
        }

        public override UIElement SearchTextBox
        {
            get { return PART_SearchTextBox; }
        }

        public override RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new TransactionRecallViewModel();
        }

        private void PART_DataGrid_Sorted(object sender, GridViewSortedEventArgs e)
        {
            // The as cast yields null if ViewModel is not a TransactionRecallViewModel, and then
            // the sort is not reported.
            TransactionRecallViewModel viewModel = this.ViewModel as TransactionRecallViewModel;
            if (viewModel != null)
            {
                // The header's ToString() is used as the column name: a header "Date" sets
                // SelectedColunm to "Date", while a non-string header gives its type's ToString()
                // result, and a null header throws.
                string columnName = e.Column.Header.ToString();
                viewModel.SelectedColunm = columnName;
            }
        }
    }
}
