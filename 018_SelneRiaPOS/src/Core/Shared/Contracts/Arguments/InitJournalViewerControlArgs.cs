namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// Extends InitRHDialogArgument with integer journal and batch numbers.
    /// </summary>
    public class InitJournalViewerControlArgs : InitRHDialogArgument
    {
        public int JournalID { get; set; }

        public int BatchNumber { get; set; }
    }
}
