/*
 * Extends InitRHDialogArgument with an integer JournalID and an HTMLContent string.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    public class InitEmailJournalControlArgs : InitRHDialogArgument
    {
        public int JournalID { get; set; }

        public string HTMLContent { get; set; }
    }
}
