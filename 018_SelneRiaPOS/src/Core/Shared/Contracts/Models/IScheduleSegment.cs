/*
 * Declares one time window of a schedule, with change notification: ScheduleID links it to the
 * ISchedule that lists its segments, and the window runs from StartDay and StartTime to EndDay and
 * EndTime.
 */
using System;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ISchedule Segment entity
    /// </summary>
    [InterfaceMetadata("IScheduleSegment", "IScheduleSegment", "223D3BC0-D74E-4674-B6BF-5DAC6D634CA0", true, false, "Model")]
    public interface IScheduleSegment : IModel, INotifyPropertyChanged
    {
        int ID { get; set; }
        int HQID { get; set; }
        int ScheduleID { get; set; }
        /// <summary>
        /// Days are plain integers; nothing here fixes their range or numbering.
        /// </summary>
        int StartDay { get; set; }
        int EndDay { get; set; }
        DateTime StartTime { get; set; }
        DateTime EndTime { get; set; }
    }
}
