/*
 * Hosts an IRHControl as a full-size dialog window that takes its size, position, window state,
 * header and data context from a parent window. The parent is either the main window resolved from
 * ServiceProvider or a dialog already open in RadWindowManager. ShowDialog and ShowLoginDialog
 * pick the parent, call ShowWindowProcess to copy its layout and place the control in MainGrid,
 * set Owner, then call ShowWindow(true) and return DialogResult, which Close sets. Once loaded,
 * the dialog pushes its own moves, resizes and state changes onto the parent, and it detaches
 * those handlers on unload or Close. Transaction services are resolved on first use and cached,
 * and focus goes back to the transaction view when the dialog closes.
 */
using Telerik.Windows.Controls;
using System;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Views;
using System.Windows;
using System.Windows.Controls;
using SelneRia.POS.Core.Shared.BaseDialogs;
using Telerik.Windows.Controls.Animation;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using System.Windows.Threading;
using Telerik.Windows.Controls.Navigation;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Core.Shared.Services;
using System.Windows.Input;

namespace SelneRia.POS.Core.BaseDialogs
{
    public partial class RHDialog : RadWindow, IRHDialog
    {
        #region Fields
        ITransactionViewModel transactionViewModel;
        /// <summary>
        /// The window this dialog mirrors. ShowWindowProcess sets it, and the size, location and
        /// state handlers write to it; those handlers are only attached on Loaded, after it has
        /// been set.
        /// </summary>
        RadWindow _parentWindow;
        private ITransaction transaction;
        #endregion
        
        /// <summary>
        /// Main window service, resolved on each ShowWindowProcess call when it is registered, and
        /// used only when no explicit parent window is passed.
        /// </summary>
        IPOSMainWindow _mainWindow { get; set; }

        #region Constructor
        public RHDialog()
        {
            InitializeComponent();
            // Turns off RadWindow's open and close animation for this dialog.
            AnimationManager.SetIsAnimationEnabled(this, false);
        }
        #endregion

        #region Properties
        public ServiceProvider ServiceProvider
        {
            get
            {
                return ServiceProvider.Instance;
            }
        }
        public ITransactionViewModel TransactionViewModel
        {
            get
            {
                // Resolved on first use when the service is registered, then cached; while it is
                // unregistered, each access checks again and returns null.
                if (transactionViewModel == null && ServiceProvider.IsRegistered(typeof(ITransactionViewModel)))
                {
                    transactionViewModel = (ITransactionViewModel)ServiceProvider.GetService(typeof(ITransactionViewModel));
                }
                return transactionViewModel;
            }
        }

        public ITransaction Transaction
        {
            get
            {
                if (transaction == null && ServiceProvider.IsRegistered(typeof(ITransaction)))
                {
                    transaction = (ITransaction)ServiceProvider.GetService(typeof(ITransaction));
                }
                return transaction;
            }
        }

        /// <summary>
        /// Hides RadWindow's DialogResult so any object can be returned; Close stores its argument
        /// here and both Show methods return it.
        /// </summary>
        public new object DialogResult { get; set; }
        public DialogTypeEnum DialogType { get; set; }
        public Type ViewModelType { get; set; }
        #endregion

        #region Public Methods

        public object ShowLoginDialog(IRHControl control)
        {
            DialogType = DialogTypeEnum.LoginDialog;

            IRHDialog topModel = null;

            // Takes the first window, in GetWindows order, that is an IRHDialog of type
            // ModalDialog; other dialog types are skipped, and if none matches the main window
            // becomes the parent.
            var all = RadWindowManager.Current.GetWindows();
            foreach (var root in all)
            {
                if (root is IRHDialog dialog && dialog.DialogType == DialogTypeEnum.ModalDialog)
                {
                    topModel = dialog;
                    break;
                }
            }

            if (topModel != null)
            {
                var parentWindow = topModel.GetDialogWindow();
                ShowWindowProcess(control, parentWindow);
                Owner = parentWindow;
            }
            else
            {
                var parentWindow = ShowWindowProcess(control);
                Owner = parentWindow;
            }

            // Lets queued dispatcher work run before the window is shown.
            Dispatcher.DoEvents();

            ShowWindow(true);
            return DialogResult;
        }

        public object ShowDialog(IRHControl control)
        {

            // A null control returns null without touching any window.
            if (control == null) return null;
            try
            {
                IRHDialog topModel = null;


                // Reverse makes the last IRHDialog in GetWindows order the parent, whatever its
                // DialogType, unlike ShowLoginDialog, which takes the first ModalDialog.
                foreach (var root in RadWindowManager.Current.GetWindows().OfType<IRHDialog>().Reverse())
                {
                    if (root != null)
                    {
                        topModel = root;
                        break;
                    }

                }

                if (topModel != null)
                {
                    var parentWindow = topModel.GetDialogWindow();

                    ShowWindowProcess(control, parentWindow);
                    Owner = parentWindow;
                }
                else
                {
                    var parentWindow = ShowWindowProcess(control);


                    // With no dialog open, a notification gets an owner only when the parent is
                    // the active window, and otherwise is shown without one; other dialog types
                    // take the parent as owner.
                    if (DialogType == DialogTypeEnum.NotificationDialog)
                    {
                        if (parentWindow != null && parentWindow.IsActiveWindow)
                        {
                            Owner = parentWindow;
                        }
                    }
                    else
                    {
                        Owner = parentWindow;
                    }
                }

                Dispatcher.DoEvents();

                // The control can be missing from MainGrid if, for example, Close ran while
                // pending events were processed, since Close clears the grid; then null is
                // returned and nothing is shown.
                if (!MainGrid.Children.Contains(control as UserControl))
                {
                    return null;
                }

                // Marks the hosted control as the transaction's active view before the window is
                // shown.
                Dispatcher.Invoke(new Action(() =>
                {
                    ChangeActiveType(control);
                    ShowWindow(true);
                }));

                return DialogResult;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Close(object dialogResult = null)
        {
            // Sets the value the Show methods return as DialogResult.
            DialogResult = dialogResult;

            // Only the three mirroring handlers are removed; Closed stays attached, so
            // BaseRHDialog_Closed still runs when base.Close raises it.
            SizeChanged -= MainWindow_SizeChanged;
            LocationChanged -= MainWindow_WindowStateAndLocationChanged;
            WindowStateChanged -= MainWindow_WindowStateAndLocationChanged;

            // Clearing the grid detaches the hosted control so it can be placed in another panel,
            // and makes ShowDialog's MainGrid check fail for this window.
            MainGrid.Children.Clear();
            base.Close();
        }


        public RadWindow GetDialogWindow()
        {
            return this;
        }

        protected internal virtual void SetupControl()
        {
            // Removes before adding, so repeated Loaded events do not subscribe a handler twice;
            // removing a handler that is not attached has no effect.
            OnRemoveEventHandlers();
            OnAddEventHandlers();
        }

        protected internal virtual void TeardownControl()
        {
            OnRemoveEventHandlers();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Swallows Alt+F4. Together with CanClose = false in ShowWindowProcess, this keeps the
            // user from closing the dialog directly.
            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
            {
                if (Keyboard.IsKeyDown(Key.F4))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Executes when a control is created
        /// </summary>
        protected virtual void OnAddEventHandlers()
        {
            SizeChanged += MainWindow_SizeChanged;
            LocationChanged += MainWindow_WindowStateAndLocationChanged;
            WindowStateChanged += MainWindow_WindowStateAndLocationChanged;

            Closed += BaseRHDialog_Closed;
        }

        protected virtual void OnRemoveEventHandlers()
        {
            SizeChanged -= MainWindow_SizeChanged;
            LocationChanged -= MainWindow_WindowStateAndLocationChanged;
            WindowStateChanged -= MainWindow_WindowStateAndLocationChanged;

            Closed -= BaseRHDialog_Closed;
        }

        protected override void OnHostCreated(HostWindowCreatedEventArgs args)
        {
            base.OnHostCreated(args);

            // Makes the native host window behind the RadWindow transparent.
            if (args.HostWindow != null)
                args.HostWindow.Background = Brushes.Transparent;
        }
        #endregion

        #region Events
        private void RHDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Unloaded is hooked each time Loaded fires; TeardownControl then removes the
            // mirroring and Closed handlers.
            Unloaded += RHDialog_Unloaded;
            SetupControl();
        }
        private void RHDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            TeardownControl();
        }

        private void ChangeActiveType(IRHControl control)
        {
            Transaction.ActiveView = control;
        }

        private void BaseRHDialog_Closed(object sender, WindowClosedEventArgs e)
        {
            // After the dialog closes, focus returns to the transaction view if its view model is
            // registered.
            if (TransactionViewModel != null)
                TransactionViewModel.TransactionView_Focus();
        }

        private void MainWindow_WindowStateAndLocationChanged(object sender, EventArgs e)
        {
            // Copies the dialog's position, size and state onto the parent so both windows stay
            // aligned, then takes focus back.
            _parentWindow.Top = Top;
            _parentWindow.Left = Left;
            _parentWindow.Width = Width;
            _parentWindow.Height = Height;
            _parentWindow.WindowState = WindowState;
            Focus();
        }
        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var size = e.NewSize;
            // Same mirroring as the location handler, but the size is taken from the event's
            // NewSize.
            _parentWindow.Width = size.Width;
            _parentWindow.Height = size.Height;
            _parentWindow.Top = Top;
            _parentWindow.Left = Left;
            _parentWindow.WindowState = WindowState;
            Focus();
        }
        #endregion


        /// <summary>
        /// Ana pencre ile alakalı gerekli hook'lamaları yapılır.Anasayfa ile hook kurulur.
        /// </summary>
        private RadWindow ShowWindowProcess(IRHControl control, RadWindow mainWindow = null)
        {
            // When IPOSMainWindow is not registered, _mainWindow keeps its earlier value, which is
            // used only if no parent was passed.
            if (ServiceProvider.IsRegistered(typeof(IPOSMainWindow)))
            {
                _mainWindow = (IPOSMainWindow)ServiceProvider.GetService(typeof(IPOSMainWindow));
            }
            mainWindow = mainWindow ?? _mainWindow.GetMainWindow();
            _parentWindow = mainWindow;
            ResizeMode = mainWindow.ResizeMode;
            HideMaximizeButton = mainWindow.HideMaximizeButton;
            HideMinimizeButton = mainWindow.HideMinimizeButton;
            // The dialog takes the parent's rendered size, not its requested size.
            Width = mainWindow.ActualWidth;
            Height = mainWindow.ActualHeight;
            CanClose = false;
            Top = 0;
            // Top is clamped at zero, so a parent at Top -8 gives the dialog Top 0, while Left is
            // copied as it is.
            if (mainWindow.Top > 0)
                Top = mainWindow.Top;
            Left = mainWindow.Left;
            WindowState = mainWindow.WindowState;
            // A minimized parent is restored, and the dialog opens in Normal state instead of
            // minimized.
            if (mainWindow.WindowState == WindowState.Minimized)
            {
                mainWindow.WindowState = WindowState.Normal;
                WindowState = WindowState.Normal;
            }

            // A zero ActualWidth or ActualHeight, as a window not yet laid out reports, would give
            // an empty dialog, so a standard window layout is applied instead.
            if (Width == 0 || Height == 0)
            {
                WindowStatusUtility.SetStandardWindow(this);
            }

            // The control is used as a UserControl and fills the single cell of MainGrid.
            var userControl = control as UserControl;
            Grid.SetRow(userControl, 0);
            Grid.SetColumn(userControl, 0);

            userControl.HorizontalAlignment = HorizontalAlignment.Stretch;
            userControl.VerticalAlignment = VerticalAlignment.Stretch;

            // A WPF element can have only one parent, so the control is taken off its previous
            // panel first; this clears every child of that panel, not only this control.
            if (userControl.Parent != null && userControl.Parent is Panel)
                ((Panel)userControl.Parent).Children.Clear();
            MainGrid.Children.Add(userControl);
            // Loaded runs SetupControl, which attaches the mirroring handlers after _parentWindow
            // has been set above.
            Loaded += RHDialog_Loaded;
            HeaderTemplate = mainWindow.HeaderTemplate;
            Header = mainWindow.Header;
            // The icon is set both as the RadWindow's Icon content and on the native window
            // through RadWindowInteropHelper.
            BitmapFrame image =
                BitmapFrame.Create(new Uri("pack://application:,,,/MELDADEX_Pos_Icon.ico", UriKind.RelativeOrAbsolute));
            Image wpfImage = new Image();
            wpfImage.Source = image;
            Icon = wpfImage;
            RadWindowInteropHelper.SetIcon(this, image);
            // The dialog shares the parent's DataContext, while ViewModelType records the type of
            // the hosted control's own DataContext.
            DataContext = mainWindow.DataContext;
            ViewModelType = userControl.DataContext.GetType();
            return mainWindow;
        }
    }
}
