using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A password a store user (cashier, by AutoID) had, kept encrypted, and when it was set.
    /// </summary>
    public class StoreUserPasswordHistoryModel
    {
        public int CashierAutoID { get; set; }
        public string Password { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}
