/*
 * Extends InitRHDialogArgument with a transaction item and a unit string, the same shape as the
 * weight arguments.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public class InitEnterOpenTareControlArgs : InitRHDialogArgument
    {
        public ITransactionItem TransactionItem { get; set; }

        public string Unit { get; set; }
    }
}
