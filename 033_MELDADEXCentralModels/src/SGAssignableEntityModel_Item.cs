namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item as the store group assignment wizard lists it.
    /// </summary>
    public class SGAssignableEntityModel_Item
    {
    }
}
