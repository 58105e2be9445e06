namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// Extends InitRHDialogArgument with CanCancel and IsCashierOverride flags for the login
    /// dialog.
    /// </summary>
    public class InitLoginDialogArgs : InitRHDialogArgument
    {
        public bool CanCancel { get; set; }

        public bool IsCashierOverride { get; set; }
    }
}
