namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's cost in one store.
    /// </summary>
    public class StoreCost
    {
    }
}
