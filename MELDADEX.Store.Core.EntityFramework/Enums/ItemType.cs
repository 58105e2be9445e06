namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// The kind of an item, kept as a number in Item.ItemType.
    /// </summary>
    public enum ItemType
    {
        Stock,
        Inventory,
        Negotiable,
        LINE_ITEM_ON_FILE
    }
}
