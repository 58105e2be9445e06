/*
 * Loads one cashier into a detail editor, checks it and saves it. InitializeAsync must run first.
 * It reads the current configuration, which holds the password policy. It then either builds a new
 * cashier or loads an existing one with its StoreCloud role, and it decrypts the password for
 * editing. TrySaveOrGetErrorMessageAsync runs the checks, then writes the cashier, its role and a
 * password-history entry, refreshes the parent grid and points the context at the saved row. The
 * row-navigation members pass through to the grid controller held in the context.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Helpers;
using vm = MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.Central.Models.Security;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Framework.Structural.Models;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using ConfigurationModel = MELDADEX.Central.Models.Configuration.ConfigurationModel;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class CashiersDetailController : BaseDetailController<vm.DetailContext>, vm.IParentGridManipulator
    {
        /// <summary>
        /// Bit position tested in ValidateAdminPrivileges: (privileges &gt;&gt; 6) &amp; 1 reads
        /// the bit worth 64, so a value of 64 or 65 passes and 63 does not.
        /// </summary>
        public const int AdminPrivilegesIndex = 6;

        private vm.ICashierDetailViewModel _view;
        private readonly IDataProvider _data;
        private readonly ICashierQueries _queries;
        private readonly IConfigurationQueries _configurationQueries;
        private readonly ICashierCommand _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly ICentralUserRolesQueries _userRoleQueries;
        private readonly ICentralUserRolesCommand _userRoleCommands;
        private readonly IConnectionStringFactory _connectionStringFactory;
        private readonly MELDADEXStoreEntityFramework _storeEntityFramework;
        /// <summary>
        /// The cashier being edited; it stays null until InitializeAsync has run, and
        /// TrySaveOrGetErrorMessageAsync throws in that case.
        /// </summary>
        private CashierModel user;
        /// <summary>
        /// For an existing cashier, InitializeAsync copies the loaded cashier's Privileges in; for
        /// a new one it replaces the object with a fresh one.
        /// </summary>
        private CashierPrivileges _cashierPrivileges = new CashierPrivileges();
        /// <summary>
        /// ValidatePassword builds its policy from this, so InitializeAsync must complete before
        /// any save is attempted.
        /// </summary>
        private ConfigurationModel _configuration;

        public CashierModel CurrentCashier { get; set; }

        public CashierPrivileges PrivilegesOptions { get { return _cashierPrivileges; } }
        public CashiersDetailController(IDataProvider data, ICashierQueries queries, ICentralUserRolesQueries userRolesQueries, IConfigurationQueries configurationQueries, ICentralUserRolesCommand userRolesCommand, ICashierCommand commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _configurationQueries = configurationQueries;
            _userRoleQueries = userRolesQueries;
            _userRoleCommands = userRolesCommand;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            // The connection string comes from the service locator, not the constructor, and only
            // feeds the store context below, which is used just to write password history.
            _connectionStringFactory = ServiceFactory.Default.Resolve<IConnectionStringFactory>();
            _storeEntityFramework = new MELDADEXStoreEntityFramework(_connectionStringFactory.GetConnectionString());
        }

        public async Task InitializeAsync(vm.ICashierDetailViewModel view, vm.DetailContext context)
        {
            _view = view;
            SetContext(context);

            // Loaded on every initialize and refresh, so password checks use the policy current at
            // that time.
            _configuration = await _configurationQueries.GetCurrentConfigAsync();

            if (context.IsNew)
            {
                // A fresh SyncGuid is made here; the save path treats an AutoID of 0 as an insert.
                user = new CashierModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
                _cashierPrivileges = new CashierPrivileges();
            }
            else
            {
                // Highlights the edited row in the parent grid before the record is loaded.
                Context.GridController.SelectRecordWithID(context.ID);
                user = await _queries.GetByIdsAsync(context.ID);
                // The StoreCloud role's ID is kept on the cashier because the save writes it back
                // through UpdateUserRole.
                var userRole = await _userRoleQueries.GetUserRoleByUserIdAsync(user.ID, PrivilegesType.StoreCloud);
                user.UserRoleID = userRole.ID;
                _cashierPrivileges.Privileges = user.Privileges;
            }
            // Runs for both new and loaded cashiers, so the view always edits the decrypted form;
            // the save writes user.Password as it then stands.
            user.Password = user.Password.Decrypt();
            CurrentCashier = user;
        }
        /// <summary>
        /// Returns the message of the first rule that fails, or null when all pass. Order: blank
        /// number, blank name, number over 30, name over 50, password, email over 255, duplicate
        /// number. Example: a blank number returns the blank-field message and nothing else is
        /// checked.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrWhiteSpace(user.Number))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.LBL_USER_ID);
            }

            if (string.IsNullOrWhiteSpace(user.Name))
            {
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.LBL_USER_NAME);
            }

            // Count() on a string counts characters through LINQ, so a 31-character number is
            // rejected and 30 is accepted.
            if (user.Number?.Count() > 30)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.SALESREP_COLUMN_NUMBER, "30");
            }

            if (user.Name?.Count() > 50)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.LBL_USER_NAME, "50");
            }
            string messageErrorPasswordPolicy = string.Empty;
            if (!ValidatePassword(user.AutoID, user.Password, out messageErrorPasswordPolicy))
            {
                return messageErrorPasswordPolicy;
            }

            if (user.EmailAddress?.Count() > 255)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.LBL_EMAIL, "255");
            }
            // This edits the model itself, so a null email is stored as empty even if the
            // uniqueness check below then fails.
            if (user.EmailAddress == null)
                user.EmailAddress = string.Empty;

            // Loads every cashier and skips rows with the same AutoID, so an edited cashier does
            // not clash with itself; a new one (AutoID 0) is compared against all rows.
            if ((await _queries.GetModelsAsync()).Any(o => o.AutoID != user.AutoID && o.Number == user.Number))
            {
                return string.Format(AppResource.MSG_NOT_UNIQUE, CentralResource.LBL_USER_NUMBER);
            }

            return null;
        }
        /// <summary>
        /// The 20-character limit is always checked. The policy runs only for a non-empty password,
        /// so a null or empty one passes with an empty reason.
        /// </summary>
        private bool ValidatePassword(int autoID, string password, out string reason)
        {
            reason = string.Empty;
            if (password?.Count() > 20)
            {
                reason = string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.COL_PASSWORD, "20");
                return false;
            }
            if (!string.IsNullOrEmpty(password))
            {
                // Convert.ToInt16 throws OverflowException if a configured count is outside the
                // Int16 range.
                var passwordPolicy = new Configuration_PasswordPolicy
                {
                    NoOfUpperCase = Convert.ToInt16(_configuration.NoOfUpperCase),
                    NoOfNumeric = Convert.ToInt16(_configuration.NoOfNumeric),
                    NoOfSpecialChar = Convert.ToInt16(_configuration.NoOfSpecialChar),
                    PasswordLength = Convert.ToInt16(_configuration.PasswordLength),
                    KeepPasswordHistory = Convert.ToInt16(_configuration.KeepPasswordHistory),
                    ComplexityRequired = Convert.ToBoolean(_configuration.ComplexityRequired)
                };
                var passwordPolicyController = ServiceFactory.Default.Resolve<PasswordPolicyController>();
                passwordPolicyController.IsCentralUser = false; //This Users are not Central
                if (!passwordPolicyController.ValidateForStoreUserByPasswordPolicy(autoID, password, passwordPolicy, out reason))
                {
                    return false;
                }
            }
            
            return true;
        }

        private void AssignCurrentItemFieldsFromView()
        {

        }
        /// <summary>
        /// Throws InvalidOperationException when called before initialization. Returns the
        /// validation message without writing anything, or null after a successful save; errors
        /// raised while writing are logged and rethrown.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (user == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            AssignCurrentItemFieldsFromView();

            var validateMsg = await ValidateOrGetErrorMessageAsync();
            if (validateMsg != null)
            {
                return validateMsg;
            }

            // EndTransactionAsync is reached only when every write succeeds; on an exception the
            // error is recorded on the context before the using block disposes it.
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // The DeferSynchronize scope is disposed before the transaction is ended.
                    using (new DeferSynchronize(DataOperationManager, context))
                    {
                        if (user.AutoID == 0)
                        {
                            // The insert returns the stored cashier, and its AutoID is then used
                            // by the role update and the history row.
                            user = await _commands.InsertAsync(context, user);
                        }
                        else
                        {
                            await _commands.UpdateAsync(context, user);
                        }
                        //This function helps to update a Store User Role
                        await _userRoleCommands.UpdateUserRole(context, user.AutoID, user.UserRoleID);

                        //Store Password History
                        _storeEntityFramework.StoreUserPasswordHistoryService.Create(new StoreUserPasswordHistoryModel
                        {
                            CashierAutoID = user.AutoID,
                            Password = user.Password,
                            LastUpdated = DateTime.Now
                        });
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            // Runs only after a successful commit. It reloads the grid, selects the saved row and
            // copies that row's context into the current one, so a new cashier becomes the current
            // record.
            await Context.GridController.RefreshDataAsync();
            Context.GridController.SelectRecordWithID(user.AutoID);
            Context.SetFrom(Context.GridController.GenerateDataContextForRowWithId(user.AutoID, false));
            return null;
        }

        public vm.DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            return Context.GridController.GenerateDataContextForRowWithId(rowId, _IsCopy);
        }

        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, Context);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
            Context.GridController.SelectRecordWithID(currentRecordId);
        }

        /// <summary>
        /// An index outside GridRows returns a completed task and leaves the context untouched.
        /// Otherwise it sets CurrentRowIndex, takes the ID from the row's AutoID column and reloads
        /// the detail.
        /// </summary>
        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= this.Context.GridRows.Length)
            {
                return Task.FromResult(0);
            }

            var row = this.Context.GridRows[Context.CurrentRowIndex = rowIndex];
            this.Context.ID = (int)row["AutoID"];

            return InitializeAsync(_view, this.Context);
        }

        /// <summary>
        /// Returns false when there are no cashiers and true when the edited cashier holds an admin
        /// role. With no argument it skips the edited cashier and tests each other cashier's
        /// UserPrivileges bit. With an argument, that same value is tested on each pass, so only
        /// its bit decides: 64 gives true, and 63 gives false.
        /// </summary>
        public async Task<bool> ValidateAdminPrivileges(int? currentUserPrivileges = default(int?))
        {
            var users = await _queries.GetModelsAsync();
            if (users.Count() < 1)
            {
                return false;
            }
            if (await _userRoleQueries.ExistsAdminRoleAsync(user.ID))
            {
                return true;
            }

            var privileges = 0;
            foreach (var userItem in users)
            {
                if (!currentUserPrivileges.HasValue && userItem.ID == user.ID)
                {
                    continue;
                }
                if (currentUserPrivileges.HasValue)
                {
                    privileges = currentUserPrivileges.Value;
                }
                else
                {
                    privileges = userItem.UserPrivileges;
                }
                if (((privileges >> AdminPrivilegesIndex) & 1) == 1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
