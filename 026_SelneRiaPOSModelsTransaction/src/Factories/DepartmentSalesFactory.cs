/*
 * Builds per-department sales totals for one register and batch, then adds each department's share
 * of the summed sales, both as a number and as a formatted percent. The query starts from the
 * Department table and left-joins the aggregated entry totals, so departments with no sales come
 * back with zero. The factory is a singleton reached through Instance. The query runs through the
 * base class OnExecuteQuery, and the shares are computed in memory after the rows return.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Factories;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// The model factory of DepartmentSalesFactory.
    /// </summary>
    internal class DepartmentSalesFactory : FactoryBase<IDepartmentSales, DepartmentSalesModel>, IDepartmentSalesFactory
    {
        /// <summary>
        /// Selects the sales of every department for a batch range and register.
        /// </summary>
        private const string SQL_SELECT_ALL_DEPARTMENT =
                @"SELECT ISNULL(Department.Name, '''') AS Name, ISNULL(Item.Sales, 0) As Sales
                FROM Department
                LEFT OUTER JOIN (SELECT Department.ID,
                    ISNULL(Department.Name, '''') AS Name,
                    CAST(ISNULL(SUM(TransactionEntry.Quantity * TransactionEntry.Price), 0) AS money) AS Sales
                FROM
                    Batch
                        INNER JOIN [Transaction]  ON [Transaction].BatchNumber = Batch.BatchNumber
                        INNER JOIN TransactionEntry  ON TransactionEntry.TransactionNumber = [Transaction].TransactionNumber and TransactionEntry.ItemType <> 9
                        LEFT OUTER JOIN Item ON Item.ID = TransactionEntry.ItemID
                        LEFT OUTER JOIN Department ON Department.ID = Item.DepartmentID
                WHERE
                    Batch.BatchNumber >= @P1 AND Batch.BatchNumber <= @P2 AND
                    Batch.RegisterID = @P3
                GROUP BY
                    Department.Name, Department.ID) as Item ON Department.ID = Item.ID";
        /// <summary>
        /// lazy Loading Singleton instance of the DepartmentSalesFactory.
        /// </summary>
        private static IDepartmentSalesFactory instance;

        /// <summary>
        /// Private, so instances come only from the Instance property.
        /// </summary>
        private DepartmentSalesFactory()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static IDepartmentSalesFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on the first access and reused on every later one.
                    instance = new DepartmentSalesFactory();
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
                // No table name is given, because this factory reads through its own query
                // instead.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the department collection by batch number and registerID.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="registerId">The register ID.</param>
        /// <returns></returns>
        public IEnumerable<IDepartmentSales> GetDepartmentCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId)
        {
            // Entries whose item has no department are grouped under a null ID, which the outer
            // join on Department.ID cannot match, so their sales appear in no row.
            var cmd = new SqlCommand(SQL_SELECT_ALL_DEPARTMENT);
            cmd.Parameters.AddWithValue("@P1", batchNumber);
            // The lower and upper batch bounds get the same value, so the query covers only the
            // one batch passed in.
            cmd.Parameters.AddWithValue("@P2", batchNumber);
            cmd.Parameters.AddWithValue("@P3", registerId);

            var collection = OnExecuteQuery(cmd);

            if (collection != null)
            {
                // The total is summed over all returned rows before any share is computed, so the
                // shares of departments with sales add up to about 100.
                var total = collection.Sum(a => a.Sales);
                foreach (var model in collection)
                {
                    // Departments with zero sales skip the division, which also avoids dividing by
                    // a zero total when no department sold anything.
                    if (model.Sales > 0)
                    {
                        // Example: 30 out of a 120 total gives num = 25. Percentage keeps 25, and
                        // PercentageSales formats 0.25 with P0, which shows 25 percent rounded to
                        // a whole number in the current culture's style.
                        decimal num = ((model.Sales / total) * 100);
                        model.PercentageSales = string.Format("{0:P0}", num / 100);
                        model.Percentage = num;
                    }
                    else
                    {
                        model.Percentage = 0;
                        model.PercentageSales = string.Format("{0:P0}", model.Percentage);
                    }
                }
            }
                
            return collection;
        }

        protected override IEnumerable<IDepartmentSales> OnGetAll()
        {
            // Listing all rows is not supported by this factory, and callers get null.
            return null;
        }
    }
}
