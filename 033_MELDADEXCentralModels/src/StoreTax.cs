namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's tax in one store.
    /// </summary>
    public class StoreTax
    {
    }
}
