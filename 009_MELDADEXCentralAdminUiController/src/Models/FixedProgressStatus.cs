namespace MELDADEX.Central.Admin.UiControllers.Models
{
    /// <summary>
    /// The progress codes the export worker sends, by the step it is at: the codes of
    /// PrepareDatabaseProgressStatus and ExportStoreProgressStatus that the export wizard reads.
    /// </summary>
    public static class FixedProgressStatus
    {
        public const PrepareDatabaseProgressStatus StatusPrepareDatabase = PrepareDatabaseProgressStatus.PrepareTableStarted;

        public const ExportStoreProgressStatus StatusCopyTables = ExportStoreProgressStatus.CopyTableFromTemplateStarted;
        public const ExportStoreProgressStatus StatusInProcessCopy = ExportStoreProgressStatus.CopyTableFromTemplateDone;
        public const ExportStoreProgressStatus StatusFinishedCopy = ExportStoreProgressStatus.CopyTableFromTemplateFinished;
        public const ExportStoreProgressStatus StatusErrorCopy = ExportStoreProgressStatus.CopyTableFromTemplateFail;

        public const ExportStoreProgressStatus StatusExportTables = ExportStoreProgressStatus.ExportTableStarted;
        public const ExportStoreProgressStatus StatusInProcessExport = ExportStoreProgressStatus.ExportTableDone;
        public const ExportStoreProgressStatus StatusFinishedExport = ExportStoreProgressStatus.ExportTableFinished;
        public const ExportStoreProgressStatus StatusErrorExport = ExportStoreProgressStatus.ExportTableFail;
    }
}
