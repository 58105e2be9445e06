namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums
{
    /// <summary>
    /// Item Type.
    /// </summary>

    public enum ItemTypeEnum
    {
        /// <summary>
        /// Every member carries an explicit number from 0 to 10. Reordering members changes
        /// nothing, but renumbering changes the converted integers.
        /// </summary>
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
        itemtypeCharge = 10,
    }
}
