namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    /// <summary>
    /// What a dialog's view model gets in Init; dialogs that need more derive from it.
    /// </summary>
    public class InitRHDialogArgument
    {
    }
}
