/*
 * Reads batch, cashier, register, configuration and receipt-template rows from SQL Server. It also
 * runs the aggregate queries behind a register's batch report (tender totals, department sales,
 * hourly sales, tax totals) and looks up the next transaction or order number. Each query method
 * tests its connection string with RHSettingsBase.TestDBConnection, opens a SqlConnection, runs
 * one parameterized SQL constant and maps the reader into models with DataMapping.Map; it returns
 * null (0 for the number lookup) when the test fails or an exception is logged. Configuration_Get
 * chains the others: configuration row, then the register for
 * ReceiptPrinterManager.Instance.RegisterNumber (its print options decoded by PopulateRegister),
 * then the register's receipt templates and the default item tax. Most methods read
 * ReceiptPrinterManager.Instance.ConnectionString, while the batch-number and cashier lookups use
 * RHSettingsBase.ConnectionString and the open-batch lookup takes its string as an argument.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Receipt.Models.ReceiptData.Parameter;
using Parameter = SelneRia.POS.Receipt.Models.ReceiptData.Parameter;
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Linq.Dynamic;
using SelneRia.POS.Core.Shared.Services;
using System.Data;

namespace SelneRia.POS.Receipt
{
    /// <summary>
    /// The receipt factory which perform all database opertions for the Report Receipt.
    /// </summary>
    internal class ReceiptFactory
    {
        /// <summary>
        /// Picks the batch with the highest BatchNumber among this register's batches whose Status
        /// is 0, 2, 4 or 6; when none match the subquery yields NULL, the outer query returns no
        /// rows and the caller gets null.
        /// </summary>
        private const String SQL_GET_CURRENT_OPEN_BATCH = "SELECT * FROM [Batch] WHERE BatchNumber = (SELECT MAX(BatchNumber) FROM [Batch] WHERE ([Status] = 0 OR [Status] = 2 OR [Status] = 4 OR [Status] = 6) AND [RegisterID]=@RegisterID)";

        /// <summary>
        /// TOP(1) limits the read to one row even if a batch number were duplicated; with no ORDER
        /// BY, which row comes back is left to the server.
        /// </summary>
        private const String SQL_SELECT_SINGLE_BY_BATCHNUMBER = "SELECT TOP(1) * FROM [Batch]  WHERE [BatchNumber]=@BatchNumber";

        /// <summary>
        /// Rows flagged Inactive are excluded, so an inactive cashier ID finds no row and
        /// GetCashierByID returns null, the same as an unknown ID.
        /// </summary>
        private const String SQL_SELECT_CASHIER_BY_ID = "SELECT * FROM [Cashier] WHERE [ID] = @id AND Inactive = 0";

        /// <summary>
        /// Sums TenderTotals over an inclusive batch-number range for one register, one row per
        /// combination of display order, description, detail type and currency locale; tenders with
        /// no Tender or Currency row get the ISNULL defaults, including LocaleID 0. OverShort is
        /// close minus open minus shift, for example close 340, open 100 and shift 250 give -10.
        /// </summary>
        private const String SQL_SELECT_ALL_TENDER_FOR_REPORT = @"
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
        /// Starts from Department and left-joins the per-department sales subquery, so every
        /// department appears, with Sales 0 when nothing sold in the range. Sales is the sum of
        /// Quantity times Price over the range's entries, skipping entries whose ItemType is 9.
        /// Entries whose item has no department group under a NULL ID, which never matches in the
        /// outer join, so those sales are left out.
        /// </summary>
        private const String SQL_SELECT_ALL_DEPARTMENT = @"SELECT ISNULL(Department.Name, '''') AS Name, ISNULL(Item.Sales, 0) As Sales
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
        /// Buckets sales and distinct transaction counts by the hour of Transaction.Time, with the
        /// same batch range, register filter and ItemType 9 exclusion as the department query;
        /// because of the inner join, a transaction is counted only if it has at least one
        /// qualifying entry, and hours with no such entries are absent from the result.
        /// </summary>
        public const String SQL_SELECT_ALL_REPORTHOUR = @"SELECT DATEPART(Hour, TransactionTable.Time) AS Hour,
                SUM(CAST(TransactionEntry.Quantity * TransactionEntry.Price AS money)) AS Sales,
                COUNT(DISTINCT TransactionTable.TransactionNumber) AS TransactionCount
                FROM
                    (SELECT [Transaction].TransactionNumber, [Transaction].Time
                FROM Batch INNER JOIN [Transaction] ON [Transaction].BatchNumber = Batch.BatchNumber
                WHERE Batch.BatchNumber >= @P1 AND Batch.BatchNumber <= @P2 AND Batch.RegisterID = @P3) as TransactionTable 
                INNER JOIN TransactionEntry ON TransactionEntry.TransactionNumber = TransactionTable.TransactionNumber and TransactionEntry.ItemType<>9
                GROUP BY DATEPART(Hour, TransactionTable.Time)";
        /// <summary>
        /// Totals TaxTotals per tax over the batch range for one register; the left join keeps tax
        /// IDs that have no Tax row, which then come back with a NULL description.
        /// </summary>
        public const String SQL_SELECT_SALES_TAX = @"SELECT Tax.Description, CAST(SUM(TaxTotals.Total) AS money) AS Total
                                    From TaxTotals INNER JOIN Batch ON TaxTotals.BatchNumber = Batch.BatchNumber
                                    LEFT OUTER JOIN Tax ON TaxTotals.TaxID = Tax.ID
                                    Where
                                      TaxTotals.BatchNumber >= @P1 AND TaxTotals.BatchNumber <= @P2 AND
                                      Batch.RegisterID = @P3
                                      Group By
                                      TaxTotals.TaxID , Tax.Description";
        /// <summary>
        /// IDENT_CURRENT plus IDENT_INCR is the identity value the next insert into Transaction
        /// would receive, e.g. current 1042 with increment 1 gives 1043; reading it reserves
        /// nothing.
        /// </summary>
        public const String SQL_SELECT_MAXTRANSACTIONNUMBER = "SELECT IDENT_CURRENT('Transaction') + IDENT_INCR('Transaction')";
        /// <summary>
        /// Same calculation for the Order table, used for every order-related transaction type.
        /// </summary>
        public const String SQL_SELECT_MAXORDERID = "SELECT IDENT_CURRENT('Order') + IDENT_INCR('Order')";

        /// <summary>
        /// Only one Configuration row is read; with no ORDER BY the server decides which.
        /// </summary>
        private const String SQL_SELECT_CONFIGURATION = "SELECT TOP(1) * FROM [Configuration]";
        /// <summary>
        /// Left-joins RegisterExt so a register without an extension row is still found, with its
        /// extension columns NULL; the filter is on the register's Number column, not its ID.
        /// </summary>
        private const String SQL_SELECT_REGISTER_BYNUMBER = @"SELECT TOP(1) Register.*, RegisterExt.*
            FROM Register LEFT OUTER JOIN
              RegisterExt ON Register.ID = RegisterExt.RegisterID WHERE [Number]=@Number";
       
        /// <summary>
        /// Fetches a single receipt template by its ID.
        /// </summary>
        private const String SQL_SELECT_RECEIPT = "SELECT TOP(1) * FROM [Receipt] WHERE [ID]=@ID";

        /// <summary>
        /// Gets the current open batch.
        /// </summary>
        /// <returns></returns>
        public IBatch Batch_GetCurrentOpenBatch(String connectionString, int registerID)
        {
            ObservableCollection<IBatch> list = new ObservableCollection<IBatch>();
            // The connection test comes first; when it fails the method returns null without
            // opening a connection, the same result as no open batch or an error, so callers
            // cannot tell these cases apart.
            if (RHSettingsBase.TestDBConnection(connectionString))
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    SqlCommand command = new SqlCommand(ReceiptFactory.SQL_GET_CURRENT_OPEN_BATCH, connection);
                    command.Parameters.AddWithValue("@RegisterID", registerID);
                    try
                    {
                        connection.Open();
                        // DataMapping.Map reads the rows into BatchModel objects here; the reader
                        // is not disposed on its own and is closed along with the connection on
                        // the next line.
                        list = new ObservableCollection<IBatch>(DataMapping.Map<BatchModel>(command.ExecuteReader()));
                        connection.Close();

                        // Only the first mapped row is returned; the SQL already yields at most
                        // the one batch with the maximum number.
                        if (list.Count > 0)
                        {
                            return list[0];
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception e)
                    {
                        // Any SQL or mapping failure is logged and turned into null; the using
                        // block still disposes the connection.
                        Logger.WriteException(e);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the batch by the specified batch number.
        /// </summary>
        /// <param name="batchNumber">The batch number.</param>
        /// <returns></returns>
        public IBatch Batch_GetByBatchNumber(int batchNumber)
        {
            ObservableCollection<IBatch> list = new ObservableCollection<IBatch>();
            // Unlike Batch_GetCurrentOpenBatch, this reads RHSettingsBase.ConnectionString rather
            // than a passed-in string or the printer manager's string.
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    SqlCommand command = new SqlCommand(ReceiptFactory.SQL_SELECT_SINGLE_BY_BATCHNUMBER, connection);
                    command.Parameters.AddWithValue("@BatchNumber", batchNumber);
                    try
                    {
                        connection.Open();
                        list = new ObservableCollection<IBatch>(DataMapping.Map<BatchModel>(command.ExecuteReader()));
                        connection.Close();

                        if (list.Count > 0)
                        {
                            //Return first Element of list
                            return list[0];
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the Cashier by the specified Cashier ID.
        /// </summary>
        /// <returns></returns>
        public static ICashier GetCashierByID(int cashierID)
        {
            ObservableCollection<ICashier> list = new ObservableCollection<ICashier>();
            if (RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(RHSettingsBase.ConnectionString))
                {
                    // Static, so it needs no factory instance; because of the Inactive filter in
                    // the SQL, null stands for an unknown cashier, an inactive one, a failed
                    // connection test or an error alike.
                    SqlCommand command = new SqlCommand(ReceiptFactory.SQL_SELECT_CASHIER_BY_ID, connection);
                    command.Parameters.AddWithValue("@id", cashierID);
                    try
                    {
                        connection.Open();
                        list = new ObservableCollection<ICashier>(DataMapping.Map<CashierModel>(command.ExecuteReader()));
                        connection.Close();

                        if (list.Count > 0)
                        {
                            //"Return first Element of list
                            return list[0];
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets all tender for report by batchnumber and registerid.
        /// </summary>
        /// <param name="fromBatchNumber">From batch number.</param>
        /// <param name="toBatchNumber">To batch number.</param>
        /// <param name="registerId">The register id.</param>
        /// <returns></returns>
        public static ObservableCollection<Parameter.Tender> GetTenderModelForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            ObservableCollection<Parameter.Tender> list = new ObservableCollection<Parameter.Tender>();
            // The report queries use ReceiptPrinterManager.Instance.ConnectionString, so the
            // printer manager instance must hold a usable string before they run.
            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand command = new SqlCommand(ReceiptFactory.SQL_SELECT_ALL_TENDER_FOR_REPORT, connection);
                    // Batch numbers and register ID arrive as strings and are sent as string
                    // parameters; SQL Server converts them when comparing with the columns, and a
                    // value it cannot convert makes the query throw, which the catch turns into
                    // null.
                    command.Parameters.AddWithValue("@P1", fromBatchNumber);
                    command.Parameters.AddWithValue("@P2", toBatchNumber);
                    command.Parameters.AddWithValue("@P3", registerId);
                    try
                    {
                        connection.Open();

                        // The connection stays open while cultures are resolved and is closed only
                        // after the loop.
                        list = new ObservableCollection<Parameter.Tender>(DataMapping.Map<Parameter.Tender>(command.ExecuteReader()));
                        foreach (Parameter.Tender tender in list)
                        {
                            // LocaleID 0 comes from the ISNULL default for tenders without a
                            // currency, so those tenders keep whatever Culture the model starts
                            // with.
                            if (tender.LocaleID > 0)
                            {
                                try
                                {
                                    // GetCultureInfo takes a Windows locale ID; an ID the system
                                    // does not know throws, the catch below swallows it, that
                                    // tender keeps its culture and the loop goes on with the rest.
                                    tender.Culture = CultureInfo.GetCultureInfo(tender.LocaleID);
                                }
                                catch (Exception)
                                {
                                    //Invalid Language Id, keep the default culture
                                }
                            }
                        }
                        connection.Close();
                        return list;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                        // A failure in the query or mapping discards any rows already read and
                        // returns null.
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the department model for report by batch number and register id.
        /// </summary>
        /// <param name="fromBatchNumber">From batch number.</param>
        /// <param name="toBatchNumber">To batch number.</param>
        /// <param name="registerId">The register id.</param>
        /// <returns></returns>
        public static ObservableCollection<DepartmentSales> GetDepartmentModelForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            ObservableCollection<DepartmentSales> reportDepartment = new ObservableCollection<DepartmentSales>();
            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand command = new SqlCommand(ReceiptFactory.SQL_SELECT_ALL_DEPARTMENT, connection);
                    command.Parameters.AddWithValue("@P1", fromBatchNumber);
                    command.Parameters.AddWithValue("@P2", toBatchNumber);
                    command.Parameters.AddWithValue("@P3", registerId);
                    try
                    {
                        connection.Open();
                        reportDepartment = new ObservableCollection<DepartmentSales>(DataMapping.Map<DepartmentSales>(command.ExecuteReader()));
                        connection.Close();

                        // The total runs over every department, zero rows included, and each
                        // positive share below is divided by it.
                        var sum = reportDepartment.Sum(a => a.Sales);
                        foreach (DepartmentSales department in reportDepartment)
                        {
                            // Departments with zero or negative sales skip the division and report
                            // 0.
                            if (department.Sales > 0)
                            {
                                // Percent is on a 0 to 100 scale, e.g. 25 out of a total of 200
                                // gives 12.5; Percentage keeps that number, while PercentageSales
                                // divides back to 0.125 because the P0 format multiplies by 100
                                // and shows a whole-number percent in the current culture.
                                decimal percent = department.Sales / sum * 100;
                                department.PercentageSales = string.Format("{0:P0}", percent / 100);
                                department.Percentage = percent;
                            }
                            else
                            {
                                // Zero is formatted with P0 as well, so these rows print a zero
                                // percent in the same style as the others.
                                department.Percentage = 0;
                                department.PercentageSales = string.Format("{0:P0}", department.Percentage);
                            }

                        }
                        return reportDepartment;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the report hour model for report by batch number and register id.
        /// </summary>
        /// <param name="fromBatchNumber">From batch number.</param>
        /// <param name="toBatchNumber">To batch number.</param>
        /// <param name="registerId">The register id.</param>
        /// <returns></returns>
        public static ObservableCollection<ReportHour> GetReportHourModelForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            ObservableCollection<ReportHour> reportHours = new ObservableCollection<ReportHour>();
            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand command = new SqlCommand(ReceiptFactory.SQL_SELECT_ALL_REPORTHOUR, connection);
                    command.Parameters.AddWithValue("@P1", fromBatchNumber);
                    command.Parameters.AddWithValue("@P2", toBatchNumber);
                    command.Parameters.AddWithValue("@P3", registerId);
                    // CommandTimeout 0 removes the ADO.NET time limit, so a long hourly
                    // aggregation waits until it finishes instead of failing after the default 30
                    // seconds.
                    command.CommandTimeout = 0;
                    try
                    {
                        connection.Open();
                        reportHours = new ObservableCollection<ReportHour>(DataMapping.Map<ReportHour>(command.ExecuteReader()));
                        connection.Close();



                        // Adds a zero row for every hour 0 to 23 the query did not return, so the
                        // report covers the full day; e.g. if only hours 9 and 14 had sales, 22
                        // empty rows are added.
                        for (int i = 0; i < 24; i++)
                        {
                            // Matching is on Hour alone; rows the query returned are kept
                            // unchanged.
                            var reportHour = reportHours.FirstOrDefault(a => a.Hour == i);
                            if (reportHour == null)
                            {
                                reportHour = new ReportHour();
                                reportHour.Hour = i;
                                reportHour.Sales = 0;
                                reportHour.TransactionCount = 0;
                                reportHours.Add(reportHour);
                            }
                        }
                        // The zero rows were appended at the end, so the list is sorted by hour
                        // into a new collection before it is returned.
                        return
                          new ObservableCollection<ReportHour> (reportHours.OrderBy(a => a.Hour).ToList());
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the sales tax for report by batch number and register id.
        /// </summary>
        /// <param name="fromBatchNumber">From batch number.</param>
        /// <param name="toBatchNumber">To batch number.</param>
        /// <param name="registerId">The register id.</param>
        /// <returns></returns>
        public static ObservableCollection<SalesTaxes> GetSalesTaxForReportByBatchNumberAndRegisterID(string fromBatchNumber, string toBatchNumber, string registerId)
        {
            ObservableCollection<SalesTaxes> taxes = new ObservableCollection<SalesTaxes>();

            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand command = new SqlCommand(ReceiptFactory.SQL_SELECT_SALES_TAX, connection);
                    command.Parameters.AddWithValue("@P1", fromBatchNumber);
                    command.Parameters.AddWithValue("@P2", toBatchNumber);
                    command.Parameters.AddWithValue("@P3", registerId);
                    try
                    {
                        connection.Open();
                        // The mapped rows are returned as the query produced them; with no ORDER
                        // BY their order is up to the server.
                        taxes = new ObservableCollection<SalesTaxes>(DataMapping.Map<SalesTaxes>(command.ExecuteReader()));
                        connection.Close();

                        return taxes;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteException(e);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the max transaction number by transaction type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static int GetMaxTransactionNumberByTransactionType(TransactionType type)
        {
            // Stays empty for any type not listed in the switch; the command then has no text,
            // ExecuteScalar throws, and the catch returns 0.
            string type_query = string.Empty;

            switch (type)
            {
                case TransactionType.Transaction:
                    {
                        type_query = ReceiptFactory.SQL_SELECT_MAXTRANSACTIONNUMBER;
                        break;
                    }
                // All four order-related types read the Order table's identity.
                case TransactionType.Order:
                case TransactionType.OrderCancel:
                case TransactionType.OrderPayment:
                case TransactionType.OrderApplyDeposit:
                    {
                        type_query = ReceiptFactory.SQL_SELECT_MAXORDERID;
                        break;
                    }
            }

            decimal result = 0;
            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection connection = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand command = new SqlCommand(type_query, connection);
                    try
                    {
                        connection.Open();
                        object scalar = command.ExecuteScalar();

                        // ExecuteScalar gives null only when there is no result row, and that case
                        // is treated as the first number, 1; a database NULL arrives as DBNull
                        // instead, fails the cast below and ends in the catch.
                        if (scalar == null)
                            return 1;

                        result = (decimal)scalar;

                        // The decimal is turned into text and parsed back into an int; a whole
                        // value such as 1043 parses directly, while one beyond int's range throws
                        // and yields 0.
                        return int.Parse(result.ToString());
                    }
                    catch (Exception e)
                    {
                        // Errors are logged and reported as 0, the same value returned when the
                        // connection test fails.
                        Logger.WriteException(e);
                        return 0;
                    }
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets Configuration By ID from database.
        /// </summary>
        /// <returns></returns>
        public IConfiguration Configuration_Get()
        {
            ObservableCollection<IConfiguration> _list = new ObservableCollection<IConfiguration>();

            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection _con = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand _cmd = new SqlCommand(SQL_SELECT_CONFIGURATION, _con);
                    try
                    {
                        _con.Open();
                        // The first row is cast back to ConfigurationModel below so Register and
                        // DefaultItemTax can be set on it.
                        _list = new ObservableCollection<IConfiguration>(DataMapping.Map<ConfigurationModel>(_cmd.ExecuteReader()));
                        // The connection is closed before the nested lookups, each of which opens
                        // its own connection.
                        _con.Close();
                        if (_list.Count > 0)
                        {
                            ConfigurationModel configuration = (ConfigurationModel)_list[0];
                            // The register comes from
                            // ReceiptPrinterManager.Instance.RegisterNumber, not from the
                            // configuration row, and arrives with its print options decoded; a
                            // missing register leaves Register null and skips the template
                            // lookups.
                            configuration.Register = Register_GetByNumber(ReceiptPrinterManager.Instance.RegisterNumber);
                            if (configuration.Register != null)
                            {
                                // A template ID of 0 means no template is loaded; for any other ID
                                // a failed lookup stores null in that template slot.
                                if (configuration.Register != null && configuration.Register.Receipt1ID != 0)
                                {
                                    IReceipt receipt = Receipt_GetByID(configuration.Register.Receipt1ID);
                                    configuration.Register.Receipt1Template = receipt;
                                }

                                if (configuration.Register != null && configuration.Register.Receipt2ID != 0)
                                {
                                    IReceipt receipt = Receipt_GetByID(configuration.Register.Receipt2ID);
                                    configuration.Register.Receipt2Template = receipt;
                                }
                            }

                            ITransaction itemQueryService = null;
                            // DefaultItemTax is filled only when an ITransaction service is
                            // registered with ServiceProvider; otherwise it stays as mapped and
                            // the configuration is still returned. An exception from
                            // ItemTax_GetByID reaches the outer catch and makes the whole method
                            // return null.
                            if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
                            {
                                itemQueryService = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                                configuration.DefaultItemTax = itemQueryService.ItemTax_GetByID(configuration.ItemTaxID);

                            }

                            return configuration;

                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets register by the number.
        /// </summary>
        /// <param name="number">The number (register number).</param>
        /// <returns></returns>
        public IRegister Register_GetByNumber(int number)
        {
            // Public entry point; GetByNumber does the query and the option decoding.
            return GetByNumber(number);
        }

        /// <summary>
        /// Gets register by the number.
        /// </summary>
        /// <param name="number">The number (register number).</param>
        /// <returns></returns>
        private IRegister GetByNumber(int number)
        {
            ObservableCollection<RegisterModel> _list = new ObservableCollection<RegisterModel>();

            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection _con = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand _cmd = new SqlCommand(SQL_SELECT_REGISTER_BYNUMBER, _con);
                    // Configuration_Get passes the printer manager's register number here.
                    _cmd.Parameters.AddWithValue("@Number", number);

                    try
                    {
                        _con.Open();
                        _list = new ObservableCollection<RegisterModel>(DataMapping.Map<RegisterModel>(_cmd.ExecuteReader()));
                        _con.Close();

                        if (_list.Count > 0)
                        {
                            var _register = _list[0];
                            // PopulateRegister runs before the register is handed out, because the
                            // option enums, journal flags and scale capacity are derived from the
                            // raw columns there.
                            PopulateRegister(_register);
                            return _register;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Populates the register (POS Crietira stuff).
        /// </summary>
        /// <param name="registerModel">The IRegister model.</param>
        private void PopulateRegister(IRegister registerModel)
        {
            //
            //As of 6/14/2010 we now have a second set of check boxes -- Print Receipt and Print Journal
            //registerModel will read the newpompts count and:
            //-- for 0, set the PrintOptions to Print Receipt (1)
            //-- for 1,2,or 3 PrintOptions will get the value of the prompts count
            //-- for 4+ we will set the PrintJournalReceipt to print the receipt, and force the options to Print Receipt (1), Print Receipt and Ask(2), or Print Receipt and Dump to POS  (3) accordingly

            if (registerModel.Printer1Options == 0)
            {
                registerModel.Printer1OptionsEnum = PrinterOptions.PrintReceipt;
            }
            else if (registerModel.Printer1Options < 4)
            {
                // Values 1 to 3 are cast straight to PrinterOptions.
                registerModel.Printer1OptionsEnum = (PrinterOptions)registerModel.Printer1Options;
            }
            else if (registerModel.Printer1Options == 4)
            {
                // The journal flags are only ever set to true in this method, so a false value
                // comes from the mapped model.
                registerModel.JournalReceipt1 = true;
                // Raw 4 becomes option 1 with JournalReceipt1 set.
                registerModel.Printer1OptionsEnum = (PrinterOptions)(registerModel.Printer1Options - 3);
            }
            else //(registerModel.Printer1Options == 5, 6, 7
            {
                registerModel.JournalReceipt1 = true;
                // Values above 4 have 4 subtracted, so 5, 6 and 7 give options 1, 2 and 3 with the
                // journal flag set.
                registerModel.Printer1OptionsEnum = (PrinterOptions)(registerModel.Printer1Options - 4);
            }

            // Printer 2 is decoded by the same rules into Printer2OptionsEnum and JournalReceipt2.
            if (registerModel.Printer2Options == 0)
            {
                registerModel.Printer2OptionsEnum = PrinterOptions.PrintReceipt;
            }
            else if (registerModel.Printer2Options < 4)
            {
                registerModel.Printer2OptionsEnum = (PrinterOptions)registerModel.Printer2Options;
            }
            else if (registerModel.Printer2Options == 4)
            {
                registerModel.JournalReceipt2 = true;
                registerModel.Printer2OptionsEnum = (PrinterOptions)(registerModel.Printer2Options - 3);
            }
            else //(registerModel.Printer2Options == 5, 6, 7
            {
                registerModel.JournalReceipt2 = true;
                registerModel.Printer2OptionsEnum = (PrinterOptions)(registerModel.Printer2Options - 4);
            }

            // Gift options use only the 0 and 1 to 3 rules; a value of 4 or more leaves
            // PrinterGift1OptionsEnum as it was and sets no journal flag.
            if (registerModel.Printer1GiftOptions == 0)
            {
                registerModel.PrinterGift1OptionsEnum = PrinterOptions.PrintReceipt;
            }
            else if (registerModel.Printer1GiftOptions < 4)
            {
                registerModel.PrinterGift1OptionsEnum = (PrinterOptions)registerModel.Printer1GiftOptions;
            }

            // Same rule for the second printer's gift options.
            if (registerModel.Printer2GiftOptions == 0)
            {
                registerModel.PrinterGift2OptionsEnum = PrinterOptions.PrintReceipt;
            }
            else if (registerModel.Printer2GiftOptions < 4)
            {
                registerModel.PrinterGift2OptionsEnum = (PrinterOptions)registerModel.Printer2GiftOptions;
            }

            //-- <ExtendedData> Parsing
            if (!string.IsNullOrEmpty(registerModel.ExtendedData))
            {
                // When XmlHelper returns no document the parsing is skipped and MaxScaleCapacity
                // keeps its mapped value.
                XmlDocument xDoc = XmlHelper.GetXmlDocument(registerModel.ExtendedData);
                if (xDoc != null)
                {
                    //Get the MaxScaleCapacity
                    String tmpAttribValue = XmlHelper.GetAttributeValue(xDoc, "ExtendedData", "Scale", "MaxScaleCapacity");
                    if (!string.IsNullOrEmpty(tmpAttribValue))
                    {
                        double maxScalerValue;
                        // TryParse uses the current culture; text it cannot read leaves
                        // MaxScaleCapacity unchanged instead of throwing.
                        if (double.TryParse(tmpAttribValue, out maxScalerValue))
                        {
                            //Pass the MaxScaleCapacity to the register model.
                            registerModel.MaxScaleCapacity = maxScalerValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the receipt by ID.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public IReceipt Receipt_GetByID(int id)
        {
            ObservableCollection<IReceipt> _list = new ObservableCollection<IReceipt>();

            // Configuration_Get calls this once for each nonzero template ID, each call on its own
            // connection; a failed test, a missing ID and an error all return null.
            if (RHSettingsBase.TestDBConnection(ReceiptPrinterManager.Instance.ConnectionString))
            {
                using (SqlConnection _con = new SqlConnection(ReceiptPrinterManager.Instance.ConnectionString))
                {
                    SqlCommand _cmd = new SqlCommand(SQL_SELECT_RECEIPT, _con);
                    _cmd.Parameters.AddWithValue("@ID", id);
                    try
                    {
                        _con.Open();
                        // Rows are mapped as ReceiptModel, which the cast on return relies on.
                        _list = new ObservableCollection<IReceipt>(DataMapping.Map<ReceiptModel>(_cmd.ExecuteReader()));
                        _con.Close();

                        if (_list.Count > 0)
                        {
                            //Return first Element of list
                            return (ReceiptModel)_list[0];
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex);
                        return null;
                    }
                }
            }
            else
            {
                return null;
            }
        }
    }
}
