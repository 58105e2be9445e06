/*
 * Runs a customer lookup dialog on a Telerik grid. Each OnInit reuses or creates a
 * CustomerLookupViewModel, clears its customer and binds it. It then copies the force flag and any
 * non-empty search criteria from an InitCustomerLookupControlArgs, and loads the customers. The
 * base class's add and remove hooks subscribe to and unsubscribe from the grid and view-model
 * events. When the selected customer changes, the grid selection moves to the row with the same
 * ID. A close request shuts the popup around the last string filter editor the grid created.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Filtering.Editors;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls.Primitives;
using SelneRia.POS.Core.Shared.Contracts.Views;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    /// <summary>
    /// Interaction logic for CustomerLookupControl.xaml
    /// </summary>
    public partial class CustomerLookupControl : BaseRHLookupControl, ICustomerLookupControl
    {
        CustomerLookupViewModel _customerLookupViewModel;
        /// <summary>
        /// Holds the most recent filter editor the grid created, as a StringFilterEditor. It stays
        /// null until the grid creates one, and it becomes null if the editor is of another type.
        /// </summary>
        StringFilterEditor _filterEditor = null;

        public CustomerLookupControl()
        {
            this.InitializeComponent();
            Name = "CustomerLookupDialog";
        }

        public override System.Windows.UIElement SearchTextBox
        {
            get { return PART_SearchTextBox; }
        }

        public override Telerik.Windows.Controls.RadGridView DataGrid
        {
            get { return PART_DataGrid; }
        }

        /// <summary>
        /// The new instance is not bound as DataContext here. The next OnInit binds it.
        /// </summary>
        public void ResetDataContext()
        {
            _customerLookupViewModel = new CustomerLookupViewModel();
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            var dialogRHArgument = argument as InitCustomerLookupControlArgs;
            // Created only on the first OnInit or after ResetDataContext. Later openings keep the
            // same instance, and its customer is cleared just below.
            if (_customerLookupViewModel == null)
            {
                _customerLookupViewModel = new CustomerLookupViewModel();
            }
            _customerLookupViewModel.ResetCustomer();
            DataContext = _customerLookupViewModel;

            if (dialogRHArgument != null)
            {
                _customerLookupViewModel.IsForce = dialogRHArgument.IsForce;
                // A null or empty Criteria leaves the previous SearchCriteria in place instead of
                // clearing it.
                if (!string.IsNullOrEmpty(dialogRHArgument.Criteria))
                {
                    _customerLookupViewModel.SearchCriteria = dialogRHArgument.Criteria;
                }
            }

            _customerLookupViewModel.GetCustomers();
        }

        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();

            DataGrid.FieldFilterEditorCreated += CustomerGrid_FieldFilterEditorCreated;
            _customerLookupViewModel.SelectedCustomerChange += CustomerLookupViewModel_SelectedCustomerChange;
            _customerLookupViewModel.RequestClose += CustomerLookupViewModel_RequestClose;
        }

        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();
            DataGrid.FieldFilterEditorCreated -= CustomerGrid_FieldFilterEditorCreated;
            _customerLookupViewModel.SelectedCustomerChange -= CustomerLookupViewModel_SelectedCustomerChange;
            _customerLookupViewModel.RequestClose -= CustomerLookupViewModel_RequestClose;
        }

        void CustomerLookupViewModel_SelectedCustomerChange(object sender, EventArgs e)
        {
            // Looks up the grid's own row by ID instead of assigning the view model's object. If
            // no row has that ID, the grid selection is left unchanged.
            var selectedCustomer = DataGrid.ItemsSource as ObservableCollection<IBaseCustomer>;
            if (_customerLookupViewModel.SelectedCustomer != null)
            {
                var customer = selectedCustomer.FirstOrDefault(a => a.ID == _customerLookupViewModel.SelectedCustomer.ID);
                if (customer != null)
                {
                    DataGrid.SelectedItem = customer;
                }
            }
        }

        void CustomerGrid_FieldFilterEditorCreated(object sender, EditorCreatedEventArgs e)
        {
            _filterEditor = e.Editor as StringFilterEditor;
        }

        void CustomerLookupViewModel_RequestClose(object sender, object e)
        {
            var popup = _filterEditor.ParentOfType<Popup>();
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }
    }
}
