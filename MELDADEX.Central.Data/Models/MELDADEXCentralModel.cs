namespace MELDADEX.Central.Data.Models
{
    /// <summary>
    /// The central-mode settings kept in the XML of the database's ConfigurationExt row
    /// (/Configuration/CentralMode, ServerURL, HubURL, IsForceUpdate).
    /// </summary>
    public class MELDADEXCentralModel
    {
        public bool CentralMode { get; set; }

        public string ServerURL { get; set; }

        public string HubURL { get; set; }

        public bool IsForceUpdate { get; set; }
    }
}
