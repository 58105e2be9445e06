namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A substitute item as the item screen lists it.
    /// </summary>
    public class SubstituteSummary
    {
    }
}
