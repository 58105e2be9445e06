namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A matrix dimension (size, colour ...) of the item creation wizard.
    /// </summary>
    public class DimensionModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Description { get; set; }
        public string DimensionName { get; set; }
    }
}
