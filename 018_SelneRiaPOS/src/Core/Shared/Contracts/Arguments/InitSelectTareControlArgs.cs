namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with the transaction item handed to tare selection.
    /// </summary>
    public class InitSelectTareControlArgs : InitRHDialogArgument
    {
        public ITransactionItem TransactionItem { get; set; }
    }
}
