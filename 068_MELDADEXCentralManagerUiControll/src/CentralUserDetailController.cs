/*
 * Runs the detail screen for a user role, central or manager depending on the privileges type
 * given through setContext. That call must come before InitializeAsync, which reads the type.
 * InitializeAsync either builds a new role with a fresh sync GUID or loads the selected one, then
 * fills the view's code, name, title and access rules. Saving copies the view back, validates,
 * inserts or updates in a transaction, reloads the grid and points the context at the saved row.
 */
namespace MELDADEX.Central.Manager.UiControllers {
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using APP.Common;
    using APP.Resources;

    using Central.Manager.Interfaces;
    using Central.Manager.Interfaces.Data;
    using Central.Manager.Interfaces.Data.Sercurity;
    using Central.Manager.ViewModels;
    using Central.Manager.WinUI.ViewManagers;
    using Central.Models.Enums;
    using Central.Models.Security;

    public class CentralUserDetailController : BaseDetailController<DetailContext> {
        private IMeldadexLogger _logger;
        private IDataProvider _data;
        private ICentralUserRolesQueries _queries;
        private ICentralUserRolesCommand _commands;
        private ICentralUserRoleDetailViewModel _view;
        private UserRoleModel _currentRole;
        private UserRolesDetailContext _User_context;

        /// <summary>
        /// Created with the controller and exposed through PrivilegesOptions; nothing here changes
        /// it.
        /// </summary>
        private CashierPrivileges _privilegesOptions =
            new CashierPrivileges();

        private readonly ISyncGuidGenerator _syncGuidGenerator;

        public CentralUserDetailController(IMeldadexLogger logger, IDataProvider data, ICentralUserRolesQueries queries, ICentralUserRolesCommand command, ISyncGuidGenerator syncGuidGenerator) {
            _logger = logger;
            _data = data;
            _queries = queries;
            _commands = command;
            _syncGuidGenerator = syncGuidGenerator;
        }
        public CashierPrivileges PrivilegesOptions => _privilegesOptions;

        protected override Task InitializeByDataRowAsync(int rowIndex) {
            // Indexes past either end, as Prev or Next give at the edges or on an empty grid, are
            // ignored, so the current record stays shown.
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length) {
                return Task.FromResult(0);
            }
            // The assignment moves the shared context before the row is read; e.g. NextAsync from
            // index 3 sets CurrentRowIndex to 4 and loads GridRows[4] with the same view.
            var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID = (int)row["ID"];
            return InitializeAsync(_view, bgp);
        }
        public async Task RefreshDataAsync() {
            await InitializeAsync(_view, bgp);
        }
        public void setContext(UserRolesDetailContext _con) {
            _User_context = _con;
        }
        public async Task InitializeAsync(ICentralUserRoleDetailViewModel viewModel, DetailContext context) {
            _view = viewModel;
            // Runs before loading, so the context is copied and the change-tracking manager
            // registered first.
            SetContext(context);

            if (context.IsNew)
            {
                _currentRole = new UserRoleModel(_User_context.PrivilegesType)
                               {
                                   SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
                               };
            }
            else {
                
                // Keeps the grid's selection on the record being shown.
                bgp.GridController.SelectRecordWithID(context.ID);
                
                _currentRole = await _queries.GetModelByIdAsync(context.ID);
                // The loaded role takes the screen's privileges type, which validation and saving
                // then use.
                _currentRole.PrivilegesType = _User_context.PrivilegesType;
            }
            
            _view.Code = _currentRole.Code;
            _view.Name = _currentRole.Name;
            
            if (_User_context.PrivilegesType == PrivilegesType.CentralUser) {
                // Any other privileges type leaves FormTitle as it was.
                _view.FormTitle = "Central User Role: " + (context.IsNew ? "New" : _currentRole.Code);
            }
            else if (_User_context.PrivilegesType == PrivilegesType.ManagerUser) {
                _view.FormTitle = "Manager User Role: " + (context.IsNew ? "New" : _currentRole.Code);
            }

            _view.SetAccessRules(_currentRole.Privileges);
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // View values go into the model before validation, so validation checks the edited
            // code and name.
            _currentRole.Code = _view.Code;
            _currentRole.Name = _view.Name;
            _currentRole.Privileges = _view.Privileges;


            var errorMessage = await ValidateOrGetErrorMessageAsync();
            if (errorMessage != null) {
                return errorMessage;
            }

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (bgp.IsNew)
                    {                    
                        // The insert returns the stored model; its ID is used below to reselect
                        // and rebuild the context. An update keeps the loaded ID.
                        _currentRole = await _commands.InsertModelAsyncV2(context, _currentRole);
                    }
                    else
                    {                   
                        await _commands.UpdateModelAsyncV2(context, _currentRole);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception error)
                {
                    // The error is recorded and logged, then rethrown, so the grid refresh below
                    // is skipped and the caller gets an exception, not a message.
                    context.Error = error;
                    await _logger.LogErrorAsync(error);
                    throw;
                }
            }

            // The grid reloads first so the saved row exists. The context rebuilt for that ID is
            // copied into bgp, and later navigation uses the fresh rows and index.
            await bgp.GridController.RefreshDataAsync();
            bgp.GridController.SelectRecordWithID(_currentRole.ID);
            bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_currentRole.ID, false));

            return null;
        }


        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            // Checks run in order (blank code, blank name, duplicate) and the first failure is
            // returned.
            if (string.IsNullOrWhiteSpace(_currentRole.Code)) {
                return "The user role code can not be blank or contain only spaces.";
            }
            if (string.IsNullOrWhiteSpace(_currentRole.Name))
            {
                return "The user role Name can not be blank or contain only spaces.";
            }
            var users = await _queries.GetModelsAsync();
            // A duplicate is another role (different ID) with the same code and privileges type.
            // The string comparison is case-sensitive, so "ADMIN" and "admin" do not clash.
            var hasDuplicate = users.Any(o => o.ID != _currentRole.ID &&
                                              o.Code == _currentRole.Code &&
                                              o.PrivilegesType == _currentRole.PrivilegesType);
            if (hasDuplicate) {
                return "User role code must be unique.";
            }
            return null;
        }

    }
}
