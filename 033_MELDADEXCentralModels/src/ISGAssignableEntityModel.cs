namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A kind of record the store group assignment wizard can assign to store groups. Each one
    /// names its entity with TableMappedModelAttribute.
    /// </summary>
    public interface ISGAssignableEntityModel
    {
    }
}
