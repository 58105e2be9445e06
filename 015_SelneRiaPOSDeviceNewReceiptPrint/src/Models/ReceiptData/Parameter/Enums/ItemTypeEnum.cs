/*
 * Int-backed item type codes numbered 0 through 10 without gaps; because the numbers are explicit,
 * reordering members leaves them unchanged.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums
{
    public enum ItemTypeEnum : int
    {
        itemtypeStandard = 0,
        itemtypeSerialized = 1,
        itemtypeMatrix = 2,
        itemtypeKit = 3,
        itemtypeLotMatrix = 4,
        itemtypeGasoline = 5,
        itemtypeWeighed = 6,
        itemtypeNonInventory = 7,
        itemtypeAssembly = 8,
        itemtypeVoucher = 9,
        itemtypeCharge = 10
    }
}
