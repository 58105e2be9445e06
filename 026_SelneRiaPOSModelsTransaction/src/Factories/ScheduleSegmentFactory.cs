/*
 * Reads schedule segments from the ScheduleSegment table through one shared factory instance;
 * GetByScheduleID returns every segment that belongs to a given schedule.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Factories;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Linq;

    /// <summary>
    /// Schedule segment factory.
    /// </summary>
    internal class ScheduleSegmentFactory : FactoryBase<IScheduleSegment, ScheduleSegmentModel>, IScheduleSegmentFactory
    {
        #region Fields

        /// <summary>
        /// Backing field for Instance, created on the first read and reused afterwards.
        /// </summary>
        private static IScheduleSegmentFactory instance;
        /// <summary>
        /// Selects all columns of every segment for the schedule; the rows come in no set order,
        /// since the query has no ORDER BY.
        /// </summary>
        private const string SQL_SELECT_SCHEDULESEGMENT_BY_SCHEDULEID = "SELECT * FROM [ScheduleSegment] WHERE [ScheduleID]=@ID";

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="ScheduleSegmentFactory"/> class from being created.
        /// </summary>
        private ScheduleSegmentFactory()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static IScheduleSegmentFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ScheduleSegmentFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        protected override string TableName
        {
            get
            {
                return "ScheduleSegment";
            }
        }

        #endregion Properties

        #region Methods

        public IEnumerable<IScheduleSegment> GetByScheduleID(int scheduleID)
        {
            var command = new SqlCommand(SQL_SELECT_SCHEDULESEGMENT_BY_SCHEDULEID);
            command.Parameters.AddWithValue("@ID", scheduleID);
            // The schedule ID is passed as a parameter, and each matching row becomes one model in
            // the result.
            return OnExecuteQuery(command);
        }

        #endregion Methods
    }
}
