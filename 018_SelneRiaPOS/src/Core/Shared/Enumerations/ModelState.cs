namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum ModelState
    {
        /// <summary>
        /// Unchange is 0, so a model state that was never set reads Unchange.
        /// </summary>
        Unchange,
        New,
        Inserted,
        Updated,
        Deleted,
        Deleting,
        None = Unchange,
        HOLD,
        Added = Inserted,
        Unchanged = Unchange,
        Modified = Updated,
        ModifiedModel = Updated,
        NewModel = New,
        // The central POS extension (064): a voucher entry read from the central server
        Unknown,
    }
}
