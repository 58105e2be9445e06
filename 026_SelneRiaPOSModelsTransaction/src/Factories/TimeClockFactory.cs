/*
 * Reads the TimeClock records of one cashier whose clock-in time falls within the last day. It
 * builds a parameterized query and passes it to the base executor, which returns TimeClock models.
 */
using System;
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.POS.Models.Transaction.Factories
{
	internal class TimeClockFactory : FactoryBase<ITimeClock, TimeClockModel>, ITimeClockFactory
	{
		private static ITimeClockFactory instance;

		private TimeClockFactory()
		{ }

		public static ITimeClockFactory Instance
		{
			get
			{
				if (instance == null)
					instance = new TimeClockFactory();

				return instance;
			}
		}

        /// <summary>
        /// Both bounds are inclusive and apply to TimeIn only, so a record whose TimeIn is older
        /// than the window is left out whatever its other times are.
        /// </summary>
        private const string SQL_SELECT_MULTIPLE_TimeClock_BY_ITEMID = "SELECT * FROM [TimeClock] WHERE [CashierID]=@CashierID AND TimeIn >= @P2 AND TimeIn <= @P3 ";

		protected override string TableName { get { return "TimeClock"; } }

        public IEnumerable<ITimeClock> GetCollectionByCashierID(int cashierID)
        {
            SqlCommand cmdSelect = new SqlCommand(SQL_SELECT_MULTIPLE_TimeClock_BY_ITEMID);
			cmdSelect.Parameters.AddWithValue("@CashierID", cashierID);
            // The window is the 24 hours ending now, in local time. A call at 09:00 matches TimeIn
            // from 09:00 yesterday to 09:00 today. DateTime.Now is read separately for each bound,
            // so the two values differ by the few ticks between the reads.
            cmdSelect.Parameters.AddWithValue("@P2", DateTime.Now.AddDays(-1));
            cmdSelect.Parameters.AddWithValue("@P3", DateTime.Now);
			return OnExecuteQuery(cmdSelect);
        }
    }
}
