namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.ReasonCode; Type is a ReasonCodeType number.
    /// </summary>
    public class ReasonCodeModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public int Type { get; set; }
    }
}
