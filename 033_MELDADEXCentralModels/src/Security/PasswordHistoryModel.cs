/*
 * Synchronizable record of one stored password for a user, with the time it was last updated.
 */
using System;

namespace MELDADEX.Central.Models.Security
{
    public class PasswordHistoryModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Password { get; set; }
        public DateTime? LastUpdated { get; set; }
    }
}
