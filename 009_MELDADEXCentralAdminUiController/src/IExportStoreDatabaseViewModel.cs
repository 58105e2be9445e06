using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Admin.UiControllers
{
    /// <summary>
    /// The export wizard's view as ExportStoreDatabaseController drives it: its pages, the store,
    /// template and new database it names, the progress and the summary.
    /// </summary>
    public interface IExportStoreDatabaseViewModel
    {
        int PageIndex { get; set; }

        int MaxPageIndex { get; }

        int DestinationStoreID { get; }

        string ExportedStoreName { get; }

        string TemplateStoreDBName { get; }

        string ExportedStoreDBName { get; }

        string BackupLocation { get; }

        bool DeletedExportedDatabaseAfterBackup { get; }

        string TemplateStoreDatabaseConnectionString { get; }

        string ExportedDatabaseConnectionString { get; }

        string CentralDatabaseConnectionString { get; }

        void SetPageHeader(string header1, string header2);

        void LoadStoresList(IEnumerable<IdAndName> stores);

        void UpdatePrepareDatabaseProgressStatus(int progress, object status);

        void UpdateExportProgressStatus(int progress, object status);

        void ExportFinished(string exportFailResult);

        void SetExportSummary(string summaryText);

        void CloseWizard();
    }
}
