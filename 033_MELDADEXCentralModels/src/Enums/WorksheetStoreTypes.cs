namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// A worksheet store's part in a transfer (WorksheetStore.Originator): 0 is the store goods go
    /// to, any other value the store they come from.
    /// </summary>
    public static class WorksheetStoreTypes
    {
        public const int ToStore = 0;
        public const int FromStore = 1;
    }
}
