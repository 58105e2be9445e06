/*
 * Reports sales and distinct transaction counts for each hour of the day, for one register and
 * batch. It returns one row for each of the 24 hours, in order. The SQL groups entry totals by the
 * hour of each transaction's time, and the method fills the hours that had no rows with zero
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Core.Shared.Contracts.Factories;


namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// ReportSalesByHourFactory
    /// </summary>
    internal class ReportHourFactory : FactoryBase<IReportHour, ReportHourModel>, IReportHourFactory
    {
        /// <summary>
        /// Entries with ItemType 9 are excluded. Hours with no matching transactions produce no
        /// row, which is why the caller pads the result.
        /// </summary>
        public const string SQL_SELECT_ALL_REPORTHOUR =
                @"SELECT DATEPART(Hour, TransactionTable.Time) AS Hour,
                SUM(CAST(TransactionEntry.Quantity * TransactionEntry.Price AS money)) AS Sales,
                COUNT(DISTINCT TransactionTable.TransactionNumber) AS TransactionCount
                FROM
                    (SELECT [Transaction].TransactionNumber, [Transaction].Time
                FROM Batch INNER JOIN [Transaction] ON [Transaction].BatchNumber = Batch.BatchNumber
                WHERE Batch.BatchNumber >= @P1 AND Batch.BatchNumber <= @P2 AND Batch.RegisterID = @P3) as TransactionTable 
                INNER JOIN TransactionEntry ON TransactionEntry.TransactionNumber = TransactionTable.TransactionNumber and TransactionEntry.ItemType<>9
                GROUP BY DATEPART(Hour, TransactionTable.Time)";

        private static IReportHourFactory instance;

        /// <summary>
        /// Private, so instances come only through Instance, which creates one on first use.
        /// </summary>
        private ReportHourFactory()
        {
        }

        public static IReportHourFactory Instance
        {
            get
            {
                if (ReportHourFactory.instance == null)
                {
                    ReportHourFactory.instance = new ReportHourFactory();
                }

                return ReportHourFactory.instance;
            }
        }

        protected override string TableName
        {
            get
            {
                return "ReportHour";
            }
        }

        public IEnumerable<IReportHour> GetCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId)
        {
            var cmd = new SqlCommand(SQL_SELECT_ALL_REPORTHOUR);
            cmd.Parameters.AddWithValue("@P1", batchNumber);
            // The lower and upper batch bounds get the same value, so only the given batch is
            // read.
            cmd.Parameters.AddWithValue("@P2", batchNumber);
            cmd.Parameters.AddWithValue("@P3", registerId);

            List<IReportHour> result = OnExecuteQuery(cmd).ToList();

            // Make sure all 24 hours exist
            for (int i = 0; i < 24; i++)
            {
                // Example: if only hours 9 and 14 had sales, this adds zero-valued rows for the
                // other 22 hours.
                if (!result.Any(a => a.Hour == i))
                {
                    IReportHour model = new ReportHourModel();
                    model.Hour = i;
                    model.Sales = 0;
                    model.TransactionCount = 0;
                    result.Add(model);
                }
            }

            // Padded rows are appended at the end of the list, so sorting restores the order from
            // 0 to 23.
            return result.OrderBy(o => o.Hour);
        }
    }
}
