namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A supplier as the store group assignment wizard lists it.
    /// </summary>
    public class SGAssignableEntityModel_Supplier
    {
    }
}
