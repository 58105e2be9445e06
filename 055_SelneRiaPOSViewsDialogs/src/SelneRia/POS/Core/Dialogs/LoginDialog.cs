namespace SelneRia.POS.Core.Dialogs
{
    #region using

    using System;
    using System.ComponentModel.Composition;
    using System.Security.Cryptography;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Telerik.Windows.Controls;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using SelneRia.POS.Core.Shared.Contracts.Views;
    using SelneRia.POS.Core.Shared.MetaData;

    using SelneRia.POS.Views.Dialogs.ViewModels;

    #endregion using

    [Export(typeof(ILoginDialogView))]
    [ExtensionMetadata("LoginDialog", "LoginDialog", "SelneRia", "1FEF1B36-9E96-4411-BAF4-319F2E5A4F00")]
    public class LoginDialog : BaseRHControl, ILoginDialogView, IComponentConnector
    {
        private IInputElement currentlyFocusedControl;

        private bool _contentLoaded;

        #region Controls

        internal Telerik.Windows.Controls.Label lblLoginTitle;
        internal Telerik.Windows.Controls.Label lblNewLoginTitle;
        internal Telerik.Windows.Controls.Label lblChangePasswordTitle;
        internal Telerik.Windows.Controls.Label lblNormalLoginUserID;
        internal TextBox txtNormalLoginUserID;
        internal Telerik.Windows.Controls.Label lblNormalLoginPassword;
        internal PasswordBox txtNormalLoginPassword;
        internal Telerik.Windows.Controls.Label lblNormalLoginErroMessage;
        internal RadButton btnLoginOK;
        internal RadButton btnLoginCancelButton;
        internal Telerik.Windows.Controls.Label lblNewLoginUserID;
        internal TextBox txtNewUserName;
        internal Telerik.Windows.Controls.Label lblNewLoginPassword;
        internal PasswordBox txtNewUserPassword;
        internal Telerik.Windows.Controls.Label lblNewLoginConfirmPassword;
        internal PasswordBox txtNewUserConfirmPassword;
        internal Telerik.Windows.Controls.Label lblNewLoginErrorMessage;
        internal RadButton btnNewUserOK;
        internal RadButton btnNewUserCancel;
        internal Telerik.Windows.Controls.Label lblChangePasswordUserID;
        internal TextBox txtChangePasswordUserName;
        internal Telerik.Windows.Controls.Label lblChangePasswordOldPassword;
        internal PasswordBox txtChangePasswordOldPassword;
        internal Telerik.Windows.Controls.Label lblChangePasswordNewPassword;
        internal PasswordBox txtChangePasswordNewPassword;
        internal Telerik.Windows.Controls.Label lblChangePasswordConfirmPassword;
        internal PasswordBox txtChangePasswordConfirmPassword;
        internal StackPanel lblChangePasswordErrorMessage;
        internal RadButton btnChangePasswordOK;
        internal RadButton btnChangePasswordCancel;

        #endregion Controls

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginDialog"/> class.
        /// </summary>
        public LoginDialog()
        {
            this.InitializeComponent();

            this.NewUserPassword = this.txtNewUserPassword;
            this.LoginPassword = this.txtNormalLoginPassword;
            this.LoginUserID = this.txtNormalLoginUserID;
            this.ChangePasswordOldPassword = this.txtChangePasswordOldPassword;
            this.ChangePasswordNewPassword = this.txtChangePasswordNewPassword;
        }

        #endregion Constructors

        #region ILoginDialogView implementation

        /// <summary>
        /// Gets the new user password.
        /// </summary>
        /// <value>
        /// The new user password.
        /// </value>
        public IInputElement NewUserPassword { get; set; }

        /// <summary>
        /// Gets the change password old password.
        /// </summary>
        /// <value>
        /// The change password old password.
        /// </value>
        public IInputElement ChangePasswordOldPassword { get; set; }

        /// <summary>
        /// Gets the login password.
        /// </summary>
        /// <value>
        /// The login password.
        /// </value>
        public IInputElement LoginPassword { get; set; }

        /// <summary>
        /// Gets the login user ID.
        /// </summary>
        /// <value>
        /// The login user ID.
        /// </value>
        public IInputElement LoginUserID { get; set; }

        /// <summary>
        /// Gets the change password new password.
        /// </summary>
        /// <value>
        /// The change password new password.
        /// </value>
        public IInputElement ChangePasswordNewPassword { get; set; }

        #endregion ILoginDialogView implementation

        #region BaseRHControl implementation

        /// <summary>
        /// Setups the control.
        /// </summary>
        protected override void SetupControl()
        {
            base.SetupControl();
            this.FocusOnUserNameInput();
        }

        /// <summary>
        /// Handles add event handlers
        /// </summary>
        protected override void OnAddEventHandlers()
        {
            base.OnAddEventHandlers();
            this.IsVisibleChanged += this.LoginDialog_IsVisibleChanged;
            this.PreviewKeyDown += LoginDialog_PreviewKeyDown;

            // Retrieve the Window
            RadWindow window = RadWindow.GetParentRadWindow(this);

            if (window != null)
            {
                window.PreviewKeyDown += this.Window_PreviewKeyDown;
                window.PreviewLostKeyboardFocus += this.LoginDialog_PreviewLostKeyboardFocus;
            }
        }

        /// <summary>
        /// Handles remove event handlers
        /// </summary>
        protected override void OnRemoveEventHandlers()
        {
            base.OnRemoveEventHandlers();
            this.IsVisibleChanged -= this.LoginDialog_IsVisibleChanged;
            this.PreviewKeyDown -= LoginDialog_PreviewKeyDown;

            RadWindow window = RadWindow.GetParentRadWindow(this);

            if (window != null)
            {
                window.PreviewKeyDown -= this.Window_PreviewKeyDown;
                window.PreviewLostKeyboardFocus -= this.LoginDialog_PreviewLostKeyboardFocus;
            }
        }


        /// <summary>
        /// Create the view model
        /// </summary>
        /// <returns>LoginDialog view model</returns>
        protected override RHDialogViewModelBase OnCreateViewModel()
        {
            return new LoginDialogViewModel();
        }

        #endregion BaseRHControl implementation

        /// <summary>
        /// performs required  setup 
        /// </summary>
        /// <param name="argument">InitRHDialogArgument</param>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            this.FocusOnUserNameInput();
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
        /// <summary>
        /// Handle IsVisibleChanged of the LoginDialog.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">DependencyPropertyChangedEventArgs instance containing the event data</param>
        void LoginDialog_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                FocusOnUserNameInput();
            }
        }

        /// <summary>
        /// Handle PreviewLostKeyboardFocus event for Login Dialog.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">KeyboardFocusChangedEventArgs instance containing the event data</param>
        private void LoginDialog_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (e.NewFocus is TextBox || e.NewFocus is PasswordBox)
            {
                this.currentlyFocusedControl = e.NewFocus as IInputElement;
            }
        }

        /// <summary>
        /// Handle PreviewKeyDown for Login Dialog.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">KeyEventArgs instance containing the event data</param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Make sure that the focus is always being set on textbox when the login dialog is being focused.
            if (this.IsVisible && this.currentlyFocusedControl != null)
            {
                Keyboard.Focus(this.currentlyFocusedControl);
            }
        }

        /// <summary>
        /// Using to set the initial focus in TextBox for normal login.
        /// </summary>
        private void FocusOnUserNameInput()
        {
            if (this.txtNormalLoginUserID != null)
            {
                this.Focus();
                FocusManager.SetFocusedElement(this, this.txtNormalLoginUserID);
                this.txtNormalLoginUserID.Focus();
                Keyboard.Focus(this.txtNormalLoginUserID);

                this.currentlyFocusedControl = this.txtNormalLoginUserID;
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the UserNameTextBox control.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">KeyEventArgs instance containing the event data</param>
        private void UserNameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.txtNormalLoginPassword.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the PasswordTextBox control.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">KeyEventArgs instance containing the event data</param>
        private void PasswordTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Enter)
            {
                this.txtNormalLoginPassword.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Enter)
            {
                LoginDialogViewModel loginViewModel = this.DataContext as LoginDialogViewModel;
                loginViewModel.LoginCommand.Execute(null);
                e.Handled = true;
            }
        }

        #region IComponentConnector implementation

        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri("/SelneRia.POS.Views.Dialogs;component/views/logindialog.xaml", System.UriKind.Relative);

#pragma warning disable 1634, 1691
            System.Windows.Application.LoadComponent(this, resourceLocator);
#pragma warning restore 1634, 1691
        }

        /// <summary>
        /// Connect
        /// </summary>
        /// <param name="connectionId">connection id</param>
        /// <param name="target">target</param>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.lblLoginTitle = (Telerik.Windows.Controls.Label)target;
                    return;
                case 2:
                    this.lblNewLoginTitle = (Telerik.Windows.Controls.Label)target;
                    return;
                case 3:
                    this.lblChangePasswordTitle = (Telerik.Windows.Controls.Label)target;
                    return;
                case 4:
                    this.lblNormalLoginUserID = (Telerik.Windows.Controls.Label)target;
                    return;
                case 5:
                    this.txtNormalLoginUserID = (TextBox)target;
                    this.txtNormalLoginUserID.KeyDown += this.UserNameTextBox_KeyDown;
                    return;
                case 6:
                    this.lblNormalLoginPassword = (Telerik.Windows.Controls.Label)target;
                    return;
                case 7:
                    this.txtNormalLoginPassword = (PasswordBox)target;
                    this.txtNormalLoginPassword.KeyDown += this.PasswordTextBox_KeyDown;
                    return;
                case 8:
                    this.lblNormalLoginErroMessage = (Telerik.Windows.Controls.Label)target;
                    return;
                case 9:
                    this.btnLoginOK = (RadButton)target;
                    return;
                case 10:
                    this.btnLoginCancelButton = (RadButton)target;
                    return;
                case 11:
                    this.lblNewLoginUserID = (Telerik.Windows.Controls.Label)target;
                    return;
                case 12:
                    this.txtNewUserName = (TextBox)target;
                    return;
                case 13:
                    this.lblNewLoginPassword = (Telerik.Windows.Controls.Label)target;
                    return;
                case 14:
                    this.txtNewUserPassword = (PasswordBox)target;
                    return;
                case 15:
                    this.lblNewLoginConfirmPassword = (Telerik.Windows.Controls.Label)target;
                    return;
                case 16:
                    this.txtNewUserConfirmPassword = (PasswordBox)target;
                    return;
                case 17:
                    this.lblNewLoginErrorMessage = (Telerik.Windows.Controls.Label)target;
                    return;
                case 18:
                    this.btnNewUserOK = (RadButton)target;
                    return;
                case 19:
                    this.btnNewUserCancel = (RadButton)target;
                    return;
                case 20:
                    this.lblChangePasswordUserID = (Telerik.Windows.Controls.Label)target;
                    return;
                case 21:
                    this.txtChangePasswordUserName = (TextBox)target;
                    return;
                case 22:
                    this.lblChangePasswordOldPassword = (Telerik.Windows.Controls.Label)target;
                    return;
                case 23:
                    this.txtChangePasswordOldPassword = (PasswordBox)target;
                    return;
                case 24:
                    this.lblChangePasswordNewPassword = (Telerik.Windows.Controls.Label)target;
                    return;
                case 25:
                    this.txtChangePasswordNewPassword = (PasswordBox)target;
                    return;
                case 26:
                    this.lblChangePasswordConfirmPassword = (Telerik.Windows.Controls.Label)target;
                    return;
                case 27:
                    this.txtChangePasswordConfirmPassword = (PasswordBox)target;
                    return;
                case 28:
                    this.lblChangePasswordErrorMessage = (StackPanel)target;
                    return;
                case 29:
                    this.btnChangePasswordOK = (RadButton)target;
                    return;
                case 30:
                    this.btnChangePasswordCancel = (RadButton)target;
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion IComponentConnector implementation
    }
}
