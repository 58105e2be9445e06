/*
 * Builds sales statistics grouped by a lookup table, by hour of day, or as per-hour entry counts.
 * GetStatsByFilter turns a reference date and a StatsPeriod into a start and end DateTime, then
 * dispatches on StatsGroupBy to one of three query builders. Each builder copies a SQL template
 * and splices into its text a @Period aggregate chosen by the period, plus table and column names
 * for lookup grouping. It then binds the dates as parameters and runs the command through
 * OnExecuteQuery from FactoryBase. The hourly builders also fill each result's Name from its Hour.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;
using System;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class StatsFactory : FactoryBase<IStat, StatModel>, IStatsFactory
    {
        /// <summary>
        /// Holds the single shared factory; the Instance getter creates it on first use and returns
        /// it afterwards.
        /// </summary>
        private static IStatsFactory instance;
        private const string SQL_SELECT_MULTIPLE_ALIAS_BY_ITEMID = @"SELECT
    MAX(DailySales.StoreID) As StoreID,
    TypeID As ID,
    ISNULL(@TableName.@ColumnName, '' ) As Name,
    @Period    
    INTO #Temp1
    FROM DailySales
    LEFT OUTER JOIN @TableName ON @TableName.ID = DailySales.TypeID
    WHERE Date >= DATEADD(yy, DATEDIFF(yy,0,getdate()), 0) AND Date <= @EndDate AND Type = @Type
    GROUP BY TypeID, @ColumnName
    SELECT 0 As StoreID, ID, @TableName.@ColumnName As Name, 
    0 As Value
    INTO #Temp2
    FROM @TableName
    DELETE #Temp2
    FROM #Temp2
    INNER JOIN #Temp1 ON (#Temp1.ID = #Temp2.ID)
    SELECT * INTO #ListDailySales FROM #Temp1 UNION
    SELECT * FROM #Temp2 ORDER BY Name
    SELECT * FROM #ListDailySales";

        private StatsFactory()
        {
        }

        /// <summary>
        /// Lazily created on the first read; the private constructor makes this the only way
        /// callers reach the factory.
        /// </summary>
        public static IStatsFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StatsFactory();
                }

                return instance;
            }
        }

        /// <summary>
        /// Empty because every query in this class names its tables in its own SQL text.
        /// </summary>
        protected override string TableName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns null when groupBy matches no case. The period only sets the window.
        /// </summary>
        public IEnumerable<IStat> GetStatsByFilter(StatsGroupBy groupBy, StatsPeriod period, DateTime dateTime)
        {
            IEnumerable<IStat> modelList = null;
            // Defaults match the Today window: midnight of the given day through its last tick,
            // e.g. 2024-03-13 00:00:00 to 23:59:59.9999999. A period value not listed below keeps
            // these defaults.
            DateTime startDate = dateTime.Date;
            DateTime endDate = dateTime.Date.AddDays(1).AddTicks(-1);

            switch (period)
            {
                case StatsPeriod.Today:
                    startDate = dateTime.Date;
                    endDate = dateTime.Date.AddDays(1).AddTicks(-1);
                    break;
                case StatsPeriod.ThisWeek:
                    // Moves back to Monday. DayOfWeek counts Sunday as 0, so adding 6 and taking
                    // mod 7 gives the days since Monday: Wednesday (3) gives -2, Sunday (0) gives
                    // -6.
                    int dayChange = -(((int)dateTime.DayOfWeek + 6) % 7);
                    DateTime calculatedDate = dateTime.AddDays(dayChange);
                    startDate = calculatedDate.Date;
                    // The end is the following Monday minus one tick, i.e. the last instant of
                    // Sunday.
                    endDate = calculatedDate.Date.AddDays(7).AddTicks(-1);
                    break;
                case StatsPeriod.ThisMonth:
                    startDate = new DateTime(dateTime.Year, dateTime.Month, 1);
                    // Adding one month and removing one tick gives the month's last instant
                    // whatever its length, e.g. 1 Feb 2024 through 29 Feb 2024 23:59:59.9999999.
                    endDate = startDate.Date.AddMonths(1).AddTicks(-1);
                    break;
                case StatsPeriod.ThisQuarter:
                    // Integer division rounds the month down to a quarter start: May gives
                    // ((5-1)/3)*3+1 = 4, so the window runs from 1 April through 30 June.
                    startDate = new DateTime(dateTime.Year, ((dateTime.Month - 1) / 3) * 3 + 1, 1);
                    endDate = startDate.Date.AddMonths(3).AddTicks(-1);
                    break;
                case StatsPeriod.ThisSixMonth:
                    // Same rounding in halves: months 1 to 6 start on 1 January, months 7 to 12 on
                    // 1 July.
                    startDate = new DateTime(dateTime.Year, ((dateTime.Month - 1) / 6) * 6 + 1, 1);
                    endDate = startDate.Date.AddMonths(5).AddDays(System.DateTime.DaysInMonth(startDate.AddMonths(6).Year, startDate.AddMonths(6).Month)).AddTicks(-1);
                    break;
                case StatsPeriod.ThisYear:
                    endDate = startDate.Date.AddMonths(11).AddDays(System.DateTime.DaysInMonth(startDate.AddMonths(12).Year, startDate.AddMonths(12).Month)).AddTicks(-1);
                    break;
            }

            // Department through Supplier share one query builder and differ only in lookup table,
            // displayed column and the Type code bound later. Hour and Count use the per-hour
            // builders.
            switch (groupBy)
            {
                case StatsGroupBy.Department:
                    modelList = GetStatsByCriteriWithTableName("Department", "Name", startDate, endDate, period, groupBy);
                    break;
                case StatsGroupBy.Category:
                    modelList = GetStatsByCriteriWithTableName("Category", "Name", startDate, endDate, period, groupBy);
                    break;
                case StatsGroupBy.Cashier:
                    modelList = GetStatsByCriteriWithTableName("Cashier", "Name", startDate, endDate, period, groupBy);
                    break;
                case StatsGroupBy.Register:
                    // Register rows take their display name from the Description column instead of
                    // Name.
                    modelList = GetStatsByCriteriWithTableName("Register", "Description", startDate, endDate, period, groupBy);
                    break;
                case StatsGroupBy.SalesRep:
                    modelList = GetStatsByCriteriWithTableName("SalesRep", "Name", startDate, endDate, period, groupBy);
                    break;
                case StatsGroupBy.Supplier:
                    modelList = GetStatsByCriteriWithTableName("Supplier", "SupplierName", startDate, endDate, period, groupBy);
                    break;
                case StatsGroupBy.Hour:
                    modelList = GetStatsByHour(startDate, endDate, period);
                    break;
                case StatsGroupBy.Count:
                    // Count yields entry counts per hour, while Hour above yields sales value per
                    // hour.
                    modelList = GetStatsByCountsPerHour(startDate, endDate, period);
                    break;
            }

            return modelList;
        }

        /// <summary>
        /// Produces one row per lookup entry holding its summed DailySales Total for the matching
        /// Type. Table and column names are spliced in as text because SQL parameters can carry
        /// only values, not identifiers. GetStatsByFilter passes fixed literals for both.
        /// </summary>
        private IEnumerable<IStat> GetStatsByCriteriWithTableName(string tableName, string columnName, DateTime startDate, DateTime endDate, StatsPeriod period, StatsGroupBy groupBy)
        {

            // Replace returns a new string, so the constant template stays unchanged for the next
            // call.
            string SQL_SELECT_ALL_BY_Filter = SQL_SELECT_MULTIPLE_ALIAS_BY_ITEMID.Replace("@ColumnName", columnName);
            switch (period)
            {
                case StatsPeriod.Today:
                    // For every period except ThisYear, the sum counts only rows dated on or after
                    // @StartDate. Older rows within the year-to-date scan add 0, so their lookup
                    // entries still appear.
                    SQL_SELECT_ALL_BY_Filter = SQL_SELECT_ALL_BY_Filter.Replace("@Period", "SUM(Case WHEN Date >= @StartDate THEN Total ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisWeek:
                    SQL_SELECT_ALL_BY_Filter = SQL_SELECT_ALL_BY_Filter.Replace("@Period", "SUM(Case WHEN Date >= @StartDate THEN Total ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisMonth:
                case StatsPeriod.ThisQuarter:
                case StatsPeriod.ThisSixMonth:
                    SQL_SELECT_ALL_BY_Filter = SQL_SELECT_ALL_BY_Filter.Replace("@Period", "SUM(Case WHEN Date >= @StartDate THEN Total ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisYear:
                    // ThisYear sums every row the WHERE clause admits, from 1 January of the
                    // server's current year up to @EndDate.
                    SQL_SELECT_ALL_BY_Filter = SQL_SELECT_ALL_BY_Filter.Replace("@Period", "SUM(Total)As Value ");
                    break;
            }
            SQL_SELECT_ALL_BY_Filter = SQL_SELECT_ALL_BY_Filter.Replace("@TableName", tableName);
            // No connection is attached here; the command goes to OnExecuteQuery exactly as built.
            SqlCommand command = new SqlCommand(SQL_SELECT_ALL_BY_Filter);
            command.Parameters.AddWithValue("@StartDate", startDate);
            command.Parameters.AddWithValue("@EndDate", endDate);
            // The Type code selects which DailySales rows are summed, and each group has its own
            // fixed value, e.g. Supplier 1 and Department 3. Count and Hour bind none, and
            // GetStatsByFilter never routes them to this method.
            switch (groupBy)
            {
                case StatsGroupBy.Department:
                    command.Parameters.AddWithValue("@Type", 3);
                    break;
                case StatsGroupBy.Category:
                    command.Parameters.AddWithValue("@Type", 2);
                    break;
                case StatsGroupBy.Cashier:
                    command.Parameters.AddWithValue("@Type", 5);
                    break;
                case StatsGroupBy.Register:
                    command.Parameters.AddWithValue("@Type", 4);
                    break;
                case StatsGroupBy.SalesRep:
                    command.Parameters.AddWithValue("@Type", 6);
                    break;
                case StatsGroupBy.Supplier:
                    command.Parameters.AddWithValue("@Type", 1);
                    break;
                case StatsGroupBy.Count:
                    break;
                case StatsGroupBy.Hour:
                    break;
            }
            return OnExecuteQuery(command);
        }
        string SQL_SELECT_STATS_BY_COUNTS_PERHOUR = @"SELECT 0 As Hour, Cast(0 As Money) As Total INTO #Temp1
                                                                INSERT #Temp1 VALUES(1, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(2, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(3, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(4, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(5, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(6, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(7, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(8, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(9, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(10, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(11, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(12, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(13, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(14, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(15, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(16, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(17, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(18, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(19, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(20, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(21, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(22, Cast(0 As Money))
                                                                INSERT #Temp1 VALUES(23, Cast(0 As Money))
                                                                SELECT
                                                                    DATEPART(Hour, [Transaction].Time) AS Hour,
                                                                    @Period
                                                                INTO #Temp2
                                                                FROM [Transaction]
                                                                INNER JOIN TransactionEntry ON TransactionEntry.TransactionNumber = [Transaction].TransactionNumber and TransactionEntry.Itemtype <> 9
                                                                WHERE [Transaction].Time >= @P7 AND [Transaction].Time < DATEADD(d, 1, @P8)
                                                                GROUP BY DATEPART(Hour, [Transaction].Time)
                                                                SELECT
                                                                    DATEADD(Hour, #Temp1.Hour, @P9) AS Hour,
                                                                    ISNULL(#Temp2.Value, 0) As Value
                                                                FROM #Temp1
                                                                LEFT OUTER JOIN #Temp2 ON #Temp1.Hour = #Temp2.Hour
                                                                ORDER BY Hour";
        private IEnumerable<IStat> GetStatsByCountsPerHour(DateTime startDate, DateTime endDate, StatsPeriod period)
        {
            // Working on a local copy leaves the template field unchanged, since each Replace
            // produces a new string.
            string SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_STATS_BY_COUNTS_PERHOUR;
            switch (period)
            {
                case StatsPeriod.Today:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(Case WHEN[Transaction].Time >= @P4 THEN 1 ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisWeek:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(Case WHEN[Transaction].Time >= @P5 THEN 1 ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisMonth:
                case StatsPeriod.ThisQuarter:
                case StatsPeriod.ThisSixMonth:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(Case WHEN[Transaction].Time >= @P6 THEN 1 ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisYear:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(1) As Value ");
                    break;
            }
            SqlCommand command = new SqlCommand(SQL_SELECT_ALL_BY_ITEMID);
            // (int)DayOfWeek.Monday is 1, so this difference moves startDate to the Monday of its
            // Sunday-first week: a Wednesday moves back 2 days, a Sunday moves forward 1 day.
            int daysToSubtract = (int)DayOfWeek.Monday - (int)startDate.DayOfWeek;
            DateTime weekendDate = startDate.AddDays(daysToSubtract);

            command.Parameters.AddWithValue("@P1", startDate.Date);
            command.Parameters.AddWithValue("@P2", weekendDate.Date);
            command.Parameters.AddWithValue("@P3", new DateTime(startDate.Year, startDate.Month, 1).Date);
            command.Parameters.AddWithValue("@P4", startDate.Date);
            command.Parameters.AddWithValue("@P5", weekendDate.Date);
            command.Parameters.AddWithValue("@P6", new DateTime(startDate.Year, startDate.Month, 1).Date);
            // @P7 is 1 January of startDate's year and bounds the scan from below; @P8 and @P9 are
            // the end and start dates truncated to midnight.
            command.Parameters.AddWithValue("@P7", new DateTime(startDate.Year, 1, 1).Date);
            command.Parameters.AddWithValue("@P8", endDate.Date);
            command.Parameters.AddWithValue("@P9", startDate.Date);
            
            // Results are mapped by OnExecuteQuery, and a null list is passed through without
            // labelling.
            var statList = OnExecuteQuery(command);
            if (statList != null)
            {
                foreach (IStat stat in statList)
                {
                    // The label is the hour's DateTime in the current culture's long time pattern,
                    // e.g. 14:00:00 or 2:00:00 PM.
                    stat.Name = stat.Hour.ToLongTimeString();
                }
            }
            return statList;
        }

        /// <summary>
        /// Uses the same 24-hour scaffold, entry filter and date window as the counts query; only
        /// the spliced aggregate differs.
        /// </summary>
        string SQL_SELECT_STATS_PERHOUR = @"SELECT 0 As Hour, Cast(0 As Money) As Total INTO #Temp1
                                                    INSERT #Temp1 VALUES(1, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(2, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(3, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(4, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(5, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(6, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(7, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(8, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(9, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(10, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(11, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(12, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(13, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(14, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(15, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(16, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(17, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(18, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(19, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(20, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(21, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(22, Cast(0 As Money))
                                                    INSERT #Temp1 VALUES(23, Cast(0 As Money))
                                                    SELECT
                                                       DATEPART(Hour, [Transaction].Time) AS Hour,
                                                       @Period
                                                    INTO #Temp2
                                                    FROM [Transaction]
                                                    INNER JOIN TransactionEntry ON TransactionEntry.TransactionNumber = [Transaction].TransactionNumber and TransactionEntry.Itemtype <> 9
                                                    WHERE [Transaction].Time >= @P7 AND [Transaction].Time < DATEADD(d, 1, @P8)
                                                    GROUP BY DATEPART(Hour, [Transaction].Time)
                                                    SELECT
                                                       DATEADD(Hour, #Temp1.Hour, @P9) AS Hour,
                                                        ISNULL(#Temp2.Value, 0) As Value
                                                    FROM #Temp1
                                                    LEFT OUTER JOIN #Temp2 ON #Temp1.Hour = #Temp2.Hour
                                                    ORDER BY Hour";
        private IEnumerable<IStat> GetStatsByHour(DateTime startDate, DateTime endDate, StatsPeriod period)
        {
            // Copied locally so that splicing in the period aggregate never alters the shared
            // template.
            string SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_STATS_PERHOUR;
            switch (period)
            {
                case StatsPeriod.Today:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(Case WHEN[Transaction].Time >= @P1 THEN CAST(TransactionEntry.Quantity * TransactionEntry.Price AS money) ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisWeek:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(Case WHEN[Transaction].Time >= @P2 THEN CAST(TransactionEntry.Quantity * TransactionEntry.Price AS money) ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisMonth:
                case StatsPeriod.ThisQuarter:
                case StatsPeriod.ThisSixMonth:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(Case WHEN[Transaction].Time >= @P3 THEN CAST(TransactionEntry.Quantity * TransactionEntry.Price AS money) ELSE 0 END) As Value ");
                    break;
                case StatsPeriod.ThisYear:
                    SQL_SELECT_ALL_BY_ITEMID = SQL_SELECT_ALL_BY_ITEMID.Replace("@Period", "SUM(CAST(TransactionEntry.Quantity * TransactionEntry.Price AS money)) As Value ");
                    break;
            }
            SqlCommand command = new SqlCommand(SQL_SELECT_ALL_BY_ITEMID);
            int daysToSubtract = (int)DayOfWeek.Monday - (int)startDate.DayOfWeek;
            DateTime weekendDate = startDate.AddDays(daysToSubtract-1);

            // @P1 is startDate's midnight, used by the Today aggregate; @P3 is the first of
            // startDate's month, used by the month, quarter and half-year aggregates.
            command.Parameters.AddWithValue("@P1", startDate.Date);
            command.Parameters.AddWithValue("@P2", weekendDate.Date);
            command.Parameters.AddWithValue("@P3", new DateTime(startDate.Year, startDate.Month, 1).Date);
            command.Parameters.AddWithValue("@P4", startDate.Date);
            command.Parameters.AddWithValue("@P5", weekendDate.Date);
            command.Parameters.AddWithValue("@P6", new DateTime(startDate.Year, startDate.Month, 1).Date);
            command.Parameters.AddWithValue("@P7", new DateTime(startDate.Year, 1, 1).Date);
            command.Parameters.AddWithValue("@P8", endDate.Date);
            command.Parameters.AddWithValue("@P9", startDate.Date);
            
            var statList = OnExecuteQuery(command);
            if (statList != null)
            {
                foreach (IStat stat in statList)
                {
                    // Same labelling as the counts query; a null result skips this loop and is
                    // returned as null.
                    stat.Name = stat.Hour.ToLongTimeString();
                }
            }
            return statList;
        }
    }
}
