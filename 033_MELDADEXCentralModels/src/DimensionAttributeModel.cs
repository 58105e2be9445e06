namespace MELDADEX.Central.Models
{
    /// <summary>
    /// One attribute value of a matrix dimension.
    /// </summary>
    public class DimensionAttributeModel : SynchronizableModel
    {
        public string Attribute { get; set; }
        public string Code { get; set; }
        public int DimensionID { get; set; }
        public int ID { get; set; }
        public int DisplayOrder { get; set; }
    }
}
