/*
 * Extends InitRHDialogArgument with the transaction item handed to the serial lookup control.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public class InitItemSerialLookupControlArgs : InitRHDialogArgument
    {
        public ITransactionItem TransactionItem { get; set; }
    }
}
