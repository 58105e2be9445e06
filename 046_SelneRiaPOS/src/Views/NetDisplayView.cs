/*
 * Runs a secondary RadWindow whose inner layout is read at runtime from a loose XAML file: a grid
 * of the current transaction's items and an optional web channel pane placed left, right, above or
 * below it. Init must be called first: it binds the item view, shows the window, subscribes to the
 * transaction's item and property events and restores the saved window geometry. On Loaded the
 * view model is created and the panes are sized. On closing, the channel pane size and window
 * geometry go to shared user preferences, and the registered INetDisplayView service is replaced
 * with a fresh instance.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Core.Shared.Utilities.JsonModel;
using SelneRia.POS.GUI.Converters;
using SelneRia.POS.Views.ViewModels;
using TransactionViewSource = SelneRia.POS.Core.Shared.TransactionViewSource;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Navigation;
using Microsoft.Web.WebView2.Wpf;


namespace SelneRia.POS.Views
{
    [Export(typeof(INetDisplayView))]
    [ExtensionMetadata("NetDisplayView", "NetDisplayView", "SelneRia", "F8E9AB88-63F5-4345-B48F-0DDE85DEBF7B", 1, 0, 1)]

    public partial class NetDisplayView : RadWindow, INetDisplayView
    {
        #region Private members

        /// <summary>
        /// Created in the Loaded handler, not in the constructor, so ArrangeControls, the close
        /// handler and Unloaded all depend on Loaded having run first.
        /// </summary>
        private NetDisplayViewModel viewModel;
        private ITransactionViewModel _transactionVM;
        private ITransactionView _transactionView;
        /// <summary>
        /// Set in Init from the service provider and cleared to null once its handlers are
        /// detached, so later detach attempts skip it.
        /// </summary>
        private ITransaction transaction;
        /// <summary>
        /// Filled by LoadXaml by looking up element names in the loaded markup. It stays null if
        /// the file is missing or has no element with that name.
        /// </summary>
        private Grid PART_Container;
        private FrameworkElement PART_Receipt;
        private FrameworkElement PART_NetChannel;

        private RadGridView TransactionGridView { get; set; }
        private WebView2 WebBrowser { get; set; }

        private ServiceProvider serviceProvider = ServiceProvider.Instance;

        #endregion

        #region itemCollection Dependency Property

        /// <summary>
        /// Replacing the view runs OnItemCollectionPropertyChanged, which moves the
        /// CollectionChanged subscription to the new view.
        /// </summary>
        public static readonly DependencyProperty ItemCollectionProperty = DependencyProperty.Register("ItemCollection", typeof(ICollectionView), typeof(NetDisplayView), new PropertyMetadata(null, OnItemCollectionPropertyChanged));


        public ICollectionView ItemCollection
        {
            get { return (ICollectionView)GetValue(ItemCollectionProperty); }
            set { SetValue(ItemCollectionProperty, value); }
        }

        #endregion

        #region selectedItem Dependency Property

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(ITransactionItem), typeof(NetDisplayView), new PropertyMetadata(null));


        public ITransactionItem SelectedItem
        {
            get { return (ITransactionItem)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        #endregion

        #region selectedItems Dependency Property

        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(ObservableCollection<object>), typeof(NetDisplayView), new PropertyMetadata(null));


        public ObservableCollection<object> SelectedItems
        {
            get { return (ObservableCollection<object>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        #endregion
       
        #region ShowItemPicture Dependency Property

        /// <summary>
        /// Kept current by UpdateShowItemPicture whenever the item view is replaced or its contents
        /// change.
        /// </summary>
        public static readonly DependencyProperty ShowItemPictureProperty = DependencyProperty.Register("ShowItemPicture", typeof(bool), typeof(NetDisplayView), new PropertyMetadata(false));


        public bool ShowItemPicture
        {
            get { return (bool)GetValue(ShowItemPictureProperty); }
            set { SetValue(ShowItemPictureProperty, value); }
        }

        #endregion

        #region Constructors

        public NetDisplayView()
        {
            InitializeComponent();
            // The path is relative to the application's base directory. This must run before Loaded, which
            // uses the parts found here.
            LoadXaml(NetDisplayContent, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NetDisplay\\NetDisplay.xaml"));
            Name = "NetDisplayView";
            // Loaded creates the view model and lays out the panes; it depends on the PART fields
            // that LoadXaml set just above.
            Loaded += NetDisplayView_Loaded;
            RadWindowInteropHelper.SetAllowTransparency(this, false);
            SizeToContent = false;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Hides the window's close, maximize, minimize and restore caption buttons. Each one is
        /// null-checked because the applied template may not define that part.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var closeButton = (RadButton)GetTemplateChild("PART_CloseButton");
            var maximizeButton = (RadButton)GetTemplateChild("PART_MaximizeButton");
            var minimizeButton = (RadButton)GetTemplateChild("PART_MinimizeButton");
            var restoreButton = (RadButton)GetTemplateChild("PART_RestoreButton");
            if (closeButton != null)
            {
                closeButton.Visibility = Visibility.Hidden;
            }
            if (maximizeButton != null)
            {
                maximizeButton.Visibility = Visibility.Hidden;
            }
            if (minimizeButton != null)
            {
                minimizeButton.Visibility = Visibility.Hidden;
            }
            if (restoreButton != null)
            {
                restoreButton.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Order matters: the item view is bound before Show, the window is shown before
        /// LoadWindowStatus sets its size and position, and focus is handed back to the transaction
        /// view's Code element last.
        /// </summary>
        public void Init(ITransactionViewModel transactionViewModel)
        {
            _transactionVM = transactionViewModel;
            ItemCollection = TransactionViewSource.TransactionItemCollectionView.GetDefaultView(transactionViewModel.Transaction.TransactionItemCollection);

            Show();

            // Cleared so that a view from an earlier Init is not focused when ITransactionView is
            // no longer registered.
            _transactionView = null;

            if (serviceProvider.IsRegistered(typeof(ITransactionView)))
            {
                _transactionView = (ITransactionView)serviceProvider.GetService(typeof(ITransactionView));
            }

            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
                // Both handlers are detached in RemoveEventHandlers, which runs on close and on
                // unload.
                transaction.ItemEvent_Added += Transaction_ItemEvent_Added;
                transaction.PropertyChanged += Transaction_PropertyChanged;
            }
            if (_transactionView != null)
            {
                Keyboard.Focus(_transactionView.Code);
            }

            // Keeps this window from taking focus, so keyboard input stays with the main
            // transaction view.
            Focusable = false;

            LoadWindowStatus();           
        }

        private static void OnItemCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Static callback shared by every instance; the instance is taken from d.
            if (!(d is NetDisplayView netDisplayView)) return;           

            // Recomputed first because the new view may be empty or null, which turns the picture
            // off.
            netDisplayView.UpdateShowItemPicture();
            
            // Detaching from the replaced view stops it from calling back into this window after
            // it is swapped out.
            if (e.OldValue is ICollectionView oldView)
            {
                oldView.CollectionChanged -= netDisplayView.ItemCollection_CollectionChanged;
            }

            if (netDisplayView.ItemCollection != null)
            {
                netDisplayView.ItemCollection.CollectionChanged += netDisplayView.ItemCollection_CollectionChanged;
            }
        }

        #endregion

        #region Events
        private void NetDisplayView_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel = new NetDisplayViewModel();
            DataContext = viewModel;
            AddEventHandlers();

            // Subscribed here, so the view model that Unloaded disposes always exists by then.
            Unloaded += new RoutedEventHandler(NetDisplayView_Unloaded);


            ArrangeControls();

            // The browser is only set up when the channel pane is enabled; when it is disabled the
            // pane is collapsed by ArrangeControls.
            if (viewModel.IsNetChannelEnabled)
            {
                viewModel.LoadWebBrowser(this.WebBrowser);
            }
        }

        /// <summary>
        /// Sizes the receipt and channel panes as star or pixel tracks at index 0 and 2 of the
        /// container, and swaps them by position. Example: receipt Left, channel enabled, saved
        /// size 400 gives column 0 star and column 2 400 pixels. With the channel disabled, column
        /// 2 becomes 0. With the receipt hidden, column 0 becomes 0 and column 2 becomes star.
        /// </summary>
        private void ArrangeControls()
        {
            PART_NetChannel.Visibility = viewModel.IsNetChannelEnabled ? Visibility.Visible : Visibility.Collapsed;

            var channelWidth = new GridLength(1, GridUnitType.Star);

            // The saved value is the pixel width or height recorded by the close handler, so a
            // resized channel pane keeps its size on the next open.
            if (UserPreferences.CheckSettingExist("NetDisplayChannel"))
            {
                channelWidth = new GridLength(UserPreferences.GetShared<double>("NetDisplayChannel"));
            }

            if (!viewModel.IsNetChannelEnabled)
            {
                channelWidth = new GridLength(0);
            }


            PART_Receipt.Visibility = viewModel.ShowReceipt ? Visibility.Visible : Visibility.Collapsed;

            var receiptWidth = new GridLength(1, GridUnitType.Star);

            if (!viewModel.ShowReceipt)
            {
                receiptWidth = new GridLength(0);
                // With no receipt the channel takes all the space, overriding both the saved size
                // and the zero set for a disabled channel; the channel pane itself stays collapsed
                // if it is disabled.
                channelWidth = new GridLength(1, GridUnitType.Star);
            }

            // Left and Right lay out by columns and clear the row definitions; Top and Bottom lay
            // out by rows and clear the columns. The same two lengths serve as heights in the
            // vertical cases, and track index 1 is not changed here.
            switch (viewModel.ReceiptPosition)
            {
                case Core.Shared.Enumerations.NetDisplayReceiptPositions.Left:
                    Grid.SetColumn(PART_Receipt, 0);
                    Grid.SetColumn(PART_NetChannel, 2);
                    PART_Container.ColumnDefinitions[0].Width = receiptWidth;
                    PART_Container.ColumnDefinitions[2].Width = channelWidth;
                    PART_Container.RowDefinitions.Clear();
                    break;
                case Core.Shared.Enumerations.NetDisplayReceiptPositions.Right:
                    Grid.SetColumn(PART_Receipt, 2);
                    Grid.SetColumn(PART_NetChannel, 0);
                    PART_Container.ColumnDefinitions[2].Width = receiptWidth;
                    PART_Container.ColumnDefinitions[0].Width = channelWidth;
                    PART_Container.RowDefinitions.Clear();
                    break;
                case Core.Shared.Enumerations.NetDisplayReceiptPositions.Top:
                    Grid.SetRow(PART_Receipt, 0);
                    Grid.SetRow(PART_NetChannel, 2);
                    PART_Container.RowDefinitions[0].Height = receiptWidth;
                    PART_Container.RowDefinitions[2].Height = channelWidth;
                    PART_Container.ColumnDefinitions.Clear();
                    break;
                case Core.Shared.Enumerations.NetDisplayReceiptPositions.Bottom:
                    Grid.SetRow(PART_Receipt, 2);
                    Grid.SetRow(PART_NetChannel, 0);
                    PART_Container.RowDefinitions[2].Height = receiptWidth;
                    PART_Container.RowDefinitions[0].Height = channelWidth;
                    PART_Container.ColumnDefinitions.Clear();
                    break;

            }
            
        }       

        /// <summary>
        /// Parses the file with XamlReader and expects a UserControl root. It puts the element
        /// named markupToLoad into panelToLoad and saves the named parts into fields. A missing
        /// file returns null and leaves the parts unset. Every error, including a missing
        /// markupToLoad, is rethrown as a new Exception carrying the file name and the inner
        /// message.
        /// </summary>
        private UIElement LoadXaml(ContentControl panelToLoad, string fileName)
        {
            try
            {
                UserControl markup = null;

                if (File.Exists(fileName))
                {
                    if (markup == null)
                    {
                        using (FileStream xamlFile = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                        {
                            markup = System.Windows.Markup.XamlReader.Load(xamlFile) as UserControl;
                        }
                    }
                }

                if (markup != null)
                {
                    // FindLogicalNode searches the markup's logical tree by element Name, so these
                    // names must match the x:Name values in the XAML file.
                    var uiToLoad = LogicalTreeHelper.FindLogicalNode(markup, "markupToLoad") as UIElement;

                    if (uiToLoad != null)
                    {
                        panelToLoad.Content = uiToLoad;
                        TransactionGridView = LogicalTreeHelper.FindLogicalNode(markup, "TransactionGridView") as RadGridView;
                        WebBrowser = LogicalTreeHelper.FindLogicalNode(markup, "WebBrowser") as WebView2;
                        PART_Container = LogicalTreeHelper.FindLogicalNode(markup, "PART_Container") as Grid;
                        PART_Receipt = LogicalTreeHelper.FindLogicalNode(markup, "PART_Receipt") as FrameworkElement;
                        PART_NetChannel = LogicalTreeHelper.FindLogicalNode(markup, "PART_NetChannel") as FrameworkElement;

                        return uiToLoad;
                    }
                    else
                        throw new Exception("markupToLoad not found!");
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Markup load failed: {0}, error detail: {1}", fileName, ex.Message));
            }
        }

        private void NetDisplayView_Unloaded(object sender, RoutedEventArgs e)
        {
            RemoveEventHandlers();
            viewModel.Dispose();
        }

        /// <summary>
        /// Removing before adding keeps exactly one PreviewClosed subscription, even if Loaded
        /// fires more than once.
        /// </summary>
        private void AddEventHandlers()
        {
            this.PreviewClosed -= NetDisplayView_PreviewClosed;
            this.PreviewClosed += NetDisplayView_PreviewClosed;
        }

        private void RemoveEventHandlers()
        {
            this.PreviewClosed -= NetDisplayView_PreviewClosed;
            if (transaction != null)
            {
                transaction.ItemEvent_Added -= Transaction_ItemEvent_Added;
                transaction.PropertyChanged -= Transaction_PropertyChanged;
                transaction = null;
            }
        }

        /// <summary>
        /// Saved under the same key that LoadWindowStatus reads, so the next Init reopens at this
        /// size and place and in the maximized state it had.
        /// </summary>
        private void SetWindowStatus()
        {
            WindowStatus windowStatus = new WindowStatus();
            windowStatus.IsMaximized = this.WindowState == WindowState.Maximized;
            windowStatus.WindowHeight = this.Height;
            windowStatus.WindowWidth = this.Width;
            windowStatus.WindowLeft = this.Left;
            windowStatus.WindowTop = this.Top;
            windowStatus.WindowName = "window_NetDisplayView";
            UserPreferences.SetShared<WindowStatus>("window_NetDisplayView", windowStatus);
        }

        private void NetDisplayView_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            try
            {
                RemoveEventHandlers();

                // The channel size is saved only when both panes are visible, so a full-size or
                // hidden channel does not overwrite the user's split. Top and Bottom store the
                // height, Left and Right the width, rounded to whole pixels.
                if (viewModel.IsNetChannelEnabled && viewModel.ShowReceipt)
                {
                    if (viewModel.ReceiptPosition == Core.Shared.Enumerations.NetDisplayReceiptPositions.Top ||
                        viewModel.ReceiptPosition == Core.Shared.Enumerations.NetDisplayReceiptPositions.Bottom)
                    {
                        UserPreferences.SetShared<double>("NetDisplayChannel", Math.Round(PART_NetChannel.ActualHeight));
                    }
                    else
                    {
                        UserPreferences.SetShared<double>("NetDisplayChannel", Math.Round(PART_NetChannel.ActualWidth));
                    }
                }

                if (serviceProvider.IsRegistered(typeof(INetDisplayView)))
                {
                    // This instance has been torn down, so the service is re-registered with a new
                    // NetDisplayView for whoever opens the display next.
                    serviceProvider.UnRegisterService(typeof(INetDisplayView));
                    serviceProvider.RegisterService(typeof(INetDisplayView), new NetDisplayView());
                }

                if (transaction != null)
                {
                    transaction.ItemEvent_Added -= Transaction_ItemEvent_Added;
                    transaction.PropertyChanged -= Transaction_PropertyChanged;
                    transaction = null;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteMessage(ex.ToString());
                throw ex;
            }
            finally
            {
                // Runs in finally so the window geometry is saved even when the steps above throw.
                SetWindowStatus();
            }
        }

        /// <summary>
        /// Restores the saved geometry or, when nothing is saved, centres a default window. Example
        /// on a 1920x1080 screen: height 1080/2 = 540, width 1920/3*2 = 1280, left (1920-1280)/2 =
        /// 320, top (1080-540)/2 = 270.
        /// </summary>
        private void LoadWindowStatus()
        {
            if (UserPreferences.CheckSettingExist("window_NetDisplayView"))
            {
                WindowStatus windowStatus = UserPreferences.GetShared<WindowStatus>("window_NetDisplayView");
                this.Height = windowStatus.WindowHeight;
                this.Width = windowStatus.WindowWidth;
                this.Left = windowStatus.WindowLeft;
                this.Top = windowStatus.WindowTop;
                this.WindowState = windowStatus.IsMaximized ? WindowState.Maximized : WindowState.Normal;
            }
            else
            {
                this.WindowState = WindowState.Normal;
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                this.Height = SystemParameters.PrimaryScreenHeight / 2 * 1;
                this.Width = SystemParameters.PrimaryScreenWidth / 3 * 2;
                this.Left = (SystemParameters.PrimaryScreenWidth - this.Width) / 2;
                this.Top = (SystemParameters.PrimaryScreenHeight - this.Height) / 2;


            }
            // After placing this window, focus goes back to the main POS window and it becomes
            // Application.MainWindow again, so this display does not stay the application's main
            // window.
            if (serviceProvider.IsRegistered(typeof(IPOSMainWindow)))
            {
                var service = serviceProvider.GetService(typeof(IPOSMainWindow)) as RadWindow;
                service.Focus();
                Application.Current.MainWindow = System.Windows.Window.GetWindow(service);

                if (_transactionView != null)
                {
                    Keyboard.Focus(_transactionView.Code);
                }
            }
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            LoadWindowStatus();
        }

        /// <summary>
        /// Selects each newly added item and scrolls it into view. It needs TransactionGridView,
        /// which is set only when LoadXaml found that name.
        /// </summary>
        private void Transaction_ItemEvent_Added(ITransactionItem item, EventArgs e)
        {
            TransactionGridView.SelectedItem = item;
            TransactionGridView.ScrollIntoViewAsync(TransactionGridView.SelectedItem);
        }

        #endregion

        private void Transaction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When the transaction replaces its whole item collection, a new default view is
            // built. Setting ItemCollection moves the CollectionChanged handler and refreshes
            // ShowItemPicture through the property callback.
            if (e.PropertyName == "TransactionItemCollection")
            {
                ItemCollection = TransactionViewSource.TransactionItemCollectionView.GetDefaultView(this._transactionVM.Transaction.TransactionItemCollection);
            }
        }

        private void ItemCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateShowItemPicture();
        }
        /// <summary>
        /// True only when the view holds at least one item and the register's NetDisplayChannel
        /// setting has ShowCurrentItem set. A null anywhere in either chain yields false.
        /// </summary>
        private void UpdateShowItemPicture()
        {
            ShowItemPicture = ItemCollection?.IsEmpty == false &&
                         transaction?.Configuration?.Register?.NetDisplayChannel?.ShowCurrentItem == true;
        }

    }
}
