namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// Extends InitRHDialogArgument with an integer batch number for batch selection.
    /// </summary>
    public class InitSelectBatchControlArgs : InitRHDialogArgument
    {
        public int BatchNumber { get; set; }
    }
}
