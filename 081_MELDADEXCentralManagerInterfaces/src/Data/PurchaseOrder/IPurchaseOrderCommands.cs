namespace MELDADEX.Central.Manager.Interfaces.Data.PurchaseOrder
{
    /// <summary>
    /// The purchase order writes; the purchase order manager takes it beside the queries.
    /// </summary>
    public interface IPurchaseOrderCommands
    {
    }
}
