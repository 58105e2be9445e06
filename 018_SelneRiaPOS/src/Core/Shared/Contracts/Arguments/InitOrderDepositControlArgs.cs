namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with an IOrder, the same shape as the keep-deposit arguments.
    /// </summary>
    public class InitOrderDepositControlArgs : InitRHDialogArgument
    {
        public IOrder Order { get; set; }
    }
}
