using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A password a head office user had, kept encrypted, and when it was set.
    /// </summary>
    public class MELDADEXCentralUserPasswordHistoryModel
    {
        public int HQUserID { get; set; }
        public string Password { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}
