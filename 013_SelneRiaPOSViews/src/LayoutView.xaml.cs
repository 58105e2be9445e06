/*
 * Builds the point-of-sale main screen from XAML markup loaded at runtime and fills its named
 * regions with the application's views. Init resolves services, initializes the imported
 * transaction and stats views, and loads the main layout into MainLayout. When the control is
 * loaded, UserControl_Loaded walks that layout and places a view, a WebView2 browser, a focus
 * handler or panel markup into each named ContentControl. Markup comes from a Panel or Layout
 * database row matching the name, or else from a file. Init must run before Loaded: until then
 * mainLayout is null, the walk finds nothing and no region is filled.
 */
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media; // VisualTreeHelper
using System.Windows.Navigation;

using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Controls.TouchKeyboard;
using SelneRia.POS.Core.Helpers;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities;
using DataMapping = SelneRia.POS.Core.Shared.Utilities.DataMapping;
using SelneRia.POS.Core.Shared.Service.Logging;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Views
{
    [
        Export(typeof(ILayoutView)),
        ExtensionMetadata("LayoutView", "LayoutView", "SelneRia", "F8E9AB88-63F5-4345-B48F-0DDE85DEBF7B", 1, 0, 1)
    ]
    public partial class LayoutView : UserControl, ILayoutView
    {
        /// <summary>
        /// MEF supplies this view; Init initializes it and UserControl_Loaded places it into the
        /// region named "TransactionGrid".
        /// </summary>
        [Import(typeof(ITransactionView))]
        private ITransactionView transactionGrid { get; set; }

        [Import(typeof(IStatsView))]
        private IStatsView StatsView { get; set; }

        private string SQL_SELECT_ALL_CustomButtons = "SELECT * from [CustomButtons] Order By Number";

        private ITransactionViewModel _transactionViewModel;
        /// <summary>
        /// Resolved lazily from ServiceProvider on first use; if the lookup yields null or another
        /// type, the field stays null and every later access asks again.
        /// </summary>
        private ITransactionViewModel TransactionViewModel
        {
            get
            {
                if (this._transactionViewModel == null)
                {
                    this._transactionViewModel = ServiceProvider.Instance.GetService(typeof(ITransactionViewModel)) as ITransactionViewModel;
                }
                return this._transactionViewModel;
            }
        }

        private ITransaction _transaction;
        /// <summary>
        /// Same lazy lookup as TransactionViewModel; the transaction supplies the SQL connection,
        /// the POS profile, the custom panels folder and the navigate event.
        /// </summary>
        private ITransaction Transaction
        {
            get
            {
                if (this._transaction == null)
                {
                    this._transaction = ServiceProvider.Instance.GetService(typeof(ITransaction)) as ITransaction;
                }
                return this._transaction;
            }
        }
        private ContentControl TouchKeyboard;
        /// <summary>
        /// One instance, created in Init, is shared by the "TouchKeyboard" region and the expander
        /// handlers, so the keyboard keeps its state when it is detached and attached again.
        /// </summary>
        private KeyboardControl _keyboardControl;
        public ContentControl Dashboard { get; set; }
        public WebView2 WebBrowser { get; set; }
        /// <summary>
        /// Root element returned by LoadXaml for the main layout; it is null until Init runs, or
        /// when no markup is found.
        /// </summary>
        private UIElement mainLayout { get; set; }

        public LayoutView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both queries are parameterized and return at most one row, so only the first row with a
        /// matching name is ever used.
        /// </summary>
        const string SQL_SELECT_SINGLE_LAYOUT_BY_NAME = @"SELECT TOP(1) * FROM [Layout] WHERE [NAME]=@Name";
        const string SQL_SELECT_SINGLE_PANEL_BY_NAME = @"SELECT TOP(1) * FROM [Panel] WHERE [NAME]=@Name";

        /// <summary>
        /// LayoutModel and PanelModel share one shape so DataMapping.Map can fill either from a
        /// reader row; Data holds the XAML markup text that LoadXaml parses.
        /// </summary>
        public class LayoutModel : ILayout, IBaseLayoutAndPanel
        {
            public Guid ID { get; set; }
            public String Name { get; set; }
            public String Description { get; set; }
            public String Data { get; set; }
            public string Version { get; set; }
        }

        public class PanelModel : IPanel, IBaseLayoutAndPanel
        {
            public Guid ID { get; set; }
            public String Name { get; set; }
            public String Description { get; set; }
            public String Data { get; set; }
            public string Version { get; set; }
        }

        /// <summary>
        /// Any exception here, including the wrapped one from LoadXaml, is logged and ends the
        /// application with exit code 1. A missing Transaction only skips the event subscription,
        /// but a null imported view ends the application.
        /// </summary>
        public void Init()
        {
            try
            {
                if (this.Transaction != null)
                {
                    this.Transaction.WebBrowserEvent_Navigate += new WebBrowserEventNavigate(Transaction_WebBrowserEvent_Navigate);
                }
                this.transactionGrid.Init();
                this.StatsView.Init();
                this.DataContext = this.TransactionViewModel;
                _keyboardControl = new KeyboardControl();
                // RHSettings.MainLayout is used first as the database row name and then as a file
                // path inside LoadXaml.
                this.mainLayout = this.LoadXaml(this.MainLayout, RHSettings.MainLayout);

                // Dashboard keeps its previous value, null at first, when the layout has no
                // element named "Dashboard".
                DependencyObject ct = LogicalTreeHelper.FindLogicalNode(mainLayout, "Dashboard");
                if (ct != null)
                {
                    Dashboard = ct as ContentControl;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(SharedConstants.LAYOUTVIEW_ACTION_ERRORINITIALIZINGTHELAYOUT_MESSAGE);
                Logger.WriteException(ex);
                Application.Current.Shutdown(1);
            }
        }

        /// <summary>
        /// The sources are tried in order, and a later success overwrites an earlier one: the
        /// Layout row, then the Panel row, then the file, which is read only if neither row
        /// produced a UserControl. If rows named "Foo" exist in both tables and both parse, the
        /// Panel markup wins. Parse errors in database markup are ignored so the next source can be
        /// tried. The loaded control must contain an element named "markupToLoad"; that element,
        /// not the UserControl, becomes the panel's content and is returned. When nothing loads,
        /// null is returned and the panel is left unchanged. Every other failure is rethrown with
        /// the file name attached.
        /// </summary>
        private UIElement LoadXaml(ContentControl panelToLoad, string fileName)
        {
            try
            {
                UserControl loadedControl = null;

                if (ServiceProvider.Instance?.GetService(typeof(ITransaction)) is ITransaction transaction)
                {
                    // The cast exposes Data; the result is null when no row matches or the query
                    // failed, because GetLayoutByName returns null in both cases.
                    var nonNullableDataLayout = ((IBaseLayoutAndPanel)GetLayoutByName(fileName))?.Data;
                    if (!string.IsNullOrEmpty(nonNullableDataLayout))
                    {
                        try
                        {
                            loadedControl = XamlReader.Load(StreamHelper.GenerateStreamFromString(nonNullableDataLayout)) as UserControl;
                        }
                        catch (XamlParseException)
                        {}
                    }

                    var nonNullableDataPanel = ((IBaseLayoutAndPanel)GetPanelByName(fileName))?.Data;
                    if (!string.IsNullOrEmpty(nonNullableDataPanel))
                    {
                        try
                        {
                            loadedControl = XamlReader.Load(StreamHelper.GenerateStreamFromString(nonNullableDataPanel)) as UserControl;
                        }
                        catch (XamlParseException)
                        {}
                    }
                }
                // A relative fileName is resolved against the process's current directory. Parse
                // errors in file markup are not ignored; they reach the outer catch.
                if (File.Exists(fileName) && loadedControl == null)
                {
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        loadedControl = XamlReader.Load(fileStream) as UserControl;
                    }
                }

                if (loadedControl != null)
                {
                    UIElement markupToLoad = LogicalTreeHelper.FindLogicalNode(loadedControl, "markupToLoad") as UIElement;
                    if (markupToLoad != null)
                    {
                        panelToLoad.Content = markupToLoad;
                    }
                    else
                    {
                        throw new Exception("markupToLoad not found!");
                    }
                    return markupToLoad;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Markup load failed: {0}, error detail: {1}", fileName, ex.Message));
            }
        }

        /// <summary>
        /// Exceptions are only logged. A throw from one region ends the loop, so regions later in
        /// the walk stay unfilled. Because FindLogicalChildren yields lazily, content assigned
        /// inside the loop is walked afterwards, so ContentControls inside newly inserted content
        /// are also matched by name.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var controls = FindLogicalChildren<ContentControl>(mainLayout);
                // The tab controls are collected before any region is filled, so a
                // "MainTabControl" that exists only inside panel markup loaded below is never
                // hooked up.
                var tabControls = FindLogicalChildren<RadTabControl>(mainLayout);
                if (tabControls != null && tabControls.Any() == true)
                {
                    var mainTabControl = tabControls.FirstOrDefault(x => x.Name == "MainTabControl");
                    if (mainTabControl != null)
                    {
                        _mainTabControl = mainTabControl;
                        _mainTabControl.SelectionChanged += new RadSelectionChangedEventHandler(MainTabControl_SelectionChanged);
                    }
                }

                foreach (var panel in controls)
                {
                    if (panel.Name == "TransactionGrid")

                    {
                        panel.Content = this.transactionGrid;
                    }
                    else if (panel.Name == "TouchKeyboard")
                    {
                        panel.Content = this._keyboardControl;
                    }
                    else if (panel.Name == "StatsGrid")
                    {
                        panel.Content = this.StatsView;
                    }
                    else if (panel.Name == "WebBrowser")
                    {
                        // A new WebView2 is created for each region named "WebBrowser"; the
                        // property keeps the last one, and the focus and navigate handlers use it.
                        WebBrowser = new WebView2();
                        var defaultWebPage = Transaction.POSProfile.DefaultWebPage;
                        // A page with neither prefix gets
                        // SharedConstants.CONTROL_ACTION_HTTP_MESSAGE prepended, so
                        // "intranet/home" becomes that constant followed by "intranet/home". If
                        // the result is still not an absolute URI, the fixed home address is used
                        // instead.
                        if (!defaultWebPage.StartsWith(SharedConstants.CONTROL_ACTION_HTTP_MESSAGE) && !defaultWebPage.StartsWith("https://"))
                        {
                            defaultWebPage = SharedConstants.CONTROL_ACTION_HTTP_MESSAGE + defaultWebPage;
                        }
                        if (Uri.TryCreate(defaultWebPage, UriKind.Absolute, out var uri))
                        {
                            WebBrowser.Source = uri;
                        }
                        else
                        {
                            WebBrowser.Source = new Uri(@"http://pos-home.example", UriKind.Absolute);
                        }
                        panel.Content = WebBrowser;
                    }
                    else if (panel.Name == "LoyaltyTabControl")
                    {
                        // This region keeps its own content and only gains a handler that sends
                        // focus back to the transaction view.
                        panel.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(LoyaltyTabControl_GotKeyboardFocus);
                    }
                    else
                    {
                        // Any other name is treated as a panel file name: a region named "Header"
                        // looks for "Header.xaml".
                        LoadPanel(panel);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        /// The custom panels folder is tried first. A failure there is logged without a popup and
        /// falls back to RHSettings.PanelFolder, whose errors propagate to UserControl_Loaded. A
        /// missing file in both folders leaves the region untouched. The full path, not the bare
        /// name, is also what LoadXaml looks up in the database.
        /// </summary>
        void LoadPanel(ContentControl control)
        {
            string fileName = control.Name + ".xaml";
            var path = "";
            if (!string.IsNullOrWhiteSpace(Transaction.CustomPanelsFolder))
            {
                path = Path.GetFullPath(Path.Combine(Transaction.CustomPanelsFolder, fileName));
                if (File.Exists(path))
                {
                    try
                    {
                        LoadXaml(control, path);
                        return;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteErrorWithoutPopError(ex.ToString(), true);
                    }
                }
            }
            path = Path.GetFullPath(Path.Combine(RHSettings.PanelFolder, fileName));
            if (!File.Exists(path))
            {
                return;
            }
            LoadXaml(control, path);
        }

        private void WebBrowser_Loaded(object sender, RoutedEventArgs e)
        {}

        /// <summary>
        /// Collapsing detaches the shared keyboard instance and expanding attaches it again, so
        /// both handlers work on the same KeyboardControl.
        /// </summary>
        private void Expander_Collapsed(object sender, RoutedEventArgs e)
        {
            TouchKeyboard.Content = null;
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            TouchKeyboard.Content = _keyboardControl;
        }

        /// <summary>
        /// Set in UserControl_Loaded when a "MainTabControl" exists; the navigate handler checks it
        /// for null because it stays null otherwise.
        /// </summary>
        RadTabControl _mainTabControl;

        /// <summary>
        /// The Stats and Internet tabs take focus directly. Any other tab, or a selection that is
        /// not a RadTabItem, starts a thread-pool task that waits 300 ms and then focuses the
        /// transaction view, so the wait does not block the UI thread.
        /// </summary>
        private void MainTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e)
        {
            // Set Focus on the TransactionView

            if (sender is RadTabControl control)
            {
                if (control.SelectedItem is RadTabItem selectedTab)
                {
                    if (selectedTab.Header == SelneRia.POS.Resources.UXResources.MainLayout_Tab_Stats)
                    {
                        StatsView.Focus();
                    }
                    else if (selectedTab.Header == SelneRia.POS.Resources.UXResources.MainLayout_Tab_Internet)
                    {
                        WebBrowser.Focus();
                    }
                    else
                    {
                        Task.Factory.StartNew(delegate
                                              {
                                                  Thread.Sleep(300);
                                                  TransactionViewModel.TransactionView_Focus();
                                              });
                    }
                }
                else
                {
                    Task.Factory.StartNew(delegate
                                          {
                                              Thread.Sleep(300);
                                              TransactionViewModel.TransactionView_Focus();
                                          });
                }
            }
        }

        /// <summary>
        /// Whenever the loyalty region receives keyboard focus, the same 300 ms delayed task sends
        /// focus back to the transaction view.
        /// </summary>
        private void LoyaltyTabControl_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            Task.Factory.StartNew(delegate
                                  {
                                      Thread.Sleep(300);
                                      TransactionViewModel.TransactionView_Focus();
                                  });
        }

        private void WebBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            ResetIdleTimeoutForWebBrowser();
        }

        private void WebBrowser_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResetIdleTimeoutForWebBrowser();
        }

        private void WebBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            ResetIdleTimeoutForWebBrowser();
        }

        /// <summary>
        /// Key, mouse and navigation events in the browser all reset the security idle timeout;
        /// nothing happens when no ISecurity service is registered.
        /// </summary>
        private void ResetIdleTimeoutForWebBrowser()
        {
            if (ServiceProvider.Instance.GetService(typeof(ISecurity)) is ISecurity security)
            {
                security.Security_ResetIdleTimeOut();
            }
        }

        /// <summary>
        /// Walks the visual tree depth-first in pre-order and yields each match before descending
        /// into it, so nested matches are returned as well; the root itself is never yielded.
        /// </summary>
        private static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
                            where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Same walk over the logical tree; children that are not DependencyObjects, such as plain
        /// strings, are skipped. The walk is lazy, so changes made by the caller during enumeration
        /// are seen by the parts not yet walked.
        /// </summary>
        private static IEnumerable<T> FindLogicalChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                foreach (object rawChild in LogicalTreeHelper.GetChildren(depObj))
                {
                    if (rawChild is DependencyObject)
                    {
                        DependencyObject child = (DependencyObject)rawChild;
                        if (child is T)
                        {
                            yield return (T)child;
                        }

                        foreach (T childOfChild in FindLogicalChildren<T>(child))
                        {
                            yield return childOfChild;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the shared connection if it is closed, maps the rows into LayoutModel, and closes
        /// the connection after a successful read even if it was open on entry. Any exception is
        /// logged and gives null, which LoadXaml treats the same as no row.
        /// </summary>
        ILayout GetLayoutByName(string name)
        {
            ObservableCollection<ILayout> trCol = new ObservableCollection<ILayout>();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            sqlCommand = new SqlCommand(SQL_SELECT_SINGLE_LAYOUT_BY_NAME, this.Transaction.SqlConnectionInstance);
            sqlCommand.Parameters.AddWithValue("@Name", name);
            try
            {
                if (Transaction.SqlConnectionInstance.State == ConnectionState.Closed)
                {
                    Transaction.SqlConnectionInstance.Open();
                }
                dataReader = sqlCommand.ExecuteReader();
                trCol = new ObservableCollection<ILayout>(DataMapping.Map<LayoutModel>(dataReader));

                Transaction.SqlConnectionInstance.Close();

                if (trCol.Count > 0)
                {
                    return trCol[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Mirrors GetLayoutByName against the Panel table, with the same connection handling and
        /// the same null on failure.
        /// </summary>
        IPanel GetPanelByName(string name)
        {
            ObservableCollection<IPanel> trCol = new ObservableCollection<IPanel>();
            SqlCommand sqlCommand;
            SqlDataReader dataReader;

            sqlCommand = new SqlCommand(SQL_SELECT_SINGLE_PANEL_BY_NAME, this.Transaction.SqlConnectionInstance);
            sqlCommand.Parameters.AddWithValue("@Name", name);
            try
            {
                if (Transaction.SqlConnectionInstance.State == ConnectionState.Closed)
                {
                    Transaction.SqlConnectionInstance.Open();
                }
                dataReader = sqlCommand.ExecuteReader();
                trCol = new ObservableCollection<IPanel>(DataMapping.Map<PanelModel>(dataReader));

                Transaction.SqlConnectionInstance.Close();

                if (trCol.Count > 0)
                {
                    return trCol[0];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
                return null;
            }
        }

        /// <summary>
        /// Switches to the Internet tab when the main tab control is known and updates the view
        /// model's URL only when it differs. It then points the browser at the URL, which must be
        /// absolute for the Uri constructor.
        /// </summary>
        void Transaction_WebBrowserEvent_Navigate(string url)
        {
            if (_mainTabControl != null)
            {
                _mainTabControl.SelectedItem = _mainTabControl.Items.Cast<RadTabItem>().FirstOrDefault(x => x.Header == SelneRia.POS.Resources.UXResources.MainLayout_Tab_Internet);
            }
            if (this.TransactionViewModel.UrlString != url)
            {
                this.TransactionViewModel.UrlString = url;
            }
            if (WebBrowser != null)
            {
                WebBrowser.Source = new Uri(url, UriKind.Absolute);
            }
        }
    }
}
