namespace MELDADEX.Central.Models
{
    /// <summary>
    /// One attribute value of a matrix dimension.
    /// </summary>
    public class DimensionAttributeModel : SynchronizableModel
    {
    }
}
