/*
 * Inventory log reasons from PurchaseOrder 1 to KitComponentTransfer 10, then KitItem 11,
 * ParentChild 12 and SuspendedItems 13; no member is 0, so default(InventoryTransferLogType)
 * matches no name.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum InventoryTransferLogType
    {
        PurchaseOrder = 1,
        TransferOfflineFromAReturn = 2,
        TransferOfflineFromAPurchaseOrder = 3,
        ManualTransferOffline = 4,
        ManualQuantityAdjustment = 5,
        InventoryWizardQuantityAdjustment = 6,
        PhysicalInventoryQuantityAdjustment = 7,
        HQQuantityAdjustment = 8,
        ParentChildQuantityAdjustment = 9,
        KitComponentTransfer = 10,
        KitItem,
        ParentChild,
        SuspendedItems
    }
}
