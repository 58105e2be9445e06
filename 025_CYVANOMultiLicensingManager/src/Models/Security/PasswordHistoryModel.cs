/*
 * Synchronizable record of a past password, with its ID and an optional last-updated time.
 */
using MELDADEX.Central.Models;
using System;

namespace CYVANO.MultiLicensingManager.Models.Security {
  public class PasswordHistoryModel : SynchronizableModel {
    #region Properties
    public int ID { get; set; }
    public string Password { get; set; }
    public DateTime? LastUpdated { get; set; }
    #endregion Properties
  }
}
