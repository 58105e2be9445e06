/*
 * Worksheet states with explicit codes 1 to 7 and many aliases of NotYetApproved; NotYetBuilt is 0
 * and Unprinted is 12.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum WorksheetStatus
    {
        NotYetApproved = 1,
        ApprovedForProcessing = 2,
        InProcess = 3,
        CompletedSuccessfully = 4,
        CompletedWithErrors = 5,
        CompletedWithWarnings = 6,
        AckAndFiled = 7,
        /// <summary>
        /// Counts on from AckAndFiled, so Generated is 8, Processed 9, Processed_Failed 10 and
        /// toacknowledge 11, just below Unprinted.
        /// </summary>
        Generated,
        Processed,
        Processed_Failed,
        toacknowledge,
        NotYetBuilt = 0,
        Active = NotYetApproved,
        Saved = NotYetApproved,
        Editable = NotYetApproved,
        Approved = ApprovedForProcessing,
        Unprinted = 12,
        Open = NotYetApproved,
        YetToBeApproved = NotYetApproved,
    }
}
