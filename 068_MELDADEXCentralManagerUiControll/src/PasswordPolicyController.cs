/*
 * Loads and saves password-policy settings for a detail screen, and checks candidate passwords
 * against a policy. The IsCentralUser flag picks between central configuration and per-store
 * configuration. InitializeAsync keeps the view and reads the configuration the flag selects into
 * one of two fields. TrySaveOrGetErrorMessageAsync then writes that same field inside a
 * transaction, so the flag must be set before initializing and left unchanged until saving. The
 * two validation methods hand a password and policy to PasswordPolicesFactory.Validate, together
 * with a callback that looks up the user's password history in the matching store.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Store.Core.EntityFramework;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class PasswordPolicyController
        : BaseDetailController<DetailContext>,
            IParentGridManipulator
    {
        readonly IMiscellaneousQueries _miscQueries;
        readonly IDataProvider _data;
        readonly IConfigurationQueries _queries;
        readonly IConfigurationCommands _commands;
        readonly ICentralConfigurationQueries _centralConfigurationQueries;
        readonly ICentralConfigurationCommands _centralConfigCommands;
        readonly IMeldadexLogger _logger;
        readonly ISyncGuidGenerator _syncGuidGenerator;
        /// <summary>
        /// Resolved from the service factory in the constructor rather than injected. The store
        /// context built from it is reused by every store-user password check.
        /// </summary>
        readonly IConnectionStringFactory _connectionStringFactory;
        readonly MELDADEXStoreEntityFramework _storeEntityFramework;

        ConfigurationModel _configuration;
        CentralConfigurationModel _centralConfiguration;
        IPasswordPolicyViewModel _view;
        /// <summary>
        /// Defaults to false, so unless a caller sets IsCentralUser first, InitializeAsync loads
        /// the store configuration and saving takes the store branch.
        /// </summary>
        private bool isCentralUser = false;
        public ConfigurationModel Configuration { get => _configuration; }
        public CentralConfigurationModel CentralConfiguration { get => _centralConfiguration; set { _centralConfiguration = value; } }
        public bool IsCentralUser { get => isCentralUser; set { isCentralUser = value; } }
        public PasswordPolicyController(
            IMiscellaneousQueries miscQueries,
            IDataProvider data,
            IConfigurationQueries queries,
            IConfigurationCommands commands,
            ICentralConfigurationQueries centralConfigurationQueries,
            ICentralConfigurationCommands centralConfigCommands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _miscQueries = miscQueries;
            _data = data;
            _queries = queries;
            _commands = commands;
            _centralConfigurationQueries = centralConfigurationQueries;
            _centralConfigCommands = centralConfigCommands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _connectionStringFactory = ServiceFactory.Default.Resolve<IConnectionStringFactory>();
            _storeEntityFramework = new MELDADEXStoreEntityFramework(_connectionStringFactory.GetConnectionString());
        }

        public async Task InitializeAsync(
            IPasswordPolicyViewModel view)
        {
            _view = view;
            // Only one of the two configuration fields is filled per call. The other keeps
            // whatever it held before, which is null on a fresh controller.
            if (isCentralUser)
            {
                _centralConfiguration = await _centralConfigurationQueries.ReadCentralConfigurationOptions();
            }
            else
            {
                _configuration = await _queries.GetCurrentConfigAsync();
            }
        }
        void AssignCurrentChargesFieldsFromView()
        {
        }

        async Task<string> ValidateOrGetErrorMessageAsync()
        {
            return null;
        }
        /// <summary>
        /// Returns the factory's verdict, with the reason text starting empty. The callback
        /// short-circuits: with KeepPasswordHistory = 0 it returns false without opening a database
        /// context. With a value of 5, it asks the central history service about this hqUserID and
        /// password with a count of 5.
        /// </summary>
        public bool ValidateForCentralUserByPasswordPolicy(int hqUserID, string password, Framework.Structural.Models.Configuration_PasswordPolicy configuration_PasswordPolicy, out string reason)
        {
            reason = string.Empty;
            return Framework.Factories.PasswordPolicesFactory.Validate(password, configuration_PasswordPolicy, ref reason, () =>
            {
                // Builds a fresh store context from a newly resolved connection string each time
                // the callback runs, instead of using _storeEntityFramework.
                return configuration_PasswordPolicy.KeepPasswordHistory > 0
                            && (new MELDADEXStoreEntityFramework(ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString()))
                            .MELDADEXCentralUserPasswordHistoryService.CheckPasswordHistoryByCashierIDAndPassword(hqUserID, password, configuration_PasswordPolicy.KeepPasswordHistory);
            }
            );
        }
        /// <summary>
        /// Same flow as the central check, but the history lookup is keyed by the store user's
        /// autoID and runs on the context created in the constructor.
        /// </summary>
        public bool ValidateForStoreUserByPasswordPolicy(int autoID, string password, Framework.Structural.Models.Configuration_PasswordPolicy configuration_PasswordPolicy, out string reason)
        {
            reason = string.Empty;
            return Framework.Factories.PasswordPolicesFactory.Validate(password, configuration_PasswordPolicy, ref reason, () =>
            {
                return configuration_PasswordPolicy.KeepPasswordHistory > 0
                            && _storeEntityFramework.StoreUserPasswordHistoryService.CheckPasswordHistoryByCashierAutoIDAndPassword(autoID, password, configuration_PasswordPolicy.KeepPasswordHistory);
            }
            );
        }
        /// <summary>
        /// Returns null on success. An exception from the save is logged and rethrown, not turned
        /// into a message.
        /// </summary>
        public async Task<String> TrySaveOrGetErrorMessageAsync()
        {
            if (isCentralUser)
            {
                // Null here means InitializeAsync has not loaded central configuration, either
                // because it was never awaited or because IsCentralUser was false when it ran.
                if (_centralConfiguration == null)
                    throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
                // start transaction
                using (var context = await _data.StartTransactionContextAsync())
                {
                    try
                    {
                        await _centralConfigCommands.SaveCentralUserPasswordPolicyAsync(context, _centralConfiguration);
                        await context.EndTransactionAsync();
                    }
                    catch (Exception exception)
                    {
                        // Records the failure on the context before the using block disposes it,
                        // then logs and rethrows so the caller sees the original exception.
                        context.Error = exception;
                        await _logger.LogErrorAsync(exception);
                        throw;
                    }
                }
            }
            else
            {
                if (_configuration == null)
                    throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);

                AssignCurrentChargesFieldsFromView();
                // A non-null message stops the save before any transaction is opened.
                var errorMessage = await ValidateOrGetErrorMessageAsync();
                if (errorMessage != null)
                    return errorMessage;
                using (var context = await _data.StartTransactionContextAsync())
                {
                    try
                    {
                        await _commands.UpdateConfigurationAsync(context, _configuration);
                        await context.EndTransactionAsync();
                    }
                    catch (Exception exception)
                    {
                        context.Error = exception;
                        await _logger.LogErrorAsync(exception);
                        throw;
                    }
                }
            }
            return null;
        }
        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            throw new NotSupportedException();
        }
        public async Task RefreshDataAsync()
        {
            // Reloads using the view kept by the last InitializeAsync call, re-reading whichever
            // configuration the current flag selects.
            await InitializeAsync(_view);
        }
        public void SelectRecordWithID(object currentRecordId)
        {
            throw new NotSupportedException();
        }

        protected override async Task InitializeByDataRowAsync(int rowIndex)
        {
            // Out-of-range indexes, including -1, are ignored silently and leave the current row
            // unchanged.
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
                return;
            // The assignment inside the indexer stores rowIndex as the current row and uses it to
            // pick the row in one step. The ID cast throws if the cell does not hold a boxed int.
            var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID = (int)row["ID"];
            await InitializeAsync(_view);
        }
    }
}
