/*
 * Keeps four label/value DataTables about one item on a worksheet and fills them in the background
 * from IGMROIQueries: ordering guidance, sales history, order history and KPI figures. The
 * constructor builds the fixed rows of each table. LoadGMROIAsync waits until the single shared
 * BackgroundWorker is idle, resets the chosen table and starts the worker with a workerArgs
 * request. DoWork runs the query synchronously, and the completed handler copies the result into
 * the table by fixed row position and raises onCompleted. Sales history instead starts one extra
 * worker per SalesHistoryViewType, and each writes its own three rows of SalesHistory under a
 * lock.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.GMROI
{
    /// <summary>
    /// The tables are created once and their rows are updated in place. OrderHistory is the
    /// exception: a new DataTable replaces it on each order-history load.
    /// </summary>
    public class GMROI
    {
        /// <summary>
        /// Request and reply for one run of _worker. LoadGMROIAsync sets the inputs, DoWork stores
        /// the queried DataSet in Result, and the same instance is passed to onCompleted
        /// subscribers.
        /// </summary>
        public class workerArgs : EventArgs
        {
            public int ItemID { get; set; }
            public int WorksheetID { get; set; }
            public int SupplierID { get; set; }
            public WorksheetStyle WorksheetStyle { get; set; }
            public GMROIViewOption viewOption { get; set; }
            public TaxSystem TaxSystem { get; set; }
            public DataSet Result { get; set; }
            /// <summary>
            /// Optional overrides passed only to the ordering-guidance query. They are null when
            /// not given.
            /// </summary>
            public double? ReOrderPoint { get; set; }
            public double? ReStockLevel { get; set; }
        }


        #region variables		
        /// <summary>
        /// One worker is shared by every view option. LoadGMROIAsync waits for it to be idle before
        /// each start, because RunWorkerAsync throws while IsBusy is true.
        /// </summary>
        private BackgroundWorker _worker = new BackgroundWorker();
        private readonly IGMROIQueries _gmroiQueries;
        /// <summary>
        /// Serialises writes to SalesHistory from the per-view-type workers started in DoWork,
        /// whose completed handlers may run on different threads.
        /// </summary>
        private readonly object _salesHistoryLock = new object();

        /// <summary>
        /// Row positions in OrderingGuidance. They follow the order in which InitDataSet adds the
        /// fixed rows, so Available is row 0 and Price is row 10.
        /// </summary>
        private const int OG_Available = 0;
        private const int OG_OnOrder = 1;
        private const int OG_RestockLevel = 2;
        private const int OG_ReOrderPoint = 3;
        private const int OG_MinimumOrder = 4;
        private const int OG_MPQ = 5;
        private const int OG_SuggestedQty = 6;
        private const int OG_Committed = 7;
        private const int OG_Cost = 8;
        private const int OG_LastCost = 9;
        private const int OG_Price = 10;
        /// <summary>
        /// ClearOrderingGuidanceValues compares this value with the auto-incremented ID column and
        /// removes rows whose ID is above it.
        /// </summary>
        private const int OG_FixedRows = 11;

        /// <summary>
        /// Row positions in SalesHistory, which has three blocks of seven rows (a header, then six
        /// periods). Quantity periods are rows 1-6, Sales rows 8-13 and Profit rows 15-20, with
        /// headers at rows 0, 7 and 14.
        /// </summary>
        private const int SH_QTY_ThisWeek = 1;
        private const int SH_QTY_LastWeek = 2;
        private const int SH_QTY_ThisMonth = 3;
        private const int SH_QTY_LastMonth = 4;
        private const int SH_QTY_ThisYear = 5;
        private const int SH_QTY_LastYear = 6;
        private const int SH_Sales_ThisWeek = 8;
        private const int SH_Sales_LastWeek = 9;
        private const int SH_Sales_ThisMonth = 10;
        private const int SH_Sales_LastMonth = 11;
        private const int SH_Sales_ThisYear = 12;
        private const int SH_Sales_LastYear = 13;
        private const int SH_Profit_ThisWeek = 15;
        private const int SH_Profit_LastWeek = 16;
        private const int SH_Profit_ThisMonth = 17;
        private const int SH_Profit_LastMonth = 18;
        private const int SH_Profit_ThisYear = 19;
        private const int SH_Profit_LastYear = 20;

        /// <summary>
        /// Row positions in KPIData, in the order InitDataSet adds them. LoadKPIData writes rows
        /// 0-5 using the same numbers.
        /// </summary>
        private const int KPI_ProfitMargin = 0;
        private const int KPI_ProfitMarginPercent = 1;
        private const int KPI_InvTurnsByCost = 2;
        private const int KPI_InvTurnsByQty = 3;
        private const int KPI_GMROI = 4;
        private const int KPI_GMROIPercent = 5;
        #endregion
        #region Constructor

        /// <summary>
        /// Raised from _worker's completed handler with the workerArgs of the finished run. It is
        /// not raised when the query threw or when DoWork produced no workerArgs.
        /// </summary>
        public event EventHandler<workerArgs> onCompleted;


        /// <summary>
        /// The tables are built before the worker is wired, so every property except OrderHistory
        /// holds its fixed rows from construction on. OrderHistory stays null until the first
        /// order-history load.
        /// </summary>
        public GMROI(IGMROIQueries gmroiQueries)
        {
            _gmroiQueries = gmroiQueries;
            InitDataSet();
            _worker.WorkerSupportsCancellation = true;
            _worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
        }

        #endregion

        #region  event handlers

        /// <summary>
        /// Runs on a pool thread. It picks the query for the requested view option, blocks on it
        /// with GetAwaiter().GetResult(), and hands back the workerArgs, now carrying the DataSet,
        /// as e.Result. An exception thrown by a query reaches the completed handler through
        /// RunWorkerCompletedEventArgs.Error.
        /// </summary>
        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (_worker.CancellationPending)
            {
                _worker.CancelAsync();
            }

            // A null or wrongly typed argument leaves e.Result null, so the completed handler
            // returns without raising onCompleted.
            var args = e.Argument as workerArgs;
            if (args == null) { return; }
            DataSet ds = null;

            switch (args.viewOption)
            {
                case GMROIViewOption.OrderingGuidance:
                    ds = _gmroiQueries.LoadOrderingGuidance(args.ItemID, args.WorksheetID, args.WorksheetStyle, args.SupplierID, args.ReOrderPoint, args.ReStockLevel).GetAwaiter().GetResult();
                    break;
                case GMROIViewOption.OrderHistory:
                    ds = _gmroiQueries.LoadOrderHistory(args.ItemID, args.WorksheetID, args.WorksheetStyle).GetAwaiter().GetResult();
                    LoadOrderHistory(ds);
                    break;
                // Sales history returns no DataSet here, so args.Result stays null.
                // SalesHistoryWorker_RunWorkerCompleted writes the values later, which means
                // onCompleted for this option can fire before those workers finish.
                case GMROIViewOption.SalesHistory:
                    var stores = _gmroiQueries.GetWorksheetStores(args.WorksheetID, args.WorksheetStyle).GetAwaiter().GetResult();
                    // Starts one worker per SalesHistoryViewType value, all given the same store
                    // list. Each worker fills only the three rows that belong to its view type.
                    foreach (SalesHistoryViewType viewType in Enum.GetValues(typeof(SalesHistoryViewType)))
                    {
                        BackgroundWorker salesHistoryWorker = new BackgroundWorker();
                        salesHistoryWorker.RunWorkerCompleted += SalesHistoryWorker_RunWorkerCompleted;
                        salesHistoryWorker.DoWork += SalesHistoryWorker_DoWork;
                        salesHistoryWorker.RunWorkerAsync(new Tuple<int, int, int[], WorksheetStyle, SalesHistoryViewType, TaxSystem>(args.ItemID, args.WorksheetID, stores.ToArray(), args.WorksheetStyle, viewType, args.TaxSystem));
                    }
                    break;
                case GMROIViewOption.KPIData:
                    ds = _gmroiQueries.LoadKPIDataAsync(args.ItemID, args.WorksheetID, args.TaxSystem, args.WorksheetStyle).GetAwaiter().GetResult();
                    break;
            }

            // ds is still null for SalesHistory and for a view option that matches no case.
            args.Result = ds;
            e.Result = args;
        }

        /// <summary>
        /// Copies the finished run's DataSet into the matching table, then notifies subscribers. On
        /// error it returns at once, so subscribers get no signal for a failed run.
        /// </summary>
        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null) { return; }
            workerArgs args = e.Result as workerArgs;
            if (args == null) { return; }

            // SalesHistory has no case here because the separate view-type workers fill its rows.
            switch (args.viewOption)
            {
                case GMROIViewOption.OrderingGuidance:
                    LoadOrderingGuidanceData(args.Result, args.SupplierID);
                    break;
                case GMROIViewOption.OrderHistory:
                    LoadOrderHistory(args.Result);
                    break;
                case GMROIViewOption.KPIData:
                    LoadKPIData(args.Result);
                    break;
            }

            if (onCompleted != null)
            {
                onCompleted(sender, args);
            }
        }

        #endregion		

        #region Public Properties

        /// <summary>
        /// Holds fixed rows 0-10 from InitDataSet. After a load, an optional supplier-cost block
        /// and an optional promotional-cost block follow them.
        /// </summary>
        public DataTable OrderingGuidance { get; private set; }

        /// <summary>
        /// 21 rows: for each of Quantity, Sales and Profit, a header row followed by the six period
        /// rows.
        /// </summary>
        public DataTable SalesHistory { get; private set; }

        /// <summary>
        /// A new table replaces this one on each order-history load.
        /// </summary>
        public DataTable OrderHistory { get; private set; }

        /// <summary>
        /// Six rows, from ProfitMargin to GMROIPercent. LoadGMROIAsync blanks their Value before
        /// each KPI load.
        /// </summary>
        public DataTable KPIData { get; private set; }

        #endregion
        #region Private Methods
        /// <summary>
        /// Creates the fixed rows of OrderingGuidance, SalesHistory and KPIData. Other code
        /// addresses these rows by index: the OG_, SH_ and KPI_ constants and the hard-coded
        /// offsets in the sales-history and KPI loaders. Inserting, removing or reordering a row
        /// here therefore shifts every one of those indexes.
        /// </summary>
        private void InitDataSet()
        {
            OrderingGuidance = new DataTable("Ordering Guidance");
            // The table assigns the ID value itself, and ClearOrderingGuidanceValues compares it
            // with OG_FixedRows.
            OrderingGuidance.Columns.AddRange(new DataColumn[] {
            new DataColumn("ID", typeof(int)) { AutoIncrement=true,  AutoIncrementSeed =0,  AutoIncrementStep =1},
            new DataColumn("FieldName", typeof(string)),
            new DataColumn("FieldCaption", typeof(string)),
            new DataColumn("Value", typeof(string)), });

            DataRow dr = OrderingGuidance.NewRow();

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "Available";
            dr["FieldCaption"] = APP.Resources.AppResource.VAL_ITEMAVAILABLE;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "OnOrder";
            dr["FieldCaption"] = APP.Resources.AppResource.LBL_ITEM_ONORDER;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "RestockLevel";
            dr["FieldCaption"] = APP.Resources.AppResource.LOTMATRIX_PREV_RESTOCKLEV;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "ReorderPoint";
            dr["FieldCaption"] = APP.Resources.AppResource.LOTMATRIX_PREV_REORDERPOINT;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "MinimumOrder";
            dr["FieldCaption"] = APP.Resources.AppResource.LBL_MIN_ORDER;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "MPQ";
            dr["FieldCaption"] = APP.Resources.AppResource.SUPPLIER_COLUMN_MPQ;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            // This row is written through OG_SuggestedQty from the supplier data.
            dr["FieldName"] = "SuggestedQty.";
            dr["FieldCaption"] = "Suggested Qty.";
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "Committed";
            dr["FieldCaption"] = APP.Resources.AppResource.LBL_COMMITTED;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "Cost";
            dr["FieldCaption"] = APP.Resources.AppResource.COL_CAPTION_COST;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "LastCost";
            dr["FieldCaption"] = APP.Resources.AppResource.ITEM_COLCAP_LASTCOST;
            OrderingGuidance.Rows.Add(dr);

            dr = OrderingGuidance.NewRow();
            dr["FieldName"] = "Price";
            dr["FieldCaption"] = APP.Resources.AppResource.LBL_PRICE;
            OrderingGuidance.Rows.Add(dr);

            SalesHistory = new DataTable();
            SalesHistory.Columns.AddRange(new DataColumn[] {
            new DataColumn("FieldName", typeof(string)),
            new DataColumn("FieldCaption", typeof(string)),
            new DataColumn("Value", typeof(string)) {DefaultValue=DBNull.Value } });

            // The period strings also serve as FieldName values, and their order places the
            // periods at offsets +1 to +6 within each block.
            string[] saleHistoryDescription = new[] { "This week", "Last week", "This month", "Last month", "This year", "Last year" };
            Dictionary<string, string> capaions = new Dictionary<string, string>();
            capaions.Add("This week", APP.Resources.AppResource.LBL_THIS_WEEK);
            capaions.Add("Last week", APP.Resources.AppResource.LBL_LASE_WEEK);
            capaions.Add("This month", APP.Resources.AppResource.LBL_THIS_MONTH);
            capaions.Add("Last month", APP.Resources.AppResource.LBL_LAST_MONTH);
            capaions.Add("This year", APP.Resources.AppResource.LBL_THIS_YEAR);
            capaions.Add("Last year", APP.Resources.AppResource.LBL_LAST_YEAR);

            string[] descHeader = new[] { "Quantity", "Sales", "Profit" };
            Dictionary<string, string> descHeaderCaption = new Dictionary<string, string>();
            descHeaderCaption.Add("Quantity", APP.Resources.AppResource.LBL_QUANTITY);
            descHeaderCaption.Add("Sales", APP.Resources.AppResource.RECEIPTFORMAT_LBL_SALES);
            descHeaderCaption.Add("Profit", APP.Resources.AppResource.LBL_PROFIT);

            // Produces 3 × (1 + 6) = 21 rows. SalesHistoryWorker_RunWorkerCompleted relies on the
            // blocks starting at rows 0, 7 and 14.
            foreach (string header in descHeader)
            {
                DataRow drSale = SalesHistory.NewRow();
                drSale["FieldName"] = header;
                drSale["FieldCaption"] = descHeaderCaption[header];
                SalesHistory.Rows.Add(drSale);

                foreach (string saleDesc in saleHistoryDescription)
                {
                    DataRow drSaleDetail = SalesHistory.NewRow();
                    drSaleDetail["FieldName"] = saleDesc;
                    drSaleDetail["FieldCaption"] = capaions[saleDesc];
                    SalesHistory.Rows.Add(drSaleDetail);
                }
            }

            KPIData = new DataTable();
            KPIData.Columns.AddRange(new DataColumn[] {
            new DataColumn("FieldName", typeof(string)),
            new DataColumn("FieldCaption", typeof(string)),
            new DataColumn("Value", typeof(string)) {DefaultValue=DBNull.Value } });

            // KPI rows are added in the order LoadKPIData writes them, from row 0 (profit margin)
            // to row 5 (GMROI percent).
            DataRow drKPI = KPIData.NewRow();
            drKPI["FieldName"] = "ProfitMargin";
            drKPI["FieldCaption"] = "Profit Margin";
            KPIData.Rows.Add(drKPI);

            drKPI = KPIData.NewRow();
            drKPI["FieldName"] = "ProfitMarginPercent";
            drKPI["FieldCaption"] = "Profit Margin%";
            KPIData.Rows.Add(drKPI);

            drKPI = KPIData.NewRow();
            drKPI["FieldName"] = "InvTurnsByCost";
            drKPI["FieldCaption"] = "Inv Turns by Cost";
            KPIData.Rows.Add(drKPI);

            drKPI = KPIData.NewRow();
            drKPI["FieldName"] = "InvTurnsByQty";
            drKPI["FieldCaption"] = "Inv Turns by Qty.";
            KPIData.Rows.Add(drKPI);

            drKPI = KPIData.NewRow();
            drKPI["FieldName"] = "GMROI";
            drKPI["FieldCaption"] = "GMROI";
            KPIData.Rows.Add(drKPI);

            drKPI = KPIData.NewRow();
            drKPI["FieldName"] = "GMROIPercent";
            drKPI["FieldCaption"] = "GMROI%";
            KPIData.Rows.Add(drKPI);
        }

        /// <summary>
        /// Builds a fresh 21-row table with the same layout as SalesHistory. Each period row takes
        /// its value from the SaleHistory table of sh: the row whose [Sale Desc] equals the period
        /// text, read from the column named after the block header. For example, the Last month row
        /// in the Sales block takes the Sales column of the source row for Last month.
        /// </summary>
        private static DataTable LoadSaleHistory(DataSet sh)
        {
            DataTable sHistory = new DataTable();
            sHistory.Columns.AddRange(new DataColumn[] {
            new DataColumn("FieldName", typeof(string)),
            new DataColumn("FieldCaption", typeof(string)),
            new DataColumn("Value", typeof(string)),

            });

            string[] saleHistoryDescription = new[] { "This week", "Last week", "This month", "Last month", "This year", "Last year" };
            Dictionary<string, string> captions = new Dictionary<string, string>();
            captions.Add("This week", APP.Resources.AppResource.LBL_THIS_WEEK);
            captions.Add("Last week", APP.Resources.AppResource.LBL_LASE_WEEK);
            captions.Add("This month", APP.Resources.AppResource.LBL_THIS_MONTH);
            captions.Add("Last month", APP.Resources.AppResource.LBL_LAST_MONTH);
            captions.Add("This year", APP.Resources.AppResource.LBL_THIS_YEAR);
            captions.Add("Last year", APP.Resources.AppResource.LBL_LAST_YEAR);

            string[] saleHeader = new[] { "Quantity", "Sales", "Profit" };
            Dictionary<string, string> saleHeaderCaption = new Dictionary<string, string>();
            saleHeaderCaption.Add("Quantity", APP.Resources.AppResource.LBL_QUANTITY);
            saleHeaderCaption.Add("Sales", APP.Resources.AppResource.RECEIPTFORMAT_LBL_SALES);
            saleHeaderCaption.Add("Profit", APP.Resources.AppResource.LBL_PROFIT);

            foreach (string header in saleHeader)
            {
                DataRow drHeader = sHistory.NewRow();
                drHeader["FieldName"] = header;
                drHeader["FieldCaption"] = saleHeaderCaption[header];
                sHistory.Rows.Add(drHeader);

                foreach (string saleDesc in saleHistoryDescription)
                {
                    DataRow drSale = sHistory.NewRow();
                    drSale["FieldName"] = saleDesc;
                    drSale["FieldCaption"] = captions[saleDesc];

                    // An empty source, or a period with no matching row, leaves Value null. When
                    // several rows match, only the first is used.
                    if (sh.Tables["SaleHistory"].Rows.Count > 0)
                    {
                        // The filter is built from the fixed period strings, which contain no
                        // quotes.
                        DataRow[] sales = sh.Tables["SaleHistory"].Select("[Sale Desc]='" + saleDesc + "'");
                        if (sales.Length > 0)
                            drSale["Value"] = sales[0][header];
                    }
                    sHistory.Rows.Add(drSale);
                }
            }
            return sHistory;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts a background load of one view. If a run is in progress, it asks that run to
        /// cancel and polls every second until the worker is idle. DoWork does not check
        /// cancellation once its query starts, so the wait lasts until that query returns. The
        /// default view option (-1) matches no case, so nothing starts. The returned task completes
        /// once the worker is started, not when the data arrive; onCompleted signals arrival.
        /// </summary>
        public async Task LoadGMROIAsync(int ItemID, int supplierID, int worksheetId, WorksheetStyle worksheetStyle
            , TaxSystem taxSystem, GMROIViewOption viewOption = (GMROIViewOption)(-1)
            , double? reOrderPoint = null, double? reStockLevel = null)
        {
            {
                if (_worker.IsBusy)
                {
                    _worker.CancelAsync();
                }
                while (_worker.IsBusy)
                    await Task.Delay(1000);

                switch (viewOption)
                {
                    // Supplier rows from the previous item are removed and values blanked before
                    // the run. The completed handler clears them again before filling.
                    case GMROIViewOption.OrderingGuidance:
                        ClearOrderingGuidanceValues();
                        _worker.RunWorkerAsync(new workerArgs
                        {
                            viewOption = viewOption,
                            ItemID = ItemID,
                            WorksheetID = worksheetId,
                            WorksheetStyle = worksheetStyle,
                            SupplierID = supplierID,
                            TaxSystem = taxSystem,
                            ReOrderPoint = reOrderPoint,
                            ReStockLevel = reStockLevel
                        });
                        break;
                    // SalesHistory values are not cleared here, so rows keep the previous item's
                    // values until each view-type worker overwrites its rows.
                    case GMROIViewOption.SalesHistory:
                        _worker.RunWorkerAsync(new workerArgs
                        {
                            viewOption = viewOption,
                            ItemID = ItemID,
                            WorksheetID = worksheetId,
                            WorksheetStyle = worksheetStyle,
                            TaxSystem = taxSystem
                        });
                        break;

                    case GMROIViewOption.OrderHistory:
                        _worker.RunWorkerAsync(new workerArgs
                        {
                            viewOption = viewOption,
                            ItemID = ItemID,
                            WorksheetID = worksheetId,
                            WorksheetStyle = worksheetStyle,
                            TaxSystem = taxSystem
                        });
                        break;

                    // KPI values are blanked first, so if the query returns no rows, LoadKPIData
                    // leaves them empty instead of showing the previous item's figures.
                    case GMROIViewOption.KPIData:
                        foreach (DataRow dr in KPIData.Rows)
                            dr["Value"] = DBNull.Value;
                        _worker.RunWorkerAsync(new workerArgs
                        {
                            viewOption = viewOption,
                            ItemID = ItemID,
                            WorksheetID = worksheetId,
                            WorksheetStyle = worksheetStyle,
                            TaxSystem = taxSystem
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the sales-history query for one view type. The tuple carries the item ID, worksheet
        /// ID, store IDs, worksheet style, view type and tax system, in that order. Only the first
        /// table of the result is passed on, paired with the view type so the completed handler
        /// knows which rows to write.
        /// </summary>
        void SalesHistoryWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = e.Argument as Tuple<int, int, int[], WorksheetStyle, SalesHistoryViewType, TaxSystem>;
            if (args == null) { return; }

            DataSet ds = _gmroiQueries.LoadSalesHistory(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6).GetAwaiter().GetResult();
            e.Result = new Tuple<SalesHistoryViewType, DataTable>(args.Item5, ds.Tables[0]);
        }

        /// <summary>
        /// Writes one view type's totals into SalesHistory, using the view type's numeric value as
        /// the row offset within each block. For a view type whose value is 2, rows 2, 9 and 16
        /// receive quantity, sales and profit.
        /// </summary>
        void SalesHistoryWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed query leaves that view type's rows unchanged.
            if (e.Error != null) { return; }
            Tuple<SalesHistoryViewType, DataTable> args = e.Result as Tuple<SalesHistoryViewType, DataTable>;
            if (args == null) { return; }
            int idxQty = Convert.ToInt16(args.Item1);
            int idxSales = 7 + Convert.ToInt16(args.Item1);
            int idxProfit = 14 + Convert.ToInt16(args.Item1);

            // The lock covers the whole if/else statement that follows.
            lock (_salesHistoryLock)
            if (args.Item2.Rows.Count > 0)
            {
                SalesHistory.Rows[idxQty]["Value"] = args.Item2.Rows[0]["Total Quantity Sold"];
                // Sales and profit are shown as currency in the current thread's culture, while
                // quantity is copied as returned.
                SalesHistory.Rows[idxSales]["Value"] = string.Format(System.Threading.Thread.CurrentThread.CurrentCulture, "{0:c}", args.Item2.Rows[0]["Total Sales"]);
                SalesHistory.Rows[idxProfit]["Value"] = string.Format(System.Threading.Thread.CurrentThread.CurrentCulture, "{0:c}", args.Item2.Rows[0]["Profit"]);
            }
            else
            {
                // With no result rows, the three cells are set to empty strings rather than
                // DBNull.
                SalesHistory.Rows[idxQty]["Value"] = string.Empty;
                SalesHistory.Rows[idxSales]["Value"] = string.Empty;
                SalesHistory.Rows[idxProfit]["Value"] = string.Empty;
            }
        }

        /// <summary>
        /// Fills OrderingGuidance from the ItemInv, ItemSupplier and ItemCost tables of dsOG. All
        /// three must be present, because the Tables indexer yields null for an absent name. Item
        /// values go into the fixed rows. A supplier-cost block and a promotional-cost block may
        /// then be appended, each made of a blank separator row, a header row and one row per
        /// supplier.
        /// </summary>
        private void LoadOrderingGuidanceData(DataSet dsOG, int SupplierID)
        {
            string costDecimalFormat = "";
            string priceDecimalFormat = "";
            var dgNumFmt = System.Globalization.CultureInfo.CurrentCulture;

            // Price uses the culture's currency decimal digits and cost uses two more. With 2
            // currency digits, price uses 0.00 and cost uses 0.0000, so 12.5 shows as 12.50 and
            // 12.5000.
            for (int i = 1; i <= dgNumFmt.NumberFormat.CurrencyDecimalDigits; i++)
            {
                priceDecimalFormat += "0";
            }
            for (int i = 1; i <= dgNumFmt.NumberFormat.CurrencyDecimalDigits + 2; i++)
            {
                costDecimalFormat += "0";
            }

            ClearOrderingGuidanceValues();
            string MPQ = string.Empty;
            string minOrder = string.Empty;

            // The fixed rows are filled only when ItemInv has a row, and only its first row is
            // read.
            if (dsOG.Tables["ItemInv"].Rows.Count > 0)
            {
                DataRow row = dsOG.Tables["ItemInv"].Rows[0];

                if (dsOG.Tables["ItemSupplier"].Rows.Count > 0)
                {
                    MPQ = string.Empty;
                    minOrder = string.Empty;
                    // The supplier selected by SupplierID supplies MPQ, minimum order and
                    // suggested quantity. If that supplier is not listed, only the suggested
                    // quantity is taken, from the first supplier row, and MPQ and minimum order
                    // stay empty.
                    var rows = dsOG.Tables["ItemSupplier"].Select("ID=" + SupplierID.ToString());
                    var selectedSupplier = rows.FirstOrDefault();
                    if (selectedSupplier != null)
                    {
                        MPQ = Convert.ToString(selectedSupplier["MasterPackQuantity"]);
                        minOrder = Convert.ToString(selectedSupplier["MinimumOrder"]);
                        OrderingGuidance.Rows[OG_MPQ]["Value"] = MPQ;
                        OrderingGuidance.Rows[OG_MinimumOrder]["Value"] = minOrder;
                        OrderingGuidance.Rows[OG_SuggestedQty]["Value"] = selectedSupplier["SuggestedQuantity"];
                    }
                    else
                    {
                        OrderingGuidance.Rows[OG_SuggestedQty]["Value"] = dsOG.Tables["ItemSupplier"].Rows[0]["SuggestedQuantity"];
                    }
                }

                // Each ItemInv column whose name equals a fixed row's FieldName fills that row;
                // other columns are ignored. MPQ and MinimumOrder columns are replaced by the
                // supplier values above, which are empty strings when no supplier matched.
                foreach (DataColumn col in dsOG.Tables["ItemInv"].Columns)
                {
                    DataRow r = OrderingGuidance.AsEnumerable().FirstOrDefault(rw => rw.Field<string>("FieldName") == col.ColumnName);
                    if (r != null)
                    {
                        switch (col.ColumnName)
                        {
                            case "MPQ":
                                r["Value"] = MPQ;
                                break;
                            case "MinimumOrder":
                                r["Value"] = minOrder;
                                break;
                            case "Cost":
                            case "LastCost":
                                r["Value"] = string.Format("{0:0." + costDecimalFormat + "}", row[col]);
                                break;
                            case "Price":
                                r["Value"] = string.Format("{0:0." + priceDecimalFormat + "}", row[col]);
                                break;
                            default:
                                r["Value"] = Convert.ToString(row[col]);
                                break;
                        }
                    }
                }
            }
            //Suppliers
            if (dsOG.Tables["ItemSupplier"].Rows.Count > 0)
            {
                // The blank separator row is added first so that it appears above the header. Both
                // rows are removed again if no supplier row is added.
                DataRow drSupplier = OrderingGuidance.NewRow();
                OrderingGuidance.Rows.Add(drSupplier);

                // Header row: the supplier label goes in the name columns and the cost caption in
                // Value.
                DataRow dr = OrderingGuidance.NewRow();
                dr["FieldName"] = APP.Resources.AppResource.LBL_SUPPLIER;
                dr["FieldCaption"] = APP.Resources.AppResource.LBL_SUPPLIER;
                dr["Value"] = APP.Resources.AppResource.COL_CAPTION_COST;
                OrderingGuidance.Rows.Add(dr);

                int count1 = 0;
                foreach (DataRow row in dsOG.Tables["ItemSupplier"].Rows)
                {
                    // Suppliers without a name are skipped. A name already present as a FieldName
                    // is also skipped, so each supplier appears once.
                    if (String.IsNullOrEmpty(Convert.ToString(row["SupplierName"])))
                        continue;

                    int localeID = Convert.ToInt32(row["LocaleID"]);

                    // Quotes are doubled so the name remains a valid string literal inside the
                    // Select filter.
                    int OrderingGuidanceRows = OrderingGuidance.Select("FieldName='" + Convert.ToString(row["SupplierName"]).Replace("'", "''") + "'").Count();
                    if (OrderingGuidanceRows > 0) continue;

                    System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    // Chooses the culture for this supplier's cost. LocaleID -2 means fr-FR, 0
                    // means the current culture, and any other value is treated as a culture
                    // identifier; GetCultureInfo throws for an unknown one.
                    if (localeID == -2)
                    {
                        culture = new System.Globalization.CultureInfo("fr-FR");
                    }
                    else
                    {
                        culture = (localeID == 0) ?
                                System.Globalization.CultureInfo.CurrentCulture :
                                System.Globalization.CultureInfo.GetCultureInfo(localeID);
                    }


                    if (culture == null) culture = System.Threading.Thread.CurrentThread.CurrentCulture;


                    DataRow drDetail = OrderingGuidance.NewRow();
                    drDetail["FieldName"] = row["SupplierName"];
                    // The cost is first rounded to the cost format and parsed back to decimal in
                    // the current culture. It is then shown as currency in the supplier's culture,
                    // whose currency digits set the final rounding.
                    drDetail["Value"] = string.Format(culture, "{0:c}", Convert.ToDecimal(string.Format("{0:0." + costDecimalFormat + "}", row["Cost"])));
                    drDetail["FieldCaption"] = row["SupplierName"];
                    OrderingGuidance.Rows.Add(drDetail);
                    count1++;
                }
                // No supplier row was added, so the separator and header rows are removed again.
                if (count1 == 0)
                {
                    OrderingGuidance.Rows.Remove(drSupplier);
                    OrderingGuidance.Rows.Remove(dr);
                }

            }

            //PromoCost - ItemCost
            if (dsOG.Tables["ItemCost"].Rows.Count > 0)
            {

                // Same layout as the supplier block, but using UnitCost and the promotional-cost
                // caption. Unlike that block, it does not skip names that are already present.
                DataRow drSupplier = OrderingGuidance.NewRow();
                OrderingGuidance.Rows.Add(drSupplier);


                DataRow dr = OrderingGuidance.NewRow();
                dr["FieldName"] = APP.Resources.AppResource.LBL_SUPPLIER;
                dr["FieldCaption"] = APP.Resources.AppResource.LBL_SUPPLIER;
                dr["Value"] = APP.Resources.AppResource.COL_CAPTION_PROMOTIONAL_COST;
                OrderingGuidance.Rows.Add(dr);

                int count = 0;
                foreach (DataRow row in dsOG.Tables["ItemCost"].Rows)
                {
                    if (String.IsNullOrEmpty(Convert.ToString(row["SupplierName"])))
                        continue;

                    int localeID = Convert.ToInt32(row["LocaleID"]);

                    System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    if (localeID == -2)
                    {
                        culture = new System.Globalization.CultureInfo("fr-FR");
                    }
                    else
                    {
                        culture = (localeID == 0) ?
                                System.Globalization.CultureInfo.CurrentCulture :
                                System.Globalization.CultureInfo.GetCultureInfo(localeID);
                    }

                    if (culture == null) culture = System.Threading.Thread.CurrentThread.CurrentCulture;

                    DataRow drDetail = OrderingGuidance.NewRow();
                    drDetail["FieldName"] = row["SupplierName"];
                    drDetail["Value"] = string.Format(culture, "{0:c}", Convert.ToDecimal(string.Format("{0:0." + costDecimalFormat + "}", row["UnitCost"])));
                    drDetail["FieldCaption"] = row["SupplierName"];
                    OrderingGuidance.Rows.Add(drDetail);
                    count++;
                }
                if (count == 0)
                {
                    OrderingGuidance.Rows.Remove(drSupplier);
                    OrderingGuidance.Rows.Remove(dr);
                }
            }
        }

        /// <summary>
        /// Removes rows whose ID is above OG_FixedRows and sets Value to DBNull in every remaining
        /// row, keeping the fixed captions. The rows are removed from the array returned by Select,
        /// so the Rows collection is not modified while it is being enumerated.
        /// </summary>
        private void ClearOrderingGuidanceValues()
        {
            foreach (DataRow row in OrderingGuidance.Select("ID>" + OG_FixedRows))
            {
                OrderingGuidance.Rows.Remove(row);
            }
            for (int i = 0; i < OrderingGuidance.Rows.Count; i++)
            {
                OrderingGuidance.Rows[i]["Value"] = DBNull.Value;
            }

        }

        #endregion

        /// <summary>
        /// Rebuilds OrderHistory as a vertical list. Each order row in ds's OrderHistory table
        /// produces one output row per column, with FieldName set to the column caption and Value
        /// to the column's text. Captions come from resources; for an order whose POType is 2, the
        /// number and supplier rows read TO Number and Store. The method returns the same table it
        /// assigns to OrderHistory.
        /// </summary>
        private DataTable LoadOrderHistory(DataSet ds)
        {
            OrderHistory = new DataTable("orderHistory");
            OrderHistory.Columns.AddRange(new DataColumn[] {
            new DataColumn("FieldName", typeof(string)),
            new DataColumn("FieldCaption", typeof(string)),
            new DataColumn("Value", typeof(string))
            });

            if (ds.Tables["OrderHistory"].Rows.Count > 0)
            {
                foreach (DataRow gridRow in ds.Tables["OrderHistory"].Rows)
                {
                    DataRow row = gridRow;
                    foreach (DataColumn col1 in ds.Tables["OrderHistory"].Columns)
                    {

                        // Columns not named in the switch still get a row with FieldName and
                        // Value, but no caption.
                        DataRow row1 = OrderHistory.NewRow();

                        switch (col1.Caption)
                        {
                            case "PO Number":
                                row1["FieldName"] = "PO Number";
                                row1["FieldCaption"] = (Convert.ToInt16(row["POType"]) == 2) ? "TO Number" : APP.Resources.AppResource.ITEMMOVE_LBL_PON;
                                break;
                            case "Supplier Name":
                                row1["FieldName"] = "Supplier Name";
                                row1["FieldCaption"] = (Convert.ToInt16(row["POType"]) == 2) ? "Store" : APP.Resources.AppResource.COL_SUPPLIER_NAME;
                                break;
                            case "On Order":
                                row1["FieldName"] = "On Order";
                                row1["FieldCaption"] = APP.Resources.AppResource.LBL_ITEM_ONORDER;
                                break;
                            case "Qty. Received":
                                row1["FieldName"] = "Qty. Received";
                                row1["FieldCaption"] = APP.Resources.AppResource.ORDERITEMCARD_LBL_QTYRECEIVE;
                                break;
                            case "Last Ordered":
                                row1["FieldName"] = "Last Ordered";
                                row1["FieldCaption"] = APP.Resources.AppResource.COL_LAST_ORDERED;
                                break;
                            case "Cost":
                                row1["FieldName"] = "Cost";
                                row1["FieldCaption"] = APP.Resources.AppResource.FLD_ITEM_COST;
                                break;
                            case "Last Received Date":
                                row1["FieldName"] = "Last Received Date";
                                row1["FieldCaption"] = APP.Resources.AppResource.COL_LAST_RECEIVED;
                                break;
                        }

                        // FieldName is set to the column caption for every column, including those
                        // the switch does not handle.
                        row1["FieldName"] = col1.Caption;
                        row1["Value"] = Convert.ToString(row[col1]);

                        OrderHistory.Rows.Add(row1);

                        // After the column whose caption equals the last-received resource text, a
                        // blank row separates this order from the next. With two orders of eight
                        // columns, that gives 18 rows.
                        if (col1.Caption == (APP.Resources.AppResource.COL_LAST_RECEIVED))
                        {
                            DataRow dr = OrderHistory.NewRow();
                            OrderHistory.Rows.Add(dr);
                        }


                    }
                }
            }

            return OrderHistory;
        }

        #region 
        /// <summary>
        /// Writes the first row of the first result table into the six KPI rows by position. Null
        /// input, or a table with no rows, leaves the values that LoadGMROIAsync blanked.
        /// </summary>
        private void LoadKPIData(DataSet ds)
        {
            if (ds == null || ds.Tables[0].Rows.Count == 0)
                return;
            KPIData.Rows[0]["Value"] = ds.Tables[0].Rows[0]["GM"];//ProfitMargin
            // Percentages are rounded to two decimals and given a % suffix, so 23.456 becomes
            // 23.46%.
            KPIData.Rows[1]["Value"] = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["GM%"]), 2) + "%";//ProfitMarginPercent
            KPIData.Rows[2]["Value"] = ds.Tables[0].Rows[0]["InventoryTurnsByCost"];//InvTurnsByCost
            // Turns by quantity are converted in the current culture and shown with two decimals,
            // so 3.1 becomes 3.10. Profit margin, turns by cost and GMROI are copied as returned.
            KPIData.Rows[3]["Value"] = string.Format("{0:0.00}", Convert.ToDouble(ds.Tables[0].Rows[0]["InventoryTurnsByQty"], System.Threading.Thread.CurrentThread.CurrentCulture));//InvTurnsByQty
            KPIData.Rows[4]["Value"] = ds.Tables[0].Rows[0]["GMROI"];//GMROI
            KPIData.Rows[5]["Value"] = Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["GMROI%"]), 2) + "%";//GMROIPercent

        }

        #endregion
    }
}
