/*
 * Customer lookup dialog, exported through MEF as ICustomerLookupControl, which hands its XAML
 * search box and grid to the base lookup class. It keeps any view model already assigned, or else
 * creates a CustomerLookupViewModel. When the view model reports a changed selected customer, the
 * grid row with the same ID becomes the selected item. When it requests closing, the popup that
 * hosts the most recently created string filter editor is closed. Event subscriptions are made in
 * OnAddEventHandlers and undone in the matching OnRemoveEventHandlers, so both lists must be kept
 * in step.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Filtering.Editors;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Views.Dialogs.ViewModels;

namespace SelneRia.POS.Views.Dialogs
{
    [Export(typeof(ICustomerLookupControl))]
    [ExtensionMetadata("CustomerLookupControl", "CustomerLookupControl", "SelneRia",
        "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00", 1, 0, 1)]
    public partial class CustomerLookupControl : BaseRHLookupControl, ICustomerLookupControl
    {
        /// <summary>
        /// Overwritten each time the grid creates a filter editor, so it holds only the latest one;
        /// it is null when that editor is not a StringFilterEditor.
        /// </summary>
        private StringFilterEditor filterEditor;
        /// <summary>
        /// The base lookup class works through these overrides, so they map its abstract search box
        /// and grid onto the named XAML parts.
        /// </summary>
        public override System.Windows.UIElement SearchTextBox => PART_SearchTextBox;
        public override RadGridView DataGrid => PART_DataGrid;

        public CustomerLookupControl()
        {
            this.InitializeComponent();
            this.Name = "CustomerLookupDialog";
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            // An existing view model is reused rather than replaced; a new one is built only when
            // none is set yet.
            return this.ViewModel ?? new CustomerLookupViewModel();
        }

        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();
            DataGrid.FieldFilterEditorCreated += CustomerGrid_FieldFilterEditorCreated;

            // The view model events are subscribed only when the view model is the customer lookup
            // type; any other RHDialogViewModelBase gets the grid handler alone.
            var vm = this.ViewModel as CustomerLookupViewModel;
            if (vm != null)
            {
                vm.SelectedCustomerChange += CustomerLookupViewModel_SelectedCustomerChange;
                vm.RequestClose += CustomerLookupViewModel_RequestClose;
            }
        }

        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();
            DataGrid.FieldFilterEditorCreated -= CustomerGrid_FieldFilterEditorCreated;

            // Uses the same type check as the add path, so exactly the handlers that were attached
            // are detached.
            var vm = this.ViewModel as CustomerLookupViewModel;
            if (vm != null)
            {
                vm.SelectedCustomerChange -= CustomerLookupViewModel_SelectedCustomerChange;
                vm.RequestClose -= CustomerLookupViewModel_RequestClose;
            }
        }

        private void CustomerLookupViewModel_SelectedCustomerChange(object sender, System.EventArgs e)
        {
            var vm = sender as CustomerLookupViewModel;
            if (vm != null && vm.SelectedCustomer != null)
            {
                // Matches by ID rather than by reference, because the view model's selected
                // customer need not be the same object as the grid item. For example, if the view
                // model selects ID 42, the first grid item whose ID is 42 is picked.
                var customer = ((ObservableCollection<IBaseCustomer>)DataGrid.ItemsSource).FirstOrDefault(a => a.ID == vm.SelectedCustomer.ID);

                // If no row has that ID, the grid selection is left as it was.
                if (customer != null)
                {
                    DataGrid.SelectedItem = customer;
                }
            }
        }

        private void CustomerGrid_FieldFilterEditorCreated(object sender, EditorCreatedEventArgs e)
        {
            this.filterEditor = e.Editor as StringFilterEditor;
        }

        private void CustomerLookupViewModel_RequestClose(object sender, object e)
        {
            // Walks up from the remembered filter editor to its enclosing popup, so an open filter
            // dropdown is closed along with the dialog.
            var popup = this.filterEditor.ParentOfType<System.Windows.Controls.Primitives.Popup>();
            if (popup != null)
            {
                popup.IsOpen = false;
            }
        }
    }
}
