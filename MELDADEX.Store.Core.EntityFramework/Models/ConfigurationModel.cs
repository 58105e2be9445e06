namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// The row of dbo.Configuration: the store's own settings.
    /// </summary>
    public class ConfigurationModel
    {
        public int StoreId { get; set; }
    }
}
