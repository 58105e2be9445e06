/*
 * Item serial lookup view that gives its grid a TransactionKeyboardCommandProvider for key
 * handling. It listens to its view model's new-serial event and then puts the grid straight into
 * cell editing. The view model is kept in a field so that teardown can unsubscribe from it.
 * Teardown also unregisters the IItemSerialLookupControl service.
 */
using SelneRia.POS.Core.Controls;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Telerik.Windows.Controls;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for ItemSerialLookupControl.xaml
    /// </summary>
    [Export(typeof(IItemSerialLookupControl))]
    [ExtensionMetadata(nameof(ItemSerialLookupControl), "ItemLookupControl", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class ItemSerialLookupControl : BaseRHLookupControl, IItemSerialLookupControl
    {
        /// <summary>
        /// This stays null until OnCreateViewModel runs; TeardownControl checks for that.
        /// </summary>
        private ItemSerialLookupViewModel _viewModel;
        public ItemSerialLookupControl()
        {
            this.InitializeComponent();
            // This has to follow InitializeComponent, because DataGrid returns PART_DataGrid,
            // which is only assigned once the XAML has loaded.
            this.DataGrid.KeyboardCommandProvider = new TransactionKeyboardCommandProvider(this.DataGrid);
        }
        public override UIElement SearchTextBox
        {
            get
            {
                return this.PART_SearchTextBox;
            }
        }

        public override RadGridView DataGrid
        {
            get
            {
                return this.PART_DataGrid;
            }
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            this._viewModel = new ItemSerialLookupViewModel();
            this._viewModel.Event_NewSerialAddedHandler += ItemSerialLookupViewModel_Event_NewSerialAddedHandler;
            return this._viewModel;
        }

        protected override void TeardownControl()
        {
            base.TeardownControl();
            if (this._viewModel != null)
            {
                // Unsubscribing means the view model's event no longer holds a delegate that
                // points at this control.
                this._viewModel.Event_NewSerialAddedHandler -= ItemSerialLookupViewModel_Event_NewSerialAddedHandler;
            }
            this.ServiceProvider.UnRegisterService(typeof(IItemSerialLookupControl));
        }

        /// <summary>
        /// Focuses the grid and opens the cell in its second column, Columns[1], on the selected
        /// row for editing. The grid therefore needs at least two columns.
        /// </summary>
        private void ItemSerialLookupViewModel_Event_NewSerialAddedHandler()
        {
            FocusManager.SetFocusedElement(this, this.PART_DataGrid);
            this.PART_DataGrid.Focus();
            Keyboard.Focus(this.PART_DataGrid);
            this.PART_DataGrid.CurrentColumn = this.PART_DataGrid.Columns[1];
            this.PART_DataGrid.CurrentCellInfo = new GridViewCellInfo(this.PART_DataGrid.SelectedItem, this.PART_DataGrid.CurrentColumn);
            this.PART_DataGrid.BeginEdit();
        }
    }
}
