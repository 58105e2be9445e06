/*
 * Holds one weekly schedule segment: start and end day, start and end time, and its schedule's ID.
 * ItemModel.IsOnSale compares the days against DayOfWeek offset by one and uses only the
 * time-of-day part of StartTime and EndTime, so their date portion plays no part.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Summary description for ScheduleSegmentModel.
    /// </summary>
    public class ScheduleSegmentModel : BaseModel, IScheduleSegment
    {
        #region IScheduleSegment Members

        public int EndDay
        {
            get;
            set;
        }

        public DateTime EndTime
        {
            get; set;   
        }

        public int HQID
        {
            get;
            set;
        }

        [Key]   
        public int ID
        {
            get;
            set;
        }

        public int ScheduleID
        {
            get;
            set;
        }

        public int StartDay
        {
            get;
            set;
        }

        public DateTime StartTime
        {
            get; set;   
        }

        #endregion
    }
}
