namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    /// Extends InitRHDialogArgument with a RecallType and a TransactionType that together choose
    /// what the recall control shows.
    /// </summary>
    public class InitTransactionRecallControlArgs : InitRHDialogArgument
    {
        public RecallType RecallType { get; set; }

        public TransactionType TransactionType { get; set; }
    }
}
