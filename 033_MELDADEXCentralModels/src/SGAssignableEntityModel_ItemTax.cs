namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item tax as the store group assignment wizard lists it.
    /// </summary>
    public class SGAssignableEntityModel_ItemTax
    {
    }
}
