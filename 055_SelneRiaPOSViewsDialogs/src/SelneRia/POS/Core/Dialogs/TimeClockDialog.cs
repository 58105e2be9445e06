namespace SelneRia.POS.Core.Dialogs
{
    #region using

    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;

    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.Services;
    using SelneRia.POS.Core.Shared.MetaData;
    using SelneRia.POS.Views.Dialogs.ViewModels;

    using SelneRia.POS.Core.Shared.BaseClasses;
    using Telerik.Windows.Controls;

    #endregion using

    [Export(typeof(ITimeClockView))]
    [ExtensionMetadata("TimeClockDialog", "LoginDialog", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00")]
    public class TimeClockDialog : BaseRHControl, ITimeClockView, IComponentConnector
    {
        #region private members

        private TimeClockViewModel _TimeClockViewModel;

        private IInputElement currentlyFocusedControl;

        private bool _contentLoaded;

        #endregion private members

        #region controls

        internal Telerik.Windows.Controls.Label lblLoginTitle;
        internal Telerik.Windows.Controls.Label lblNormalLoginUserID;
        internal System.Windows.Controls.TextBox txtNormalLoginUserID;
        internal Telerik.Windows.Controls.Label lblNormalLoginPassword;
        internal System.Windows.Controls.PasswordBox txtNormalLoginPassword;
        internal Telerik.Windows.Controls.Label lblNormalLoginErroMessage;
        internal RadButton btnLoginOK;
        internal RadButton btnLoginCancelButton;
        internal RadButton btnNewUserCancel;

        #endregion controls

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeClockDialog"/> class.
        /// </summary>
        public TimeClockDialog()
        {
            this.InitializeComponent();

            var servicePrvoder = ServiceProvider.Instance;
            if (!servicePrvoder.IsRegistered(typeof(ITimeClockView)))
            {
                servicePrvoder.RegisterService(typeof(ITimeClockView), this);
            }

            this.IsVisibleChanged += this.LoginDialog_IsVisibleChanged;
            this.PreviewKeyDown += LoginDialog_PreviewKeyDown;
        }

        private void LoginDialog_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
            {
                if (Keyboard.IsKeyDown(Key.F4))
                {
                    e.Handled = true;
                }
            }
        }
        void LoginDialog_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                FocusOnUserNameInput();
            }
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            FocusOnUserNameInput();

            var window = (UIElement)RadWindow.GetParentRadWindow(this);

            window.PreviewKeyDown += _window_PreviewKeyDown;
            window.PreviewLostKeyboardFocus += LoginDialog_PreviewLostKeyboardFocus;
        }

        /// <summary>
        /// Using to set the initial foucs in TextBox for normal login.
        /// </summary>
        private void FocusOnUserNameInput()
        {
            if (txtNormalLoginUserID != null)
            {
                this.Focus();
                FocusManager.SetFocusedElement(this, txtNormalLoginUserID);
                txtNormalLoginUserID.Focus();
                Keyboard.Focus(txtNormalLoginUserID);

                this.currentlyFocusedControl = txtNormalLoginUserID;
            }
        }

        private void LoginDialog_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus is TextBox || e.NewFocus is PasswordBox)
            {
                this.currentlyFocusedControl = e.NewFocus as IInputElement;
            }
        }

        void _window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Make sure that the focus is always being set on textbox when the login dialog is being focused.
            if (this.IsVisible && this.currentlyFocusedControl != null)
            {
                Keyboard.Focus(this.currentlyFocusedControl);
            }
        }

        #region BaseRHControl methods

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            FocusOnUserNameInput();
        }

        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new TimeClockViewModel();
        }

        #endregion BaseRHControl methods

        #endregion constructors

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri("/SelneRia.POS.Views.Dialogs;component/views/timeclockdialog.xaml", System.UriKind.Relative);

#pragma warning disable 1634, 1691
            System.Windows.Application.LoadComponent(this, resourceLocator);
#pragma warning restore 1634, 1691
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((TimeClockDialog)target).Loaded += this.RadWindow_Loaded;
                    return;
                case 2:
                    this.lblLoginTitle = (Telerik.Windows.Controls.Label)target;
                    return;
                case 3:
                    this.lblNormalLoginUserID = (Telerik.Windows.Controls.Label)target;
                    return;
                case 4:
                    this.txtNormalLoginUserID = (System.Windows.Controls.TextBox)target;
                    return;
                case 5:
                    this.lblNormalLoginPassword = (Telerik.Windows.Controls.Label)target;
                    return;
                case 6:
                    this.txtNormalLoginPassword = (System.Windows.Controls.PasswordBox)target;
                    return;
                case 7:
                    this.lblNormalLoginErroMessage = (Telerik.Windows.Controls.Label)target;
                    return;
                case 8:
                    this.btnLoginOK = (RadButton)target;
                    return;
                case 9:
                    this.btnLoginCancelButton = (RadButton)target;
                    return;
                case 10:
                    this.btnNewUserCancel = (RadButton)target;
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
