/*
 * Drives a seven-page wizard (indices 0 to 6) that exports a destination store into a new database
 * built from a template store database, with a central database as the third source. The view
 * model passed to InitializeAsync holds the page index and every user choice, so InitializeAsync
 * must run before any other call. NextPageOrGetErrorMessageAsync validates and advances pages:
 * entering page 4 starts the ExportStoreDatabase background worker, whose progress and completion
 * events are forwarded to the view, and entering page 6 shows a text summary. The preparation,
 * initialization, busy and cancel methods all use that same worker object.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.UiControllers.Models;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Admin.UiControllers
{
    public class ExportStoreDatabaseController
    {
        private IExportStoreDatabaseViewModel _view;

        private readonly IMiscellaneousQueries _miscQueries;

        private readonly IDatabaseManagerCommands _dbManager;

        /// <summary>
        /// A single worker for the controller's lifetime. Its preparation progress event is
        /// attached in the constructor, and its export progress and completion events are attached
        /// in StartExport.
        /// </summary>
        private ExportStoreDatabase exportStoreDatabase = new ExportStoreDatabase();

        /// <summary>
        /// Title and subtitle for each page index, read right after the index is advanced; pages 4
        /// and 6 have empty text. Every index the view can reach must have an entry, or the lookup
        /// throws.
        /// </summary>
        private Dictionary<int, Tuple<string, string>> pageHeader = new Dictionary<int, Tuple<string, string>>
        {
            {0, new Tuple<string, string> (CentralResource.LBL_WELCOME_EXPORTDB, "") },
            {1, new Tuple<string, string> (CentralResource.LBL_SELECTDESTINATION_STORE, CentralResource.LBL_SELECTSTORE_CREATEDB) },
            {2, new Tuple<string, string> (CentralResource.LBL_SELECT_TEMPLATE_DB, CentralResource.LBL_SELECTDBTEMPLATE_SETTING) },
            {3, new Tuple<string, string> (CentralResource.LBL_CREATENEW_STOREDB, CentralResource.MSG_CLICKTO_CREATENEWSTORE) },
            {4, new Tuple<string, string> ("","") },
            {5, new Tuple<string, string> (CentralResource.LBL_BACKUPNEW_STOREDB,   CentralResource.MSG_BACKUPDB_DELETEDB) },
            {6, new Tuple<string, string> ("","") }
        };

        public ExportStoreDatabaseController(IMiscellaneousQueries miscellaneousQueries, IDatabaseManagerCommands dbManager)
        {
            _miscQueries = miscellaneousQueries;
            _dbManager = dbManager;

            exportStoreDatabase.PrepareDatabaseProgressEvent += ExportStoreDatabase_PrepareDatabaseProgressEvent;
        }

        /// <summary>
        /// Forwards preparation progress to the view, always with a percentage of 0.
        /// </summary>
        private void ExportStoreDatabase_PrepareDatabaseProgressEvent(ExportStoreProgressReport obj)
        {
            _view.UpdatePrepareDatabaseProgressStatus(0, obj);
        }

        /// <summary>
        /// Passes the view's template, exported and central connection strings and the destination
        /// store to the worker as one immutable object, so later changes in the view do not reach
        /// the running export.
        /// </summary>
        public void StartExport()
        {
            exportStoreDatabase.ProgressChanged += ExportStoreDatabase_ProgressChanged;
            exportStoreDatabase.RunWorkerCompleted += ExportStoreDatabase_RunWorkerCompleted;

            exportStoreDatabase.RunWorkerAsync(
                new ExportStoreDBParams(_view.TemplateStoreDatabaseConnectionString, 
                _view.ExportedDatabaseConnectionString, _view.CentralDatabaseConnectionString, _view.DestinationStoreID));
        }

        /// <summary>
        /// Shows the worker's accumulated error text first. Then, unless the run was cancelled, it
        /// removes the destination store's queued jobs from the central database.
        /// </summary>
        async void ExportStoreDatabase_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            string errorsMsg = exportStoreDatabase._errorsInExporting.ToString();
            _view.ExportFinished(errorsMsg);

            if (!e.Cancelled)
            {
                await exportStoreDatabase.RemoveQueuedJobsAsync(_view.CentralDatabaseConnectionString, _view.DestinationStoreID);
            }
        }

        void ExportStoreDatabase_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            _view.UpdateExportProgressStatus(e.ProgressPercentage, e.UserState);
        }

        /// <summary>
        /// On the last page this closes the wizard. Otherwise it checks the current page and
        /// returns its error text without moving, or it advances one page, sets the header and runs
        /// that page's entry action. An empty string means no error; for example, on page 1 with
        /// DestinationStoreID 0 the error is returned and PageIndex stays 1.
        /// </summary>
        public async Task<string> NextPageOrGetErrorMessageAsync()
        {
            if (_view.PageIndex < _view.MaxPageIndex)
            {
                string errMessage;
                if (!IsPageValid(_view.PageIndex, out errMessage))
                {
                    return errMessage;
                }

                _view.PageIndex++;
                _view.SetPageHeader(pageHeader[_view.PageIndex].Item1, pageHeader[_view.PageIndex].Item2);
                // Page 1 loads the active stores, page 4 starts the export and page 6 builds the
                // summary; other pages need no work on entry.
                switch (_view.PageIndex)
                {
                    case 1:
                        IEnumerable<IdAndName> list = await _miscQueries.GetIdAndNameWithConcatnatedForActiveStoresAsync();
                        _view.LoadStoresList(list);
                        break;

                    case 4:
                        StartExport();
                        break;

                    case 6:
                        PrepareSummary();
                        break;

                    default:
                        break;
                }
            }
            else
            {
                _view.CloseWizard();
            }

            return await Task.FromResult(string.Empty);
        }

        /// <summary>
        /// Each value goes on its own tab-indented line after its message. The new database's name
        /// is left out when it was deleted after backup, and the backup line appears only when a
        /// location is set.
        /// </summary>
        void PrepareSummary()
        {
            System.Text.StringBuilder strBld = new System.Text.StringBuilder();
            strBld.AppendFormat(CentralResource.MSG_EXPORTED_STORE_FROM_CENTRAL_DB, "" + "\r\n\t" + _view.ExportedStoreName);
            strBld.AppendFormat("\r\n" + CentralResource.MSG_NEW_STORE_BASED_ON_TEMPLATE_DB, "" + "\r\n\t" + _view.TemplateStoreDBName);
            if(!_view.DeletedExportedDatabaseAfterBackup)
                strBld.AppendFormat("\r\n" + CentralResource.MSG_NEW_STORE_IN_DB, "" + "\r\n\t" + _view.ExportedStoreDBName);

            if (!string.IsNullOrEmpty(_view.BackupLocation))
            {
                strBld.AppendFormat("\r\n" + CentralResource.MSG_NEW_STORE_DB_BACKED_UP_TO_FILE, "" + "\r\n\t" + _view.BackupLocation);
            }
            _view.SetExportSummary(strBld.ToString());
        }

        /// <summary>
        /// Only page 1 has a rule: a DestinationStoreID of 0 means no store was picked. Every other
        /// page is valid.
        /// </summary>
        bool IsPageValid(int pageIndex, out string errrorMessage)
        {
            errrorMessage = string.Empty;
            if (pageIndex == 1 && _view.DestinationStoreID == 0)
            {
                errrorMessage = CentralResource.ERRMSG_SELECT_IMPORTSTOREDB;
            }
            return string.IsNullOrEmpty(errrorMessage);
        }
        /// <summary>
        /// Stores the view model, then advances one page from whatever index the view starts at.
        /// </summary>
        public async Task InitializeAsync(IExportStoreDatabaseViewModel vm)
        {
            _view = vm; await NextPageOrGetErrorMessageAsync(); ;
        }

        /// <summary>
        /// Runs the worker's template data backup for the chosen destination store; exceptions
        /// reach the awaiting caller.
        /// </summary>
        public async Task PrepareExportFromTemplateDatabase()
        {
            await exportStoreDatabase.BackupTemplateDataAsync(_view.TemplateStoreDatabaseConnectionString, _view.CentralDatabaseConnectionString, _view.DestinationStoreID);
        }

        /// <summary>
        /// Passes the view's destination store and the injected database manager to the worker,
        /// along with both connection strings.
        /// </summary>
        public async Task InitializeNewDatabaseAsync(string templateDatabaseConnectionString, string newDBconnectionString) //create new database
        {
            await exportStoreDatabase.InitializeNewDatabaseAsync(templateDatabaseConnectionString, newDBconnectionString, _view.DestinationStoreID, _dbManager);
        }

        public bool IsBusyExporting()
        {
            return exportStoreDatabase.IsBusy;
        }

        /// <summary>
        /// Only requests cancellation. If the worker then reports itself cancelled, the completion
        /// handler skips the queued job cleanup.
        /// </summary>
        public void CancelExporting()
        {
            if (exportStoreDatabase.IsBusy)
                exportStoreDatabase.CancelAsync();
        }
    }
}
