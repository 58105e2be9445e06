using System;
namespace MELDADEX.Central.Models.Configuration
{
    /// <summary>
    /// The store configuration record (the Configuration table).
    /// </summary>
    public class ConfigurationModel : ConfigurationSynchronizableModel
    {
        public DateTime LastUpdated { get; set; }
        public int NextAutoAccountNumber { get; set; }
    }
}
