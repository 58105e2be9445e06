/*
 * Drives the store reset detail screen. InitializeAsync keeps the view model, loads the reset
 * holder entries from ILicensingQueries as its data source, and starts a background worker if it
 * is not already running. User and store lists come from the same queries, each copied into a
 * list.
 */
using MELDADEX.Central.Models;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.License;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.Security;
using CYVANO.MultiLicensingManager.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public class LicensingStoreDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly ILicensingQueries _queries;
        private readonly ILicensingCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private ILicensingStoreResetHolderViewModel _view;
        private LicenseTerminalHolderViewModel _view1;
        private IConnectionStringFactory _csf;

        private const int AppID = 30431;

        private BackgroundWorker worker = new BackgroundWorker();
        /// <summary>
        /// Records ids of terminals as Int16 values, which are checked against record ids.
        /// </summary>
        private List<Int16> _runningTerminals = new List<short>();

        public LicensingStoreDetailController(IDataProvider data, ILicensingQueries queries, ILicensingCommands commands, IMeldadexLogger logger,
                                        ISyncGuidGenerator syncGuidGenerator, IConnectionStringFactory csf)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _csf = csf;
        }
        public string TryDeactivatingOrGetErrorMessage(int recId)
        {
            if (_runningTerminals == null || _runningTerminals.Count == 0) { return String.Empty; }
            // Convert.ToInt16 throws OverflowException for ids outside the Int16 range, such as
            // 40000.
            Int16 rec = Convert.ToInt16(recId);
            if (_runningTerminals.Contains(rec))
            {
                return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
        public async Task<List<HQUserModel>> GetUserList()
        {
            // ToList copies the query result, so the caller gets a list it can index and count.
            return (await _queries.UserList()).ToList();
        }
        public async Task<List<StoreModel>> GetStoreList()
        {
            return (await _queries.StoreList()).ToList();
        }
        public async Task InitializeAsync(ILicensingStoreResetHolderViewModel vm)
        {
            _view = vm;
            var rowData = await _queries.GetStoreResetHolderEntries();
            _view.DataSource = rowData;
            // RunWorkerAsync throws if the worker is already running, so a second InitializeAsync
            // call while it is busy would fail without this check.
            if (!worker.IsBusy)
            {
                worker.RunWorkerAsync();
            }
        }
    }
}
