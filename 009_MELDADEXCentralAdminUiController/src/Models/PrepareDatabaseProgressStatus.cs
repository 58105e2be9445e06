namespace MELDADEX.Central.Admin.UiControllers.Models
{
    /// <summary>
    /// The code of an ExportStoreProgressReport sent while the new store database is made: a
    /// table of the template is being created in it.
    /// </summary>
    public enum PrepareDatabaseProgressStatus : short
    {
        PrepareTableStarted = 0
    }
}
