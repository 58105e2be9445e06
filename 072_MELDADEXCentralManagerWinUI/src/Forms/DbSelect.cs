/*
 * Builds T-SQL SELECT statements from an rrTableView's query metadata and filters. It then either
 * runs them into a DataSet through SqlHelper.FillDataset or, in FillListNew, returns the text with
 * the parameter values written inline. The public FillList, FillListNew, FillListByID and
 * FillListByKeyColumn entry points all lead into private builders, where an ID of 0 means no
 * row-key filter. Each build starts from fresh local builders and lists, so calls share no state
 * beyond the singleton and Global.ConnectionString. WHERE is always assembled as key or ID filter,
 * then Query.Filters, then system filters, then user filters, each in parentheses and joined by
 * AND.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.Central.Manager.WinUI.Helper;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class DbSelect
    {
        #region Singleton pattern

        /// <summary>
        /// Created on the first read of Instance and then kept in this static field.
        /// </summary>
        private static DbSelect instance;

        public static DbSelect Instance
        {
            get
            {
                // The null check creates the instance lazily, so nothing is built until a caller
                // first asks for it.
                if (instance == null)
                {
                    instance = new DbSelect();
                }
                return instance;
            }
        }

        /// <summary>
        /// Internal rather than private, so code in the same assembly can still construct instances
        /// other than the one Instance returns.
        /// </summary>
        internal DbSelect()
        {
        }

        #endregion Singleton pattern

        #region Public methods

        /// <summary>
        /// Fill dataset
        /// </summary>
        /// <param name="ds">DataSet to be filled</param>
        /// <param name="tableView">TableView contains fields selection, filters</param>
        public void FillList(DataSet ds, rrTableView tableView)
        {
            // Passing ID 0 adds no row-key filter, which also leaves the TOP limit available when
            // the view has no user filters.
            FillList(ds, tableView, 0);
        }

        /// <summary>
        /// Fill dataset
        /// </summary>
        /// <param name="ds">DataSet to be filled</param>
        /// <param name="tableView">TableView contains fields selection, filters</param>
        public string FillListNew(DataSet ds, rrTableView tableView)
        {
            // Returns the built SQL with parameter values inlined, or an empty string when the
            // view has no query metadata.
            return FillListNew(ds, tableView, 0);

        }

        /// <summary>
        /// Fill dataset by ID.
        /// </summary>
        /// <param name="ds">DataSet to be filled</param>
        /// <param name="tableView">TableView contains fields selection, filters</param>
        /// <param name="ID">ID used to fill the ds</param>
        public void FillListByID(DataSet ds, rrTableView tableView, int ID)
        {
            // An ID of 0 here behaves exactly like FillList, because the private builder treats 0
            // as no ID filter.
            FillList(ds, tableView, ID);
        }

        /// <summary>
        /// Fill dataset by key column.
        /// </summary>
        /// <param name="ds">DataSet to be filled</param>
        /// <param name="tableView">TableView contains fields selection, filters</param>
        /// <param name="keyColumn">Key column used to fill the ds</param>
        public void FillListByKeyColumn(DataSet ds, rrTableView tableView, string keyColumn)
        {
            // The key string is passed through unchanged and split on ':' by the private builder;
            // ID 0 keeps the ID filter out of this call.
            FillList(ds, tableView, 0, keyColumn);
        }

        #endregion Public methods

        #region Private methods

        //***********************************************************************
        // FUNCTION:    DBSelect.FillList
        // PURPOSE:     Provides the functionality of the selection of the table
        //              records, using the information of the table view.
        // PARAMETERS:  tableView - table view that defines the parameters
        //                          of the table selection and result sets
        // METHOD:      Fill list
        // MODIFIED:    2004-03-11
        //***********************************************************************
        /// <summary>
        /// Private fill dataset.
        /// </summary>
        /// <param name="ds">DataSet to be filled</param>
        /// <param name="tableView">TableView contains fields selection, filters</param>
        /// <param name="ID">ID used to fill the ds</param>
        /// <param name="KeyColumn">Key column used to fill the ds</param>
        private void FillList(DataSet ds, rrTableView tableView, int ID, string KeyColumn = null)
        {
            //============ Is this table has no meta info
            if (tableView.Query == null || tableView.Query.Select == null)
            {
                // Without Query or Query.Select there is nothing to select, so ds is left
                // untouched and no database call is made.
                return;
            }

            // joined and sqlJoinString are shared by AddJoin and both BuildFilter calls; joined is
            // later handed to BuildJoin, after Query.Join has been appended.
            var joined = new Hashtable();
            var sqlJoinString = new ArrayList();
            // Collects every SqlParameter from the key, ID, system and user filters, so that a
            // single array goes to FillDataset at the end.
            var sqlParms = new ArrayList();
            var filters = new StringBuilder();
            var userFilters = new StringBuilder();
            var sqlFilters = new StringBuilder();
            var sqlCommand = new StringBuilder();
            // Counter behind the parameter names; it is passed by ref, so each step continues from
            // the value the previous one left. The key column step pre-increments it, so its
            // parameter is @f1.
            var parmNo = 0;
            var hasHaving = false;
            // Filled through the ref argument of BuildFilter; while it stays empty, no HAVING
            // clause is written.
            var parmHaveClause = string.Empty;
            //============ Build SQL query for all secure to include in SELECT
            rrFilterSql.AddJoin(sqlJoinString, tableView.Query.Related);

            //============ Build Key Column in WHERE clause.
            if (KeyColumn != null)
            {
                // The key string needs at least four ':'-separated parts: part 1 is the column and
                // part 3 the value. For example, "x:Code:y:42" gives "(A.[Code] = @f1)" with @f1
                // set to the string "42". Fewer parts throw IndexOutOfRangeException, and parts 0
                // and 2 are not used.
                var keyCol = KeyColumn.Split(':');
                var parmName1 = string.Format("@f{0}", ++parmNo);
                // The column is bracketed and qualified with alias A, so the query text must
                // define alias A for this condition to run.
                sqlFilters.AppendFormat("(A.[{0}] = {1})", keyCol[1], parmName1);
                sqlParms.Add(new SqlParameter(parmName1, keyCol[3]));
            }

            //============ Build ID in WHERE clause
            if (ID != 0)
            {
                // Runs after the key column step with the counter already advanced by it,
                // appending to the same sqlFilters and sqlParms.
                rrFilterSql.AddTableKey(sqlFilters, sqlParms, tableView.Table, ID, ref parmNo);
            }

            //============ Add security filters to the table
            if (tableView.HasSystFilters)
            {
                // System filters go into their own builder, so the whole group can be wrapped in
                // one pair of parentheses when it is merged into WHERE.
                rrFilterSql.BuildFilter(
                    filters,
                    sqlParms,
                    joined,
                    sqlJoinString,
                    tableView.SystFilters,
                    tableView.Table,
                    ref parmNo,
                    ref parmHaveClause,
                    false);
            }

            //============  Add user filters to the table
            if (tableView.HasUserFilters)
            {
                // User filters are kept apart in userFilters for the same reason, but share
                // sqlParms, joined and parmNo with the system filters.
                rrFilterSql.BuildFilter(
                    userFilters,
                    sqlParms,
                    joined,
                    sqlJoinString,
                    tableView.UserFilters,
                    tableView.Table,
                    ref parmNo,
                    ref parmHaveClause,
                    false);
            }
            else
            {
                // TOP is considered only when there are no user filters and no ID. For example,
                // WithLimit true with MaxRecords 500 gives "SELECT TOP 500 ", while MaxRecords 0
                // or any user filter leaves the row count unlimited. hasHaving governs TOP and the
                // index hint, not the HAVING clause.
                hasHaving = (ID == 0) && tableView.WithLimit && tableView.MaxRecords > 0;
            }

            //============  The do select parameter
            if (hasHaving)
            {
                sqlCommand.AppendFormat("SELECT TOP {0} ", tableView.MaxRecords);
            }
            else
            {
                sqlCommand.Append("SELECT ");
            }

            sqlCommand.Append(tableView.Query.Select);
            sqlCommand.Append(" ");

            if (hasHaving && tableView.HasDatabaseIndex)
            {
                // The index hint is written only together with TOP, after the select list and
                // before Query.Join.
                sqlCommand.AppendFormat("WITH ( INDEX( {0} ) ) ", tableView.DatabaseIndex);
            }

            // Query.Join comes before BuildJoin, so joins gathered in joined follow the fixed join
            // text and precede WHERE.
            sqlCommand.Append(tableView.Query.Join);
            sqlCommand.Append(" ");

            //============  Add JOIN string to the sql command
            rrFilterSql.BuildJoin(sqlCommand, joined, tableView.Table);

            // Each non-empty part is put in parentheses and preceded by AND only when sqlFilters
            // already holds text. For example, a key filter plus Query.Filters "X" yields
            // "(A.[Code] = @f1) AND (X)".
            if (tableView.Query.Filters != null && tableView.Query.Filters != string.Empty)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", tableView.Query.Filters);
            }

            if (filters.Length > 0)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", filters.ToString());
            }

            if (userFilters.Length > 0)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", userFilters.ToString());
            }

            // WHERE is emitted only when at least one part was added, so an unfiltered view
            // produces a plain SELECT.
            if (sqlFilters.Length > 0)
            {
                sqlCommand.AppendFormat("WHERE {0} ", sqlFilters.ToString());
            }

            // Clauses are appended in the order SQL requires, GROUP BY then HAVING then ORDER BY;
            // reordering these blocks would produce invalid SQL.
            if (!string.IsNullOrEmpty(tableView.GroupByCriteria))
            {
                sqlCommand.AppendFormat(" GROUP BY {0}", tableView.GroupByCriteria);
            }

            if (!string.IsNullOrEmpty(parmHaveClause))
            {
                // the string of HAVING clause is built by inner condition;
                sqlCommand.AppendFormat(" HAVING {0}", parmHaveClause);
            }

            // SortColumn is inserted as raw text after ORDER BY, so whatever it holds becomes part
            // of the statement verbatim.
            if (tableView.HasSortColumn)
            {
                sqlCommand.AppendFormat(" ORDER BY {0}", tableView.SortColumn);
            }

            // Results land in ds under tableView.Table.Name; the ArrayList is converted to a typed
            // array because FillDataset takes SqlParameter[].
            SqlHelper.FillDataset(
                Global.ConnectionString,
                CommandType.Text,
                sqlCommand.ToString(),
                ds,
                new[] { tableView.Table.Name },
                (SqlParameter[])sqlParms.ToArray(typeof(SqlParameter)));
        }

        /// <summary>
        /// Private fill dataset.
        /// </summary>
        /// <param name="ds">DataSet to be filled</param>
        /// <param name="tableView">TableView contains fields selection, filters</param>
        /// <param name="ID">ID used to fill the ds</param>
        private string FillListNew(DataSet ds, rrTableView tableView, int ID)
        {
            //============ Is this table has no meta info
            if (tableView.Query == null || tableView.Query.Select == null)
            {
                // An empty string signals that no SQL could be built because the view lacks query
                // metadata.
                return "";
            }

            var joined = new Hashtable();
            var sqlJoinString = new ArrayList();
            var sqlParms = new ArrayList();
            var filters = new StringBuilder();
            var userFilters = new StringBuilder();
            var sqlFilters = new StringBuilder();
            var sqlCommand = new StringBuilder();
            var parmNo = 0;
            // There is no key column, GROUP BY or HAVING support here; otherwise the statement
            // follows the same order as in FillList.
            var hasHaving = false;
            //============ Build SQL query for all secure to include in SELECT
            rrFilterSql.AddJoin(sqlJoinString, tableView.Query.Related);

            //============ Build ID in WHERE clause
            if (ID != 0)
            {
                rrFilterSql.AddTableKey(sqlFilters, sqlParms, tableView.Table, ID, ref parmNo);
            }

            //============ Add security filters to the table
            if (tableView.HasSystFilters)
            {
                // BuildFilter is called without the flag and HAVING reference used in FillList, so
                // no HAVING text is collected.
                rrFilterSql.BuildFilter(filters, sqlParms, joined, sqlJoinString, tableView.SystFilters, tableView.Table, ref parmNo);
            }

            //============  Add user filters to the table
            if (tableView.HasUserFilters)
            {
                rrFilterSql.BuildFilter(userFilters, sqlParms, joined, sqlJoinString, tableView.UserFilters, tableView.Table, ref parmNo);
            }
            else
            {
                hasHaving = (ID == 0) && tableView.WithLimit && tableView.MaxRecords > 0;
            }

            //============  The do select parameter
            if (hasHaving)
            {
                sqlCommand.AppendFormat("SELECT TOP {0} ", tableView.MaxRecords);
            }
            else
            {
                sqlCommand.Append("SELECT ");
            }

            sqlCommand.Append(tableView.Query.Select);
            sqlCommand.Append(" ");

            if (hasHaving && tableView.HasDatabaseIndex)
            {
                sqlCommand.AppendFormat("WITH ( INDEX( {0} ) ) ", tableView.DatabaseIndex);
            }

            sqlCommand.Append(tableView.Query.Join);
            sqlCommand.Append(" ");

            //============  Add JOIN string to the sql command
            rrFilterSql.BuildJoin(sqlCommand, joined, tableView.Table);

            if (tableView.Query.Filters != null && tableView.Query.Filters != string.Empty)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", tableView.Query.Filters);
            }

            if (filters.Length > 0)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", filters.ToString());
            }

            if (userFilters.Length > 0)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", userFilters.ToString());
            }

            if (sqlFilters.Length > 0)
            {
                sqlCommand.AppendFormat("WHERE {0} ", sqlFilters.ToString());
            }

            if (tableView.HasSortColumn)
            {
                sqlCommand.AppendFormat("ORDER BY {0}", tableView.SortColumn);
            }

            // Parameters are replaced longest name first, so a short name cannot match inside a
            // longer one. With @f1 = 'a' and @f10, replacing @f1 first would turn "@f10" into
            // "'a'0".
            foreach (var param in sqlParms.Cast<SqlParameter>().OrderByDescending(p => p.ParameterName.Length))
            {
                SqlParameter spm = (SqlParameter)param;
                // Strings and dates are quoted with embedded single quotes doubled, so O'Brien
                // becomes 'O''Brien'. Non-string values go through Convert.ToString, which formats
                // with the current culture.
                if (spm.DbType == DbType.String || spm.DbType == DbType.AnsiString
                    || spm.DbType == DbType.StringFixedLength || spm.DbType == DbType.AnsiStringFixedLength)
                    sqlCommand.Replace(spm.ParameterName, "'" + Convert.ToString(spm.Value).Replace("'", "''") + "'");
                else if (spm.DbType == DbType.DateTime || spm.DbType == DbType.Date)
                    sqlCommand.Replace(spm.ParameterName, "'" + Convert.ToString(spm.Value).Replace("'", "''") + "'");
                else if (spm.Value is string)
                    sqlCommand.Replace(spm.ParameterName, "'" + ((string)spm.Value).Replace("'", "''") + "'");
                else
                    sqlCommand.Replace(spm.ParameterName, Convert.ToString(spm.Value));
            }
            // The returned text has no placeholders left for the parameters in sqlParms; nothing
            // is executed against the database here.
            return sqlCommand.ToString();

        }

        //***********************************************************************
        // FUNCTION:    DBSelect.FillReport
        // PURPOSE:     Provides the functionality of the selection of the table
        //              records, using the information of the table view. Filters
        //              are already added in source query in main client.
        // PARAMETERS:  tableView - table view that defines the parameters of the
        //                          table selection and result sets
        // METHOD:      Fill list
        // MODIFIED:    2004-03-11
        //***********************************************************************
        /// <summary>
        /// The filter criteria has been added in server side for the report.
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="tableView"></param>
        public void FillReport(DataSet ds, rrTableView tableView)
        {
            //============ Is this table has no meta info
            //============ If so then nothing to do
            if (tableView.Query == null || tableView.Query.Select == null)
            {
                // With no query metadata the method returns without touching ds.
                return;
            }

            // These stay null and BuildJoin is never called, so the statement carries no join text
            // beyond Query.Select.
            Hashtable joined = null;
            ArrayList sqlJoinString = null;
            var sqlParms = new ArrayList();
            var filters = new StringBuilder();
            var userFilters = new StringBuilder();
            var sqlFilters = new StringBuilder();
            var sqlCommand = new StringBuilder();
            var parmNo = 0;

            //============ Add security filters to the table
            if (tableView.HasSystFilters)
            {
                rrFilterSql.BuildFilter(filters, sqlParms, joined, sqlJoinString, tableView.SystFilters, tableView.Table, ref parmNo);
            }

            //============  Add user filters to the table
            if (tableView.HasUserFilters)
            {
                rrFilterSql.BuildFilter(userFilters, sqlParms, joined, sqlJoinString, tableView.UserFilters, tableView.Table, ref parmNo);
            }

            //============  The do select parameter
            sqlCommand.Append("SELECT ");
            // There is no TOP, index hint, Query.Join or ID filter: the report statement is
            // SELECT, Query.Select, an optional WHERE and an optional ORDER BY.
            sqlCommand.Append(tableView.Query.Select);
            sqlCommand.Append(" ");

            if (tableView.Query.Filters != null && tableView.Query.Filters != string.Empty)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", tableView.Query.Filters);
            }

            if (filters.Length > 0)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", filters.ToString());
            }

            if (userFilters.Length > 0)
            {
                if (sqlFilters.Length > 0)
                {
                    sqlFilters.Append(" AND ");
                }
                sqlFilters.AppendFormat("({0})", userFilters.ToString());
            }

            if (sqlFilters.Length > 0)
            {
                sqlCommand.AppendFormat("WHERE {0} ", sqlFilters.ToString());
            }

            if (tableView.HasSortColumn)
            {
                sqlCommand.AppendFormat("ORDER BY {0}", tableView.SortColumn);
            }


            // Results go into ds's first table by name, so ds must already contain at least one
            // table, or Tables[0] throws.
            SqlHelper.FillDataset(
                Global.ConnectionString,
                CommandType.Text,
                sqlCommand.ToString(),
                ds,
                new[] { ds.Tables[0].TableName },
                (SqlParameter[])sqlParms.ToArray(typeof(SqlParameter)));
        }

        //***********************************************************************
        // FUNCTION:    DBSelect.GetList
        // PURPOSE:     Selects the records from database and fills the recLookup
        //              array with the id and name pairs.
        // PARAMETERS:  query - query to be executed
        // METHOD:      Get list
        // MODIFIED:    2009-08-05
        //***********************************************************************

        /// <summary>
        /// Selects the records from database and fills the recLookup array with the id and name pairs.
        /// </summary>
        /// <param name="query">Query string</param>
        /// <returns>Lookup record list</returns>
        public recLookup[] GetList(string query)
        {
            var lookup = new ArrayList();

            // A null query skips the database and yields an empty array.
            if (query != null)
            {
                var readerCust = SqlHelper.ExecuteReader(Global.ConnectionString, CommandType.Text, query);
                while (readerCust.Read())
                {
                    // Each row needs an int in column 0 and non-NULL strings in columns 1 and 2;
                    // GetInt32 and GetString throw on other types or on NULL.
                    lookup.Add(new recLookup(readerCust.GetInt32(0), readerCust.GetString(1), readerCust.GetString(2)));
                }
                readerCust.Close();
            }

            // The typed conversion turns an empty list into a zero-length array, never null.
            return (recLookup[])lookup.ToArray(typeof(recLookup));
        }

        #endregion Private methods
    }
}
