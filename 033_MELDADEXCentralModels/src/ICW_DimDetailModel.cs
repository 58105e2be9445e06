namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A detail row of a dimension of the item creation wizard.
    /// </summary>
    public class ICW_DimDetailModel : SynchronizableModel
    {
        public int DimID { get; set; }
        public int ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Detail { get; set; }
        public int Sequence { get; set; }
    }
}
