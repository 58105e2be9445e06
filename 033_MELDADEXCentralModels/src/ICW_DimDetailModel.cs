namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A detail row of a dimension of the item creation wizard.
    /// </summary>
    public class ICW_DimDetailModel : SynchronizableModel
    {
        public int DimID { get; set; }
        public int ID { get; set; }
    }
}
