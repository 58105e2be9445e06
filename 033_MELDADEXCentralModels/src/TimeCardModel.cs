/*
 * Synchronizable time card for one cashier at a store register, with clock-in and clock-out times,
 * a profile string and an Hours value stored as given rather than computed here.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models {
  public class TimeCardModel : SynchronizableModel {

    #region Properties

    [Key]
    public int ID { get; set; }
    public int StoreID { get; set; }
    public int RegisterID { get; set; }
    public int CashierID { get; set; }
    public DateTime TimeIn { get; set; }
    public DateTime TimeOut { get; set; }
    public string CashierProfile { get; set; }
    public double Hours { get; set; }

    #endregion Properties
  }
}
