/*
 * Synchronizable store record exposed through IStore. It holds codes and a store key, address and
 * phone details, a parent store ID, seven hour masks with a minute value, retry count and delay,
 * timestamps, account credentials, and inactive and sync flags.
 */
using MELDADEX.Central.Models.Security;
using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models {
  public class StoreModel : SynchronizableModel, IStore {
    #region Properties    
    public int ID { get; set; }    
    public string Name { get; set; }
    public string StoreCode { get; set; }
    public string StoreKey { get; set; }
    public string Region { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string City { get; set; }
    public string Country { get; set; }
    public string FaxNumber { get; set; }
    public string PhoneNumber { get; set; }
    public string State { get; set; }
    public string Zip { get; set; }
    public int ParentStoreID { get; set; }
    public int ScheduleHourMask1 { get; set; }
    public int ScheduleHourMask2 { get; set; }
    public int ScheduleHourMask3 { get; set; }
    public int ScheduleHourMask4 { get; set; }
    public int ScheduleHourMask5 { get; set; }
    public int ScheduleHourMask6 { get; set; }
    public int ScheduleHourMask7 { get; set; }
    public int ScheduleMinute { get; set; }
    public int RetryCount { get; set; }
    public int RetryDelay { get; set; }
    public DateTime? LastUpdated { get; set; }         

    public byte[] DBTimeStamp { get; set; }
    public string AccountName { get; set; }
    public string Password { get; set; }
    /// <summary>
    /// AutoID, not ID, carries the [Key] attribute, so it is the entity key; ID is an ordinary
    /// column here.
    /// </summary>
    [Key]
    public int AutoID { get; set; }
    public bool Inactive { get; set; }
    public bool SyncedStoreStatus { get; set; }
    #endregion
  }
}
