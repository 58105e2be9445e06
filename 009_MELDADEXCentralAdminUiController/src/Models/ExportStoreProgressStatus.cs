namespace MELDADEX.Central.Admin.UiControllers.Models
{
    /// <summary>
    /// The code of an ExportStoreProgressReport that the export worker sends for a table: copied
    /// from the template database or exported from central, each started, in process (with the
    /// rows done so far), finished or failed.
    /// </summary>
    public enum ExportStoreProgressStatus : short
    {
        CopyTableFromTemplateStarted = 1,
        CopyTableFromTemplateDone = 2,
        CopyTableFromTemplateFinished = 3,
        CopyTableFromTemplateFail = 4,
        ExportTableStarted = 5,
        ExportTableDone = 6,
        ExportTableFinished = 7,
        ExportTableFail = 8
    }
}
