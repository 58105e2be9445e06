namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with the IJournal handed to receipt printer selection.
    /// </summary>
    public class InitSelectReceiptPrinterControlArgs : InitRHDialogArgument
    {
        public IJournal Journal { get; set; }
    }
}
