/*
 * Shows the rows of one report template in a WinForms window: a grouped, sortable grid with a
 * ribbon toolbar, a search panel, a status bar and a filter dialog. SetContext must run first,
 * because it loads the report definition, caches sub-description option lists when a column needs
 * them, and builds the named date ranges. Initialize then picks the grid controller, builds and
 * lays out the controls and adds a Memorize button. When the form is shown, the report's stored
 * filters become filter conditions in the dialog, and the controller loads data only if the user
 * confirms. Memorizing writes the current filters, grouping and sort order out as a new template
 * file.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using PerpetuumSoft.Reporting;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Helper.table;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.Reports.Core;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.SR.Rules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Appearance = Infragistics.Win.Appearance;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using GridViewManager = MELDADEX.Central.Manager.WinUI.Helper.GridViewManager;
using GridMenuManager = MELDADEX.Central.Manager.WinUI.Helper.GridMenuManager;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements its view-model interfaces explicitly, so most grid-facing members can only be
    /// reached through those interfaces. The controller in _manipulator gets this instance in
    /// OnFormShownAsync and calls back through them to push data, read the grid and toolbar, and
    /// ask for sort or selection changes.
    /// </summary>
    public class ActiveReportsViewManager :
        IViewManager<ActiveReportForm>,
        IActiveReportGridViewModel,
        IGridFormViewModel,
        IGridFormWithBasicFilterViewModel
    {
        private readonly ICentralConfigurationHolder _centralConfig;
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// Maps a sub-description number (1, 2 or 3) to its option strings. SetContext fills it
        /// only when some report column is an option-type sub-description column; otherwise it
        /// stays null and GetSubDescriptionColumnParam returns an empty list.
        /// </summary>
        private Dictionary<short, IEnumerable<string>> _subDescriptionsDictionary;
        /// <summary>
        /// Maps a range name such as "Today" to "start;end" text built from DateTimeFormat.
        /// SetDateTimeFieldValue compares a filter's from/to pair against these values to turn
        /// fixed dates back into relative range tokens when a report is memorized.
        /// </summary>
        private Dictionary<string, string> _datetimeRangeDictionary;
        private readonly IRHSettings _settings;


        #region Initialize

        /// <summary>
        /// Only stores dependencies; no report is loaded until SetContext.
        /// DateTimeFormat.SetUpDateTimes runs here, before SetContext reads the range boundaries
        /// from the same helper.
        /// </summary>
        public ActiveReportsViewManager(
            GridControllerLocator controllerLocator, IServiceFactory serviceFactory, IRHSettings settings, 
            ICentralConfigurationHolder centralConfigurationHolder, IMiscellaneousQueries miscQueries)
        {
            _controllerLocator = controllerLocator;
            _serviceFactory = serviceFactory;
            _settings = settings;
            _centralConfig = centralConfigurationHolder;
            _miscQueries = miscQueries;

            DateTimeFormat.SetUpDateTimes();
        }

        /// <summary>
        /// Must be called before Initialize and before the form is shown, because almost every
        /// other member reads _reportDef. It returns this, so the call can be chained after
        /// construction. The report name is the file name without folder and extension: a path
        /// ending in "Sales.qrp" gives "Sales", and OnFormShownAsync uses it as the window caption.
        /// </summary>
        public ActiveReportsViewManager SetContext(string reportTemplateFileName)
        {
            var connectionFactory = _serviceFactory.Resolve<IConnectionStringFactory>();
            // The template is parsed with the current connection string. The resulting definition
            // carries the columns, stored filters and summary settings (sort order, group-by,
            // title, logo) that the rest of the class reads.
            _reportDef = ReportBuilder.GetReportDefinition(reportTemplateFileName, connectionFactory.GetConnectionString());

            _reportName = Path.GetFileNameWithoutExtension(reportTemplateFileName);

            if (_reportDef.Columns.Any(c => IsOptionTypeSubDescriptionColumn(c)))
            {
                // The async query runs on a thread-pool task and is waited on synchronously, so
                // the calling thread blocks until the lists arrive. When no column is an
                // option-type sub-description column the query is skipped and the dictionary stays
                // null.
                _subDescriptionsDictionary = Task.Run(async() => await _miscQueries.GetItemSubDescriptions()).GetAwaiter().GetResult();
            }

            // Each value is "start;end" as produced by DateTimeFormat. Some entries share a start
            // and differ in their end: LastWeekToDate pairs last week's start with today's end,
            // and ThisMonth, LastMonthToDate and LastYearToDate also end at today's end. Values
            // are computed once here, so a window left open across midnight still compares against
            // the ranges of the day SetContext ran.
            _datetimeRangeDictionary = new Dictionary<string, string>()
            {
                {"Today", $"{DateTimeFormat.GetDayStart()};{DateTimeFormat.GetDayEnd()}" },
                {"Yesterday", $"{DateTimeFormat.GetYestStart()};{DateTimeFormat.GetYestEnd()}" },
                {"ThisWeek", $"{DateTimeFormat.GetWeekStart()};{DateTimeFormat.GetWeekEnd()}" },
                {"LastWeek", $"{DateTimeFormat.GetLastWeekStart()};{DateTimeFormat.GetLastWeekEnd()}" },
                {"LastWeekToDate", $"{DateTimeFormat.GetLastWeekStart()};{DateTimeFormat.GetDayEnd()}" },
                {"ThisMonth", $"{DateTimeFormat.GetMonthStart()};{DateTimeFormat.GetDayEnd()}" },
                {"LastMonth", $"{DateTimeFormat.GetLastMonthStart()};{DateTimeFormat.GetLastMonthEnd()}" },
                {"LastMonthToDate", $"{DateTimeFormat.GetLastMonthStart()};{DateTimeFormat.GetDayEnd()}" },
                {"ThisYear", $"{DateTimeFormat.GetYearStart()};{DateTimeFormat.GetYearEnd()}" },
                {"LastYear", $"{DateTimeFormat.GetLastYearStart()};{DateTimeFormat.GetLastYearEnd()}" },
                {"LastYearToDate", $"{DateTimeFormat.GetLastYearStart()};{DateTimeFormat.GetDayEnd()}" },
            };

            return this;
        }

        /// <summary>
        /// Hands the definition loaded by SetContext to the controller; it is null until SetContext
        /// has run.
        /// </summary>
        ReportDefinition IActiveReportGridViewModel.ActiveReportDefinition => _reportDef;

        /// <summary>
        /// Hands the filter view built in OnLoadShowFilter to the controller; it is null before the
        /// form has been shown.
        /// </summary>
        rrTableView IActiveReportGridViewModel.tableView { get => _listView; }

        /// <summary>
        /// Lets the controller reapply the report's stored sort and group-by columns to the grid.
        /// LoadGroupsAndSortings adds to the sorted columns without clearing them first.
        /// </summary>
        void IActiveReportGridViewModel.RefreshView()
        {
            LoadGroupsAndSortings();
        }

        private readonly GridControllerLocator _controllerLocator;
        private readonly IServiceFactory _serviceFactory;
        /// <summary>
        /// Grid controller chosen by DataSourceKind in Initialize. It loads and refreshes data,
        /// reacts to search text changes, receives the basic filter string and supplies the row id
        /// key used by SelectRecordWithID.
        /// </summary>
        private IGridController _manipulator;

        /// <summary>
        /// Order matters. The controls must exist before DefineFormParameters adds them to the
        /// form, and InitializeComponents must build the HOME ribbon tab before the Memorize group
        /// can be inserted into it. The controller is resolved first, but it only receives this
        /// view model later, in OnFormShownAsync.
        /// </summary>
        public void Initialize(ActiveReportForm form, IContainer container)
        {
            _manipulator = _controllerLocator.GetController(DataSourceKind);
            CreateComponents(form, container);
            DefineFormParameters(form);
            InitializeComponents(form);
            RibbonGroup group1 = new RibbonGroup("GRP_MEMORIZE", AppResource.LBL_MEMORISE);

            // Index 1 places the Memorize group right after DATAOPT, the first group added in
            // InitializeComponents, and before REFRESH.
            _ultraTB.Ribbon.Tabs["HOME"].Groups.Insert(1, group1);

            var btn1 = new ButtonTool("FN_MEMORIZE");
            btn1.SharedProps.Caption = AppResource.LBL_MEMORISE;
            btn1.SharedProps.AppearancesLarge.Appearance.Image = Resources.Memorize_3_48;
            // The tool is registered in the manager's Tools collection first, because the group
            // then adds it by key. OnToolBarToolClick routes the FN_MEMORIZE key to
            // MemorizeReport.
            _ultraTB.Tools.AddRange(new[] { btn1 });
            group1.Tools.AddToolRange(new[] { "FN_MEMORIZE" });
            group1.PreferredToolSize = RibbonToolSize.Large;
        }

        #region Form Data and controls

        private FormLayoutSettings _formData;
        /// <summary>
        /// Holds the filter conditions last confirmed in the filter dialog. Its count enables the
        /// remove-filter tool. MemorizeReport and SelectedItemFilter read it, and DelFilter clears
        /// it. It is created in InitializeComponents, so it is never null after Initialize.
        /// </summary>
        private rrFilterConditionsEdit _rrFilterConditionsEdit;
        /// <summary>
        /// Readable filter text returned by the dialog. It is shown in the third status panel,
        /// printed in the page footer and passed to grid menu actions; DelFilter resets it to
        /// empty.
        /// </summary>
        private string _FilterDisplayText = "";
        /// <summary>
        /// Search window created on first use and reused afterwards; GridSearch disposes and clears
        /// it if creating or showing it throws.
        /// </summary>
        private frmSearch _formSearch;

        #endregion


        /// <summary>
        /// Reads the summary's comma-separated SortOrder, where each entry is a column name
        /// optionally followed by a direction, and adds each matching grid column to the band's
        /// sorted columns. For example, SortOrder "Dept DESC, Qty" with GroupByColumns "Dept" sorts
        /// Dept descending and groups by it, then sorts Qty ascending without grouping. Null
        /// settings are treated as empty strings, and empty entries are skipped.
        /// </summary>
        private void LoadGroupsAndSortings()
        {
            bool isDescending = false, isGroupByColumn = false;
            var sortCols = (_reportDef.Summary.SortOrder ?? string.Empty).Trim().Split(',');
            var groupByCols = (_reportDef.Summary.GroupByColumns ?? string.Empty).Trim().Split(',');
            foreach (var sortCol in sortCols)
            {
                if (string.IsNullOrEmpty(sortCol)) continue;
                var colNameLastSpaceIndex = sortCol.Trim().LastIndexOf(' ');
                var colName = sortCol.Trim();

                // The group check runs on the whole trimmed entry before the direction is removed,
                // using a case-insensitive prefix match. So "DeptName" also matches a group entry
                // "Dept", and "Dept DESC" matches "Dept". Empty group entries never match.
                isGroupByColumn = groupByCols.Any(x => !string.IsNullOrEmpty(x) && colName.StartsWith(x, StringComparison.OrdinalIgnoreCase));
                if (colNameLastSpaceIndex > 0)
                {
                    colName = sortCol.Trim().Substring(0, colNameLastSpaceIndex).Trim();
                    // Text after the last space that starts with DESC, in any case, makes the sort
                    // descending. Any other suffix, such as ASC, leaves it ascending, but the
                    // suffix is still cut from the name. An entry with no space is always
                    // ascending.
                    isDescending = sortCol.Trim().Substring(colNameLastSpaceIndex).Trim().StartsWith("DESC", StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    isDescending = false;
                }
                // The entry is compared with both the column title and the field alias, after
                // formatting both sides to SQL column naming, so a sort entry may use either. The
                // first report column that matches wins.
                var col = _reportDef.Columns.FirstOrDefault(c =>
                    (c.Title != null && c.Title.ToFormattedSqlColumnTitle().Equals(colName.ToSqlColumnNamedFormat(), StringComparison.OrdinalIgnoreCase)) ||
                    (c.FieldNameAlias != null && c.FieldNameAlias.ToFormattedSqlColumnTitle().Equals(colName.ToSqlColumnNamedFormat(), StringComparison.OrdinalIgnoreCase)));
                if (col != null)
                {
                    // Grid columns are keyed by field alias, so the alias replaces the entry's
                    // name when there is one. Entries with no matching report column, or whose key
                    // is not a grid column, are skipped without error.
                    colName = string.IsNullOrEmpty(col.FieldNameAlias) ? colName : col.FieldNameAlias;
                    if (_listGrid.DisplayLayout.Bands[0].Columns.Exists(colName))
                    {
                        _listGrid.DisplayLayout.Bands[0].SortedColumns.Add(colName, isDescending, isGroupByColumn);
                    }
                }
            }
        }


        /// <summary>
        /// Builds one filter column per filterable report column into a single table named Table1,
        /// creates _listView over it, turns the report's stored filters into filter conditions and
        /// opens the filter dialog. Returns true when the user confirms, which lets
        /// OnFormShownAsync load data; false makes it cancel and close the form. Each report column
        /// keeps its filter column in FilterColumn, and the stored-filter pass below relies on that
        /// link.
        /// </summary>
        private bool OnLoadShowFilter()
        {
            string table1Name = "Table1";

            using (new WaitCursor(_listGrid))
            {
                rrTable table1 = new rrTable(table1Name, table1Name, "", "");

                foreach (var col in _reportDef.Columns)
                {
                    if (col.FilterDisabled)
                        continue;

                    rrTableColumn filterColumn;

                    // Formula columns of numeric, date or time type get a plain typed filter. A
                    // string formula with at least one non-empty extracted value becomes a
                    // drop-down list of those values. Any other formula column, like a non-formula
                    // column, gets a plain filter of its mapped type.
                    if (!string.IsNullOrEmpty(col.Formula))
                    {
                        switch (col.DataType)
                        {
                            case ColumnDataType.Time:
                            case ColumnDataType.Double:
                            case ColumnDataType.Date:
                            case ColumnDataType.Int:
                            case ColumnDataType.Datetime:
                                filterColumn = new rrTableColumn($"[A].{col.Title.ToFormattedSqlColumnTitle()}", col.Title, GetColumnType(col.DataType));
                                break;

                            case ColumnDataType.String:
                                // The count test is true as soon as one extracted entry converts
                                // to a non-empty string; null values convert to empty and do not
                                // count.
                                if (col.ExtractedFormula != null && col.ExtractedFormula.Count(x => Convert.ToString(x.Value).Length > 0) > 0)
                                {
                                    // SubType 2 lists carry their options inline in the column
                                    // parameter as "value:label;" pairs, which the stored-filter
                                    // pass below parses. SubType 1 lists are set further down for
                                    // columns fillable from another table.
                                    filterColumn = new rrTableColumn($"[A].{col.Title.ToFormattedSqlColumnTitle()}", col.Title, rrTableColumnType.List, 2, GetFilterFieldOptionValueList(col.ExtractedFormula));
                                }
                                else
                                {
                                    filterColumn = new rrTableColumn($"[A].{col.Title.ToFormattedSqlColumnTitle()}", col.Title, GetColumnType(col.DataType));
                                }
                                break;

                            default:
                                filterColumn = new rrTableColumn($"[A].{col.Title.ToFormattedSqlColumnTitle()}", col.Title, GetColumnType(col.DataType));
                                break;
                        }
                    }
                    else
                    {
                        filterColumn = new rrTableColumn($"[A].{col.Title.ToFormattedSqlColumnTitle()}", col.Title, GetColumnType(col.DataType));
                    }

                    // Columns that are never displayed can still be filtered, but their filter
                    // column uses the formatted raw field name as both name and field instead of
                    // the "[A]." title form.
                    if (col.ColNotDisplayable)
                    {
                        filterColumn.ColNotDisplayble = true;
                        filterColumn.Name = filterColumn.Field = col.FieldName.ToSqlColumnNamedFormat();
                    }

                    // Sub-description columns are turned into inline SubType 2 string lists built
                    // from the cached sub-description values, replacing whatever type was chosen
                    // above.
                    if (IsOptionTypeSubDescriptionColumn(col))
                    {
                        filterColumn.Type = rrTableColumnType.List;
                        filterColumn.SubType = 2;
                        filterColumn.SourceColumnType = typeof(string);
                        filterColumn.Param = GetSubDescriptionColumnParam(col);
                    }

                    // When the column is fillable from another table, it becomes a SubType 1 list:
                    // the first tuple item goes into Param and the second into FieldName, with
                    // "SupplierName" (any case) renamed to "name". This runs after the
                    // sub-description step, so it wins if both apply.
                    var fillableValue = FillableColumnValuesHolder.GetFillableTableAndColumnName(col);
                    if (fillableValue != null)
                    {
                        filterColumn.SubType = 1;
                        // The list's source type is int only for Int columns; all other columns
                        // are compared as strings.
                        filterColumn.SourceColumnType = col.DataType == ColumnDataType.Int ? typeof(int) : typeof(string);
                        filterColumn.Type = rrTableColumnType.List;
                        filterColumn.Param = fillableValue.Item1;
                        filterColumn.FieldName = fillableValue.Item2.Equals("SupplierName", StringComparison.OrdinalIgnoreCase) ? "name" : fillableValue.Item2;
                    }

                    table1.AddColumn(filterColumn);
                    // Stored on the report column so that the stored-filter pass below can reach
                    // the filter column from a matched report column.
                    col.FilterColumn = filterColumn;
                }

                object filterValue1 = null, filterValue2 = null;
                // A new view is created on every call, so conditions from any earlier call are not
                // carried over.
                _listView = new rrTableView(table1);

                if (_reportDef.Filters.Count > 0)
                {
                    foreach (var fltr in _reportDef.Filters)
                    {
                        filterValue1 = filterValue2 = null;
                        // A stored filter matches the first column whose formatted title or
                        // formatted field name ends its own formatted field name. Matching by
                        // suffix lets a qualified field name match an unqualified column. Filters
                        // with no match are skipped.
                        var col = _reportDef.Columns.FirstOrDefault(c => (fltr.FieldName.ToSqlColumnNamedFormat()).EndsWith(c.Title.ToFormattedSqlColumnTitle()) ||
                                                                         (fltr.FieldName.ToSqlColumnNamedFormat()).EndsWith(c.FieldName.ToSqlColumnNamedFormat())
                                                                    );

                        if (col == null)
                            continue;

                        // Only string columns get this default. For other types a missing upper
                        // limit stays null, and for non-list columns the null low-value fallback
                        // below takes it as it is.
                        if (fltr.FilterHiLimit == null && col.DataType == ColumnDataType.String)
                        {
                            //[version 11.3.45] blank will be put to return empty records
                            fltr.FilterHiLimit = "";
                        }

                        // An empty limit leaves its value null. The SubType 1 branch below tests
                        // the converted low value against DBNull.Value.
                        if (!string.IsNullOrEmpty(fltr.FilterLoLimit)) { filterValue1 = _reportDef.ExtractFieldValue(col, fltr.FilterLoLimit); }
                        if (!string.IsNullOrEmpty(fltr.FilterHiLimit)) { filterValue2 = _reportDef.ExtractFieldValue(col, fltr.FilterHiLimit); }

                        // col cannot be null here because of the earlier continue. FilterColumn is
                        // null for columns skipped as FilterDisabled, so filters on those columns
                        // are dropped.
                        if (col != null && col.FilterColumn != null)
                        {
                            rrTableColumn fltrColumn = (rrTableColumn)col.FilterColumn;

                            if (fltrColumn.Type == rrTableColumnType.List)
                            {
                                if (fltrColumn.SubType != 1)
                                {
                                    // Param holds "value:label;" pairs. The low value is replaced
                                    // by the value part of the first pair whose text ends with it,
                                    // and the same value is used for both limits. For example,
                                    // Param "Red:Red;Blue:Blue;" and a low limit "Blue" give
                                    // "Blue" for both. A null low value converts to an empty
                                    // string, which every pair ends with, so the first pair is
                                    // taken. No match gives null.
                                    string[] parameters = fltrColumn.Param.Split(';');
                                    filterValue1 = parameters.FirstOrDefault(v => v.EndsWith(Convert.ToString(filterValue1)))?.Split(':')[0];
                                    filterValue2 = filterValue1;
                                }
                                else
                                {
                                    // Only a DBNull low value takes the raw stored upper limit;
                                    // any other low value keeps the converted upper limit from
                                    // above.
                                    if (filterValue1 == DBNull.Value)
                                    {
                                        //if the filter field is fillable from another table, empty space must be filled which is temporarily stored in the report's FilterHiLimit value
                                        filterValue2 = fltr.FilterHiLimit;
                                    }
                                }
                            }
                            else
                            {
                                // For non-list columns with no low limit, the upper limit stands
                                // in as the first value, so a filter stored with only
                                // FilterHiLimit still has a value to compare with.
                                if (filterValue1 == null) { filterValue1 = fltr.FilterHiLimit; }
                            }

                            // The stored connector becomes the logical-or flag, and the negation
                            // flag carries over unchanged. Operators are mapped by
                            // GetFilterComparisonOperator, which merges some of them, for example
                            // GreaterOrEqual into Greater.
                            rrFilterCondition filterCondition = new rrFilterCondition(fltrColumn, GetFilterComparisonOperator(fltr.FilterOperator), filterValue1, filterValue2, fltr.FilterConnector == FilterConnectorEnum.Or, fltr.FilterNegated);
                            _listView.Filters.Add(filterCondition);
                        }
                    }
                }

                // The dialog opens while the wait cursor is still in effect, because this call
                // sits inside the using block.
                if (ShowFilter())
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Maps stored operators to the filter dialog's operators. Inclusive and strict comparisons
        /// merge: GreaterOrEqual becomes Greater and LessOrEqual becomes Less, and From becomes
        /// Between. Unlisted operators fall to Default. GetFilterOperator maps back, so a stored
        /// GreaterOrEqual is memorized as Greater.
        /// </summary>
        private rrFilterComparisionOperator GetFilterComparisonOperator(FilterOperator filterOp)
        {
            switch (filterOp)
            {
                case FilterOperator.Contains: return rrFilterComparisionOperator.Contains;
                case FilterOperator.DoesNotContain: return rrFilterComparisionOperator.DoNotContains;
                case FilterOperator.IsExactly: return rrFilterComparisionOperator.IsExactly;
                case FilterOperator.BeginsWith: return rrFilterComparisionOperator.BeginsWith;
                case FilterOperator.EndsWith: return rrFilterComparisionOperator.EndsWith;
                case FilterOperator.Greater:
                case FilterOperator.GreaterOrEqual: return rrFilterComparisionOperator.Greater;
                case FilterOperator.From: return rrFilterComparisionOperator.Between;
                case FilterOperator.Less:
                case FilterOperator.LessOrEqual: return rrFilterComparisionOperator.Less;
                default: return rrFilterComparisionOperator.Default;
            }
        }

        /// <summary>
        /// Date and Time columns are filtered as Int, not as dates; Datetime alone maps to
        /// DateTime. Unlisted types fall back to String.
        /// </summary>
        private rrTableColumnType GetColumnType(ColumnDataType columnType)
        {
            switch (columnType)
            {
                case ColumnDataType.String: return rrTableColumnType.String;
                case ColumnDataType.Int: return rrTableColumnType.Int;
                case ColumnDataType.Double: return rrTableColumnType.Double;
                case ColumnDataType.Datetime: return rrTableColumnType.DateTime;
                case ColumnDataType.Time:
                case ColumnDataType.Date: return rrTableColumnType.Int;
                case ColumnDataType.Bool: return rrTableColumnType.Bool;
                default: return rrTableColumnType.String;
            }
        }

        /// <summary>
        /// Builds an inline list parameter that uses each entry's value as both stored value and
        /// label, ignoring the keys; entries come in sorted key order. Options
        /// {"a":"Open","b":"Closed"} give "Open:Open;Closed:Closed;" with a trailing semicolon. An
        /// empty dictionary gives an empty string.
        /// </summary>
        private string GetFilterFieldOptionValueList(SortedDictionary<string, string> options)
        {
            string ret = string.Empty;

            foreach (KeyValuePair<string, string> entry in options)
            {
                ret += entry.Value + ":" + entry.Value + ";";
            }

            return ret;
        }


        /// <summary>
        /// Also the key Initialize uses to pick the grid controller.
        /// </summary>
        public DataSourceKind DataSourceKind => DataSourceKind.ActiveReport;

        /// <summary>
        /// Set by the controller when data loads. It rebinds the grid, then refreshes the status
        /// panels and toolbar state from the new row count.
        /// </summary>
        object IGridFormViewModel.GridDataSource
        {
            get => _listGrid.DataSource;
            set
            {
                _listGrid.DataSource = value;

                // A non-DataSet value skips the blank-row step. When the first table is empty, one
                // blank row is added and the set is bound again, so the grid shows a row instead
                // of nothing. The entry count and SetFilterNotification then see one row, so the
                // toolbar tools stay enabled for an empty result.
                var dt = value as DataSet;
                if (dt != null)
                    if (dt.Tables.Count > 0 && dt.Tables[0].Rows.Count == 0)
                    {
                        dt.Tables[0].Rows.Add(dt.Tables[0].NewRow());
                        _listGrid.DataSource = dt;
                    }

                // The count is read from the grid after binding, giving text such as "Entries:
                // 25".
                ultraStatusPanel1.Text = strEntries + _listGrid.Rows.Count.ToString();
                ultraStatusPanel3.Text = _FilterDisplayText;
                ultraStatusPanel1.Visible = true;
                ultraStatusPanel3.Visible = true;
                SetFilterNotification();
            }
        }

        /// <summary>
        /// Fixed values: this view always reports Ok status and store 0.
        /// </summary>
        public StatusInfo GridStatus => StatusInfo.Ok;
        public int StoreID => 0;
        /// <summary>
        /// Enables the layout, export, print, filter and search tools only when the grid has rows,
        /// and otherwise hides the Filter and listOptions ribbon groups. The remove-filter tool is
        /// set twice, and the second setting depends only on whether any filter conditions are
        /// held, so it can be enabled on an empty grid.
        /// </summary>
        private void SetFilterNotification()
        {
            _ultraTB.Office2007UICompatibility = false;
            bool enabled = _listGrid.Rows.Count > 0;
            _ultraTB.Tools["FltAdd"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["FltDel"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridPrint"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridExport1"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridExport2"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridOpt"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridView"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridSave"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridFilt"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["GridSort"].SharedProps.Enabled = enabled;
            _ultraTB.Tools["ListFind"].SharedProps.Enabled = enabled;
            _ultraTB.Ribbon.Tabs["HOME"].Groups["Filter"].Visible = enabled;
            _ultraTB.Ribbon.Tabs["HOME"].Groups["listOptions"].Visible = enabled;
            ultraStatusPanel3.Text = _FilterDisplayText;
            _ultraTB.Tools["FltDel"].SharedProps.Enabled = _rrFilterConditionsEdit.Count > 0;
        }


        string IGridFormViewModel.SearchText
        {
            get => SearchText;
            set => SearchText = value;
        }

        string IGridFormViewModel.SearchLabel
        {
            get => SearchLabel;
            set => SearchLabel = value;
        }

        /// <summary>
        /// The basic filter string built by DelFilter from SelectedItemFilter; it is null until
        /// DelFilter first runs.
        /// </summary>
        string IGridFormWithBasicFilterViewModel.BasicFilter => _basicFilter;
        object IGridFormWithBasicFilterViewModel.Toolbar => _ultraTB;
        object IGridFormWithBasicFilterViewModel.Grid => _listGrid;

        #endregion


        /// <summary>
        /// Always returns null, so this view supplies no stored layout to the grid view manager for
        /// any index.
        /// </summary>
        protected rrListLayout GetGridLayout(int index)
        {
            return null;
        }

        protected void SettingsChanged()
        {
        }

        /// <summary>
        /// Copies each grid column's hidden state back into the report definition by position, so
        /// grid column i is written to report column i. The grid view manager calls this as
        /// OnLayoutChange. The index is used directly, so the grid must not have more columns than
        /// the definition.
        /// </summary>
        protected void RefreshLayout()
        {
            foreach (var col in _listGrid.DisplayLayout.Bands[0].Columns)
            {
                _reportDef.Columns[col.Index].ColHidden = col.Hidden;
            }
        }

        /// <summary>
        /// This overload is the sort callback given to the grid view manager; it changes nothing
        /// and reports success.
        /// </summary>
        protected bool InitSortOrder()
        {
            return true;
        }

        /// <summary>
        /// Applies the given direction to the keyed column and returns true. An empty or unknown
        /// key clears every sorted column and returns false. The indicator is assigned only when it
        /// differs from the current one.
        /// </summary>
        protected bool InitSortOrder(string key, bool ascending)
        {
            var band = _listGrid.DisplayLayout.Bands[0];
            var sortCol = !string.IsNullOrEmpty(key) && band.Columns.Exists(key) ? band.Columns[key] : null;

            if (sortCol != null)
            {
                var sortType = ascending ? SortIndicator.Ascending : SortIndicator.Descending;
                if (sortCol.SortIndicator != sortType) sortCol.SortIndicator = sortType;
                return true;
            }
            if (band.SortedColumns.Count > 0) band.SortedColumns.Clear();
            return false;
        }

        #region Search

        private string SearchText
        {
            get => _txtSearch.Text;
            set => _txtSearch.Text = value;
        }

        /// <summary>
        /// A non-empty value is wrapped in parentheses after the search caption, so "Name" shows
        /// the caption followed by " ( Name )". Null or empty shows the caption alone.
        /// </summary>
        private string SearchLabel
        {
            get => _lblSearch.Text;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = " ( " + value + " )";
                }
                _lblSearch.Text = AppResource.FRM_LIST_SEARCH2 + value;
            }
        }

        /// <summary>
        /// Clears every sorted column, group-by columns included, then sorts by the one given key
        /// in the given direction.
        /// </summary>
        void IGridFormViewModel.AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc)
        {
            try
            {
                var sortedColumns = _listGrid.DisplayLayout.Bands[0].SortedColumns;
                sortedColumns.Clear();
                sortedColumns.Add(selectedColumnKey, isSelectedColumnDesc);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Linear search by key; null when no column has that key.
        /// </summary>
        Type IGridFormViewModel.GetColumnType(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .FirstOrDefault(c => c.Key == columnKey)?.DataType;
        }

        /// <summary>
        /// Same lookup as GetColumnType; null when no column has the key.
        /// </summary>
        string IGridFormViewModel.GetColumnCaption(string columnKey)
        {
            return _listGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .FirstOrDefault(c => c.Key == columnKey)?.Header.Caption;
        }

        /// <summary>
        /// Every row whose id equals recordId is selected in turn, so with duplicates the last
        /// match ends up active. The id is converted to int and compared with Equals, so recordId
        /// must be a boxed int; a long of the same value never matches. A row without the key field
        /// reads as 0.
        /// </summary>
        void IGridFormViewModel.SelectRecordWithID(object recordId)
        {
            foreach (UltraGridRow row in _listGrid.Rows)
            {
                if (Convert.ToInt32(GetRowFieldValue(row, _manipulator.RowIdKey)).Equals(recordId))
                {
                    // Clearing the active row and selection first, then setting the active row
                    // after, leaves this row as the only selected and active row before it is
                    // scrolled into view.
                    _listGrid.ActiveRow = null;
                    _listGrid.Selected.Rows.Clear();
                    _listGrid.Selected.Rows.Add(row);
                    _listGrid.ActiveRow = row;
                    _listGrid.ActiveRowScrollRegion.ScrollRowIntoView(row);
                }
            }
        }

        /// <summary>
        /// Linear search over the row's cells by column key; returns null when no cell has that
        /// key.
        /// </summary>
        private object GetRowFieldValue(UltraGridRow row, string fieldKey)
        {
            return row.Cells.Cast<UltraGridCell>().FirstOrDefault(c => c.Column.Key == fieldKey)
                ?.Value;
        }

        #endregion

        #region Grid Events

        /// <summary>
        /// Runs when the grid lays out a data source. The first call creates the grid view manager
        /// with full record loading, group-by enabled and last-column auto-fit, then loads saved
        /// settings; later calls reuse it. OnFormShownAsync builds the manager the same way if it
        /// runs first, and only that path creates the grid context menu. Each call then reapplies
        /// column formatting and the saved layout.
        /// </summary>
        private void OnListGridInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (_gvm == null)
            {
                _formData = new FormLayoutSettings();
                _gvm = new GridViewManager(
                    new rrListDataExt(_formData)
                    {
                        RecLimitType = rrListRecLimitType.Full
                    },
                    _listGrid,
                    GetGridLayout,
                    () => InitSortOrder())
                {
                    Data =
                    {
                        DefaultSettings =
                        {
                            AutoFit = rrGridAutoFit.Last,
                            GroupBy = true
                        }
                    },
                    SearchBox = _pnlSearch,
                    OnSettingsChange = SettingsChanged,
                    OnLayoutChange = RefreshLayout
                };
                LoadSetting();
            }

            // These overrides are set before LayOutGrid runs. LayOutGrid overwrites the auto-fit
            // style set below with None, and the manager's settings calls after it can change the
            // rest again.
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;

            // Default sizing mode for Columns and Rows
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // Defining Editing Type of a DataGrid
            e.Layout.Override.AllowUpdate = DefaultableBoolean.False;

            // Defining Selecting Type of a DataGrid
            e.Layout.Override.SelectTypeRow = SelectType.Single;

            // Row selector is on
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;

            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            // Column formatting from the report definition is applied first. The manager then
            // applies the saved layout and settings, resets the view and restores grouping, so
            // saved user choices are applied after the definition's formatting. The single-band
            // view style is set last.
            LayOutGrid(e);
            _gvm.ApplyListLayout();
            _gvm.ApplyListSetting();
            _gvm.ResetView();
            _gvm.ApplyListSettingGroupBy();
            _listGrid.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
        }


        private void OnGridBeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
        }

        private void _listGrid_AfterSortChange(object sender, BandEventArgs e)
        {
        }

        //to layout grid
        protected void LayOutGrid(InitializeLayoutEventArgs e)
        {
            // Matches every grid column to a report column by field alias, then copies its format,
            // mask, visibility, width, style, alignment, caption and summary. Columns whose key
            // matches no alias get only the activation and click settings. Auto-fit is turned off
            // and rows size freely to their content.
            e.Layout.AutoFitStyle = AutoFitStyle.None;
            e.Layout.Override.RowSizing = RowSizing.AutoFree;

            _listGrid.InitializePrint += _listGrid_InitializePrint;
            _listGrid.ClickCellButton -= _listGrid_ClickCellButton;
            // Removing the handler before adding it keeps exactly one cell-button handler, even
            // though layout can run many times.
            _listGrid.ClickCellButton += _listGrid_ClickCellButton;

            // Builds a run of zeros, one for each decimal digit of the current culture; with two
            // digits this gives "00", used below as "{0:#####.00}". Aggregate needs at least one
            // element, so it throws when the culture reports zero decimal digits.
            string strSummaryDisplayFormat = Enumerable.Repeat("0", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits).Aggregate((n1, n2) => n1 + n2);

            // Summaries are cleared so that each layout pass rebuilds them from the definition
            // instead of adding more on top.
            if (e.Layout.Bands[0].Summaries.Count >= 1)
                e.Layout.Bands[0].Summaries.Clear();

            foreach (UltraGridColumn col in e.Layout.Bands[0].Columns)
            {
                col.CellActivation = Activation.ActivateOnly;
                col.CellClickAction = CellClickAction.CellSelect;

                var rep_col = _reportDef.Columns.FirstOrDefault(c => c.FieldNameAlias == col.Key);

                if (rep_col != null)
                {
                    if (rep_col.ColFormat != null)
                    {
                        // A format containing any digit, comma or period counts as numeric: it
                        // gets a fixed signed mask with two decimals, and Format is not set from
                        // it. "#,##0.00" matches; "<short date>" does not.
                        Regex rgxDouble = new Regex(@"([\d,.]+)");

                        if (rgxDouble.Match(rep_col.ColFormat).Success)
                        {
                            col.MaskInput = "-nnnn.nn";
                        }
                        else
                        {
                            // The placeholders <short date> and <long date>, in any case, become
                            // the current culture's patterns. Any other text is used as a .NET
                            // format string as it is.
                            switch ((rep_col.ColFormat ?? "").ToLower())
                            {
                                case "<short date>":
                                    col.Format = string.Format(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
                                    break;
                                case "<long date>":
                                    col.Format = string.Format(CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern);
                                    break;
                                default:
                                    col.Format = rep_col.ColFormat;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Reached only when ColFormat is null, so this clears Format.
                        col.Format = rep_col.ColFormat;
                    }

                    // Hidden if the user hid the column or if it is never displayable.
                    // Non-displayable columns are also kept out of the column chooser below, so
                    // users cannot show them again.
                    col.Hidden = rep_col.ColHidden || rep_col.ColNotDisplayable;

                    if (col.DataType == typeof(string))
                    {
                        col.CellMultiLine = DefaultableBoolean.True;
                    }

                    col.ExcludeFromColumnChooser = rep_col.ColNotDisplayable ? ExcludeFromColumnChooser.True : ExcludeFromColumnChooser.False;
                    // Stored widths are divided by 9 with integer division, so 1350 becomes 150
                    // and 100 becomes 11.
                    col.Width = rep_col.ColWidth / 9;

                    // Columns with a drill-down field name or drill-down report name show as
                    // buttons; clicks go to _listGrid_ClickCellButton.
                    col.Style = string.IsNullOrEmpty(rep_col.DrillDownFieldName) &&  string.IsNullOrEmpty(rep_col.DrillDownReportName)
                                ? ColumnStyle.Default 
                                : ColumnStyle.Button;

                    // Type styling runs after the format step and overrides it. Double columns
                    // always get currency format "C" whatever ColFormat said, and Datetime and
                    // Bool columns replace the button style set just above.
                    switch (rep_col.DataType)
                    {
                        case ColumnDataType.Double:
                            col.Format = "C";
                            col.MaskInput = FormHelper.GetWindowSetting_DisplayCurrencyNumber();
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            break;

                        case ColumnDataType.Datetime:
                            col.Style = ColumnStyle.DateTime;
                            break;

                        case ColumnDataType.Bool:
                            col.Style = ColumnStyle.CheckBox;
                            break;

                        case ColumnDataType.Int:
                        case ColumnDataType.Date:
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            break;

                        case ColumnDataType.Time:
                            col.MaskInput = FormHelper.GetWindowSetting_NumberMask(true);
                            col.CellAppearance.TextHAlign = HAlign.Right;
                            break;
                    }

                    // A format starting with % switches to percent display and drops any mask.
                    // When ColFormat is null the conditional yields null, which Convert.ToBoolean
                    // turns into false.
                    if (Convert.ToBoolean(rep_col.ColFormat?.Trim().StartsWith("%")))
                    {
                        col.Format = "P";
                        col.MaskInput = null;
                    }
                    

                    string summaryText;
                    // Only columns with a group method get a band summary; other columns get none.
                    SummaryType? summaryType = GetColumnSummaryType(rep_col, out summaryText);

                    if (summaryType.HasValue)
                    {
                        //summary columns
                        SummarySettings summarySetting = e.Layout.Bands[0].Summaries.Add(summaryType.Value, col);
                        // With "00" from above the format is {0:#####.00}, so 1234.5 shows as
                        // 1234.50 and 0.5 as .50, because # leaves no leading zero.
                        summarySetting.DisplayFormat = "{0:#####." + strSummaryDisplayFormat + "}";
                        summarySetting.Appearance.TextHAlign = HAlign.Right;
                    }

                    // Set on the layout-wide override inside the loop; the band-level setting
                    // after the loop takes precedence for this band.
                    e.Layout.Override.SummaryDisplayArea = SummaryDisplayAreas.GroupByRowsFooter;

                    // The alignment value's name is parsed: FlexAlignRightCenter gives horizontal
                    // "Right" and vertical "Center". Enum.Parse is case-sensitive here, so the
                    // captured text must match the grid's enum names exactly. A name that does not
                    // fit the pattern leaves the alignment set by type above.
                    Match oAlignMatch = Regex.Match(rep_col.Alignment.ToString(), @"flexalign(?<hAlign>center|left|right)(?<vAlign>Bottom|Top|center)", RegexOptions.IgnoreCase);

                    if (oAlignMatch.Success)
                    {
                        HAlign hAlign = (HAlign)Enum.Parse(typeof(HAlign), oAlignMatch.Groups["hAlign"].Value);
                        string sVAlign = object.Equals(oAlignMatch.Groups["vAlign"].Value, "Center") ? "Middle" : oAlignMatch.Groups["vAlign"].Value;// for Winform vertical align Middle, Windows phonee vertical align Center
                        VAlign vAlign = (VAlign)Enum.Parse(typeof(VAlign), sVAlign);

                        col.CellAppearance.TextHAlign = hAlign;
                        col.CellAppearance.TextVAlign = vAlign;
                    }

                    // A blank title keeps the caption the grid already has.
                    if (!string.IsNullOrEmpty(rep_col.Title))
                    {
                        col.Header.Caption = rep_col.Title;
                    }
                }
            }
            // Summaries appear at the top of the grid, in group-by footers and inside group-by
            // rows, drawn as cells under their columns.
            e.Layout.Bands[0].Override.SummaryDisplayArea = SummaryDisplayAreas.TopFixed | SummaryDisplayAreas.GroupByRowsFooter | SummaryDisplayAreas.InGroupByRows;
            e.Layout.Bands[0].Override.GroupBySummaryDisplayStyle = GroupBySummaryDisplayStyle.SummaryCells;
            e.Layout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
        }

        /// <summary>
        /// Maps the column's group method to a grid summary type and a short label. Any other
        /// method returns null, meaning no summary for that column.
        /// </summary>
        private SummaryType? GetColumnSummaryType(Column col, out string summaryText)
        {
            switch (col.GroupMethod)
            {
                case ColumnGroupMethod.Average:
                    summaryText = "Avg.";
                    return SummaryType.Average;

                case ColumnGroupMethod.Maximum:
                    summaryText = "Max.";
                    return SummaryType.Maximum;

                case ColumnGroupMethod.Minimum:
                    summaryText = "Min.";
                    return SummaryType.Minimum;

                case ColumnGroupMethod.Sum:
                    summaryText = "Sum";
                    return SummaryType.Sum;

                case ColumnGroupMethod.Count:
                    summaryText = "Count";
                    return SummaryType.Count;

                default:
                    summaryText = "";
                    return null;
            }
        }

        /// <summary>
        /// Looks up the clicked value on the report's connection string and opens the matching
        /// record. Empty cells do nothing, and so does a lookup that returns null. Only item,
        /// department, category and customer targets are handled, compared in lower case. Customers
        /// open only when AutoID is positive; the others open by ID.
        /// </summary>
        private void _listGrid_ClickCellButton(object sender, CellEventArgs e)
        {
            if (string.IsNullOrEmpty(Convert.ToString(e.Cell.Value)))
                return;

            var col = _reportDef.Columns.FirstOrDefault(c => c.FieldNameAlias.Equals(e.Cell.Column.Key));

            if (col != null)
            {
                // ConnectionString is read from the ReportDefinition type, not from _reportDef.
                DrillDownData drillDownData = DrillDownSelector.GetTableIdentifierByDrillDownColumnForCentral(ReportDefinition.ConnectionString, col.DrillDownFieldName, e.Cell.Value);
                
                if (drillDownData == null)
                    return;
                
                switch (drillDownData.TableName.ToLower())
                {
                    case "item": OpenCardForm(DataSourceKind.Item, "", drillDownData.ID); break;
                    case "department": OpenCardForm(DataSourceKind.Department, "", drillDownData.ID); break;
                    case "category": OpenCardForm(DataSourceKind.Category, "", drillDownData.ID); break;
                    case "customer": if (drillDownData.AutoID > 0) OpenCardForm(DataSourceKind.Customer, "", drillDownData.AutoID); break;
                }
            }
        }

        /// <summary>
        /// A GridForm is created for every target but used only for targets other than items. Items
        /// open a detail form directly after an access check. If the new form is already disposed,
        /// nothing opens.
        /// </summary>
        private void OpenCardForm(DataSourceKind dsk, string dataSourceKindSubType, int id)
        {
            var gridForm = new GridForm(dsk, dataSourceKindSubType);
            gridForm.MdiParent = null;
            
            if (!gridForm.IsDisposed)
            {
                if (dsk == DataSourceKind.Item)
                {
                    var _securityMgr = ServiceFactory.Default.Resolve<ISecurityManager>();
                    // The async access check is waited on synchronously on a thread-pool task,
                    // blocking the UI thread until it completes. Users with the SysOperatorRoleId
                    // role open items even without the right.
                    var hasAccess = Task.Run(async () => await _securityMgr.HasAccessRightsAsync(ManagerRights.Merchandising.ITEM)).GetAwaiter().GetResult();
                    
                    if (hasAccess || Global.LoggedUser.UserRoleID == SysOperatorRoleId)
                    {
                        OpenAddOrEditItemForm(id);
                    }
                    else
                    {
                        Dialog.HandleError(ResAppText.ErrorAccessDenied("Item"));
                    }
                }
                else
                {
                    gridForm.OpenByDrillDown(dsk, dataSourceKindSubType, id);
                }
            }
        }

        /// <summary>
        /// Always builds a standard-item context with no current row, so OpenAddOrEditItemForm
        /// takes the standard-item branch for every drill-down through this path.
        /// </summary>
        public ItemDetailContext GenerateDataContextForRowWithId(int RowID)
        {
            return new ItemDetailContext
            {
                CurrentRowIndex = -1,
                ID = RowID,
                ItemType = ItemType.StandardItem
            };
        }

        /// <summary>
        /// Chooses the detail form by the context's item type and shows it modally, owned by the
        /// report window so it stays on top of it.
        /// </summary>
        private async void OpenAddOrEditItemForm(int id)
        {
            var context = GenerateDataContextForRowWithId(id);

            switch (context.ItemType)
            {
                case ItemType.MatrixParent:
                    var matrixitemForm = new MatrixItemDetailForm(context);
                    matrixitemForm.Owner = _form;
                    matrixitemForm.ShowDialog();

                    break;

                case ItemType.Kit:
                case ItemType.Lot:
                    var kitLotDetailForm = new LotAndAssemblyItemDetailForm(context, context.ItemType);
                    kitLotDetailForm.Owner = _form;
                    kitLotDetailForm.ShowDialog();

                    break;

                case ItemType.MatrixChild:
                case ItemType.StandardItem:
                default:
                    using (var standardItemDetailForm = new StandardItemDetailForm(context)
                    {
                        Owner = _form
                    })
                    {
                        standardItemDetailForm.ShowDialog();
                    }

                    break;
            }
        }


        /// <summary>
        /// Print setup applies only when the summary asks for a logo and names a file. Otherwise
        /// none of the settings below are applied, including the title header and footer.
        /// </summary>
        private void _listGrid_InitializePrint(object sender, CancelablePrintEventArgs e)
        {
            if (_reportDef.Summary.DisplayLogo && !string.IsNullOrEmpty(_reportDef.Summary.LogoFileName))
            {
                // Logos are looked up in a Pictures folder under the application base directory. A
                // missing file skips the image but keeps the title and footer.
                string logoPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pictures");

                if (File.Exists(Path.Combine(logoPath, _reportDef.Summary.LogoFileName)))
                {
                    e.DefaultLogicalPageLayoutInfo.PageHeaderAppearance.Image = Image.FromFile(Path.Combine(logoPath, _reportDef.Summary.LogoFileName));
                    e.DefaultLogicalPageLayoutInfo.PageHeaderAppearance.ImageBackgroundStyle = ImageBackgroundStyle.Default;
                    e.DefaultLogicalPageLayoutInfo.PageHeaderAppearance.ImageHAlign = HAlign.Left;
                    e.DefaultLogicalPageLayoutInfo.PageHeaderAppearance.ImageVAlign = VAlign.Middle;
                }
                //Print Header
                e.DefaultLogicalPageLayoutInfo.PageHeader = _reportDef.Summary.ReportTitle;
                e.DefaultLogicalPageLayoutInfo.PageHeaderHeight = 40;
                e.DefaultLogicalPageLayoutInfo.PageHeaderAppearance.FontData.Bold = DefaultableBoolean.True;
                e.DefaultLogicalPageLayoutInfo.PageHeaderAppearance.TextHAlign = HAlign.Center;
                e.DefaultLogicalPageLayoutInfo.PageHeaderAppearance.FontData.SizeInPoints = 20;


                // The footer carries the filter text from the third status panel when there is
                // any. With filter text "Qty > 5" it reads "Page <#> |" followed by ten spaces and
                // "Filter : Qty > 5", with <#> left for the print engine to fill with the page
                // number.
                if (string.IsNullOrEmpty(Convert.ToString(ultraStatusPanel3.Text)))
                {
                    e.DefaultLogicalPageLayoutInfo.PageFooter = @"Page <#> ";
                }
                else
                {
                    e.DefaultLogicalPageLayoutInfo.PageFooter = @"Page <#> " + '|' + new string(' ', 10) + 
                                                                "Filter : " + Convert.ToString(ultraStatusPanel3.Text);
                }
                e.DefaultLogicalPageLayoutInfo.PageFooterHeight = 15;
                e.DefaultLogicalPageLayoutInfo.PageFooterAppearance.TextHAlign = HAlign.Left;
                e.DefaultLogicalPageLayoutInfo.PageFooterAppearance.FontData.Italic = DefaultableBoolean.True;
                e.DefaultLogicalPageLayoutInfo.PageFooterBorderStyle = UIElementBorderStyle.Solid;
            }
        }

        /// <summary>
        /// Runs from the form's Shown event. Sets the caption to the template file name, or to the
        /// report title when the name is blank, then runs the initial filter dialog.
        /// </summary>
        protected async Task OnFormShownAsync()
        {
            if (!string.IsNullOrWhiteSpace(_reportName))
            {
                _form.Text = _reportName;
            }
            else
            {
                _form.Text = _reportDef.Summary.ReportTitle;
            }

            if (OnLoadShowFilter())
            {
                // Passing this view model to the controller starts the data load. Data therefore
                // arrives through the GridDataSource setter only after the user confirms the
                // filters.
                await _manipulator.InitializeAsync(this);

                TableSchemaCentral tbl = new TableSchemaCentral();

                // A fresh layout settings object replaces any created during grid layout. The list
                // data built from it is used only if the manager is created here.
                _formData = new FormLayoutSettings();
                var listData = new rrListDataExt(_formData)
                {
                    RecLimitType = rrListRecLimitType.Full
                };

                // Layout may already have built the manager when data was bound; in that case the
                // context menu and settings load below are skipped.
                if (_gvm == null)
                {
                    _gvm = new GridViewManager(
                    listData,
                    _listGrid,
                    GetGridLayout,
                    () => InitSortOrder())
                    {
                        Data = { DefaultSettings =
                        {
                            AutoFit = rrGridAutoFit.Last,
                            GroupBy = true
                        }
                    },
                        SearchBox = _pnlSearch,
                        OnSettingsChange = SettingsChanged,
                        OnLayoutChange = RefreshLayout
                    };

                    GridMenuManager.CreateMenu(_ultraTB);
                    _ultraTB.SetContextMenuUltra(_listGrid, "GridMenu");

                    LoadSetting();
                }
                // Runs after the data load has started, so these appearances replace the ones set
                // in InitializeComponents.
                SetGridStyleSheet();
            }
            else
            {
                // Cancelling the first filter dialog marks the load as cancelled and closes the
                // window without loading data.
                _form.LoadingCancelled = true;
                _form.Close();
            }
        }

        #endregion

        /// <summary>
        /// Only creates the controls. The toolbar manager joins the given container, so it is
        /// disposed with it. All properties are set later in InitializeComponents.
        /// </summary>
        private void CreateComponents(ActiveReportForm form, IContainer container)
        {
            _pnlList1 = new Panel();
            _listGrid = new UltraGrid();
            _ultraSB = new UltraStatusBar();
            _pnlCommand = new Panel();
            _cmdOK = new UltraButton();
            _cmdCancel = new UltraButton();
            _frmBase_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            _ultraTB = new UltraToolbarsManager(container);
            _frmBase_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _pnlList2 = new Panel();
            _pnlList0 = new Panel();
            _pnlSearch = new Panel();
            _lblSearch = new Label();
            _txtSearch = new UltraTextEditor();
        }

        /// <summary>
        /// Stores the form, sizes it and adds the controls. Add order matters for docking: WinForms
        /// docks controls in reverse z-order, so the top dock area, added last, is placed first,
        /// and the fill panel, added first, takes whatever space remains.
        /// </summary>
        private void DefineFormParameters(ActiveReportForm form)
        {
            _form = form;
            form.AutoScaleDimensions = new SizeF(6F, 13F);
            form.ClientSize = new Size(852, 523);
            form.Controls.Add(_pnlList1);
            form.Controls.Add(_pnlList2);
            form.Controls.Add(_pnlCommand);
            form.Controls.Add(_pnlSearch);
            form.Controls.Add(_pnlList0);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Left);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Right);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Bottom);
            form.Controls.Add(_ultraSB);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Top);
            form.MinimumSize = new Size(400, 340);
            form.Name = "frmBaseList";
            form.ShowInTaskbar = false;
            // The handler is async void, so exceptions from OnFormShownAsync are raised on the UI
            // context instead of being returned to a caller.
            form.Shown += async (sender, args) =>
            {
                await OnFormShownAsync();
            };
        }

        /// <summary>
        /// Sets up the panels, grid, status bar, search box and ribbon in designer style. The first
        /// block creates the tools placed in ribbon groups. The second block creates tools with the
        /// same keys, registered in the manager's Tools collection, which carry the shared captions
        /// and images. FltAdd, FltDel, GridFilt, ListFind, FileExit and Refresh are handled in
        /// OnToolBarToolClick; other keys go to the grid menu manager.
        /// </summary>
        private void InitializeComponents(ActiveReportForm form)
        {
            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();


            RibbonTab ribbonTab1 = new RibbonTab("HOME");
            RibbonGroup ribbonGroup1 = new RibbonGroup("DATAOPT");

            ButtonTool btRecAdd = new ButtonTool("RecAdd");
            ButtonTool btRecUpdate = new ButtonTool("RecEdit");
            ButtonTool btRecCopy = new ButtonTool("RecCopy");
            ButtonTool btRecDel = new ButtonTool("RecDel");

            RibbonGroup ribbonGroup2 = new RibbonGroup("REFRESH");
            ButtonTool btRefresh = new ButtonTool("Refresh");

            RibbonGroup ribbonGroup3 = new RibbonGroup("Filter");
            ButtonTool btFltAdd = new ButtonTool("FltAdd");
            ButtonTool btFltDel = new ButtonTool("FltDel");
            ComboBoxTool cboFilter = new ComboBoxTool("cmbFilter");
            PopupMenuTool btFltSys = new PopupMenuTool("FltSys");

            RibbonGroup ribbonGroup4 = new RibbonGroup("listOptions");
            ButtonTool btPrint = new ButtonTool("GridPrint");
            ButtonTool btExcel = new ButtonTool("GridExport1");
            ButtonTool btPDF = new ButtonTool("GridExport2");
            ButtonTool btOption = new ButtonTool("GridOpt");
            ButtonTool btView = new ButtonTool("GridView");
            ButtonTool btLayoutSave = new ButtonTool("GridSave");
            ButtonTool btToggleFilter = new ButtonTool("GridFilt");
            ButtonTool btSort = new ButtonTool("GridSort");
            ButtonTool btSearch = new ButtonTool("ListFind");

            RibbonGroup ribbonGroup5 = new RibbonGroup("NAV");
            ButtonTool btFirst = new ButtonTool("PageFirst");
            ButtonTool btPrev = new ButtonTool("PagePrev");
            ButtonTool btNext = new ButtonTool("PageNext");
            ButtonTool btLast = new ButtonTool("PageLast");

            RibbonGroup ribbonGroup6 = new RibbonGroup("EXIT");
            ButtonTool btExitRT = new ButtonTool("FileExit");

            Appearance appearance15 = new Appearance();
            Appearance appearance16 = new Appearance();
            Appearance appearance17 = new Appearance();
            ButtonTool btnFileExit = new ButtonTool("FileExit");
            Appearance appearance18 = new Appearance();
            Appearance appearance19 = new Appearance();
            ButtonTool mnOption = new ButtonTool("Options");
            ButtonTool btnFltAdd = new ButtonTool("FltAdd");
            Appearance appearance20 = new Appearance();
            ButtonTool btnFltDel = new ButtonTool("FltDel");
            Appearance appearance21 = new Appearance();
            ButtonTool btnRefresh = new ButtonTool("Refresh");
            Appearance appearance22 = new Appearance();
            ButtonTool btnNew = new ButtonTool("RecAdd");
            Appearance appearance23 = new Appearance();
            Appearance appearance24 = new Appearance();
            ButtonTool btnEdit = new ButtonTool("RecEdit");
            Appearance appearance25 = new Appearance();
            Appearance appearance26 = new Appearance();
            ButtonTool btnDelete = new ButtonTool("RecDel");
            Appearance appearance27 = new Appearance();
            Appearance appearance28 = new Appearance();
            ButtonTool btnCopy = new ButtonTool("RecCopy");
            Appearance appearance29 = new Appearance();
            Appearance appearance30 = new Appearance();
            ButtonTool Btn_Settings = new ButtonTool("GridOpt");
            Appearance appearance31 = new Appearance();
            ButtonTool Btn_View = new ButtonTool("GridView");
            Appearance appearance32 = new Appearance();
            ButtonTool Btn_Memorize = new ButtonTool("GridSave");
            Appearance appearance33 = new Appearance();
            Appearance appearance48 = new Appearance();
            ButtonTool btnExcel = new ButtonTool("GridExport1");
            Appearance appearance49 = new Appearance();
            Appearance appearance50 = new Appearance();
            ButtonTool btnPdf = new ButtonTool("GridExport2");
            Appearance appearance51 = new Appearance();
            Appearance appearance52 = new Appearance();
            ButtonTool btnPrint = new ButtonTool("GridPrint");
            Appearance appearance53 = new Appearance();
            Appearance appearance54 = new Appearance();
            ButtonTool ToggleFilter = new ButtonTool("GridSort");
            Appearance appearance55 = new Appearance();
            ButtonTool ToogleFilterButton = new ButtonTool("GridFilt");
            Appearance appearance56 = new Appearance();
            ButtonTool File = new ButtonTool("File");
            ButtonTool btn_PO_Print = new ButtonTool("PO_PRINT");
            Appearance appearance57 = new Appearance();
            ButtonTool btSearch1 = new ButtonTool("ListFind");
            Appearance appearance58 = new Appearance();
            ComboBoxTool cbPopUpFltDispList = new ComboBoxTool("cmbFilter");
            ValueList valueList1 = new ValueList(0);
            PopupMenuTool FltSys = new PopupMenuTool("FltSys");
            ButtonTool PageFirst = new ButtonTool("PageFirst");
            Appearance appearance59 = new Appearance();
            ButtonTool PagePrev = new ButtonTool("PagePrev");
            ButtonTool PageNext = new ButtonTool("PageNext");
            ButtonTool PageLast = new ButtonTool("PageLast");
            EditorButton PS = new EditorButton("PS");

            // Layout and initialization are suspended for every control so the many property
            // changes take effect together at the matching ResumeLayout and EndInit calls at the
            // end.
            _pnlList1.SuspendLayout();
            ((ISupportInitialize)(_listGrid)).BeginInit();
            ((ISupportInitialize)(_ultraSB)).BeginInit();
            _pnlCommand.SuspendLayout();
            ((ISupportInitialize)(_ultraTB)).BeginInit();
            _pnlSearch.SuspendLayout();
            ((ISupportInitialize)(_txtSearch)).BeginInit();
            form.SuspendLayout();

            // _pnlList1
            _pnlList1.Controls.Add(_listGrid);
            _pnlList1.Dock = DockStyle.Fill;
            _pnlList1.Location = new Point(8, 187);
            _pnlList1.Name = "pnlList1";
            _pnlList1.Size = new Size(836, 272);
            _pnlList1.TabIndex = 2;


            // _listGrid
            _listGrid.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            _listGrid.DisplayLayout.Appearance = appearance1;
            _listGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            _listGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            _listGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            _listGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance4.BackColor = SystemColors.ControlLightLight;
            appearance4.BackColor2 = SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.VerticalBottomTop;
            appearance4.ForeColor = SystemColors.GrayText;
            _listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            _listGrid.DisplayLayout.MaxColScrollRegions = 1;
            _listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = SystemColors.Window;
            appearance5.ForeColor = SystemColors.ControlText;
            _listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = SystemColors.Highlight;
            appearance6.ForeColor = SystemColors.HighlightText;
            _listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            _listGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            _listGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            _listGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.CopyWithHeaders;
            _listGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            _listGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            _listGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance7.BackColor = SystemColors.Window;
            _listGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = Color.Silver;
            appearance8.TextTrimming = TextTrimming.EllipsisCharacter;
            _listGrid.DisplayLayout.Override.CellAppearance = appearance8;
            // Overwritten later: OnListGridInitializeLayout switches to row select, and LayOutGrid
            // gives every column cell select, before SetGridStyleSheet sets edit-and-select again.
            _listGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            _listGrid.DisplayLayout.Override.CellPadding = 0;
            _listGrid.DisplayLayout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
            _listGrid.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.SortedList;
            _listGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            appearance9.BackColor = SystemColors.Control;
            appearance9.BackColor2 = SystemColors.ControlDark;
            appearance9.BackGradientAlignment = GradientAlignment.Element;
            appearance9.BackGradientStyle = GradientStyle.VerticalBottomTop;
            appearance9.BorderColor = SystemColors.Window;
            _listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            _listGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            _listGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            _listGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = SystemColors.Window;
            appearance11.BorderColor = Color.Silver;
            _listGrid.DisplayLayout.Override.RowAppearance = appearance11;
            _listGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            _listGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
            _listGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            _listGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            // OnListGridInitializeLayout later narrows this to single-row selection.
            _listGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            appearance12.BackColor = SystemColors.ControlLight;
            _listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            _listGrid.DisplayLayout.Override.WrapHeaderText = DefaultableBoolean.True;
            _listGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            _listGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            _listGrid.DisplayLayout.TabNavigation = TabNavigation.NextControl;
            _listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            _listGrid.Location = new Point(3, 3);
            _listGrid.Name = "listGrid";
            _listGrid.Size = new Size(833, 275);
            _listGrid.TabIndex = 0;
            // Created before any dialog opens, so SetFilterNotification, ShowFilter and
            // SelectedItemFilter always have a collection to read.
            _rrFilterConditionsEdit = new rrFilterConditionsEdit();
            // Grid events are wired once here; the first InitializeLayout also builds the grid
            // view manager unless OnFormShownAsync has already done so.
            _listGrid.InitializeLayout += OnListGridInitializeLayout;
            _listGrid.BeforeSortChange += OnGridBeforeSortChange;
            _listGrid.AfterSortChange += _listGrid_AfterSortChange;



            // _ultraSB
            _ultraSB.Location = new Point(0, 503);
            _ultraSB.Name = "ultraSB";
            // Status panels: RW shows the entry count, PG is sized but gets no text in this class,
            // and FL shows the filter text and stretches to fill the rest of the bar.
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = strEntries;
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "PG";
            ultraStatusPanel2.Width = 90;
            ultraStatusPanel3.Key = "FL";
            ultraStatusPanel3.SizingMode = PanelSizingMode.Spring;
            this._ultraSB.Panels.AddRange(new UltraStatusPanel[] {
            this.ultraStatusPanel1,
            this.ultraStatusPanel2,
            this.ultraStatusPanel3});
            _ultraSB.Size = new Size(852, 20);
            _ultraSB.TabIndex = 5;


            // _pnlCommand
            _pnlCommand.Controls.Add(_cmdOK);
            _pnlCommand.Controls.Add(_cmdCancel);
            _pnlCommand.Dock = DockStyle.Bottom;
            _pnlCommand.Location = new Point(8, 471);
            _pnlCommand.Name = "pnlCommand";
            _pnlCommand.Size = new Size(836, 32);
            _pnlCommand.TabIndex = 4;
            // The OK/Cancel command panel and the two spacer panels are created hidden.
            _pnlCommand.Visible = false;


            // _cmdOK
            _cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _cmdOK.ButtonStyle = UIElementButtonStyle.WindowsVista;
            _cmdOK.Location = new Point(676, 4);
            _cmdOK.Name = "cmdOK";
            _cmdOK.Size = new Size(75, 23);
            _cmdOK.TabIndex = 0;
            _cmdOK.Text = AppResource.BTN_OK;

            // _cmdCancel
            _cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _cmdCancel.ButtonStyle = UIElementButtonStyle.WindowsVista;
            _cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _cmdCancel.Location = new Point(760, 4);
            _cmdCancel.Name = "cmdCancel";
            _cmdCancel.Size = new Size(72, 23);
            _cmdCancel.TabIndex = 1;
            _cmdCancel.Text = AppResource.BTN_CANCEL;


            // _frmBase_Toolbars_Dock_Area_Left
            _frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _frmBase_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Left.Location = new Point(0, 151);
            _frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            _frmBase_Toolbars_Dock_Area_Left.Size = new Size(8, 352);
            _frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = _ultraTB;


            // _ultraTB
            _ultraTB.DesignerFlags = 1;
            _ultraTB.DockWithinContainer = form;
            _ultraTB.DockWithinContainerBaseType = typeof(GridForm); 
            _ultraTB.Office2007UICompatibility = false;
            appearance13.Image = "SelneRia_Large 32.ico";
            _ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance13;
            appearance14.Image = "SelneRia_Large 32.ico";
            _ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance14;
            ribbonTab1.Caption = AppResource.LBL_HOME;

            ribbonGroup1.Caption = AppResource.LBL_DATA_OPT;

            btRecAdd.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btRecUpdate.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btRecCopy.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btRecDel.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            ribbonGroup1.Tools.AddRange(new ToolBase[] {
            btRecAdd,
            btRecUpdate,
            btRecCopy,
            btRecDel});
            ribbonGroup2.Caption = "";

            btRefresh.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            ribbonGroup2.Tools.AddRange(new ToolBase[] {
            btRefresh});
            ribbonGroup3.Caption = AppResource.LBL_FILTER;

            btFltAdd.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btFltDel.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new ToolBase[] {
            btFltAdd,
            btFltDel,
            cboFilter,
            btFltSys});
            ribbonGroup4.Caption = AppResource.LBL_LIST_OPTIONS;

            btPrint.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            // IsFirstInGroup starts a new section of the list-options group before the Excel
            // export tool and again before the options tool.
            btExcel.InstanceProps.IsFirstInGroup = true;
            btExcel.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large; 
            btPDF.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btOption.InstanceProps.IsFirstInGroup = true;
            btOption.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            ribbonGroup4.Tools.AddRange(new ToolBase[] {
            btPrint,
            btExcel,
            btPDF,
            btOption,
            btView,
            btLayoutSave,
            btToggleFilter,
            btSort,
            btSearch});
            ribbonGroup5.Caption = "";

            btFirst.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btPrev.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btNext.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            btLast.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new ToolBase[] {
            btFirst,
            btPrev,
            btNext,
            btLast});
            // The navigation group is built with its four buttons but hidden.
            ribbonGroup5.Visible = false;
            ribbonGroup6.Caption = "";

            btExitRT.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            ribbonGroup6.Tools.AddRange(new ToolBase[] {
            btExitRT});
            ribbonTab1.Groups.AddRange(new RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3,
            ribbonGroup4,
            ribbonGroup5,
            ribbonGroup6});
            appearance15.BackColor = SystemColors.GradientActiveCaption;
            ribbonTab1.GroupSettings.CaptionAppearance = appearance15;
            _ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] {
            ribbonTab1});
            _ultraTB.Ribbon.Visible = true;

            _ultraTB.ShowFullMenusDelay = 500;
            _ultraTB.Style = ToolbarStyle.Office2007;
            appearance16.Image = Resources.exit_10_48;
            btnFileExit.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = Resources.exit_10_24;
            btnFileExit.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            btnFileExit.SharedPropsInternal.Caption = AppResource.CMD_CLOSE;
            btnFileExit.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            mnOption.SharedPropsInternal.Caption = AppResource.LBL_OPTIONS;
            mnOption.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            appearance18.Image = Resources.appearance18_Image;
            btnFltAdd.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            btnFltAdd.SharedPropsInternal.Caption = "Add";
            btnFltAdd.SharedPropsInternal.Category = "Filter";
            appearance19.Image = Resources.appearance19_Image;
            btnFltDel.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            btnFltDel.SharedPropsInternal.Caption = "Remove";
            appearance20.Image = Resources.appearance20_Image;
            btnRefresh.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            btnRefresh.SharedPropsInternal.Caption = AppResource.LBL_REFRESH;
            appearance21.Image = Resources.appearance21_Image;
            btnNew.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = Resources.appearance22_Image;
            btnNew.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            btnNew.SharedPropsInternal.Caption = AppResource.LBL_NEW;
            // Add, edit, delete and copy start disabled. SetFilterNotification does not touch
            // them, so they stay disabled in this window.
            btnNew.SharedPropsInternal.Enabled = false;
            appearance23.Image = Resources.appearance23_Image;
            btnEdit.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = Resources.appearance24_Image;
            btnEdit.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            btnEdit.SharedPropsInternal.Caption = AppResource.ATN_Edit;
            btnEdit.SharedPropsInternal.Enabled = false;
            appearance25.Image = Resources.appearance25_Image;
            btnDelete.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = Resources.appearance26_Image;
            btnDelete.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            btnDelete.SharedPropsInternal.Caption = "Delete";
            btnDelete.SharedPropsInternal.Enabled = false;
            appearance27.Image = Resources.appearance27_Image;
            btnCopy.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = Resources.appearance28_Image;
            btnCopy.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            btnCopy.SharedPropsInternal.Caption = "Copy";
            btnCopy.SharedPropsInternal.Enabled = false;
            appearance29.Image = Resources.appearance29_Image;
            Btn_Settings.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            Btn_Settings.SharedPropsInternal.Caption = AppResource.FRM_LISTSET;
            appearance30.Image = Resources.appearance30_Image;
            Btn_View.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            Btn_View.SharedPropsInternal.Caption = AppResource.FRM_LISTVIEW;
            appearance31.Image = Resources.appearance31_Image;
            Btn_Memorize.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            Btn_Memorize.SharedPropsInternal.Caption = AppResource.LBL_MEMORIZE;
            appearance32.Image = Resources.appearance32_Image;
            btnExcel.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = Resources.appearance33_Image;
            btnExcel.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            btnExcel.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_EXCEL;
            appearance48.Image = Resources.appearance34_Image;
            btnPdf.SharedPropsInternal.AppearancesLarge.Appearance = appearance48;
            appearance49.Image = Resources.appearance35_Image;
            btnPdf.SharedPropsInternal.AppearancesSmall.Appearance = appearance49;
            btnPdf.SharedPropsInternal.Caption = AppResource.LBL_EXPORT_TO_PDF;
            appearance50.Image = Resources.appearance36_Image;
            btnPrint.SharedPropsInternal.AppearancesLarge.Appearance = appearance50;
            appearance51.Image = Resources.appearance37_Image;
            btnPrint.SharedPropsInternal.AppearancesSmall.Appearance = appearance51;
            btnPrint.SharedPropsInternal.Caption = AppResource.ATN_Print;
            appearance52.Image = Resources.appearance38_Image;
            ToggleFilter.SharedPropsInternal.AppearancesSmall.Appearance = appearance52;
            // Key GridSort gets the reset-view caption. Key GridFilt gets the refresh-filters
            // caption and runs RefreshFilters when clicked.
            ToggleFilter.SharedPropsInternal.Caption = AppResource.LBL_RESET_VIEW;
            appearance53.Image = Resources.appearance39_Image;
            ToogleFilterButton.SharedPropsInternal.AppearancesSmall.Appearance = appearance53;
            ToogleFilterButton.SharedPropsInternal.Caption = AppResource.LBL_REFRESH + " " + AppResource.LBL_FILTERS;
            File.SharedPropsInternal.Caption = "File";
            File.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;
            File.SharedPropsInternal.Visible = false;
            appearance54.Image = Resources.appearance40_Image;
            btn_PO_Print.SharedPropsInternal.AppearancesLarge.Appearance = appearance54;
            btn_PO_Print.SharedPropsInternal.Caption = AppResource.ATN_Print;
            appearance55.Image = Resources.appearance41_Image;
            btSearch1.SharedPropsInternal.AppearancesSmall.Appearance = appearance55;
            btSearch1.SharedPropsInternal.Caption = AppResource.FRM_LIST_SEARCH2;
            // The filter combo and the FltSys popup are registered with the manager but hidden.
            cbPopUpFltDispList.SharedPropsInternal.Visible = false;
            cbPopUpFltDispList.ValueList = valueList1;
            FltSys.SharedPropsInternal.Caption = "FltSys";
            FltSys.SharedPropsInternal.Visible = false;
            appearance56.Image = Resources.FIRST_2_24;
            PageFirst.SharedPropsInternal.AppearancesLarge.Appearance = appearance56;
            PageFirst.SharedPropsInternal.Caption = "First";
            appearance57.Image = Resources.PREVIOUS_5_24;
            PagePrev.SharedPropsInternal.AppearancesSmall.Appearance = appearance57;
            PagePrev.SharedPropsInternal.Caption = "Prev";
            appearance58.Image = Resources.NEXT_2_24;
            PageNext.SharedPropsInternal.AppearancesSmall.Appearance = appearance58;
            PageNext.SharedPropsInternal.Caption = "Next";
            appearance59.Image = Resources.LAST_3_24;
            PageLast.SharedPropsInternal.AppearancesSmall.Appearance = appearance59;
            PageLast.SharedPropsInternal.Caption = "PageLast";
            _ultraTB.Tools.AddRange(new ToolBase[] {
            btnFileExit,
            mnOption,
            btnFltAdd,
            btnFltDel,
            btnRefresh,
            btnNew,
            btnEdit,
            btnDelete,
            btnCopy,
            Btn_Settings,
            Btn_View,
            Btn_Memorize,
            btnExcel,
            btnPdf,
            btnPrint,
            ToggleFilter,
            ToogleFilterButton,
            File,
            btn_PO_Print,
            btSearch1,
            cbPopUpFltDispList,
            FltSys,
            PageFirst,
            PagePrev,
            PageNext,
            PageLast});
            // All toolbar clicks, including the Memorize button added in Initialize, go through
            // one handler that switches on the tool key.
            _ultraTB.ToolClick += OnToolBarToolClick;


            // _frmBase_Toolbars_Dock_Area_Right
            _frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _frmBase_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Right.Location = new Point(844, 151);
            _frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            _frmBase_Toolbars_Dock_Area_Right.Size = new Size(8, 352);
            _frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = _ultraTB;


            // _frmBase_Toolbars_Dock_Area_Top
            _frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _frmBase_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            _frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            _frmBase_Toolbars_Dock_Area_Top.Size = new Size(852, 151);
            _frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = _ultraTB;


            // _frmBase_Toolbars_Dock_Area_Bottom
            _frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _frmBase_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Bottom.Location = new Point(0, 503);
            _frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            _frmBase_Toolbars_Dock_Area_Bottom.Size = new Size(852, 0);
            _frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = _ultraTB;


            // _pnlList2
            _pnlList2.Dock = DockStyle.Bottom;
            _pnlList2.Location = new Point(8, 459);
            _pnlList2.Name = "pnlList2";
            _pnlList2.Size = new Size(836, 12);
            _pnlList2.TabIndex = 3;
            _pnlList2.Visible = false;


            // _pnlList0
            _pnlList0.Dock = DockStyle.Top;
            _pnlList0.Location = new Point(8, 151);
            _pnlList0.Name = "pnlList0";
            _pnlList0.Size = new Size(836, 12);
            _pnlList0.TabIndex = 0;
            _pnlList0.Visible = false;


            // _pnlSearch
            _pnlSearch.Controls.Add(_lblSearch);
            _pnlSearch.Controls.Add(_txtSearch);
            _pnlSearch.Dock = DockStyle.Top;
            _pnlSearch.Location = new Point(8, 163);
            _pnlSearch.Name = "pnlSearch";
            _pnlSearch.Size = new Size(836, 24);
            _pnlSearch.TabIndex = 1;


            // _lblSearch
            _lblSearch.Location = new Point(4, 7);
            _lblSearch.Name = "lblSearch";
            _lblSearch.Size = new Size(162, 13);
            _lblSearch.TabIndex = 0;
            _lblSearch.Text = "&Find:";


            // _txtSearch
            _txtSearch.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            PS.Key = "PS";
            PS.Visible = false;
            _txtSearch.ButtonsRight.Add(PS);
            _txtSearch.Location = new Point(172, 3);
            _txtSearch.Name = "txtSearch";
            _txtSearch.Size = new Size(656, 21);
            _txtSearch.TabIndex = 1;
            // Each text change is forwarded to the controller, which carries out the search.
            _txtSearch.ValueChanged += OnSearchValueChanged;

            _pnlList1.ResumeLayout(false);
            ((ISupportInitialize)(_listGrid)).EndInit();
            ((ISupportInitialize)(_ultraSB)).EndInit();
            _pnlCommand.ResumeLayout(false);
            ((ISupportInitialize)(_ultraTB)).EndInit();
            _pnlSearch.ResumeLayout(false);
            _pnlSearch.PerformLayout();
            ((ISupportInitialize)(_txtSearch)).EndInit();
            form.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the grid's look after data load starts: white background, bold gradient Arial
        /// headers and matching row selectors, multi-column header sorting and immediate scrolling.
        /// The selected-row appearance and the default selection colours are set to Color.Empty.
        /// </summary>
        private void SetGridStyleSheet()
        {

            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();

            appearance1.BackColor = Color.White;
            _listGrid.DisplayLayout.Appearance = appearance1;

            _listGrid.DisplayLayout.MaxColScrollRegions = 1;
            _listGrid.DisplayLayout.MaxRowScrollRegions = 1;

            appearance2.BackColor = Color.Transparent;
            _listGrid.DisplayLayout.Override.CardAreaAppearance = appearance2;
            _listGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;


            appearance3.BackColor = Color.FromArgb(168, 167, 191);
            appearance3.BackColor2 = Color.FromArgb(112, 111, 145);
            appearance3.BackGradientStyle = GradientStyle.Vertical;
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.Name = "Arial";
            appearance3.FontData.SizeInPoints = 10;
            appearance3.ForeColor = Color.White;
            appearance3.ThemedElementAlpha = Alpha.Transparent;
            _listGrid.DisplayLayout.Override.HeaderAppearance = appearance3;
            _listGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;

            appearance4.BackColor = Color.FromArgb(168, 167, 191);
            appearance4.BackColor2 = Color.FromArgb(112, 111, 145);
            appearance4.BackGradientStyle = GradientStyle.Vertical;
            _listGrid.DisplayLayout.Override.RowSelectorAppearance = appearance4;

            appearance5.BackColor = Color.Empty;
            appearance5.BackColor2 = Color.Empty;
            appearance5.BackGradientStyle = GradientStyle.Vertical;
            _listGrid.DisplayLayout.Override.SelectedRowAppearance = appearance5;

            _listGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            _listGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            _listGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            _listGrid.DisplayLayout.DefaultSelectedBackColor = Color.Empty;
            _listGrid.DisplayLayout.DefaultSelectedForeColor = Color.Empty;

        }

        #region Tool Clicks

        /// <summary>
        /// The handler is async void, so an awaited refresh finishes after control has returned to
        /// the message loop. Keys not handled here fall through to the grid menu manager, for
        /// example GridPrint, GridExport1, GridOpt or GridSave.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "FileExit":
                    _form.GetTopMostForm()?.Close();
                    break;

                case "Refresh":
                    await _manipulator.RefreshDataAsync();
                    break;

                case "GridFilt":
                    RefreshFilters();
                    break;

                case "FltAdd":
                    await SetFilter(false);
                    break;

                case "FltDel":
                    DelFilter();
                    break;

                case "ListFind":
                    GridSearch();
                    break;
                case "FN_MEMORIZE":
                    MemorizeReport();
                    break;

                default:
                    var centralCon = _centralConfig.Config;
                    // The address parts are joined with commas in a fixed order, so an empty part
                    // still leaves its separators, as in "A, B, , D, E".
                    string addressStr = string.Format("{0}, {1}, {2}, {3}, {4}", centralCon.HQAddress1, centralCon.HQCity, centralCon.HQState, centralCon.HQZip, centralCon.HQCountry);
                    // The filter text, upper-cased HQ name, address and report title are written
                    // into the grid data just before each menu action, so the action sees current
                    // values. The logo is set to empty.
                    _gvm.Data.FilterStr = _FilterDisplayText;
                    _gvm.Data.StoreName = centralCon.HQName.ToUpper();
                    _gvm.Data.StoreAddress = addressStr;
                    _gvm.Data.StoreLogo = "";
                    _listGrid.AccessibleDescription = _reportDef.Summary.ReportTitle;
                    GridMenuManager.ToolbarClicked(_gvm, e);
                    break;
            }
        }
        //save as new report 
        private void MemorizeReport()
        {
            // Saves the current view as a new report. It turns the confirmed filter conditions
            // back into stored filters, asks for a file name, collects grouping and sort keys from
            // the grid, and saves the grid layout under the report name; the template file is
            // written only if that save succeeds.
            List<Filter> filters = new List<Filter>();
            // Date and DateTime values are saved as short date strings in the current culture, so
            // any time part is dropped. Other values, and dates that do not parse, are saved in
            // their string form; null becomes an empty string.
            Func<rrTableColumnType, object, string> getFilterValue = (rrTableColumnType type, object value) =>
                   (type == rrTableColumnType.Date || type == rrTableColumnType.DateTime)
                        ? (DateTime.TryParse(Convert.ToString(value), out DateTime date)
                            ? date.ToShortDateString()
                            : Convert.ToString(value))
                        : Convert.ToString(value);

            foreach (var fltr in _rrFilterConditionsEdit)
            {
                // The upper limit always comes from Value2. When the first value is DBNull the
                // lower limit also comes from Value2, which mirrors how OnLoadShowFilter fills the
                // upper value for SubType 1 lists.
                filters.Add(new Filter
                {
                    FieldName = fltr.Column.Name,
                    FilterConnector = (fltr.LogicalOr ? FilterConnectorEnum.Or : FilterConnectorEnum.And),
                    FilterHiLimit = getFilterValue(fltr.Column.Type, fltr.Value2),
                    FilterLoLimit = (fltr.Value == DBNull.Value ? getFilterValue(fltr.Column.Type, fltr.Value2) : getFilterValue(fltr.Column.Type, fltr.Value)),
                    FilterNegated = fltr.LogicalNot,
                    FilterOperator = GetFilterOperator(fltr.Operator)
                });

                // When both limits are real DateTime values, a pair equal to one of the named
                // ranges is rewritten as range tokens. For example, today's start and end become
                // <Today> and <Today>, so the memorized report stays relative to the day it is
                // run.
                if (fltr.Value?.GetType() == typeof(DateTime) && fltr.Value2?.GetType() == typeof(DateTime) &&
                    fltr.Value != DBNull.Value && fltr.Value2 != DBNull.Value)
                {
                    SetDateTimeFieldValue(filters[filters.Count - 1], (DateTime)fltr.Value, (DateTime)fltr.Value2);
                }
            }

            // Falls back to an ActiveReports folder under the application base directory when the
            // setting is null, then uses its Memorized subfolder.
            string reportSavePath = Path.Combine(_settings.ActiveReports ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports"), "Memorized");
            string tempFileName = string.Empty;
            using (var SFD = new SaveFileDialog())
            {
                SFD.InitialDirectory = reportSavePath;
                SFD.Filter = "qrp Files|*.qrp";
                bool inc = true;
                dynamic i = null;
                // Finds the first free name: "Memorized-<title>" first, then with " 1", " 2" and
                // so on, until no matching .qrp exists. If "Memorized-Sales.qrp" and
                // "Memorized-Sales 1.qrp" exist, the suggestion is "Memorized-Sales 2". Without a
                // number the formatted name ends in a space, which Trim removes before the check.
                tempFileName = Path.Combine(reportSavePath, "Memorized-" + _manipulator.Title);
                while (inc)
                {
                    tempFileName = string.Format(Path.Combine(reportSavePath, "Memorized-" + _manipulator.Title) + " {0}", Convert.ToString(i ?? string.Empty));
                    inc = File.Exists((Path.ChangeExtension(tempFileName.Trim(), "qrp")));
                    if (inc)
                    {
                        i = i == null ? 1 : ++i;
                    }
                }
                SFD.FileName = Path.GetFileNameWithoutExtension(tempFileName.Trim());

                // Cancelling the save dialog ends the method before any layout or file is written.
                if (SFD.ShowDialog(_form) != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                tempFileName = SFD.FileName;
            }

            List<string> groupingKeys = new List<string>();
            List<KeyValuePair<string, string>> sortKeys = new List<KeyValuePair<string, string>>();
            // The grid's sorted columns include its group-by columns, so these are recorded in
            // both lists, in the grid's order, with ASC or DESC from their indicators.
            foreach (UltraGridColumn sortedCol in _listGrid.DisplayLayout.Bands[0].SortedColumns)
            {
                if (sortedCol.IsGroupByColumn) { groupingKeys.Add(sortedCol.Key); }
                sortKeys.Add(new KeyValuePair<string, string>(sortedCol.Key, sortedCol.SortIndicator == SortIndicator.Descending ? "DESC" : "ASC"));
            }

            var layout = new rrListLayoutExt(_listGrid.DisplayLayout, true);
            string reportName = Path.GetFileNameWithoutExtension(tempFileName.Trim());
            //Memorised report value to be saved to ListLayout table.
            if (_gvm.Data.SaveMemorizeLayout(reportName, layout.GetData()))
            {
                // Written only after the layout save returns true, under the same report name.
                ReportBuilder.MemorizeReport(tempFileName, filters, groupingKeys, sortKeys, reportName);
            }
        }

        /// <summary>
        /// Reverse of GetFilterComparisonOperator. Both Between and Range map to From, and every
        /// unlisted operator maps to Default.
        /// </summary>
        private FilterOperator GetFilterOperator(rrFilterComparisionOperator filterOp)
        {
            switch (filterOp)
            {
                case rrFilterComparisionOperator.Contains: return FilterOperator.Contains;
                case rrFilterComparisionOperator.DoNotContains: return FilterOperator.DoesNotContain;
                case rrFilterComparisionOperator.BeginsWith: return FilterOperator.BeginsWith;
                case rrFilterComparisionOperator.EndsWith: return FilterOperator.EndsWith;
                case rrFilterComparisionOperator.IsExactly: return FilterOperator.IsExactly;
                case rrFilterComparisionOperator.Between:
                case rrFilterComparisionOperator.Range: return FilterOperator.From;
                case rrFilterComparisionOperator.Greater: return FilterOperator.Greater;
                case rrFilterComparisionOperator.Less: return FilterOperator.Less;
                default: return FilterOperator.Default;
            }
        }
        #endregion

        #region Grid Functions

        private void OnSearchValueChanged(object sender, EventArgs e)
        {
            _manipulator.OnSearchValueChanged();
        }

        /// <summary>
        /// Re-evaluates the grid's own filter row; it does not reload data.
        /// </summary>
        public void RefreshFilters()
        {
            _listGrid.DisplayLayout.RefreshFilters();
        }

        /// <summary>
        /// Opens the filter dialog and reloads data when the user confirms. Returns false only when
        /// the dialog is cancelled while the form is loading; a cancel from the toolbar still
        /// returns true and keeps the current data.
        /// </summary>
        public async Task<bool> SetFilter(bool isLoadingForm)
        {
            if (ShowFilter())
            {
                await _manipulator.RefreshDataAsync();
            }
            else if (isLoadingForm)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Seeds the dialog with the view's table and current filters. On OK the dialog's
        /// conditions become the held set, are copied into the view, and the display text is saved,
        /// but data is not reloaded here. On cancel it returns false.
        /// </summary>
        public bool ShowFilter()
        {
            var parameterForPopUpDetailContext = new PopUpDetailContext
            {
                DataSource = _dataSourceKind

            };
            parameterForPopUpDetailContext.rrtable = _listView.Table;
            // The copy into the held set runs before the dialog opens, so the held set takes the
            // view's filters even if the user then cancels.
            _rrFilterConditionsEdit.Copy(_listView.Filters);
            using (var flt = new ItemFilter(parameterForPopUpDetailContext))
            {
                flt._filters = _rrFilterConditionsEdit;
                if (flt.ShowDialog() == DialogResult.OK)
                {
                    _rrFilterConditionsEdit = flt._filters;
                    _listView.CopyFilters(flt._filters.GetFilters());
                    _FilterDisplayText = flt.FilterDispText;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a SQL-like condition string from the held conditions. Exact, negated and default
        /// comparisons on the listed types come from the formatter alone; other date and datetime
        /// comparisons wrap the column in Convert(Date, ..., 103); everything else is written as
        /// "name operator value". Returns an empty string when there are no conditions.
        /// </summary>
        public string SelectedItemFilter
        {
            get
            {
                int i = 0;
                StringBuilder s = new StringBuilder();

                if (_rrFilterConditionsEdit != null)
                {
                    foreach (var c in _rrFilterConditionsEdit)
                    {
                        // The connector goes before every condition except the first. It depends
                        // on whether the condition's name contains "AND", not on its LogicalOr
                        // flag.
                        if (i > 0) s.AppendFormat(" {0} ", c.Name.Contains("AND") ? "AND" : "OR");

                        if ((c.Column.Type == rrTableColumnType.Text && c.Operator == rrFilterComparisionOperator.IsExactly) ||
                            (c.Column.Type == rrTableColumnType.Text && c.Operator == rrFilterComparisionOperator.DoNotContains) ||
                            (c.Column.Type == rrTableColumnType.Date && c.Operator == rrFilterComparisionOperator.IsExactly) ||
                            (c.Column.Type == rrTableColumnType.DateTime && c.Operator == rrFilterComparisionOperator.IsExactly) ||
                            (c.Column.Type == rrTableColumnType.DateTime && c.Operator == rrFilterComparisionOperator.DoNotContains) ||
                            (c.Column.Type == rrTableColumnType.Date && c.Operator == rrFilterComparisionOperator.Default) ||
                            (c.Column.Type == rrTableColumnType.Date && c.Operator == rrFilterComparisionOperator.DoNotContains) ||
                            (c.Column.Type == rrTableColumnType.Double && (c.Operator == rrFilterComparisionOperator.DoNotContains || c.Operator == rrFilterComparisionOperator.IsExactly)) ||
                            (c.Column.Type == rrTableColumnType.Int && (c.Operator == rrFilterComparisionOperator.DoNotContains || c.Operator == rrFilterComparisionOperator.IsExactly))
                        )
                        {
                            s.AppendFormat("{0}", rrCFilterCommon.FormatValue(c.Operator, c.Column, c.Value, c.Value2, false, null));
                        }
                        else if (c.Column.Type == rrTableColumnType.Date | c.Column.Type == rrTableColumnType.DateTime)
                        {
                            s.AppendFormat("Convert(Date, {0},103) {1} {2} ", c.Column.Name, rrFilterCommon.Operator(c.Operator), rrCFilterCommon.FormatValue(c.Operator, c.Column, c.Value, c.Value2, false, null));
                        }
                        else
                        {
                            s.AppendFormat("{0} {1} {2}", c.Column.Name, rrFilterCommon.Operator(c.Operator), rrCFilterCommon.FormatValue(c.Operator, c.Column, c.Value, c.Value2, false, null));
                        }
                        i++;
                    }
                }

                return s.ToString();
            }
        }

        /// <summary>
        /// Clears filters from both the view and the held set, rebuilds the basic filter (empty,
        /// since the set is now empty), hands it to the controller and starts a refresh. The
        /// refresh task is not awaited, so this returns before the data reloads.
        /// </summary>
        private void DelFilter()
        {
            _listView.ClearFilters();
            _rrFilterConditionsEdit.Clear();
            _manipulator.BaseBasicFilter = _basicFilter = SelectedItemFilter;
            _FilterDisplayText = "";
            ultraStatusPanel3.Text = "";
            _manipulator.RefreshDataAsync();
        }

        /// <summary>
        /// Reuses one search window bound to the grid and brings it forward if it is already open.
        /// If creating or showing it throws, the window is disposed and cleared so the next call
        /// starts fresh, and the exception is rethrown.
        /// </summary>
        private void GridSearch()
        {
            try
            {
                if (_formSearch == null)
                {
                    _formSearch = new frmSearch();
                    _formSearch.InitGrid(_listGrid);
                }

                if (_formSearch.Visible) { _formSearch.Activate(); }
                else { _formSearch.Show(); }
            }
            catch (Exception)
            {
                if (_formSearch != null)
                {
                    _formSearch.Dispose();
                    _formSearch = null;
                }
                throw;
            }
        }

        /// <summary>
        /// Loads saved list settings keyed by the report title, then copies their record limit to
        /// the filter view when the view exists.
        /// </summary>
        protected void LoadSetting()
        {
            string FilterReportCaption = _reportDef.Summary.ReportTitle;
            _gvm.Data.Load(FilterReportCaption);
            if (_listView != null)
                _listView.MaxRecords = _gvm.Data.MaxRecords;
        }

        #endregion



        /// <summary>
        /// Returns the active row's cells keyed by column key, or null when there is no active row
        /// or the active row is the filter row.
        /// </summary>
        public IDictionary<string, object> GetSelectedRow()
        {
            return GetDataByRow(_listGrid.ActiveRow);
        }

        private static IDictionary<string, object> GetDataByRow(UltraGridRow row)
        {
            if (row != null)
            {
                if (!row.IsFilterRow)
                {
                    return row?.Cells?.Cast<UltraGridCell>().ToDictionary(c => c.Column.Key, c => c.Value);
                }
            }

            return null;
        }


        /// <summary>
        /// True only when the field name equals its own drill-down field name, ignoring case, and
        /// is Item.SubDescription1, 2 or 3. SetContext uses this to decide whether the
        /// sub-description lists are fetched.
        /// </summary>
        private bool IsOptionTypeSubDescriptionColumn(Column col)
        {
            if (col.FieldName.Equals(col.DrillDownFieldName, StringComparison.OrdinalIgnoreCase))
            {
                if ((col.FieldName.Equals("Item.SubDescription1", StringComparison.OrdinalIgnoreCase) ||
                     col.FieldName.Equals("Item.SubDescription2", StringComparison.OrdinalIgnoreCase) ||
                     col.FieldName.Equals("Item.SubDescription3", StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds an inline list from the distinct cached values for sub-description 1, 2 or 3:
        /// values "S", "M", "S" give "S:S;M:M", with no trailing semicolon. Returns empty when
        /// nothing is cached or the field is another one. The cache must contain the matching key,
        /// or the lookup throws.
        /// </summary>
        private string GetSubDescriptionColumnParam(Column column)
        {
            if (_subDescriptionsDictionary == null || _subDescriptionsDictionary.Count == 0)
                return "";
            string subDescriptions = "";
            switch (column.FieldName.ToLower())
            {

                case "item.subdescription1":
                    subDescriptions = string.Join(";", _subDescriptionsDictionary[1].Distinct().Select(d => d + ":" + d));
                    break;
                case "item.subdescription2":
                    subDescriptions = string.Join(";", _subDescriptionsDictionary[2].Distinct().Select(d => d + ":" + d));
                    break;
                case "item.subdescription3":
                    subDescriptions = string.Join(";", _subDescriptionsDictionary[3].Distinct().Select(d => d + ":" + d));
                    break;
                default:
                    return "";
            }

            return subDescriptions;
        }


        private void SetDateTimeFieldValue(Filter filter, DateTime from, DateTime to)
        {
            // Formats the pair as "from;to" and looks for a named range with exactly that text.
            // When none matches, FirstOrDefault returns a default pair whose key is null, which
            // the check below catches, and the filter keeps its literal short-date limits.
            var dtKey = _datetimeRangeDictionary.FirstOrDefault(x => x.Value == $"{from};{to}");

            if (!string.IsNullOrWhiteSpace(dtKey.Key))
            {
                // Each range name becomes the start and end tokens that the report definition
                // reads back. Ranges that end today, such as LastWeekToDate, pair their start
                // token with <Today>.
                switch (dtKey.Key)
                {
                    case "Today":
                        filter.FilterLoLimit = "<Today>";
                        filter.FilterHiLimit = "<Today>";
                        break;

                    case "Yesterday":
                        filter.FilterLoLimit = "<Yesterday>";
                        filter.FilterHiLimit = "<Yesterday>";
                        break;

                    case "ThisWeek":
                        filter.FilterLoLimit = "<WeekStart>";
                        filter.FilterHiLimit = "<WeekEnd>";
                        break;

                    case "LastWeek":
                        filter.FilterLoLimit = "<LastWeekStart>";
                        filter.FilterHiLimit = "<LastWeekEnd>";
                        break;

                    case "LastWeekToDate":
                        filter.FilterLoLimit = "<LastWeekStart>";
                        filter.FilterHiLimit = "<Today>";
                        break;

                    case "ThisMonth":
                        filter.FilterLoLimit = "<MonthStart>";
                        filter.FilterHiLimit = "<MonthEnd>";
                        break;

                    case "LastMonth":
                        filter.FilterLoLimit = "<LastMonthStart>";
                        filter.FilterHiLimit = "<LastMonthEnd>";
                        break;

                    case "LastMonthToDate":
                        filter.FilterLoLimit = "<LastMonthStart>";
                        filter.FilterHiLimit = "<Today>";
                        break;

                    case "ThisYear":
                        filter.FilterLoLimit = "<YearStart>";
                        filter.FilterHiLimit = "<YearEnd>";
                        break;

                    case "LastYear":
                        filter.FilterLoLimit = "<LastYearStart>";
                        filter.FilterHiLimit = "<LastYearEnd>";
                        break;

                    case "LastYearToDate":
                        filter.FilterLoLimit = "<LastYearStart>";
                        filter.FilterHiLimit = "<Today>";
                        break;
                    default: break;
                }
            }
        }

        #region Fields

        /// <summary>
        /// Compared with the logged-in user's role in OpenCardForm; a match opens items without
        /// checking the item access right.
        /// </summary>
        private const int SysOperatorRoleId = -91933321;
        /// <summary>
        /// Filter view over Table1. OnLoadShowFilter creates it, and the filter dialog,
        /// LoadSetting, DelFilter and the table view accessor use it.
        /// </summary>
        protected rrTableView _listView;
        /// <summary>
        /// Definition loaded in SetContext. LayOutGrid and RefreshLayout write column settings back
        /// into it as the grid changes.
        /// </summary>
        private ReportDefinition _reportDef;
        private string _reportName;
        private string _basicFilter;
        /// <summary>
        /// Given to the filter dialog context; fixed to ActiveReport, the same value DataSourceKind
        /// returns.
        /// </summary>
        private DataSourceKind _dataSourceKind = DataSourceKind.ActiveReport;


        #endregion



        private Panel _pnlList1;
        private Panel _pnlList2;
        private Panel _pnlList0;
        private Panel _pnlSearch;
        private Label _lblSearch;
        private UltraTextEditor _txtSearch;
        private Panel _pnlCommand;
        private UltraButton _cmdOK;
        private UltraButton _cmdCancel;
        private UltraGrid _listGrid;
        private UltraStatusBar _ultraSB;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsManager _ultraTB;
        /// <summary>
        /// Grid view manager, created by whichever of OnListGridInitializeLayout or
        /// OnFormShownAsync runs first; menu actions, settings loading and memorizing go through
        /// it.
        /// </summary>
        protected GridViewManager _gvm;

        /// <summary>
        /// Window set in DefineFormParameters; it owns the detail forms and the save dialog and
        /// receives the caption.
        /// </summary>
        ActiveReportForm _form;

        protected DataSet _listData;
        /// <summary>
        /// Created with the instance so InitializeComponents can set their keys and widths and add
        /// them to the status bar.
        /// </summary>
        private UltraStatusPanel ultraStatusPanel1 = new UltraStatusPanel();
        private UltraStatusPanel ultraStatusPanel2 = new UltraStatusPanel();
        private UltraStatusPanel ultraStatusPanel3 = new UltraStatusPanel();

        /// <summary>
        /// Prefix for the entry count in the first status panel, followed directly by the number.
        /// </summary>
        private static string strEntries = "Entries: ";

    }
}
