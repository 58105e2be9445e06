/*
 * Declares a schedule contract with a description, a ScheduleIncrement value, and a read-write
 * sequence of ScheduleSegmentModel segments.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IScheduleDetailViewModel
    {
        #region Properties
		string Description { get; set; }
        ScheduleIncrement Increment { get; set; }
        IEnumerable<ScheduleSegmentModel> Segments { get; set; }
        #endregion
    }
}
