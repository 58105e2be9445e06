namespace SelneRia.POS.Contracts
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// The item event invoke lookup serial dialog handler.
    /// </summary>
    /// <param name="item">
    /// The ITransactionItem
    /// </param>
    /// <returns>
    /// The System.Boolean value.
    /// </returns>
    public delegate bool ItemEventInvokeLookupSerialDialogHandler(ITransactionItem item);
}
