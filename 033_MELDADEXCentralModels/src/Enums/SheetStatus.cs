namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// A worksheet's status as the worksheet card compares it with the stored number: pending (saved, not yet
    /// approved) and approved.
    /// </summary>
    public static class SheetStatus
    {
        public const int Pending = (int)WorksheetStatus.NotYetApproved;
        public const int Approved = (int)WorksheetStatus.ApprovedForProcessing;
    }
}
