using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A password a cashier had (ID is the cashier's), kept encrypted, and when it was set.
    /// </summary>
    public class PasswordHistoryModel
    {
        public int ID { get; set; }
        public string Password { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}
