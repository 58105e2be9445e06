namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    /// Extends InitRHDialogArgument with a TransactionType and an integer printer number for the
    /// receipt view.
    /// </summary>
    public class InitReceiptViewControlArgs : InitRHDialogArgument
    {
        public TransactionType TransactionType { get; set; }

        public int PrinterNumber { get; set; }
    }
}
