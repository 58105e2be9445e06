/*
 * Runs a store-database import on a background worker and passes its progress and result on to a
 * view model. Initialize must give the view before StartImport, because both handlers write to
 * _view. Progress goes to UpdateImportStatus, and completion sends the collected error text to
 * ImportFinished.
 */
using System.ComponentModel;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Common;
using System.Windows.Forms;

namespace MELDADEX.Central.Admin.UiControllers
{
    public class ImportStoreDatabaseController
    {
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IDatabaseManagerCommands _dbManager;

        private IImportStoreDatabaseViewModel _view;
        /// <summary>
        /// One worker instance is created with the controller and used for every import it starts.
        /// </summary>
        private ImportStoreDatabase _importStoreDatabase = new ImportStoreDatabase();

        public ImportStoreDatabaseController(IMiscellaneousQueries miscellaneousQueries, IDatabaseManagerCommands dbManager)
        {
            _miscQueries = miscellaneousQueries;
            _dbManager = dbManager;
        }

        public void Initialize(IImportStoreDatabaseViewModel vm)
        {
            _view = vm;
        }

        /// <summary>
        /// The handlers are attached before RunWorkerAsync, so no progress or completion event
        /// comes before they are in place.
        /// </summary>
        public void StartImport(string hqConnectionString, string storeConnectionString)
        {
            _importStoreDatabase.ProgressChanged += ImportStoreDatabase_ProgressChanged;
            _importStoreDatabase.RunWorkerCompleted += ImportStoreDatabase_RunWorkerCompleted;
            // The worker gets one argument, a tuple holding the HQ connection string first and the
            // store connection string second.
            _importStoreDatabase.RunWorkerAsync(new System.Tuple<string, string>(hqConnectionString, storeConnectionString));
        }

        private async void ImportStoreDatabase_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The error text goes to the view whether or not the run was cancelled, with the
            // worker's own error when it failed.
            var errorString = _importStoreDatabase.ErrorsInfor.ToString() + (e.Error != null ? e.Error.ToString() : "");
            _view.ImportFinished(errorString);
            // The success box is shown only when the run was not cancelled and did not fail.
            if (!e.Cancelled && e.Error == null)
            {
                MessageBox.Show(CentralResource.MSG_IMPORTSTOREDB_SUCCESS, CentralResource.LBL_IMPORTSTOREDB, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Passes the percentage and the worker's UserState object to the view unchanged.
        /// </summary>
        private void ImportStoreDatabase_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _view.UpdateImportStatus(e.ProgressPercentage, e.UserState);
        }
    }
}
