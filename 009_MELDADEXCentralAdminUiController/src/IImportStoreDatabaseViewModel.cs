namespace MELDADEX.Central.Admin.UiControllers
{
    /// <summary>
    /// The import wizard's view as ImportStoreDatabaseController reports to it: the progress of
    /// each table and the end of the import.
    /// </summary>
    public interface IImportStoreDatabaseViewModel
    {
        void UpdateImportStatus(int progress, object status);

        void ImportFinished(string importFailResult);

        void SetImportSummary(string summaryText);

        void CloseWizard();
    }
}
