namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// Extends InitRHDialogArgument with a decimal Total for the tender control.
    /// </summary>
    public class InitTenderControlArgs : InitRHDialogArgument
    {
        public decimal Total { get; set; }
    }
}
