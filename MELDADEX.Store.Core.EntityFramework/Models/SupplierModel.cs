namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.Supplier.
    /// </summary>
    public class SupplierModel
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string SupplierName { get; set; }
    }
}
