namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with an ITransaction and a Title string for the transaction
    /// information control.
    /// </summary>
    public class InitTransactionInformationControl : InitRHDialogArgument
    {
        public ITransaction Transaction { get; set; }

        public string Title { get; set; }
    }
}
