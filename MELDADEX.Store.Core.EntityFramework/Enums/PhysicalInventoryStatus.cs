namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// The state of a physical inventory count, kept as a number in PhysicalInventory.Status.
    /// </summary>
    public enum PhysicalInventoryStatus
    {
        Open = 0,
        Calculated = 1,
        Committed = 2
    }
}
