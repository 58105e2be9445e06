/*
 * Loads one HQ user into the detail view and saves the view's edits back to that user.
 * InitializeAsync must run first: it fills the shared user field, either as a new model or from
 * the database, and shows the decrypted password and BackOffice role list.
 * TrySaveOrGetErrorMessageAsync copies the view into user and validates it, returning the first
 * error message. It then encrypts the password, inserts or updates the user, writes a password
 * history row and the role in one transaction, and reselects the saved row in the parent grid.
 * ValidateAdminPrivileges checks for an admin role or the admin privilege bit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;
using MELDADEX.Framework.Structural.Models;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Models;
using CentralResource = MELDADEX.APP.Resources.CentralResource;
using CryptographerModel = MELDADEX.Central.Models.Cryptographer.Cryptographer;
using RMAppResource = MELDADEX.APP.Resources.AppResource;
using ServiceFactory = MELDADEX.Central.Manager.IoC.ServiceFactory;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    ///  Detail controller for the list screen in Security functionality
    /// </summary>
    public class HQUsersDetailController : BaseDetailController<DetailContext>,
        IParentGridManipulator
    {
        /// <summary>
        /// Bit position that ValidateAdminPrivileges tests in a UserPrivileges value; for example
        /// 64 gives (64 &gt;&gt; 6) &amp; 1 = 1, while 63 gives 0.
        /// </summary>
        public const int AdminPrivilegesIndex = 6;
        private IHQUserDetailViewModel _view;
        private readonly IDataProvider _data;

        private readonly IHQUserQueries _queries;
        private readonly IHQUserCommand _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly ICentralUserRolesQueries _userRoleQueries;
        private readonly ICentralUserRolesCommand _userRoleCommands;
        private readonly ICentralConfigurationHolder _centralConfiguration;
        /// <summary>
        /// User being edited, shared by every method; it is null until InitializeAsync runs, and
        /// after an insert it is replaced by the model the command returns.
        /// </summary>
        private HQUserModel user;

        public HQUsersDetailController(
            IDataProvider data,
            IHQUserQueries queries,
            ICentralUserRolesQueries userRolesQueries,
            ICentralUserRolesCommand userRolesCommand,
            IHQUserCommand commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator,
            ICentralConfigurationHolder centralConfiguration)
        {
            _data = data;
            _queries = queries;
            _userRoleQueries = userRolesQueries;
            _userRoleCommands = userRolesCommand;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _centralConfiguration = centralConfiguration;

        }
        #region InitializeAsync

        /// <summary>
        ///  Initializes Controller
        /// </summary>
        /// <param name="view"></param>
        /// <param name="context"></param>
        public async Task InitializeAsync(
            IHQUserDetailViewModel view,
            DetailContext context)
        {
            _view = view;
            SetContext(context);
            UserRoleModel userRoleModel;
            if (context.IsNew)
            {
                // A new user gets only a SyncGuid; its ID stays 0, which makes the save path
                // insert rather than update.
                user = new HQUserModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
                };
            }
            else
            {
                // Selects the grid row before loading so the grid and the detail form point at the
                // same record.
                GridController.SelectRecordWithID(context.ID);
                user = await _queries.GetModelByIdAsync(context.ID);
                // Only the BackOffice role is read, and its ID is copied onto the model so the
                // view's role selector starts on it.
                userRoleModel = await _userRoleQueries.GetUserRoleByUserIdAsync(user.ID, PrivilegesType.BackOffice);
                user.UserRoleID = userRoleModel.ID;
            }
            _view.Account = user.Account;
            _view.Name = user.UserName;
            // The view holds the plain password; the save path encrypts it again before writing.
            _view.Password = CryptographerModel.Decrypt(user.Password);
            _view.Email = user.EmailAddress;
            _view.UserPrivileges = user.UserPrivileges;
            _view.UserRoles = await _userRoleQueries.GetUserRolesAsync(PrivilegesType.BackOffice);
            _view.UserRoleID = user.UserRoleID;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure's message is returned; null means
        /// every check passed. Required-field checks come before length checks, so a blank Account
        /// reports "blank" rather than a length error.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrWhiteSpace(user.Account))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, RMAppResource.LBL_USER_ID);
            }
            if (string.IsNullOrWhiteSpace(user.UserName))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, RMAppResource.MSG_LOGIN_NAME);
            }
            // Count() on a string counts its characters, so a 31-character Account fails here; the
            // ?. leaves null values to the checks above.
            if (user.Account?.Count() > 30)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, RMAppResource.FRM_SELECT_NAME, "30");
            }
            if (user.UserName?.Count() > 50)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, RMAppResource.MSG_LOGIN_NAME, "50");
            }
            string reason = string.Empty;
            // Returns the reason filled in by ValidatePassword, such as the 20-character limit or
            // a policy message.
            if (!ValidatePassword(user.ID, user.Password, out reason))
            {
                return reason;
            }
            if (user.EmailAddress?.Count() > 255)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, RMAppResource.LBL_EMAIL, "255");
            }
            // Side effect: a null email is stored as an empty string, so a validated user never
            // carries a null EmailAddress.
            if (user.EmailAddress == null)
            {
                user.EmailAddress = string.Empty;
            }
            // Uniqueness is checked against all users except this one, ignoring case, so "Admin"
            // clashes with "admin"; a new user has ID 0 and is compared with everyone.
            IEnumerable<HQUserModel> users = await _queries.GetModelsAsync();
            if (users.Any(o => o.ID != user.ID
                && string.Equals(o.Account, user.Account, StringComparison.OrdinalIgnoreCase)))
            {
                return string.Format(RMAppResource.MSG_NOT_UNIQUE, RMAppResource.LBL_USER_ID);
            }
            return null;
        }
        /// <summary>
        /// Returns false with a reason when the password is over 20 characters or fails the central
        /// password policy. A null or empty password only goes through the length check.
        /// </summary>
        private bool ValidatePassword(int hqUserID, string password, out string reason)
        {
            reason = string.Empty;
            if (password?.Count() > 20)
            {
                reason = string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, RMAppResource.COL_PASSWORD, "20");
                return false;
            }
            if (!string.IsNullOrEmpty(password))
            {
            
                // The policy is rebuilt from the central configuration on every call, with each
                // setting converted to a bool or a short.
                var complexityRequired = Convert.ToBoolean(_centralConfiguration.ConfigItemSettings.ComplexityRequired);
                var noOfUpperCase = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.NoOfUpperCase);
                var noOfNumeric = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.NoOfNumeric);
                var noOfSpecialChar = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.NoOfSpecialChar);
                var passwordLength = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.PasswordLength);
                var keepPasswordHistory = Convert.ToInt16(_centralConfiguration.ConfigItemSettings.KeepPasswordHistory);
            
                Configuration_PasswordPolicy policy = new Configuration_PasswordPolicy { NoOfUpperCase = noOfUpperCase, NoOfNumeric = noOfNumeric, NoOfSpecialChar = noOfSpecialChar, PasswordLength = passwordLength, KeepPasswordHistory = keepPasswordHistory, ComplexityRequired = complexityRequired };
                // A PasswordPolicyController is resolved on each call and marked as a central user
                // before it validates for this user ID; it also supplies the failure reason.
                var controller = ServiceFactory.Default.Resolve<PasswordPolicyController>();
                controller.IsCentralUser = true;
                if (!controller.ValidateForCentralUserByPasswordPolicy(hqUserID, password, policy, out reason))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region TrySaveOrGetError
        /// <summary>
        /// The password is copied as typed, so each save starts from plain text and is never
        /// encrypted twice, even after an earlier failed save.
        /// </summary>
        private void AssignCurrentItemFieldsFromView()
        {
            user.Account = _view.Account;
            user.UserName = _view.Name;
            user.Password = _view.Password;
            user.EmailAddress = _view.Email;
            user.UserPrivileges = _view.UserPrivileges;
            user.UserRoleID = _view.UserRoleID;
        }
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // Guards against saving before InitializeAsync has set user.
            if (user == null) { throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD); }
            // View values are copied before validation so the checks see the edited fields.
            AssignCurrentItemFieldsFromView();
            string validateResult = await ValidateOrGetErrorMessageAsync();
            if (validateResult != null)
            {
                return validateResult;
            }
            using (IMeldadexTransactionContext context =
                await _data.StartTransactionContextAsync())
            {
                try
                {
                    // From here user.Password holds the encrypted value, which the insert or
                    // update, the history row and the reselected grid data all use.
                    user.Password = CryptographerModel.Encrypt(user.Password);
                    // ID 0 means a new user; the inserted model returned by the command carries
                    // the new ID, which the history row and role update below need.
                    if (user.ID == 0)
                    {
                        user = await _commands.InsertModelAsync(context, user);
                    }
                    else
                    {
                        // PasswordChangedDate is refreshed on every update, whether or not the
                        // password changed.
                        user.PasswordChangedDate = DateTime.Now;
                        await _commands.UpdateModelAsync(context, user);
                    }
                    // The history row is written through a separate MELDADEXStoreEntityFramework
                    // built from the connection string, not through the transaction context.
                    var centralWrapper = new MELDADEXStoreEntityFramework(ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString());
                    centralWrapper.MELDADEXCentralUserPasswordHistoryService.Create(new MELDADEXCentralUserPasswordHistoryModel { HQUserID = user.ID, Password = user.Password, LastUpdated = DateTime.Now });
                    // Runs after the insert so that user.ID is the stored ID.
                    await _userRoleCommands.UpdateUserRole(context, user.ID, user.UserRoleID);
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // The error is attached to the transaction context and logged, then rethrown,
                    // so the grid refresh below is skipped.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            // After the commit the grid reloads, selects the saved user and gives this controller
            // the detail context for that row.
            await GridController.RefreshDataAsync();
            GridController.SelectRecordWithID(user.ID);
            SetFrom(GridController.GenerateDataContextForRowWithId(user.ID, false));
            return null;
        }
        #endregion TrySaveOrGetError

        public async Task RefreshDataAsync()
        {
            // Reloads the current record, passing this controller as the context.
            await InitializeAsync(_view, this);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return GridController.GenerateDataContextForRowWithId(rowId, _IsCopy);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
            GridController.SelectRecordWithID(currentRecordId);
        }

        #region InitializeByDataRowAsync
        /// <summary>
        /// An index outside GridRows leaves the controller unchanged and returns a completed task.
        /// Otherwise it records the row index, takes ID from the row's "ID" column and reloads
        /// through InitializeAsync.
        /// </summary>
        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= GridRows.Length)
            {
                return Task.FromResult(0);
            }
            DataRow r = GridRows[CurrentRowIndex = rowIndex];
            ID = (int)r["ID"];
            return InitializeAsync(_view, this);
        }
        #endregion InitializeByDataRowAsync

        #region Validate admin privileges

        /// <summary>
        /// Returns false when no users exist and true when the current user has an admin role.
        /// Otherwise, with no argument, it returns true if any other user has the admin bit; for
        /// example another user with privileges 64 gives true. With an argument, every pass tests
        /// that same value, so the result is just that value's admin bit.
        /// </summary>
        public async Task<bool> ValidateAdminPrivileges(int? currentUserPrivileges = null)
        {
            IEnumerable<HQUserModel> users = await _queries.GetModelsAsync();
            if (users.Count() < 1)
            {
                return false;
            }
            if ((await _userRoleQueries.ExistsAdminRoleAsync(user.ID)))
            {
                return true;
            }
            int privilege = 0;
            foreach (HQUserModel u in users)
            {
                if (currentUserPrivileges == null && u.ID == user.ID)
                {
                    continue;
                }
                if (currentUserPrivileges != null)
                {
                    privilege = (int)currentUserPrivileges;
                }
                else
                {
                    privilege = u.UserPrivileges;
                }
                if (((privilege >> AdminPrivilegesIndex) & 1) == 1)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Validate admin privileges
    }
}
