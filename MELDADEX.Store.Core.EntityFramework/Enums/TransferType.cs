namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// The kind of a stock movement, kept as a number in InventoryTransferLog.Type (the numbers of the
    /// POS's InventoryTransferLogType where the two name the same movement).
    /// </summary>
    public enum TransferType
    {
        Received = 1,
        Offline = 4,
        Adjustment = 5,
        PhysicalInventory = 7,
        PrepayReceived = 11
    }
}
