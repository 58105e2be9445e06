namespace MELDADEX.Central.Models.ImportExport
{
    /// <summary>
    /// Declares only ItemLookupCode, and nothing here stops an implementer from leaving it null.
    /// </summary>
    public interface IEntry
    {
        // this is the identifier for all work sheet entry - common field (required)
        string ItemLookupCode { get; set; }
    }
}
