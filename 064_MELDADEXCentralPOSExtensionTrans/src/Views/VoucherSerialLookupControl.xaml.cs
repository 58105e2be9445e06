/*
 * Lookup control for voucher serials that is exported for composition under its lookup interface.
 * Its grid gets the transaction keyboard command provider. It creates its own view model and
 * listens for that model's new-serial event. When a serial is added, focus moves into the grid and
 * the second column of the selected row opens for editing, so the user can type straight into the
 * new entry.
 */
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    /// <summary>
    /// Interaction logic for VoucherSerialLookupControl.xaml
    /// </summary>
    [Export(typeof(IVoucherSerialLookupControl))]
    [ExtensionMetadata(ID = "VoucherSerialLookupControl", UniqueID = "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", Author = "SelneRia", Title = "VoucherSerialLookupControl", Version = "1.0.0.1")]
    public partial class VoucherSerialLookupControl : BaseRHLookupControl, IVoucherSerialLookupControl
    {
        public VoucherSerialLookupControl()
        {
            InitializeComponent();

            // Placed after InitializeComponent because DataGrid returns the grid part created from
            // the XAML.
            DataGrid.KeyboardCommandProvider = new TransactionKeyboardCommandProvider(DataGrid);
        }

        public override System.Windows.UIElement SearchTextBox
        {
            get
            {
                return this.PART_SearchTextBox;
            }
        }

        public override Telerik.Windows.Controls.RadGridView DataGrid
        {
            get
            {
                return this.PART_DataGrid;
            }
        }

        /// <summary>
        /// Subscribes before returning the model, so no new-serial event raised after creation is
        /// missed.
        /// </summary>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            var model = new VoucherSerialLookupViewModel();

            model.Event_NewSerialAddedHandler += ItemSerialLookupViewModel_Event_NewSerialAddedHandler;

            return model;
        }

        /// <summary>
        /// Logical focus, control focus and keyboard focus are all set on the grid, so the edit
        /// opens with keystrokes going to the cell. The grid needs at least two columns, because
        /// the second column is picked by index. The cell is built from the selected item, so the
        /// row being edited is whichever row is selected.
        /// </summary>
        private void ItemSerialLookupViewModel_Event_NewSerialAddedHandler()
        {
            System.Windows.Input.FocusManager.SetFocusedElement(this, this.PART_DataGrid);
            this.PART_DataGrid.Focus();

            Keyboard.Focus(PART_DataGrid);
            this.PART_DataGrid.CurrentColumn = this.PART_DataGrid.Columns[1];
            this.PART_DataGrid.CurrentCellInfo = new Telerik.Windows.Controls.GridViewCellInfo(this.PART_DataGrid.SelectedItem, this.PART_DataGrid.CurrentColumn);
            this.PART_DataGrid.BeginEdit();
        }
    }
}
