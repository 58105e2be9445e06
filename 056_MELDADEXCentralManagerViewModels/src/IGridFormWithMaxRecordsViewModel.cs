namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A list screen that limits how many records are loaded (0: no limit).
    /// </summary>
    public interface IGridFormWithMaxRecordsViewModel : IGridFormViewModel
    {
        int MaxRecords { get; }
    }
}
