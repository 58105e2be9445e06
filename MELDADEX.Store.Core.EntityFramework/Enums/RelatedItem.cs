namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// The records that are read together with an item.
    /// </summary>
    public enum RelatedItem
    {
        Department,
        Category,
        Kit,
        Kits = Kit
    }
}
