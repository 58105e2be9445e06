/*
 * Extends InitRHDialogArgument with the transaction item handed to the item actions control.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public class InitItemActionsControlArgs : InitRHDialogArgument
    {
        public ITransactionItem TransactionItem { get; set; }
    }
}
