/*
 * Edits a single central-security user role: it loads the role into a detail view model, copies
 * the edits back, validates them, saves them in a transaction and then brings the owning grid back
 * in sync. InitializeAsync must run before a save, because it sets _view and _currentRole. Moving
 * to another grid row and refreshing both go back through InitializeAsync with the shared Context.
 * After a successful save, the Context is rebuilt from the grid's refreshed rows, so later row
 * navigation uses current indexes.
 */
using System;
using System.Data;
using System.Threading.Tasks;

using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class POSUserRolesDetailController : BaseDetailController<DetailContext>
    {
        private IMeldadexLogger _logger;
        private IDataProvider _data;
        private ICentralUserRolesQueries _queries;
        private ICentralUserRolesCommand _commands;
        private ICentralUserRoleDetailViewModel _view;
        /// <summary>
        /// Holds the role being edited. It is replaced on every load and again by the model that an
        /// insert returns.
        /// </summary>
        private UserRoleModel _currentRole;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Holds the role's privileges as an int for the privilege editor. The same instance is
        /// reused and overwritten on each load.
        /// </summary>
        private CashierPrivileges _privilegesOptions = new CashierPrivileges();

        public POSUserRolesDetailController(
            IMeldadexLogger logger,
            IDataProvider data,
            ICentralUserRolesQueries queries,
            ICentralUserRolesCommand command,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _logger = logger;
            _data = data;
            _queries = queries;
            _commands = command;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public CashierPrivileges PrivilegesOptions
        {
            get
            {
                return _privilegesOptions;
            }
        }

        public async Task InitializeAsync(ICentralUserRoleDetailViewModel viewModel, DetailContext context)
        {
            _view = viewModel;
            SetContext(context);

            // A new role starts from a fresh model that has only a newly generated SyncGuid. An
            // existing role is selected in the grid first and then loaded by its ID.
            if (context.IsNew)
                _currentRole = new UserRoleModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                };
            else
            {
                Context.GridController.SelectRecordWithID(context.ID);
                _currentRole = await _queries.GetModelByIdAsync(context.ID);
            }

            _view.Code = _currentRole.Code;
            _view.Name = _currentRole.Name;
            _view.OverShortLimitType = _currentRole.OverShortLimitType;
            _view.MaxOverShortAmount = _currentRole.MaxOverShortAmount;
            _view.MaxOverShortPercent = _currentRole.MaxOverShortPercent;
            // For an existing role with Code "MGR" and Name "Manager", the title is LBL_USER_ROLES
            // followed by "MGR-Manager".
            _view.FormTitle = AppResource.LBL_USER_ROLES + (context.IsNew ? AppResource.LBL_NEW : _currentRole.Code + "-" + _currentRole.Name);
            _privilegesOptions.Privileges = Convert.ToInt32(_currentRole.Privileges);
            _view.SetAccessRules(_currentRole.Privileges);

        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An index outside the grid rows returns an already completed task, leaving the
            // current role and the Context unchanged.
            if (rowIndex < 0 || rowIndex >= Context.GridRows.Length) return Task.FromResult(0);
            
            // CurrentRowIndex is updated inside the indexer before the row is read. The row's ID
            // column then decides which role InitializeAsync reloads.
            DataRow row = Context.GridRows[Context.CurrentRowIndex = rowIndex];
            Context.ID = (int)row["ID"];

            return InitializeAsync(_view, Context);
        }
        
        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, Context);
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // The view's values are copied into the model before validation, so the validator
            // checks what the user entered.
            _currentRole.Code = _view.Code;
            _currentRole.Name = _view.Name;
            // The type is forced to CentralSecurity, which matches the roles the grid lists and
            // the type the uniqueness check compares.
            _currentRole.PrivilegesType = PrivilegesType.CentralSecurity;
            _currentRole.Privileges = _view.Privileges;
            _currentRole.OverShortLimitType = _view.OverShortLimitType;
            // Only the limit that matches the type is kept. With type 1, amount 50 and percent 10,
            // the role saves amount 50 and percent 0. Type 2 saves amount 0 and percent 10. Any
            // other type zeroes both.
            _currentRole.MaxOverShortAmount = _view.OverShortLimitType == 1 ? _view.MaxOverShortAmount : 0;
            _currentRole.MaxOverShortPercent = _view.OverShortLimitType == 2? _view.MaxOverShortPercent : 0;

            string errorMessage = await ValidateOrGetErrorMessageAsync();
            // A validation message is returned before any transaction is opened, so nothing is
            // written.
            if (errorMessage != null) return errorMessage;

            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
                try
                {
                    if (Context.IsNew)
                    { 
                        // The inserted model replaces _currentRole so that the ID it carries is
                        // used to reselect the grid row below.
                        _currentRole = await _commands.InsertModelAsyncV2(context, _currentRole);
                    }
                    else
                    {
                        await _commands.UpdateModelAsyncV2(context, _currentRole);
                        // An update also refreshes the privileges of users who hold this role,
                        // inside the same transaction.
                        await _commands.RefreshUserPrivilegesAsync(context, _currentRole);
                    }
                    // The commit is reached only if every command succeeds. Otherwise the
                    // exception is recorded on the context, logged and rethrown, and the grid
                    // refresh below does not run.
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            
            // The grid refresh happens only after the commit. Context is then rebuilt from the
            // regenerated grid rows so that its row array and index match the refreshed grid. A
            // null return means success.
            await Context.GridController.RefreshDataAsync();
            Context.GridController.SelectRecordWithID(_currentRole.ID);
            Context.SetFrom(Context.GridController.GenerateDataContextForRowWithId(_currentRole.ID, false));
            return null;
        }

        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            // Checks run in order: blank code, blank name, then duplicate code. The first failure
            // is returned.
            if (string.IsNullOrWhiteSpace(_currentRole.Code))
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.COL_CAP_CODE);

            if (string.IsNullOrWhiteSpace(_currentRole.Name))
                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_NAME);

            var posUserRolesCollection = await _queries.GetModelsAsync();

            // A clash is another role with a different ID, the same PrivilegesType and a code
            // equal under ordinal string comparison, so "mgr" and "MGR" count as different codes.
            foreach (UserRoleModel temp in posUserRolesCollection)
                if (temp.ID != _currentRole.ID
                    && temp.Code == _currentRole.Code
                    && temp.PrivilegesType == _currentRole.PrivilegesType)
                    return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.COL_CAP_CODE);

            return null;
        }
    }
}
