namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using System;

    /// <summary>
    /// Extends InitRHDialogArgument with optional from and to dates, either of which may be null.
    /// </summary>
    public class InitLookupJournalDialogArgument : InitRHDialogArgument
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
