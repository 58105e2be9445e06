namespace SelneRia.POS.Models.Transaction.Factories
{
    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Defines the <see cref="ScheduleFactory" />
    /// </summary>
    internal class ScheduleFactory : CacheableFactoryBase<ISchedule, ScheduleModel>, IScheduleFactory
    {
        /// <summary>
        /// Defines the instance
        /// </summary>
        private static IScheduleFactory instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleFactory"/> class.
        /// </summary>
        private ScheduleFactory()
        {
            // Same flag settings as the ItemTax and Tax factories.
            this.SynchronizeUsingDBTimeStamp = false;
            this.IsIgnoreSynchronizeCache = true;
        }

        /// <summary>
        /// Gets the Instance
        /// </summary>
        public static IScheduleFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ScheduleFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the TableName
        /// </summary>
        protected override string TableName
        {
            get
            {
                return "Schedule";
            }
        }

        /// <summary>
        /// OnGetByID
        /// </summary>
        /// <param name="id">The id<see cref="object"/></param>
        /// <returns>The <see cref="ISchedule"/></returns>
        protected override ISchedule OnGetByID(object id)
        {
            var schedule = base.OnGetByID(id);

            // A missing schedule returns null without querying segments.
            if (schedule != null)
            {
                // Segments are loaded again on every lookup and assigned to the object the base
                // returned. ToList materializes them so later reads do not re-query.
                schedule.ScheduleSegments = ScheduleSegmentFactory.Instance.GetByScheduleID(schedule.ID).ToList();
            }

            return schedule;
        }
    }
}
