/*
 * Runs SQL Server queries that summarise a register's batches for a receipt report, and maps the
 * result rows into observable model collections. Each report method takes an inclusive
 * batch-number range and a register ID, which are bound as @P1, @P2 and @P3. It first probes the
 * connection string with RHSettingsBase.TestDBConnection and returns null if that probe fails. It
 * then opens its own connection and maps the rows through DataMapping.Map. The methods share only
 * the connection string, so they can be called in any order. A separate method predicts the next
 * identity value of the Transaction or Order table.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter
{
    public static class ReceiptFactory
    {
		/// <summary>
		/// Totals per tender, with foreign-currency open, shift and close amounts summed over the
		/// batch range. OverShort is close minus open minus shift: close 120, open 20 and shift 90
		/// give 10. Rows follow Tender.DisplayOrder only through the grouping, since there is no
		/// ORDER BY.
		/// </summary>
		private const string SQL_SELECT_ALL_TENDER_FOR_REPORT = @"
                SELECT ISNULL(Tender.Description, '''') AS Description,
                ISNULL(Tender.AdditionalDetailType,0) AS TenderType,
                ISNULL(Currency.LocaleID, 0) AS LocaleID,
                SUM(TenderTotals.OpenForeign) AS OpenTotal,
                SUM(TenderTotals.ShiftForeign) AS ShiftTotal,
                SUM(TenderTotals.CloseForeign) AS CloseTotal,
                SUM(TenderTotals.[Count]) AS CountTotal,
                SUM(TenderTotals.CloseForeign) - SUM(TenderTotals.OpenForeign) - SUM(TenderTotals.ShiftForeign) AS OverShort
                From
                TenderTotals INNER JOIN Batch ON TenderTotals.BatchNumber = Batch.BatchNumber
                LEFT OUTER JOIN Tender ON TenderTotals.TenderID = Tender.ID
                LEFT OUTER JOIN Currency ON Tender.CurrencyID = Currency.ID
                Where
                TenderTotals.BatchNumber >= @P1 AND TenderTotals.BatchNumber <= @P2 AND
                Batch.RegisterID = @P3
                Group By
                Tender.DisplayOrder, Tender.Description, Tender.AdditionalDetailType, Currency.LocaleID";

		/// <summary>
		/// Sales per department, computed as quantity times price. Entries with a negative ItemID
		/// are left to the charge query. The FULL OUTER JOIN keeps departments with no sales at 0,
		/// and sales whose item has no department appear with an empty name.
		/// </summary>
		private const string SQL_SELECT_ALL_DEPARTMENT_BY_ITEM = @"
SELECT ISNULL(Department.Name, '') AS Name, ISNULL(Item.Sales, 0) As Sales
                FROM Department
                FULL OUTER JOIN (SELECT Department.ID,
                    ISNULL(Department.Name, '') AS Name,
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
                    AND TransactionEntry.ItemID >= 0 -- to not getting Charge 
                GROUP BY
                    Department.Name, Department.ID)
                    as Item ON Department.ID = Item.ID
";
		/// <summary>
		/// Charges are stored as negative ItemIDs, so an ItemID of -7 joins POA_Charge.ID 7. Each
		/// row is named "Charge - " plus the charge description.
		/// </summary>
		private const string SQL_SELECT_ALL_DEPARTMENT_BY_CHARGE = @"
SELECT 'Charge - ' + POA_Charge.Description AS Name, ISNULL(Item.Sales, 0) As Sales
                FROM POA_Charge
                FULL OUTER JOIN 
				(
				SELECT POA_Charge.ID,
                    'Charge - ' + POA_Charge.Description AS Name,
                    CAST(ISNULL(SUM(TransactionEntry.Quantity * TransactionEntry.Price), 0) AS money) AS Sales
                FROM
                    Batch
                        INNER JOIN [Transaction]  ON [Transaction].BatchNumber = Batch.BatchNumber
                        INNER JOIN TransactionEntry  ON TransactionEntry.TransactionNumber = [Transaction].TransactionNumber and TransactionEntry.ItemType <> 9
                        LEFT OUTER JOIN POA_Charge ON POA_Charge.ID = TransactionEntry.ItemID * -1
                WHERE
                    Batch.BatchNumber >= @P1 AND Batch.BatchNumber <= @P2 AND
                    Batch.RegisterID = @P3
				   AND TransactionEntry.ItemID < 0 
                GROUP BY
                    POA_Charge.Description, POA_Charge.ID) 

					as Item ON POA_Charge.ID = Item.ID
";
		/// <summary>
		/// Sales and distinct transaction counts, grouped by the hour of the transaction time.
		/// Hours with no entries produce no row.
		/// </summary>
		public const string SQL_SELECT_ALL_REPORTHOUR = @"SELECT DATEPART(Hour, TransactionTable.Time) AS Hour,
                SUM(CAST(TransactionEntry.Quantity * TransactionEntry.Price AS money)) AS Sales,
                COUNT(DISTINCT TransactionTable.TransactionNumber) AS TransactionCount
                FROM
                    (SELECT [Transaction].TransactionNumber, [Transaction].Time
                FROM Batch INNER JOIN [Transaction] ON [Transaction].BatchNumber = Batch.BatchNumber
                WHERE Batch.BatchNumber >= @P1 AND Batch.BatchNumber <= @P2 AND Batch.RegisterID = @P3) as TransactionTable 
                INNER JOIN TransactionEntry ON TransactionEntry.TransactionNumber = TransactionTable.TransactionNumber and TransactionEntry.ItemType<>9
                GROUP BY DATEPART(Hour, TransactionTable.Time)";

		/// <summary>
		/// Summed tax totals per tax ID over the batch range, labelled with the tax description.
		/// </summary>
		public const string SQL_SELECT_SALES_TAX = @"SELECT Tax.Description, CAST(SUM(TaxTotals.Total) AS money) AS Total
                                    From TaxTotals INNER JOIN Batch ON TaxTotals.BatchNumber = Batch.BatchNumber
                                    LEFT OUTER JOIN Tax ON TaxTotals.TaxID = Tax.ID
                                    Where
                                      TaxTotals.BatchNumber >= @P1 AND TaxTotals.BatchNumber <= @P2 AND
                                      Batch.RegisterID = @P3
                                      Group By
                                      TaxTotals.TaxID , Tax.Description";

		/// <summary>
		/// Adds the identity increment to the current identity, which gives the value the next
		/// insert into Transaction would receive if no other insert comes first.
		/// </summary>
		public const string SQL_SELECT_MAXTRANSACTIONNUMBER = "SELECT IDENT_CURRENT('Transaction') + IDENT_INCR('Transaction')";
		public const string SQL_SELECT_MAXORDERID = "SELECT IDENT_CURRENT('Order') + IDENT_INCR('Order')";
        
        /// <summary>
        /// Returns the mapped tenders. It returns null when the connection probe fails or when any
        /// step of the query throws.
        /// </summary>
        public static ObservableCollection<Tender> GetTenderModelForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            var tenderModels = new ObservableCollection<Tender>();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    var command = new SqlCommand(SQL_SELECT_ALL_TENDER_FOR_REPORT, connection);
                    command.Parameters.AddWithValue("@P1", fromBatchNumber);
                    command.Parameters.AddWithValue("@P2", toBatchNumber);
                    command.Parameters.AddWithValue("@P3", registerId);
                    try
                    {
                        connection.Open();
                        // The reader is not closed explicitly; it ends when the connection is
                        // closed or disposed.
                        tenderModels = new ObservableCollection<Tender>(
                            DataMapping.Map<Tender>(command.ExecuteReader()));
                        foreach (var item in tenderModels)
                        {
                            // A LocaleID of 0 comes from ISNULL when the tender has no currency,
                            // and that tender keeps its default Culture.
                            if (item.LocaleID > 0)
                            {
                                // An unknown locale ID makes GetCultureInfo throw. Catching it
                                // here leaves only that tender without a culture instead of
                                // failing the whole report.
                                try
                                {
                                    item.Culture = CultureInfo.GetCultureInfo(item.LocaleID);
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                        }
                        connection.Close();
                        return tenderModels;
                    }
                    catch (Exception ex)
                    {
                        return null;
                    }
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Merges department rows and charge rows into one list, then derives each row's share of
        /// the combined total. Database errors are rethrown to the caller.
        /// </summary>
        public static ObservableCollection<DepartmentSales> GetDepartmentModelForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            var departmentSales = new ObservableCollection<DepartmentSales>();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                try
                {
                    using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
                    {
                        // Both commands share this one connection, so each reader sits in a using
                        // block and is disposed before the next command runs.
                        connection.Open();

                        var command = new SqlCommand(SQL_SELECT_ALL_DEPARTMENT_BY_ITEM, connection);
                        command.Parameters.AddWithValue("@P1", fromBatchNumber);
                        command.Parameters.AddWithValue("@P2", toBatchNumber);
                        command.Parameters.AddWithValue("@P3", registerId);
                        // Timeout is in seconds; 300 allows five minutes for large batch ranges.
                        command.CommandTimeout = 300;
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            foreach (var item in DataMapping.Map<DepartmentSales>(reader))
                            {
                                departmentSales.Add(item);
                            }
                        }

                        var commandSales = new SqlCommand(SQL_SELECT_ALL_DEPARTMENT_BY_CHARGE, connection);
                        commandSales.Parameters.AddWithValue("@P1", fromBatchNumber);
                        commandSales.Parameters.AddWithValue("@P2", toBatchNumber);
                        commandSales.Parameters.AddWithValue("@P3", registerId);
                        commandSales.CommandTimeout = 300;
                        using (SqlDataReader readerSales = commandSales.ExecuteReader())
                        {
                            foreach (var item in DataMapping.Map<DepartmentSales>(readerSales))
                            {
                                departmentSales.Add(item);
                            }
                        }
                        connection.Close();

                        // The total includes charge rows, so percentages are shares of departments
                        // and charges together.
                        decimal totalSales = departmentSales.Sum(a => a.Sales);

                        foreach (var item in departmentSales)
                        {
                            if (item.Sales > 0)
                            {
                                // Sales of 150 out of a 200 total give 75. The string is formatted
                                // from 0.75 because {0:P0} multiplies by 100 itself, giving "75 %"
                                // in a culture-dependent form.
                                decimal percentage = (item.Sales / totalSales) * (100);
                                item.PercentageSales = string.Format("{0:P0}", (percentage/100));
                                item.Percentage = percentage;
                            }
                            else
                            {
                                // Rows with zero or negative sales are shown as 0 % rather than as
                                // a share.
                                item.Percentage = 0;
                                item.PercentageSales = string.Format("{0:P0}", item.Percentage);
                            }
                        }

                        return departmentSales;
                    }
                }
                catch (Exception exception)
                {
                   
                    throw exception;               
                }
                
            }
            else
                return null;
        }

        /// <summary>
        /// Returns exactly 24 rows ordered by hour 0 to 23, or null on any failure.
        /// </summary>
        public static ObservableCollection<ReportHour> GetReportHourModelForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            var reportHours = new ObservableCollection<ReportHour>();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    var command = new SqlCommand(SQL_SELECT_ALL_REPORTHOUR, connection);
                    command.Parameters.AddWithValue("@P1", fromBatchNumber);
                    command.Parameters.AddWithValue("@P2", toBatchNumber);
                    command.Parameters.AddWithValue("@P3", registerId);
                    try
                    {
                        connection.Open();
                        reportHours = new ObservableCollection<ReportHour>(
                            DataMapping.Map<ReportHour>(command.ExecuteReader()));
                        connection.Close();

                        // Fills every hour missing from the query with a zero row. If only hours 9
                        // and 14 came back, 22 empty rows are added.
                        for (int i = 0; i < 24; i++)
                        {
                            if (reportHours.FirstOrDefault(a => a.Hour == i) == null)
                            {
                                var newModel = new ReportHour();
                                newModel.Hour = i;
                                newModel.Sales = 0;
                                newModel.TransactionCount = 0;
                                reportHours.Add(newModel);
                            }
                        }

                        // Appended rows go to the end of the list, so sorting puts them back in
                        // hour order.
                        return new ObservableCollection<ReportHour>(reportHours.OrderBy(a => a.Hour).ToList());
                    }
                    catch (Exception ex)
                    {
                        return null;
                    }
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Unlike the tender and hour methods, query errors are rethrown here rather than turned
        /// into null.
        /// </summary>
        public static ObservableCollection<SalesTaxes> GetSalesTaxForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            ObservableCollection<SalesTaxes> SalesTaxeReports = new ObservableCollection<SalesTaxes>();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    var command = new SqlCommand(SQL_SELECT_SALES_TAX, connection);
                    command.Parameters.AddWithValue("@P1", fromBatchNumber);
                    command.Parameters.AddWithValue("@P2", toBatchNumber);
                    command.Parameters.AddWithValue("@P3", registerId);
                    try
                    {
                        connection.Open();
                        var salesTaxes = new ObservableCollection<SalesTaxes>(
                            DataMapping.Map<SalesTaxes>(command.ExecuteReader()));
                        connection.Close();
                        return salesTaxes;
                    }
                    catch (Exception ex)
                    {
                        throw (ex);
                    }
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Sale reads the Transaction identity, and the four order and layaway types read the Order
        /// identity. Returns 1 when the scalar is null, and 0 when the connection probe fails or
        /// the query throws.
        /// </summary>
        public static int GetMaxTransactionNumberByTransactionType(TransactionType type)
        {
            string sql = "";
            // Any other type leaves sql empty, so ExecuteScalar throws and the catch returns 0.
            switch (type)
            {
		        case TransactionType.Sale:
                    sql = SQL_SELECT_MAXTRANSACTIONNUMBER;
                    break;
		        case TransactionType.Order:
		        case TransactionType.OrderReturn:
		        case TransactionType.LayawayCollect:
		        case TransactionType.LayawayOrder:
                    sql = SQL_SELECT_MAXORDERID;
                    break;
            }
            decimal result = new decimal();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (var connection = new SqlConnection(RHSettingsBase.ConnectionString))
			{
				SqlCommand command = new SqlCommand(sql, connection);
				try
				{
					connection.Open();
					object obj = command.ExecuteScalar();
					if (obj == null)
					{
						return 1;
					}
					else
					{
						// The sum of the identity functions is read back as a decimal. It is
						// converted through its string form, so a value such as 1001 becomes the
						// int 1001.
						result = (decimal)obj;

						return int.Parse(result.ToString());
					}
				}
				catch (Exception ex)
				{
					return 0;
				}
			} 
        }
            else
                return 0;
        }
	}
}
