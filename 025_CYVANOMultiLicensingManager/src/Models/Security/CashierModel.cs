/*
 * Synchronizable cashier record combining identity, password and contact fields with point-of-sale
 * limits, drawer number, security level, privilege bits, a nested time card, logon-failure
 * counters and lockout state.
 */
using MELDADEX.Central.Models;
using System;
using System.ComponentModel.DataAnnotations;

namespace CYVANO.MultiLicensingManager.Models.Security {
  public class CashierModel : SynchronizableModel {

    private string _name;

    #region Properties
    #region Common
    public int HQID { get; set; }
    public DateTime LastUpdated { get; set; }
    public string Number { get; set; }
    public int StoreID { get; set; }
    [Key]
    public int ID { get; set; }
    /// <summary>
    /// Name is the only property here that raises PropertyChanged through NotifyPropertyChanged.
    /// Setting any other property notifies no listener, so a bound view refreshes only on Name
    /// changes.
    /// </summary>
    public string Name {
      get {
        return _name;
      }
      set {
        _name = value;
        NotifyPropertyChanged("Name");
      }
    }
    public string Password { get; set; }
    #endregion Common
    #region POS
    public decimal MaximumDiscountAmount { get; set; }
    public TimeCardModel TimeCard { get; set; }
    public decimal FloorLimit { get; set; }
    public decimal ReturnLimit { get; set; }
    public short CashDrawerNumber { get; set; }
    public short SecurityLevel { get; set; }
    public int Privileges { get; set; }
    #endregion POS
    #region Common
    public string EmailAddress { get; set; }
    public int FailedLogonAttempts { get; set; }
    #endregion Common
    #region POS
    public decimal MaxOverShortAmount { get; set; }
    public double MaxOverShortPercent { get; set; }
    public int OverShortLimitType { get; set; }
    #endregion POS
    #region Common
    public string Telephone { get; set; }
    public DateTime? PasswordChangedDate { get; set; }
    public bool PasswordResetFlag { get; set; }
    public bool Inactive {
      get; set;
    }
    #endregion Common
    #region POS    
    public int POSTaskpad { get; set; }
    public int CashierId { get; set; }    
    public int FailedLoginCounter { get; set; }
    public DateTime LastAttempt { get; set; }
    public bool Lockout { get; set; }
    #endregion POS
    #endregion Properties
  }
}
