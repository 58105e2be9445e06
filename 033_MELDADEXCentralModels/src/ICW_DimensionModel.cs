namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A dimension of the item creation wizard.
    /// </summary>
    public class ICW_DimensionModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Type { get; set; }
    }
}
