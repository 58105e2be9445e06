namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// Extends InitRHDialogArgument with an IsApplyToTransaction flag for sales rep selection.
    /// </summary>
    public class InitSelectSalesRepControlArgs : InitRHDialogArgument
    {
        public bool IsApplyToTransaction { get; set; }
    }
}
