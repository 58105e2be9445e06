using System;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// Declares the shape of a store record: address and contact fields, ID, AutoID and
    /// ParentStoreID, an inactive flag and a sync status. It also holds an account name and
    /// password, retry count and delay, and a nullable last-update time.
    /// </summary>
    public interface IStore
    {
        string AccountName { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        int AutoID { get; set; }

        string City { get; set; }
        string Country { get; set; }
        /// <summary>
        /// Raw bytes, kept as an array and not as a string.
        /// </summary>
        byte[] DBTimeStamp { get; set; }

        string FaxNumber { get; set; }
        int ID { get; set; }
        bool Inactive { get; set; }
        DateTime? LastUpdated { get; set; }
        string Name { get; set; }
        int ParentStoreID { get; set; }
        string Password { get; set; }
        string PhoneNumber { get; set; }
        string Region { get; set; }
        int RetryCount { get; set; }
        int RetryDelay { get; set; }
        /// <summary>
        /// Seven integer hour masks, numbered 1 to 7, with ScheduleMinute making up the schedule.
        /// </summary>
        int ScheduleHourMask1 { get; set; }
        int ScheduleHourMask2 { get; set; }
        int ScheduleHourMask3 { get; set; }
        int ScheduleHourMask4 { get; set; }
        int ScheduleHourMask5 { get; set; }
        int ScheduleHourMask6 { get; set; }
        int ScheduleHourMask7 { get; set; }
        int ScheduleMinute { get; set; }
        string State { get; set; }
        string StoreCode { get; set; }
        bool SyncedStoreStatus { get; set; }
        string Zip { get; set; }
    }
}
