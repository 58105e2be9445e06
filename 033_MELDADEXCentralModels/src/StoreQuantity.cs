namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's quantities in one store.
    /// </summary>
    public class StoreQuantity
    {
    }
}
