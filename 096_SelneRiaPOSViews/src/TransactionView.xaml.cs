/*
 * Code-behind for the transaction screen. It shows the current transaction's items in a Telerik
 * RadGridView next to a code input box. Init must run first: it pulls the view model, the
 * transaction and the main window from the ServiceProvider singleton, hooks the transaction's
 * events and builds the item collection view. When the control loads, it sets the DataContext and
 * builds three context-menu collections; GridContextMenu_Opened picks one of them depending on
 * what was right-clicked and how many rows are selected. Column layout is saved and loaded per
 * cashier through GridViewLayoutUtility. Keyboard focus is steered between the grid and CodeInput.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.TransactionViewSource;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.ViewModels;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;


namespace SelneRia.POS.Views
{
    /// <summary>
    /// Interaction logic for TransactionView.xaml
    /// </summary>
    [Export(typeof (ITransactionView))]
    public partial class TransactionView : UserControl, ITransactionView
    {
        #region Constructors
        /// <summary>
        /// Window that hosts this view, captured in UserControl_Loaded through Window.GetWindow; it
        /// stays null until then, or if the control is not inside a Window.
        /// </summary>
        Window _window;

        /// <summary>
        /// Menu shown when a column header is right-clicked; built once by
        /// InitializeHeaderContextRadMenuItems and swapped into GridContextMenu.ItemsSource on
        /// demand.
        /// </summary>
        private ObservableCollection<RadMenuItem> headerContextRadMenuItems;

        /// <summary>
        /// Menu for a single row. GridContextMenu_Opened edits this collection in place, adding,
        /// rebuilding or removing the change-reason-code entry to match the selected item.
        /// </summary>
        private ObservableCollection<RadMenuItem> rowContextRadMenuItems;

        /// <summary>
        /// Menu shown when more than one row is selected; its handlers act on
        /// Transaction.SelectedItems rather than one row.
        /// </summary>
        private ObservableCollection<RadMenuItem> rowMultipleContextRadMenuItems;

        /// <summary>
        /// Every column in TransactionGridView.Columns, hidden ones included, in display order.
        /// LoadVisibleColumns rebuilds it so that each column's list position equals its
        /// DisplayIndex; the move-left and move-right handlers depend on that match.
        /// </summary>
        private ObservableCollection<GridViewColumn> _gridViewColumns;

        /// <summary>
        /// Kept as fields so GridContextMenu_Opened can tick the sort option that matches the
        /// clicked column's current sort direction.
        /// </summary>
        private RadMenuItem _sortAscItem;

        private RadMenuItem _sortDescItem;

        /// <summary>
        /// Collection view over the transaction's items, stored in a dependency property so
        /// bindings are notified when it is replaced. It is replaced whenever the transaction
        /// switches to a different item collection instance.
        /// </summary>
        public ICollectionView ItemCollection
        {
            get
            {
                return (ICollectionView) GetValue(ItemCollectionProperty);
            }

            set
            {
                SetValue(ItemCollectionProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so the value is null until Init assigns the first view.
        /// </summary>
        public static readonly DependencyProperty ItemCollectionProperty =
            DependencyProperty.Register("ItemCollection", typeof(ICollectionView), typeof(TransactionView));

        /// <summary>
        /// Only builds the XAML tree. Init must be called afterwards for the view to be wired to
        /// the view model and the transaction.
        /// </summary>
        public TransactionView()
        {
            InitializeComponent();
        }
        #endregion

        #region ITransactionView implementation

        /// <summary>
        /// Taken from the service locator in Init. It must be non-null by the end of Init, because
        /// LoadCollectionView and the event subscription there dereference it.
        /// </summary>
        private ITransactionViewModel TransactionViewModel { get; set; }

        private ITransaction Transaction { get; set; }

        /// <summary>
        /// Exposes the CodeInput box as a plain IInputElement, so callers through ITransactionView
        /// can move focus without knowing the control type.
        /// </summary>
        public IInputElement Code { get; set; }

        public IInputElement TransactionGrid { get; set; }

        private IPOSMainWindow mainWindow { get; set; }


        /// <summary>
        /// Wires the view to shared services; call it once, before the control loads. The order
        /// matters: the view model must be resolved before LoadCollectionView and the
        /// FocusOnCodeInputEvent subscription, both of which dereference it.
        /// </summary>
        public void Init()
        {
            Code = CodeInput;
            TransactionGrid = TransactionGridView;

            // All lookups in Init go through this singleton, so every view, view model and
            // transaction instance shared here is the registered one.
            ServiceProvider serviceLocator = ServiceProvider.Instance;

            //Setup ViewModel
            if (serviceLocator.IsRegistered(typeof(ITransactionViewModel)))
            {
                // A view model already registered in the container takes precedence over any
                // instance this view holds.
                TransactionViewModel = (ITransactionViewModel)serviceLocator.GetService(typeof(ITransactionViewModel));
            }
            else if (!serviceLocator.IsRegistered(typeof(ITransactionViewModel)) && TransactionViewModel != null)
            {
                // When nothing is registered but this view already holds a view model, that
                // instance is registered so later lookups get the same object.
                serviceLocator.RegisterService(typeof(ITransactionViewModel), TransactionViewModel);
            }

            if (!serviceLocator.IsRegistered(typeof(ITransactionView)))
            {
                // Only the first view to reach this point becomes the registered ITransactionView;
                // later instances leave the registration unchanged.
                serviceLocator.RegisterService(typeof(ITransactionView), this);
            }

            //Get Instance of ITransaction from container.
            if (serviceLocator.IsRegistered(typeof(ITransaction)))
            {
                // These handlers keep the grid in step with the transaction: selection and
                // scrolling after items are added or deleted, column visibility after a type
                // change, sort state after preferences load, and saving or loading the layout on
                // login, logout and shutdown.
                Transaction = (ITransaction)serviceLocator.GetService(typeof(ITransaction));
                Transaction.SecurityEvent_LoginSuccess += new SecurityEventLoginSuccessEventHandler(Transaction_SecurityEvent_LoginSuccess);
                Transaction.SecurityEvent_LogoutSuccess += new SecurityEventLogoutSuccessHandler(Transaction_SecurityEvent_LogoutSuccess);
                Transaction.SecurityEvent_ShutDown += new SecurityEventShutDownHandler(Transaction_SecurityEvent_ShutDown);
                Transaction.TransactionEvent_TypeChanged += new TransactionEventTypeChangedHandler(Transaction_TransactionEvent_TypeChanged);
                Transaction.ItemEvent_Deleted += new ItemEventDeletedHandler(Transaction_ItemEvent_Deleted);
                Transaction.ItemEvent_Added += new ItemEventAddedHandler(Transaction_ItemEvent_Added);
                Transaction.ItemEvent_CancelledMultiply += new System.EventHandler(Transaction_ItemEvent_CancelledMultiply);
                Transaction.PropertyChanged += Transaction_PropertyChanged;
                Transaction.UserPreferencesEvent_Loaded += new UserPreferencesEventLoadedHandler(Transaction_UserPreferencesEvent_Loaded);
            }

            if (serviceLocator.IsRegistered(typeof(IPOSMainWindow)))
            {
                mainWindow = (IPOSMainWindow)serviceLocator.GetService(typeof(IPOSMainWindow));
            }

            // Replaces the grid's default keyboard command handling with the transaction-specific
            // provider.
            TransactionGridView.KeyboardCommandProvider = new TransactionKeyboardCommandProvider(TransactionGridView);
            DataContextChanged += TransactionView_DataContextChanged;
            // Builds the initial view over the current item collection, with the key sort
            // direction taken from the user's grid-sort preference.
            ItemCollection = LoadCollectionView();
            TransactionViewModel.FocusOnCodeInputEvent += TransactionViewModel_FocusOnCodeInputEvent;
            Loaded += TransactionView_Loaded;
        }

        /// <summary>
        /// Marks this view as the transaction's ActiveView whenever focus moves into it. Nothing
        /// here clears the value when focus leaves.
        /// </summary>
        protected override void OnIsKeyboardFocusWithinChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusWithinChanged(e);

            // track the active view whenever a control within it gets focus
            if (IsKeyboardFocusWithin)
            {
                Transaction.ActiveView = this;
            }

        }

        /// <summary>
        /// After a multiply entry is cancelled, the caret moves to the end of any text already in
        /// CodeInput, so further typing appends; for example, with "12" the caret goes to position
        /// 2. Empty text is left alone.
        /// </summary>
        private void Transaction_ItemEvent_CancelledMultiply(object sender, EventArgs e)
        {
            if (CodeInput.Text.Length > 0)
            {
                CodeInput.CaretIndex = CodeInput.Text.Length;
            }
        }

        /// <summary>
        /// LoadGridSort only clears the grid's column sort descriptors. After that, row order comes
        /// from the collection view's DefaultKeySortDirection.
        /// </summary>
        private void Transaction_UserPreferencesEvent_Loaded()
        {
            LoadGridSort();
        }

        private void Transaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts to only two properties; all other change notifications are ignored.
            switch (e.PropertyName)
            {
                case nameof(TransactionViewModel.Transaction.TransactionItemCollection):
                    {
                        // The view is rebuilt only when the collection instance itself changes. A
                        // notification about the same instance keeps the existing view and its
                        // sort descriptions.
                        if (ItemCollection.SourceCollection != TransactionViewModel.Transaction.TransactionItemCollection)
                        {
                            ItemCollection = LoadCollectionView();
                        }
                        break;
                    }

                // Preference_GridSort true maps to Descending and false to Ascending, the same
                // mapping LoadCollectionView uses when it builds the view.
                case nameof(TransactionViewModel.Transaction.Preference_GridSort):
                    {
                        (ItemCollection as TransactionItemCollectionView).DefaultKeySortDirection =
                            TransactionViewModel.Transaction.Preference_GridSort
                                ? ListSortDirection.Descending
                                : ListSortDirection.Ascending;
                        break;
                    }
            }
        }

        /// <summary>
        /// Ignores items that are not in the transaction's collection. Otherwise it makes the added
        /// item the transaction's selection and scrolls to whatever the grid reports as selected.
        /// </summary>
        void Transaction_ItemEvent_Added(ITransactionItem item, EventArgs e)
        {
            if (Transaction.TransactionItemCollection.Contains(item))
            {
                Transaction.SelectedItem = item;
                TransactionGridView.ScrollIntoViewAsync(TransactionGridView.SelectedItem, null);
        
            }
        }

        /// <summary>
        /// Rebind refreshes the grid after removal. If any items remain, one of them is selected,
        /// scrolled into view and the grid gets focus; with an empty collection, selection and
        /// focus are left unchanged.
        /// </summary>
        void Transaction_ItemEvent_Deleted(ITransactionItem item, EventArgs e)
        {
            TransactionGridView.Rebind();

            //Set focus
            if (Transaction.TransactionItemCollection.Any())
            {
                ITransactionItem lastItem = null;
                // The item is chosen from the underlying collection, not from the displayed order.
                // For a collection [A, B, C], the preference set selects C and the preference
                // cleared selects A.
                if (TransactionViewModel.Transaction.Preference_GridSort)
                {
                    lastItem = Transaction.TransactionItemCollection.Last();
                }
                else
                {
                    lastItem = Transaction.TransactionItemCollection.First();
                }

                Transaction.SelectedItem = lastItem;

                TransactionGridView.ScrollIntoViewAsync(TransactionGridView.SelectedItem, null);
         
                Keyboard.Focus(TransactionGrid);
            }
        }


        /// <summary>
        /// Runs on the UI thread through a synchronous Dispatcher.Invoke, so the event can be
        /// raised from other threads. It does nothing when there is no current Application.
        /// </summary>
        private void TransactionViewModel_FocusOnCodeInputEvent(object sender, EventArgs e)
        {
            if (Application.Current == null) return;

            Application.Current.Dispatcher.Invoke(() =>
            {
                var focusCode = true;

                // Any open RadWindow that is an IRHDialog of type Modal cancels the focus move, so
                // an open modal dialog keeps the keyboard.
                foreach (var window in RadWindowManager.Current.GetWindows())
                {
                    if (window is IRHDialog && ((IRHDialog)window).DialogType == DialogTypeEnum.Modal)
                    {
                        focusCode = false;
                        break;
                    }
                }

                if (focusCode)
                {
                    Keyboard.Focus(CodeInput);
                }
            });
        }

        /// <summary>
        /// Shows the quantity columns that apply to the new transaction type.
        /// </summary>
        /// <param name="transactionType"></param>
        private void Transaction_TransactionEvent_TypeChanged(TransactionType transactionType)
        {
            // Renumbers display indexes before visibility changes, so _gridViewColumns matches the
            // current column order.
            LoadVisibleColumns();

            switch (transactionType)
            {
                // Exchange, Order and QuoteSale show the on-order and RTD quantity columns instead
                // of the plain quantity and back-order columns.
                case TransactionType.Exchange:
                case TransactionType.Order:
                case TransactionType.QuoteSale:
                    columnQuantity.IsVisible = false;
                    quantityOnBackOrderColumn.IsVisible = false;
                    quantityOnOrder.IsVisible = true;
                    columnQuantityRTD.IsVisible = true;
                    break;
                case TransactionType.SaleReturn:
                    {

                        // For a sale return, the layout follows the recall type. A recalled open
                        // quote gets the order layout; no recall gets quantity plus back order.
                        // Any other recall type leaves the four columns as they were.
                        if (Transaction.RecallType == RecallType.OpenQuoteSale)
                        {

                            columnQuantity.IsVisible = false;
                            quantityOnBackOrderColumn.IsVisible = false;
                            quantityOnOrder.IsVisible = true;
                            columnQuantityRTD.IsVisible = true;

                        }
                        else if (Transaction.RecallType == RecallType.None)
                        {
                            columnQuantity.IsVisible = true;
                            quantityOnBackOrderColumn.IsVisible = true;
                            quantityOnOrder.IsVisible = false;
                            columnQuantityRTD.IsVisible = false;
                        }
                        break;
                    }
                // Any other transaction type shows only the plain quantity column out of these
                // four.
                default:
                    columnQuantity.IsVisible = true;
                    quantityOnOrder.IsVisible = false;
                    columnQuantityRTD.IsVisible = false;
                    quantityOnBackOrderColumn.IsVisible = false;
                    break;
            }
        }

        /// <summary>
        /// On shutdown the layout is saved with a null cashier, the same call used when the view is
        /// hidden.
        /// </summary>
        private void Transaction_SecurityEvent_ShutDown()
        {
            GridViewLayoutUtility.Save(TransactionGridView, null);
        }

        /// <summary>
        /// Saves the grid layout under the cashier who is logging out, so it can be restored at
        /// that cashier's next login.
        /// </summary>
        private void Transaction_SecurityEvent_LogoutSuccess(ICashier cashier)
        {
            GridViewLayoutUtility.Save(TransactionGridView, cashier);
        }

        /// <summary>
        /// Loads the cashier's saved layout, then renumbers the columns so _gridViewColumns follows
        /// the column order the layout applied.
        /// </summary>
        private void Transaction_SecurityEvent_LoginSuccess(ICashier cashier)
        {
            GridViewLayoutUtility.Load(TransactionGridView, cashier);
            LoadVisibleColumns();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// When detail rows are disabled, the detail column is removed from the grid rather than
        /// just hidden. Later renumbering and the move handlers therefore never see it.
        /// </summary>
        private void TransactionView_Loaded(object sender, RoutedEventArgs e)
        {
            rowDetailColumn.IsVisible = TransactionViewModel.IsDetailRowEnabled;
            if (!TransactionViewModel.IsDetailRowEnabled)
            {
                TransactionGridView.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.Collapsed;
                TransactionGridView.Columns.Remove(rowDetailColumn);
            }

            LoadVisibleColumns();
        }

        private void LoadVisibleColumns()
        {
            // Rebuilt from scratch on every call, so columns removed from the grid drop out of the
            // list.
            _gridViewColumns = new ObservableCollection<GridViewColumn>();

            var displayIndex = 0;
            // Sorting by the current DisplayIndex and then rewriting the indexes as 0, 1, 2…
            // closes any gaps. For example, indexes 0, 2, 5 become 0, 1, 2, and each column's list
            // position then equals its DisplayIndex.
            foreach (var column in TransactionGridView.Columns.Cast<GridViewColumn>().OrderBy(x => x.DisplayIndex))
            {
                column.DisplayIndex = displayIndex;
                displayIndex += 1;

                _gridViewColumns.Add(column);
            }
        }

        private void TransactionView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Sets the DataContext to the view model that Init resolved, so Init must already have
        /// run. The menus are built here, and the row menu's reason-code entry reflects the item
        /// selected at this moment.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = TransactionViewModel;

            //Setup Window
            _window =  Window.GetWindow(this);
            PreviewKeyDown+=TransactionView_PreviewKeyDown;

            InitializeHeaderContextRadMenuItems();
            InitializeRowContextRadMenuItems();
            InitializeMultipleRowContextRadMenuItems();
        }

        /// <summary>
        /// PreviewKeyDown tunnels down from this control, so it sees keys before CodeInput or the
        /// grid do.
        /// </summary>
        private void TransactionView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete while CodeInput has focus only clears the typed code; returning early keeps
            // focus in the box.
            if ( e.Key == Key.Delete && CodeInput.IsFocused )
            {
                CodeInput.Clear();
                return;
            }
            // Navigation and quantity keys (Up, Down, Delete, OemPlus with or without Shift,
            // numpad Add) send focus to the grid. If nothing is selected, the first row is
            // selected so the key has a target. Every other key goes to CodeInput, so typing
            // always enters a code.
            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Delete ||
                (e.Key == Key.OemPlus && Keyboard.Modifiers == ModifierKeys.Shift) || e.Key == Key.OemPlus ||
                e.Key == Key.Add)
            {
                Keyboard.Focus(TransactionGrid);
                if (TransactionGridView.SelectedItem == null && TransactionGridView.Items.Count > 0)
                {
                    TransactionGridView.SelectedItem = TransactionGridView.Items[0];
                }
            }
            else
            {
                Keyboard.Focus(CodeInput);
            }
        }

        /// <summary>
        /// Applies the same key split as TransactionView_PreviewKeyDown, but for keys arriving at
        /// the grid itself.
        /// </summary>
        private void TransactionGrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Delete || (e.Key == Key.OemPlus && Keyboard.Modifiers == ModifierKeys.Shift) || e.Key == Key.OemPlus || e.Key == Key.Add)
            {
                Keyboard.Focus(TransactionGrid);
                if (TransactionGridView.SelectedItem == null && TransactionGridView.Items.Count > 0)
                {
                    TransactionGridView.SelectedItem = TransactionGridView.Items[0];
                }
            }
            else
            {
                Keyboard.Focus(CodeInput);
            }
        }

        /// <summary>
        /// Hiding the view saves the layout with a null cashier; showing it again does not reload
        /// anything.
        /// </summary>
        private void TransactionView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsVisible)
            {
                GridViewLayoutUtility.Save(TransactionGridView, null);
            }
        }

        #endregion

        #region

        private void RadToggleButton_CheckedChanged(object sender, RoutedEventArgs e)
        {
            LoadGridSort();
        }

        private void LoadGridSort()
        {
            TransactionGridView.SortDescriptors.Clear();
        }

        /// <summary>
        /// Header cell under the right-click that opened GridContextMenu, or null when the click
        /// was elsewhere. It is looked up again on every access.
        /// </summary>
        private GridViewHeaderCell ClickedHeader
        {
            get
            {
                return this.GridContextMenu.GetClickedElement<GridViewHeaderCell>();
            }
        }

        /// <summary>
        /// Row under the right-click that opened GridContextMenu, or null when the click was not on
        /// a row.
        /// </summary>
        private GridViewRow ClickedRow
        {
            get
            {
                return this.GridContextMenu.GetClickedElement<GridViewRow>();
            }
        }

        /// <summary>
        /// Picks which menu collection to show each time the menu opens. Header clicks get the
        /// header menu; row clicks get the single-row or multi-row menu depending on selection
        /// count. Anything else gets the single-row menu with everything except Add disabled.
        /// </summary>
        private void GridContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            if (ClickedHeader != null)
            {
                // Both checks are cleared first so a tick from a previously clicked column does
                // not carry over.
                _sortAscItem.IsChecked = false;
                _sortDescItem.IsChecked = false;
                

                if (ClickedHeader.DataColumn != null && TransactionGridView.SortDescriptors != null && TransactionGridView.SortDescriptors.Any())
                {
                    // Finds the sort descriptor for this column, if any. A column with no
                    // descriptor leaves both options unticked.
                    var sort = TransactionGridView.SortDescriptors.Cast<ColumnSortDescriptor>().FirstOrDefault(x => x.Column == ClickedHeader.DataColumn);
                    
                    if (sort != null)
                    {
                        if (sort.SortDirection == ListSortDirection.Ascending)
                        {
                            _sortAscItem.IsChecked = true;
                        }
                        else if (sort.SortDirection == ListSortDirection.Descending)
                        {
                            _sortDescItem.IsChecked = true;
                        }
                    }
                }

                GridContextMenu.ItemsSource = headerContextRadMenuItems;
            }
            else if (ClickedRow != null)
            {
                // With exactly one row selected, the grid's selection is forced to the
                // right-clicked row, and every entry is re-enabled after any earlier disabling.
                if (TransactionGridView.SelectedItems.Count == 1)
                {
                    Transaction.IsMultipleSelectedItems = false;
                    TransactionGridView.SelectedItem = ClickedRow.DataContext;
                    foreach (var child in rowContextRadMenuItems)
                    {
                        child.IsEnabled = true;
                    }

                    // The reason-code entry is found by its header text. It is either rebuilt or
                    // removed to match the selected item.
                    var reasonCodesItem = rowContextRadMenuItems.FirstOrDefault(a => a.Header == SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_CHANGEREASONCODE);


                    if (reasonCodesItem != null)
                    {
                        // An item with no discount, return or tax-change reason code loses the
                        // entry. Otherwise its submenu is cleared and rebuilt, so checks reflect
                        // the item's current codes.
                        if (Transaction.SelectedItem.DiscountReasonCode == null && Transaction.SelectedItem.ReturnReasonCode == null && Transaction.SelectedItem.TaxChangeReasonCode == null)
                        {
                            rowContextRadMenuItems.Remove(reasonCodesItem);
                        }
                        else
                        {
                            reasonCodesItem.Items.Clear();
                            CreateContextMenuChangeReasonCode(reasonCodesItem);
                        }
                    }
                    else
                    {
                        // When the entry is missing and the item now has a reason code, a new
                        // entry is built and appended at the end of the menu.
                        if (Transaction.SelectedItem != null && (Transaction.SelectedItem.DiscountReasonCode != null || Transaction.SelectedItem.ReturnReasonCode != null || Transaction.SelectedItem.TaxChangeReasonCode != null))
                        {
                            var reasonCodeMenuItem = new RadMenuItem
                            {
                                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_CHANGEREASONCODE,

                            };
                            CreateContextMenuChangeReasonCode(reasonCodeMenuItem);

                            rowContextRadMenuItems.Add(reasonCodeMenuItem);
                        }
                    }
                    GridContextMenu.ItemsSource = rowContextRadMenuItems;
                }
                else if (TransactionGridView.SelectedItems.Count > 1)
                {
                    // Flags the transaction as multi-selection before showing the menu whose
                    // handlers act on every selected item.
                    Transaction.IsMultipleSelectedItems = true;
                    foreach (var child in rowMultipleContextRadMenuItems)
                    {
                        child.IsEnabled = true;
                    }
                    GridContextMenu.ItemsSource = rowMultipleContextRadMenuItems;
                }
                else
                {
                    // A row was clicked but no row is selected, so only Add stays enabled.
                    foreach (var child in rowContextRadMenuItems)
                    {
                        if (!child.Header.Equals(SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_ADD))
                        {
                            child.IsEnabled = false;
                        }
                    }
                    GridContextMenu.ItemsSource = rowContextRadMenuItems;
                }
            }
            else
            {
                // The click was on neither a header nor a row, for example empty grid space; only
                // Add stays enabled.
                foreach (var child in rowContextRadMenuItems)
                {
                    if (!child.Header.Equals(SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_ADD))
                    {
                        child.IsEnabled = false;
                    }
                }
                GridContextMenu.ItemsSource = rowContextRadMenuItems;
            }
        }

        private void InitializeMultipleRowContextRadMenuItems()
        {
            // Builds Delete, Assign sales rep, Apply discount and Tax change. Each entry's handler
            // acts on the transaction's whole selection.
            var radMenuItems = new ObservableCollection<RadMenuItem>();

            var deleteItemMultiple = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_DELETE,
            };

            deleteItemMultiple.Click += DeleteMultipleItem_Click;
            radMenuItems.Add(deleteItemMultiple);

            var assignSalesRepItemMultiple = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_ASSIGNSALESREP,
            };

            assignSalesRepItemMultiple.Click += AssignSalesRepForMultipleItem_Click;
            radMenuItems.Add(assignSalesRepItemMultiple);

            var applyItemDiscountMultiple = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_APPLYITEMDISCOUNT,
            };

            applyItemDiscountMultiple.Click += ApplyMultipleItemDiscount_Click;
            radMenuItems.Add(applyItemDiscountMultiple);

            var taxChangeItemMultiple = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_TAXCHANGE,
            };

            taxChangeItemMultiple.Click += TaxChangeForMultipleItem_Click;
            radMenuItems.Add(taxChangeItemMultiple);

            rowMultipleContextRadMenuItems = radMenuItems;
        }

        /// <summary>
        /// Adds one submenu for each reason kind the selected item carries with a non-zero ID, and
        /// returns the same item it was given so callers can add it inline. An item whose codes all
        /// have ID 0 still gets the parent entry, but with no submenus.
        /// </summary>
        private RadMenuItem CreateContextMenuChangeReasonCode(RadMenuItem reasonCode)
        {
            if (Transaction.SelectedItem != null && Transaction.SelectedItem.DiscountReasonCode != null && Transaction.SelectedItem.DiscountReasonCode.ID != 0)
            {
                var discountMenuItem = new RadMenuItem
                {
                    Header = SharedConstants.TRANSACTION_ACTION_DISCOUNTREASONCODE_MESSAGE,
                    DropDownHeight = 400
                };

                CreateReasonCodeMenuItem(ReasonCodeType.Discount, discountMenuItem);

                reasonCode.Items.Add(discountMenuItem);
            }

            if (Transaction.SelectedItem != null && Transaction.SelectedItem.ReturnReasonCode != null && Transaction.SelectedItem.ReturnReasonCode.ID != 0)
            {
                var returnMenuItem = new RadMenuItem
                {
                    Header = SharedConstants.TRANSACTION_ACTION_RETURNREASONCODE_MESSAGE,
                    DropDownHeight = 400
                };

                CreateReasonCodeMenuItem(ReasonCodeType.Return, returnMenuItem);
                reasonCode.Items.Add(returnMenuItem);
            }

            if (Transaction.SelectedItem != null && Transaction.SelectedItem.TaxChangeReasonCode != null && Transaction.SelectedItem.TaxChangeReasonCode.ID != 0)
            {
                var taxChangeMenuItem = new RadMenuItem
                {
                    Header = SharedConstants.TRANSCTION_ACTION_TAXCHANGEREASONCODE_MESSAGE,
                    DropDownHeight = 400
                };

                CreateReasonCodeMenuItem(ReasonCodeType.TaxChange, taxChangeMenuItem);
                reasonCode.Items.Add(taxChangeMenuItem);
            }
            return reasonCode;
        }

        /// <summary>
        /// Lists every reason code of the requested kind under parentMenuItem. Nothing is added
        /// when Transaction.ReasonCodes is null or has no match.
        /// </summary>
        private void CreateReasonCodeMenuItem(ReasonCodeType type, RadMenuItem parentMenuItem)
        {
            switch (type)
            {
                case ReasonCodeType.Discount:
                    if (Transaction.ReasonCodes != null)
                    {
                        var discountReasonCodes = new ObservableCollection<IReasonCode>(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.Discount));
                        if (discountReasonCodes != null && discountReasonCodes.Any())
                        {
                            foreach (var reasonCode in discountReasonCodes)
                            {
                                // The selected item's current code is passed down so the matching
                                // entry is ticked; "0" is passed when there is no selected item.
                                CreateReasonCodeChildMenuItem(parentMenuItem, reasonCode, Transaction.SelectedItem != null ? Transaction.SelectedItem.DiscountReasonCode.Code : "0");
                            }
                        }
                    }
                    break;
                // Return and RestockReturn share one list holding codes of both types, whichever
                // of the two is requested.
                case ReasonCodeType.Return:
                case ReasonCodeType.RestockReturn:
                    if (Transaction.ReasonCodes != null)
                    {
                        var discountReasonCodes = new ObservableCollection<IReasonCode>(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.Return || a.Type == ReasonCodeType.RestockReturn));
                        if (discountReasonCodes != null && discountReasonCodes.Any())
                        {
                            foreach (var reasonCode in discountReasonCodes)
                            {
                                CreateReasonCodeChildMenuItem(parentMenuItem, reasonCode, Transaction.SelectedItem != null ? Transaction.SelectedItem.ReturnReasonCode.Code : "0");
                            }
                        }
                    }
                    break;
                case ReasonCodeType.TaxChange:
                    if (Transaction.ReasonCodes != null)
                    {
                        var discountReasonCodes = new ObservableCollection<IReasonCode>(Transaction.ReasonCodes.Where(a => a.Type == ReasonCodeType.TaxChange));
                        if (discountReasonCodes != null && discountReasonCodes.Any())
                        {
                            foreach (var reasonCode in discountReasonCodes)
                            {
                                CreateReasonCodeChildMenuItem(parentMenuItem, reasonCode, Transaction.SelectedItem != null ? Transaction.SelectedItem.TaxChangeReasonCode.Code : "0");
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Each entry shows the code's description and keeps the IReasonCode in Tag for the click
        /// handler. It is ticked when its Code string equals selectedCode.
        /// </summary>
        private void CreateReasonCodeChildMenuItem(RadMenuItem parentMenuItem, IReasonCode reasonCode, string selectedCode)
        {
            var reasonCodeMenuItem = new RadMenuItem
            {
                Header = reasonCode.Description
            };

            reasonCodeMenuItem.Click += ReasonCodeChildItem_Click;
            if (Transaction.SelectedItem != null && reasonCode.Code == selectedCode)
            {
                reasonCodeMenuItem.IsChecked = true;
            }

            reasonCodeMenuItem.Tag = reasonCode;
            parentMenuItem.Items.Add(reasonCodeMenuItem);

        }

        /// <summary>
        /// Applies the code stored in the clicked entry's Tag to the transaction's current item.
        /// Entries without an IReasonCode tag do nothing.
        /// </summary>
        private void ReasonCodeChildItem_Click(object sender, RadRoutedEventArgs e)
        {
            if (sender is RadMenuItem)
            {
                var reasonCode = (sender as RadMenuItem).Tag as IReasonCode;
                if (reasonCode != null)
                {
                    Transaction.ReasonCode_ApplyReasonCodeToCurrentItem(reasonCode);
                }
            }
        }

        /// <summary>
        /// Passes false to the tax lookup, where the single-row menu instead runs a view-model
        /// command for the current item.
        /// </summary>
        private void TaxChangeForMultipleItem_Click(object sender, RadRoutedEventArgs e)
        {
            Transaction.ItemTax_InvokeLookup(false);
        }

        private void ApplyMultipleItemDiscount_Click(object sender, RadRoutedEventArgs e)
        {
            // Opens the item discount dialog in PercentOff mode with no preset value.
            Transaction.OnTransactionEvent_InvokeDiscountItemDialog(DiscountItemMethod.PercentOff, null);
        }

        private void AssignSalesRepForMultipleItem_Click(object sender, RadRoutedEventArgs e)
        {
            Transaction.SalesRep_InvokeLookup(false);
        }

        /// <summary>
        /// Takes a snapshot of the selection with ToList before removal, then returns focus to the
        /// grid.
        /// </summary>
        private void DeleteMultipleItem_Click(object sender, RadRoutedEventArgs e)
        {
            Transaction.TransactionItems_Remove(Transaction.SelectedItems.ToList());
            Keyboard.Focus(TransactionGridView);
        }

        /// <summary>
        /// Builds Add, Edit, Delete, Assign sales rep, Apply discount and Tax change, plus a
        /// change-reason-code entry if the item selected at build time has any reason code.
        /// </summary>
        private void InitializeRowContextRadMenuItems()
        {
            var radMenuItems = new ObservableCollection<RadMenuItem>();
            var addItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_ADD,
            };

            addItem.Click += AddItem_Click;
            radMenuItems.Add(addItem);

            var editItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_EDIT,
            };

            editItem.Click += EditItem_Click;
            radMenuItems.Add(editItem);

            var deleteItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_DELETE,
            };

            deleteItem.Click += DeleteItem_Click;
            radMenuItems.Add(deleteItem);

            var assignSalesRepItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_ASSIGNSALESREP,
            };

            assignSalesRepItem.Click += AssignSalesRep_Click;
            radMenuItems.Add(assignSalesRepItem);

            var applyItemDiscountItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_APPLYITEMDISCOUNT,
            };

            applyItemDiscountItem.Click += ApplyItemDiscount_Click;
            radMenuItems.Add(applyItemDiscountItem);

            var taxChangeItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_TAXCHANGE,
            };

            taxChangeItem.Click += TaxChange_Click;
            radMenuItems.Add(taxChangeItem);

            //Create the Submenu Tree
            if (Transaction.SelectedItem != null && (Transaction.SelectedItem.DiscountReasonCode != null || Transaction.SelectedItem.ReturnReasonCode != null || Transaction.SelectedItem.TaxChangeReasonCode != null))
            {
                var reasonCodeMenuItem = new RadMenuItem
                {
                    Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_CHANGEREASONCODE,

                };
                radMenuItems.Add(CreateContextMenuChangeReasonCode(reasonCodeMenuItem));

            }

            rowContextRadMenuItems = radMenuItems;
        }

        /// <summary>
        /// Executes the view model's command directly for the transaction's current item.
        /// </summary>
        private void TaxChange_Click(object sender, RadRoutedEventArgs e)
        {
            TransactionViewModel.ItemTax_SetForCurrentItemCommand.Execute(Transaction.SelectedItem);
        }

        private void ApplyItemDiscount_Click(object sender, RadRoutedEventArgs e)
        {
            TransactionViewModel.DiscountItem_SetPercentFromCurrentPriceCommand.Execute(Transaction.SelectedItem);

        }

        private void AssignSalesRep_Click(object sender, RadRoutedEventArgs e)
        {
            TransactionViewModel.SalesRep_SetForCurrentItemCommand.Execute(Transaction.SelectedItem);

        }

        /// <summary>
        /// Removes only the current item and refocuses the grid. The Deleted event handler then
        /// picks the next selection.
        /// </summary>
        private void DeleteItem_Click(object sender, RadRoutedEventArgs e)
        {
            Transaction.TransactionItem_Remove(Transaction.SelectedItem);
            Keyboard.Focus(TransactionGridView);
        }

        private void EditItem_Click(object sender, RadRoutedEventArgs e)
        {
            TransactionViewModel.Item_InvokeItemActionsDialogCommand.Execute(Transaction.SelectedItem);
        }

        private void AddItem_Click(object sender, RadRoutedEventArgs e)
        {
            // Starts the department/category item lookup with an empty filter.
            Transaction.TransactionItem_InvokeLookupByDepCat(string.Empty);
        }

        /// <summary>
        /// Builds a Sort submenu (checkable Ascending and Descending, plus None) followed by Move
        /// left, Move right, Hide and Reset default layout.
        /// </summary>
        private void InitializeHeaderContextRadMenuItems()
        {
            var radMenuItems = new ObservableCollection<RadMenuItem>();
            var sortItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT,
            };

            _sortAscItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_ASC,
                IsCheckable = true
            };

            _sortAscItem.Click += SortAscItem_Click;
            sortItem.Items.Add(_sortAscItem);

            _sortDescItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_DESC,
                IsCheckable = true
            };

            _sortDescItem.Click += SortDescItem_Click;
            sortItem.Items.Add(_sortDescItem);

            var sortNoneItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_SORT_NONE,
            };

            sortNoneItem.Click += SortNoneItem_Click;
            sortItem.Items.Add(sortNoneItem);


            radMenuItems.Add(sortItem);

            var moveLeftItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_MOVELEFT,
            };

            moveLeftItem.Click += MoveLeftItem_Click;
            radMenuItems.Add(moveLeftItem);

            var moveRighttItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_MOVERIGHT,
            };

            moveRighttItem.Click += MoveRightItem_Click;
            radMenuItems.Add(moveRighttItem);

            var hideColumnItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_HIDE,
            };

            hideColumnItem.Click += HideColumn_Click;
            radMenuItems.Add(hideColumnItem);

            var resetDefaultLayoutItem = new RadMenuItem
            {
                Header = SharedConstants.TRANSACTIONGRID_CONTEXTMENU_LABEL_RESETDEFAULTLAYOUT,
            };

            resetDefaultLayoutItem.Click += ResetDefaultLayout_Click;
            radMenuItems.Add(resetDefaultLayoutItem);

            headerContextRadMenuItems = radMenuItems;
        }

        /// <summary>
        /// Clears all sorting and shows again every column tagged "Hidden", then renumbers. Only
        /// columns hidden through the header menu carry that tag, so quantity columns hidden by a
        /// transaction-type change stay hidden.
        /// </summary>
        private void ResetDefaultLayout_Click(object sender, RadRoutedEventArgs e)
        {
            TransactionGridView.SortDescriptors.Clear();
            _gridViewColumns = new ObservableCollection<GridViewColumn>();

            foreach (var column in TransactionGridView.Columns.Cast<GridViewColumn>().Where(x => x.Tag == (object)"Hidden"))
            {
                column.IsVisible = true;
            }

            LoadVisibleColumns();
        }

        /// <summary>
        /// The "Hidden" tag is what ResetDefaultLayout_Click looks for to bring the column back.
        /// Renumbering keeps _gridViewColumns in step.
        /// </summary>
        private void HideColumn_Click(object sender, RadRoutedEventArgs e)
        {
            if (ClickedHeader != null && ClickedHeader.DataColumn != null)
            {
                ClickedHeader.DataColumn.Tag = "Hidden";
                ClickedHeader.DataColumn.IsVisible = false;
                LoadVisibleColumns();
            }
        }

        /// <summary>
        /// Removes the sort descriptor for the clicked column, leaving any other descriptors in
        /// place.
        /// </summary>
        private void SortNoneItem_Click(object sender, RadRoutedEventArgs e)
        {
            if (ClickedHeader != null && ClickedHeader.DataColumn != null && TransactionGridView.SortDescriptors.Any())
            {
                var currentSort = TransactionGridView.SortDescriptors.Cast<ColumnSortDescriptor>().FirstOrDefault(x => x.Column == ClickedHeader.DataColumn);
                TransactionGridView.SortDescriptors.Remove(currentSort);
            }
        }

        private void SortDescItem_Click(object sender, RadRoutedEventArgs e)
        {
            if (ClickedHeader != null && ClickedHeader.DataColumn != null)
            {

                // Clearing first means only one column is ever sorted through this menu; choosing
                // a new column replaces the previous sort.
                TransactionGridView.SortDescriptors.Clear();
                TransactionGridView.SortDescriptors.Add(new ColumnSortDescriptor { Column = ClickedHeader.DataColumn, SortDirection = ListSortDirection.Descending });
            }
        }

        private void SortAscItem_Click(object sender, RadRoutedEventArgs e)
        {
            if (ClickedHeader != null && ClickedHeader.DataColumn != null)
            {
                TransactionGridView.SortDescriptors.Clear();
                TransactionGridView.SortDescriptors.Add(new ColumnSortDescriptor { Column = ClickedHeader.DataColumn, SortDirection = ListSortDirection.Ascending });
            }
        }

        /// <summary>
        /// Swaps the clicked column with the next one in _gridViewColumns, which may be a hidden
        /// column. Renumbering first makes list positions equal DisplayIndex. For example, with
        /// five columns and the clicked one at 2, the indexes 2 and 3 are exchanged and the list
        /// entry moves from 2 to 3; a column at the last position stays put.
        /// </summary>
        private void MoveRightItem_Click(object sender, RadRoutedEventArgs e)
        {
            if (ClickedHeader != null && ClickedHeader.DataColumn != null)
            {
                LoadVisibleColumns();
                var currentDisplayIndex = ClickedHeader.DataColumn.DisplayIndex;
                var index = _gridViewColumns.IndexOf(ClickedHeader.DataColumn);

                if (index != _gridViewColumns.Count - 1)
                {
                    var toMoveColumn = _gridViewColumns[index + 1];
                    // The chained assignment sets the clicked column's DisplayIndex and records
                    // that value as the target position for the list move.
                    var newDisplayIndex = ClickedHeader.DataColumn.DisplayIndex = toMoveColumn.DisplayIndex;
                    toMoveColumn.DisplayIndex = currentDisplayIndex;
                    _gridViewColumns.Move(currentDisplayIndex, newDisplayIndex);

                }
            }
        }

        /// <summary>
        /// Mirrors the move-right handler toward the left. A column at DisplayIndex 3 swaps with
        /// the one at 2, and a column already at 0 does not move.
        /// </summary>
        private void MoveLeftItem_Click(object sender, RadRoutedEventArgs e)
        {
            if (ClickedHeader != null && ClickedHeader.DataColumn != null)
            {
                LoadVisibleColumns();
                var currentDisplayIndex = ClickedHeader.DataColumn.DisplayIndex;
                var index = _gridViewColumns.IndexOf(ClickedHeader.DataColumn);

                if (currentDisplayIndex != 0)
                {
                    var toMoveColumn = _gridViewColumns[index - 1];
                    var newDisplayIndex = ClickedHeader.DataColumn.DisplayIndex = toMoveColumn.DisplayIndex;
                    toMoveColumn.DisplayIndex = currentDisplayIndex;
                    _gridViewColumns.Move(currentDisplayIndex, newDisplayIndex);
                }
            }
        }
        #endregion

        #region Additional Columns

        private void UIElement_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;

        }
        #endregion

        /// <summary>
        /// Switches the grid to always show details, then opens the details of each row currently
        /// present in the visual tree.
        /// </summary>
        private void ExpandCollapseAllCheckBox_OnChecked(object sender, RoutedEventArgs e)
        {
            TransactionGridView.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.Visible;
            foreach (var row in TransactionGridView.ChildrenOfType<GridViewRow>())
            {
                row.DetailsVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Collapses the details of each row currently present, then leaves the grid showing
        /// details only for the selected row. Passing through Collapsed first means the final
        /// assignment is always a value change, even if the mode already held VisibleWhenSelected.
        /// </summary>
        private void ExpandCollapseAllCheckBox_OnUnchecked(object sender, RoutedEventArgs e)
        {
            foreach (var row in TransactionGridView.ChildrenOfType<GridViewRow>())
            {
                row.DetailsVisibility = Visibility.Collapsed;
            }

            TransactionGridView.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.Collapsed;
            TransactionGridView.RowDetailsVisibilityMode = GridViewRowDetailsVisibilityMode.VisibleWhenSelected;
        }

        /// <summary>
        /// Delete in the code box clears the whole entry, not just one character.
        /// </summary>
        private void CodeInput_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                CodeInput.Clear();

            }
        }

        /// <summary>
        /// Gets the default TransactionItemCollectionView over the transaction's items and sets its
        /// key direction from the preference: Preference_GridSort true gives Descending, false
        /// gives Ascending.
        /// </summary>
        private ICollectionView LoadCollectionView()
        {
            var view = TransactionItemCollectionView.GetDefaultView(TransactionViewModel.Transaction.TransactionItemCollection);
            view.DefaultKeySortDirection = TransactionViewModel.Transaction.Preference_GridSort ? ListSortDirection.Descending : ListSortDirection.Ascending;

            return view;
        }

        /// <summary>
        /// Copies the grid's sort request onto ItemCollection, so at most one sort description is
        /// active. When the new state is None, the cleared descriptions let the default key order
        /// apply again.
        /// </summary>
        private void TransactionGridView_Sorting(object sender, GridViewSortingEventArgs e)
        {
            ItemCollection.SortDescriptions.Clear();

            var sortMemberPath = e.Column.SortMemberPath;
            if (string.IsNullOrWhiteSpace(sortMemberPath))
            {
                // Columns without a SortMemberPath fall back to their binding path; this cast
                // assumes the column is a bound GridViewDataColumn.
                sortMemberPath = ((GridViewBoundColumnBase)(e.Column as GridViewDataColumn)).DataMemberBinding.Path.Path;
            }

            if (e.NewSortingState != SortingState.None)
            {
                // For example, a column bound to path P moving to Ascending adds a SortDescription
                // for P in Ascending order; any other non-None state becomes Descending.
                var sortDescription = new SortDescription()
                {
                    PropertyName = sortMemberPath,
                    Direction = (e.NewSortingState == SortingState.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending
                };

                ItemCollection.SortDescriptions.Add(sortDescription);
            }

            ItemCollection.Refresh();
        }

        /// <summary>
        /// A button inside a row has that row's item as its DataContext. The item is made current
        /// before the item actions dialog opens, so the dialog acts on the clicked row rather than
        /// the previous selection.
        /// </summary>
        private void ItemActionButton_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;

            if (button != null && button.DataContext is ITransactionItem)
            {
                Transaction.SelectedItem = button.DataContext as ITransactionItem;
                TransactionViewModel.Item_InvokeItemActionsDialogCommand.Execute(Transaction.SelectedItem);
            }
        }
    }
}
