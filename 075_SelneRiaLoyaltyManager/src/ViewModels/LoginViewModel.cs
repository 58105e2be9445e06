/*
 * Runs the login dialog for either the central or the store loyalty program, chosen by a
 * constructor flag that also picks the title. On login it builds a named mutex from the title,
 * database name and user name. If that mutex already exists, it alerts and closes the dialog with
 * a false result. Otherwise it runs three validations through the service-resolved
 * LoyaltyTransactionModel. On success it closes the dialog with a true result and creates an owned
 * mutex under that name. Every deliberate close sets CloseViewConfirm, so PreviewClosed forces a
 * false result only on other closes.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Transactions;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Core = SelneRia.Loyalty.BusinessLogic.BusinessLogic;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class LoginViewModel : EditorDialogViewModelBase<LoginModel>
    {
        #region Propertys

        private enum UserLoginMode
        {
            NewUserLogin = 0,
            NormalLogin = 1,
            ChangePassword = 2,
            WrongUserId = 3,
        }

        /// <summary>
        /// Fixed at construction. It selects the title and which settings class supplies the
        /// database name used in the mutex name.
        /// </summary>
        bool isCentral;

        private string loyaltyTitle;

        private string appVersion;

        private string password = "";

        private string userName;

        private ICommand loginCommand;

        private ICommand cancelCommand;

        private IConfiguration configuration;

        private LoyaltyTransactionModel transactionModel;

        public LoyaltyTransactionModel TransactionModel
        {
            get
            {
                // Resolved lazily and cached. If the type is not registered, this throws;
                // ValidateLogin rethrows it, and ExecuteLoginCommand's catch shows the message
                // while the dialog stays open.
                if (transactionModel == null)
                {
                    if (ModelHelper.ServiceProvider.IsRegistered(typeof(LoyaltyTransactionModel)))
                    {
                        transactionModel = ModelHelper.ServiceProvider.GetService(typeof(LoyaltyTransactionModel)) as LoyaltyTransactionModel;
                    }
                    else
                    {
                        throw new Exception("The LoyaltyTransactionModel have not registered yet.");
                    }
                }

                return transactionModel;
            }
        }

        /// <summary>
        /// Set true by every path that closes the dialog on purpose, so PreviewClosed leaves those
        /// results alone.
        /// </summary>
        public bool CloseViewConfirm { get; set; }

        public string LoyaltyTitle
        {
            get
            {
                return this.loyaltyTitle;
            }
            set
            {
                if (this.loyaltyTitle != value)
                {
                    this.loyaltyTitle = value;
                    OnPropertyChanged("LoyaltyTitle");
                }
            }
        }

        public string AppVersion
        {
            get
            {
                return this.appVersion;
            }
            set
            {
                if (this.appVersion != value)
                {
                    this.appVersion = value;
                    OnPropertyChanged("AppVersion");
                }
            }
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                // Null and unchanged assignments are ignored, so a bound box can set an empty
                // string but never null back.
                if (null != value && value != userName)
                {
                    userName = value;
                    OnPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// Unlike UserName, this raises a change on every assignment, even an unchanged value.
        /// </summary>
        public string Password { get { return password; } set { password = value; OnPropertyChanged("Password"); } }

        public ICommand LoginCommand
        {
            get
            {
                if (loginCommand == null)
                {
                    loginCommand = new DelegateCommand(this.ExecuteLoginCommand);
                }
                return loginCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new DelegateCommand(this.ExecuteCancelCommand);
                }
                return cancelCommand;
            }
        }

        private string _loginErrorMessage;
        public string LoginErrorMessage
        {
            get { return _loginErrorMessage; }
            set
            {
                _loginErrorMessage = value;
                OnPropertyChanged("LoginErrorMessage");
            }
        }

        private bool _hasLoginErrorMessage;
        public bool HasLoginErrorMessage
        {
            get
            {
                return this._hasLoginErrorMessage;
            }
            set
            {
                this._hasLoginErrorMessage = value;
                OnPropertyChanged("HasLoginErrorMessage");
            }
        }

        #endregion

        #region Constructors

        public LoginViewModel(bool isCentral)
            :
            this(new LoginView(), isCentral)
        {

        }

        /// <summary>
        /// Created owned only after a successful validation. Its name is what CheckExistInstance
        /// looks for on the next login by the same user and database.
        /// </summary>
        public Mutex mutex;

        public LoginViewModel(LoginView view, bool isCentral)
            :
            base(view)
        {
            this.isCentral = isCentral;
            if (isCentral)
            {
                LoyaltyTitle = Strings.TITLE_LOYALTY_CENTRAL;
            }
            else
            {
                LoyaltyTitle = Strings.TITLE_LOYALTY_STORE;
            }
            // Uses the entry assembly, the running executable, rather than the assembly this class
            // lives in.
            AppVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            this.CloseViewConfirm = false;
            configuration = Core.Instance.Configuration;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Returns true only when OpenExisting finds the named mutex. Any exception, whether not
        /// found or access refused, counts as no running instance.
        /// </summary>
        private bool CheckExistInstance(string mutexName)
        {
            try
            {
                Mutex.OpenExisting(mutexName);
            }
            catch
            {
                return false;
            }
            return true;
        }

        private void ExecuteLoginCommand()
        {
            try
            {
                // For example, with user "u1" and database "D", the name becomes the program title
                // followed by "_D_u1". The same user on another database gets a different name.
                string mutexName = string.Empty;
                if (isCentral)
                {
                    mutexName = Strings.TITLE_LOYALTY_CENTRAL + "_" + CentralRHSettings.DatabaseName + "_" + UserName;
                }
                else
                {
                    mutexName = Strings.TITLE_LOYALTY_STORE + "_" + RHSettingsBase.DatabaseName + "_" + UserName;
                }
                // ValidateLogin already closes the dialog on success before the mutex is created
                // here.
                if (!CheckExistInstance(mutexName))
                {
                    if (ValidateLogin())
                    {
                        mutex = new Mutex(true, mutexName);
                    }
                }
                else
                {
                    if (isCentral)
                    {
                        MessageHelper.Alert("This User is already running Loyalty Central, cannot run another instance.", Strings.MESSAGE_ERROR_TITLE);
                    }
                    else
                    {
                        MessageHelper.Alert("This User is already running Loyalty Store, cannot run another instance.", Strings.MESSAGE_ERROR_TITLE);
                    }
                    // Both dialog results and CloseViewConfirm are set so PreviewClosed does not
                    // overwrite them.
                    this.Dialog.DialogResult = false;
                    this.DialogResult = false;
                    this.CloseViewConfirm = true;
                    this.Deactive();                   
                }
            }
            catch (Exception ex)
            {
                MessageHelper.Alert(ex.Message);
            }       
        }

        /// <summary>
        /// Runs three checks in order: the login itself, the password, then permission to access
        /// the loyalty program. A null error message means a check passed. Each failure alerts,
        /// refocuses the user ID box and returns false with the dialog left open.
        /// </summary>
        private bool ValidateLogin()
        {
            try
            {
                string validateErrorMsg = TransactionModel.ValidateLoginOrGetErrorMessage(UserName, Password);

                if (validateErrorMsg != null)
                {
                    MessageHelper.Alert(validateErrorMsg, Strings.MESSAGE_ERROR_TITLE);
                    FocusTxtUserID();
                    return false;
                }

                validateErrorMsg = TransactionModel.ValidateLoginPassOrGetErrorMessage(UserName, Password);
                if (validateErrorMsg != null)
                {
                    MessageHelper.Alert(validateErrorMsg, Strings.MESSAGE_ERROR_TITLE);
                    FocusTxtUserID();
                    return false;
                }

                if (!TransactionModel.CheckAllowedToAccessTheLoyaltyProgramByUserID(UserName))
                {
                    MessageHelper.Alert(Strings.MESSAGE_DO_NOT_ALLOW_TO_ACCESS_THE_LOYALTY_PROGRAM, Strings.MESSAGE_ERROR_TITLE);
                    FocusTxtUserID();
                    return false;
                }

                // The success path closes the dialog with a true result; the caller then takes the
                // mutex.
                this.Dialog.DialogResult = true;
                this.DialogResult = true;
                this.CloseViewConfirm = true;
                this.Deactive();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ClearPassword()
        {
            Password = string.Empty;
        }

        private void ExecuteCancelCommand()
        {
            this.Dialog.DialogResult = false;
            this.DialogResult = false;
            this.CloseViewConfirm = true;
            this.Deactive();
        }

        /// <summary>
        /// Sets the message and the visibility flag together so the bound error area appears.
        /// </summary>
        private void ShowErrorMessage(string msg)
        {
            LoginErrorMessage = msg;
            HasLoginErrorMessage = true;
        }

        /// <summary>
        /// Reverses ShowErrorMessage by clearing the text and hiding the flag.
        /// </summary>
        private void ClearPasswordError()
        {
            LoginErrorMessage = "";
            HasLoginErrorMessage = false;
        }

        /// <summary>
        /// Expects the dialog to be a LoginView, since it reaches its txtNormalLoginUserID box
        /// directly.
        /// </summary>
        private void FocusTxtUserID()
        {
            if (this.Dialog != null)
            {
                Keyboard.Focus((this.Dialog as LoginView).txtNormalLoginUserID);
            }
        }

        /// <summary>
        /// There is no await, so the body runs synchronously on the caller's thread. ReleaseMutex
        /// requires that thread to own the mutex. The handle is released before it is closed and
        /// disposed.
        /// </summary>
        private async Task CloseMutex()
        {
            mutex.ReleaseMutex();
            mutex.Close();
            mutex.Dispose();
        }

        /// <summary>
        /// Handles a close that no command confirmed, such as the window's own close button, by
        /// forcing a false result.
        /// </summary>
        public void PreviewClosed()
        {
            if (!this.CloseViewConfirm)
            {
                this.Dialog.DialogResult = false;
                this.DialogResult = false;
            }
        }
        #endregion
    }
}
