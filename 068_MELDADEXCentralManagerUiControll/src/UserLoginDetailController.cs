/*
 * Handles login for a central user: it loads the user by account name, puts that user and the
 * central configuration on a view model, and checks what the user types against them. A typical
 * flow is InitializeAsync first, then the Validate methods, then the update methods that save a
 * new password or failed attempt counts. The stored password is decrypted when loaded and compared
 * as plain text. A new password is encrypted before it is written, and a history row is added
 * after the update. Database updates run inside a transaction context from the data provider,
 * which is ended only after the command succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using MELDADEX.APP.Core.Shared;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.Central.Models.Security;
using MELDADEX.APP.Resources;
using MELDADEX.Framework.Factories;
using MELDADEX.Framework.Structural.Models;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Models.Configuration;

namespace MELDADEX.Central.Manager.UiControllers
{

    /// <summary>
    /// Holds one view and one loaded user at a time, so it works for one login flow at a time. The
    /// methods that take a view replace _view, and ValidateCurrentPassword reads whichever view was
    /// set last.
    /// </summary>
    public class UserLoginDetailController
    {
        /// <summary>
        /// Queries and Commands to be used.
        /// </summary>
        private IDataProvider _data;
        /// <summary>
        /// Used to read users by account name, read the central configuration and insert the
        /// default user.
        /// </summary>
        private IUserLoginQueries _queries;
        private ICentralConfigurationQueries _centralConfigurationQueries;
        /// <summary>
        /// Every command call receives a transaction context opened on _data.
        /// </summary>
        private IUserLoginCommand _commands;

        /// <summary>
        /// Logger to be used.
        /// </summary>
        private IMeldadexLogger _logger;

        /// <summary>
        /// SyncGuidGenerator to be used.
        /// </summary>
        private ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// InstanceManager
        /// </summary>
        private readonly IInstanceManager _instanceMgr;

        /// <summary>
        /// User login detail view to be used.
        /// </summary>
        private ICentralUserModel _view;

        /// <summary>
        /// Set by InitializeCentralUser with the password already decrypted, and reassigned from
        /// the view's CentralUser by the Validate methods that take a view.
        /// </summary>
        private HQUserModel _centralUsers;

        private IConfigurationModel _viewConfig;
        private List<ConfigurationModel> _configurationDetails;

        /// <summary>
        /// This parameter contains the common configuration details from the central configuration.
        /// </summary>
        private readonly ICentralConfigurationHolder _centralConfiguration;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data provider to be used.</param>
        /// <param name="queries">Queries to be used.</param>
        /// <param name="commands">Commands to be used.</param>
        /// <param name="logger">Logger to be used.</param>
        public UserLoginDetailController(IDataProvider data,
            IUserLoginQueries queries,
            IUserLoginCommand commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator,
            IInstanceManager instanceMgr,
            ICentralConfigurationHolder centralConfiguration,
            ICentralConfigurationQueries centralConfigurationQueries)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _instanceMgr = instanceMgr;
            _centralConfiguration = centralConfiguration;
            _centralConfigurationQueries = centralConfigurationQueries;
        }

        /// <summary>
        /// Initialize User Login Controller.
        /// </summary> 
        /// <param name="view">corresponding view to use.</param>
        public async Task InitializeAsync(ICentralUserModel view, string AccountName)
        {
            // _view must be set before InitializeCentralUser runs, because that method writes the
            // loaded user into _view.CentralUser.
            _view = view;

            // Throws when the account is not found, so the two configuration reads below do not
            // run.
            await InitializeCentralUser(AccountName);

            _view.configDetails = await _queries.GetCentralConfiguration();

            // ValidateCurrentPassword later reads this value to decide on password expiry.
            _view.CentralConfiguration = await _centralConfigurationQueries.ReadCentralConfigurationOptions();
        }

        /// <summary>
        /// Validate user input and get error message.
        /// </summary>
        /// <returns>error message.</returns>
        public async Task<string> ValidateOrGetErrorMessageAsync(NetworkCredential credential)
        {
            // Only the user name is checked, and the password is ignored here. A null or empty
            // name returns the login error, while null means valid. The credential itself must not
            // be null.
            if (string.IsNullOrEmpty(credential.UserName))
            {
                return AppResource.ERR_LOGIN_USER;
            }

            return null;
        }

        /// <summary>
        /// Validate New User Password and get error message.
        /// </summary>
        /// <returns>error message.</returns>
        public async Task<string> ValidateNewPassOrGetErrorMessageAsync(string Password, string NewPassword, ICentralUserModel view)
        {
            _view = view;

            _centralUsers = _view.CentralUser;
            

            // The blank check comes before the match check, so Equals is never called on null. For
            // example, ("", "") gives the blank message, and ("abc", "abD") gives the mismatch
            // message because string.Equals is ordinal and case-sensitive.
            if (string.IsNullOrEmpty(Password))
            {
                return AppResource.MSG_BLANK_NEWPASSWORD; ;
            }

            if (!Password.Equals(NewPassword))
            {
                return AppResource.MSG_CONFIRMPASS_MATCH; ;
            }
            return null;
        }

        public async Task UpdateNewPassword(HQUserModel LoginUser, string NewPassword)
        {
            
            // The caller's model is changed in place and now holds the encrypted value, unlike the
            // decrypted password that InitializeCentralUser places on the view.
            LoginUser.Password = Cryptographer.Encrypt(NewPassword);
            // If the command throws, EndTransactionAsync is skipped and the update is not ended by
            // this call.
            using (var context = await _data.StartTransactionContextAsync())
            {
                await _commands.UpdateWithNewPassword(context, LoginUser);
                await context.EndTransactionAsync();
            }
            // The history row is written through a separate store context after the transaction
            // has ended. It stores the encrypted password with local time, so a failure here
            // leaves the password update already saved.
            var _connectionString = ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString();
            var _storeFunctions = new MELDADEX.Store.Core.EntityFramework.MELDADEXStoreEntityFramework(_connectionString);
            _storeFunctions.MELDADEXCentralUserPasswordHistoryService.Create(new Store.Core.EntityFramework.Models.MELDADEXCentralUserPasswordHistoryModel { HQUserID = LoginUser.ID, Password = LoginUser.Password, LastUpdated = DateTime.Now });
        }

        /// <summary>
        /// Validates the instance wheter there are more than one instances logged in.
        /// </summary>
        public void ValidateUserLicense(int userId)
        {
            _instanceMgr.InitInstance(userId);
        }

        /// <summary>
        /// Prepares central user.
        /// </summary>
        public async Task PrepareCentralUserAsync()
        {
            // The query layer decides whether a default user is inserted and what it contains.
            await _queries.InsertDefaultUserAsync();
        }

        /// <summary>
        /// Validate User Password and get error message
        /// </summary>
        /// <returns>error message.</returns>
        public async Task<string> ValidateLoginPassOrGetErrorMessageAsync(string Password, ICentralUserModel view)
        {
            _view = view;

            _centralUsers = _view.CentralUser;

            // With no user on the view, this returns null and does not report an error.
            if (_centralUsers != null)
            {
                // Both passwords empty counts as a match. For example, a stored "" with an entered
                // "" returns null, and a stored "" with an entered "x" returns the error.
                if (!(String.IsNullOrEmpty(_centralUsers.Password) && String.IsNullOrEmpty(Password)))
                {
                    // The comparison is ordinal, so a stored "Abc" with an entered "abc" fails and
                    // returns the login error.
                    if (_centralUsers.Password == null || !_centralUsers.Password.Equals(Password, StringComparison.Ordinal))
                    {
                        return AppResource.ERR_LOGIN_USER;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Validate New User Password must be different from currenct password and get error message.
        /// </summary>
        /// <returns>error message.</returns>
        public async Task<string> ValidateDifferrentPassOrGetErrorMessageAsync(string NewPassword, ICentralUserModel view)
        {
            _view = view;

            _centralUsers = _view.CentralUser;

            if (_centralUsers != null)
            {
                // An empty new password also returns the same-as-old message. The comparison runs
                // against the decrypted current password from the view, using an ordinal
                // comparison.
                if (String.IsNullOrEmpty(NewPassword) || NewPassword.Equals((_centralUsers.Password), StringComparison.Ordinal))
                {
                    return AppResource.MSG_CANNOT_SAME_OLD_PASSWORD;
                }
            }
            return null;
        }

        /// <summary>
        /// Validate New User Password must be matching to the policy :
        /// 1.Checking the User entered Password for length of the password , Uppercase letter, Numeric and special letter number as per the pasword policy.
        /// 2.Checking the User entered Password for password Histroy.    
        /// </summary>
        /// <returns>error message.</returns>
        public async Task<string> ValidateForCentralUserByPasswordPolicy(int hqUserID, string password)
        {
            string errorMessage = string.Empty;
            // Count() is LINQ over the string's chars, so 21 UTF-16 chars is rejected before any
            // policy check. A null or empty password skips both branches and returns null.
            if (password != null && password.Count() > 20)
            {
                errorMessage = string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.COL_PASSWORD, "20"); //Password is limited to a maximum of 20 characters.
                return errorMessage;
            }
            else if (!string.IsNullOrEmpty(password))
            {
                // The policy is rebuilt from the central configuration settings on every call, so
                // a change in those settings applies to the next validation.
                bool complexityRequired = Convert.ToBoolean(_centralConfiguration.ConfigItemSettings.ComplexityRequired);
                short noOfUpperCase = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.NoOfUpperCase);
                short noOfNumeric = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.NoOfNumeric);
                short noOfSpecialChar = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.NoOfSpecialChar);
                short passwordLength = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.PasswordLength);
                short keepPasswordHistory = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.KeepPasswordHistory);
                Configuration_PasswordPolicy _centralPasswordPolicies = new Configuration_PasswordPolicy
                {
                    NoOfUpperCase = noOfUpperCase,
                    NoOfNumeric = noOfNumeric,
                    NoOfSpecialChar = noOfSpecialChar,
                    PasswordLength = passwordLength,
                    KeepPasswordHistory = keepPasswordHistory,
                    ComplexityRequired = complexityRequired
                };
                // A controller is resolved from the service factory on each call. IsCentralUser is
                // set on it before validation.
                PasswordPolicyController _controller = ServiceFactory.Default.Resolve<PasswordPolicyController>();
                _controller.IsCentralUser = true;

                // The out parameter replaces the initial empty string, so a failure returns the
                // policy controller's own message and a pass falls through to return null.
                if (!_controller.ValidateForCentralUserByPasswordPolicy(hqUserID, password, _centralPasswordPolicies, out errorMessage))
                    return errorMessage;

            }

            return null;
        }
        /// <summary>
        /// Update logon failure attempts
        /// </summary>
        public async Task UpdateFailedLogonAttempts(HQUserModel loginUser, int failedLogonAttempts)
        {
            // The count is set on the caller's model before saving, so the model shows the new
            // value even if the update throws.
            loginUser.FailedLogonAttempts = failedLogonAttempts;
            using (var context = await _data.StartTransactionContextAsync())
            {
                await _commands.UpdateFailedLogonAttempts(context, loginUser);
                await context.EndTransactionAsync();
            }
        }

        /// <summary>
        /// UpdateFailedLogonAttemptsAfterLockOutPeriod
        /// </summary>
        public async Task UpdateFailedLogonAttemptsAfterLockOutPeriod()
        {
            using (var context = await _data.StartTransactionContextAsync())
            {
                // No user is passed in; the command decides which rows to reset.
                await _commands.UpdateFailedLogonAttemptsAfterLockOutPeriod(context);
                await context.EndTransactionAsync();
            }
        }

        /// <summary>
        /// Initialize Central User.
        /// </summary>
        public async Task InitializeCentralUser(string accountName)
        {
            //Get central user details
            _centralUsers = await _queries.GetUserDetailsByAccountNameAsync(accountName);


            if (_centralUsers == null)
            {
                // An unknown account raises a general Exception carrying the same message that a
                // wrong password returns.
                throw new Exception(AppResource.ERR_LOGIN_USER);
            }
            else
            {
                // A null, empty or whitespace-only stored password becomes "", which
                // ValidateLoginPassOrGetErrorMessageAsync treats as no password. Any other value
                // is decrypted, and the plain text stays on the view's user.
                _centralUsers.Password = (string.IsNullOrWhiteSpace(_centralUsers.Password)) ? "" : Cryptographer.Decrypt(_centralUsers.Password);
                _view.CentralUser = _centralUsers;
            }
        }

        public async Task<string> ValidateCurrentPassword()
        {
            // Returns null when the configuration or user is missing, when the expiry check is
            // off, or when the user has no PasswordChangedDate.
            if (_view.CentralConfiguration!=null && _view.CentralConfiguration.PasswordExpireCheck && _view.CentralUser!=null)
            {
                if (_view.CentralUser.PasswordChangedDate.HasValue)
                {
                    Configuration_PasswordPolicy _centralPasswordPolicies = new Configuration_PasswordPolicy
                    {
                        PasswordExpireCheck = _view.CentralConfiguration.PasswordExpireCheck,
                        PasswordWillExpire = _view.CentralConfiguration.PasswordWillExpire,
                        ReminderPeriod = _view.CentralConfiguration.ReminderPeriod
                    };
                    // PasswordChangedDate is known to have a value here. The factory uses
                    // PasswordWillExpire and ReminderPeriod to decide whether a change is
                    // required.
                    if (PasswordPolicesFactory.CheckIfPasswordRequiresChange(_centralPasswordPolicies, Convert.ToDateTime(_view.CentralUser.PasswordChangedDate)))
                    {
                        // The message is formatted with the reminder period from the
                        // configuration.
                        return string.Format(AppResource.MSG_FORCETOCHANGEPASSWORD, _view.CentralConfiguration.ReminderPeriod);
                    }
                }
            }
            return null;
        }
    }
}
