namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// Extends InitRHDialogArgument with a journal ID plus IsGift and IsSelectTemplate flags for
    /// reprinting.
    /// </summary>
    public class InitSelectReceiptPrinterControlForReprintArgs : InitRHDialogArgument
    {
        public int JournalID { get; set; }

        public bool IsGift { get; set; }

        public bool IsSelectTemplate { get; set; }
    }
}
