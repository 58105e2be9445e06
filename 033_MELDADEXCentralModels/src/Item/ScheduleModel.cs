/*
 * A schedule and its segments: each ScheduleSegmentModel points to its schedule through ScheduleID
 * and holds start and end days and times. Both types implement the interface members publicly
 * rather than explicitly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
    public class ScheduleModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        [Key]
        public int ID { get; set; }
        public int HQID { get; set; }
        public string Description { get; set; }
        public int Increment { get; set; }

        /// <summary>
        /// The schedule reports itself as primary, while its segments report false.
        /// </summary>
        public bool IsPrimaryEntity
        {
            get { return true; }
        }
        //IEnumerable<Stores> related to the schedule
        [IgnoreField]
        public Func<IEnumerable<int>> Stores { get; set; }
    }

    public class ScheduleSegmentModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        public int EndDay { get; set; }
        public DateTime EndTime { get; set; }
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public int ScheduleID { get; set; }
        public int StartDay { get; set; }
        public DateTime StartTime { get; set; }

        /// <summary>
        /// This is always false, in contrast to ScheduleModel, and unlike ScheduleModel this Stores
        /// carries no [IgnoreField] attribute.
        /// </summary>
        public bool IsPrimaryEntity
        {
            get { return false; }
        }
        //IEnumerable<Stores> related to the schedule
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
