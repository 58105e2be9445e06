namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A sales tax as the store group assignment wizard lists it.
    /// </summary>
    public class SGAssignableEntityModel_Tax
    {
    }
}
