/*
 * Keeps a Telerik grid's row selection in step with the payment model of an
 * AccountPaymentViewModel, in both directions. Model events push selections into the grid. The
 * grid's own selection changes go back to the model as added rows, which are paid, or removed
 * rows, which are unpaid. Init must run before the grid raises selection events, because the grid
 * handler calls through the stored view model. While the model replaces the whole selection, the
 * grid handler is detached so that the grid does not echo those changes back to the model.
 */
using ARAddin.ViewModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using SelneRia.POS.Core.Shared.Contracts.Models;
using ARAddin.Model;

namespace ARAddin.Views
{
    public partial class ARPaymentControl : BaseRHControl
    {
        #region Variables
        ServiceProvider serviceProvider = ServiceProvider.Instance;
        private SelneRia.POS.Core.Shared.Contracts.Models.ITransaction Transaction;
        #endregion Variables

        #region Constructors
        public ARPaymentControl()
        {
            InitializeComponent();
            // Resolves the current transaction from the shared service provider when the control
            // is constructed.
            Transaction = (SelneRia.POS.Core.Shared.Contracts.Models.ITransaction)serviceProvider.GetService(typeof(SelneRia.POS.Core.Shared.Contracts.Models.ITransaction));
            this.Loaded += CtlARPayment_Loaded;
        }
        #endregion Constructors

        #region Events
        private void CtlARPayment_Loaded(object sender, RoutedEventArgs e)
        {
            // Once the grid has loaded, the Apply column becomes the current column, so keyboard
            // input starts there.
            grdEntreis.CurrentColumn = grdEntreis.Columns["Apply"];
        }
        #endregion Events

        #region Properties
        private ARAddin.ViewModels.AccountPaymentViewModel _viewModel;
        #endregion Properties

        #region Methods
        public void Init(ARAddin.ViewModels.AccountPaymentViewModel viewModel)
        {
            _viewModel = viewModel;
            // Both subscriptions come before the refresh call below, so any selection or amount
            // events raised during that refresh reach these handlers.
            _viewModel.PaymentModel.OnSelectionChanged += PaymentModel_OnSelectionChanged;
            _viewModel.PaymentModel.OnAmountChanged += PaymentModel_OnAmountChanged;
            _viewModel.PaymentModel.InvokePropertyChanged();
        }

        private void PaymentModel_OnAmountChanged(ARAddin.Model.InvoiceEntry obj)
        {
            // Mirrors one entry's Apply flag into the grid: an applied entry is selected and any
            // other entry is deselected.
            if (obj.Apply)
            {
                grdEntreis.SelectedItems.Add(obj);
            }
            else
            {
                grdEntreis.SelectedItems.Remove(obj);
            }
        }

        private void PaymentModel_OnSelectionChanged(System.Collections.Generic.IEnumerable<ARAddin.Model.InvoiceEntry> obj)
        {
            // Detaching first keeps the clear and reselect below from being reported back to the
            // model through grdEntreis_SelectionChanged.
            grdEntreis.SelectionChanged -= grdEntreis_SelectionChanged;
            grdEntreis.SelectedItems.Clear();
            // A null or empty set leaves the grid with nothing selected.
            if (obj != null && obj.Count() > 0)
            {
                grdEntreis.Select(obj);
            }
            grdEntreis.SelectionChanged += grdEntreis_SelectionChanged;
        }

        private void grdEntreis_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            IEnumerable<object> selectedItems = null;
            // An event with added rows counts as paying those rows; otherwise the removed rows are
            // sent as unpaid. If one event both adds and removes rows, only the added rows are
            // reported.
            bool pay = (e.AddedItems != null && e.AddedItems.Count > 0);
            if (pay)
            {
                selectedItems = e.AddedItems;
            }
            else
            {
                selectedItems = e.RemovedItems;
            }
            _viewModel.PaymentModel.SelectionChanged(selectedItems, pay);
        }
        #endregion Methods
    }
}
