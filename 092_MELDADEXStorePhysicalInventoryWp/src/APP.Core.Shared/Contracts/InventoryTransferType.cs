namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// The kind of a stock movement as the other programs number it (InventoryTransferLog.Type).
    /// </summary>
    public enum InventoryTransferType
    {
        PhysicalInventory = 7
    }
}
