/*
 * Builds and runs the SQL for a report definition and returns the rows in a DataSet.
 * LoadReportAsync first executes the definition's pre-queries and optional stored procedure on one
 * open connection. It then assembles a SELECT from the displayable columns, wraps it as a derived
 * table, appends user filters, a HAVING clause and a sort order, and fills the DataSet.
 * BuildFilter and GetFilterExpression turn filter conditions into SQL text while adding
 * SqlParameter objects to a shared list, naming them @f1, @f2 and so on from a counter passed by
 * reference, so names do not repeat across the two filter passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Reports.Core;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ActiveReportCommands : IActiveReportCommands
    {
        private readonly IConnectionStringFactory _csf;
        public ActiveReportCommands(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Statements run in this order: pre-queries, then the procedure call, then the report
        /// SELECT, all on one connection, so the report SELECT runs in the same session as the
        /// statements before it.
        /// </summary>
        async Task<DataSet> IActiveReportCommands.LoadReportAsync(ReportDefinition reportDef, rrTableView tableview)
        {
            string havingExpr = string.Empty;
            Hashtable sqlRel = new Hashtable();
            ArrayList exlRel = new ArrayList();
            ArrayList sqlParam = new ArrayList();
            StringBuilder fExpr = new StringBuilder();
            int fpNumner = 0;
            StringBuilder userFilterexpr = new StringBuilder();
            StringBuilder hiddenFiltersexpr = new StringBuilder();

            using (SqlConnection con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();
                // A CommandTimeout of 0 lets each statement run without a time limit; this one
                // command object is reused for every pre-query batch.
                var cmd = new SqlCommand("", con) { CommandTimeout = 0 };

                // Batches whose trimmed text begins with one of these words, ignoring case, are
                // run as written; any other batch is checked as a possible stored procedure call.
                string[] sqlKeywords = new string[] { "SELECT", "CREATE", "INSERT", "UPDATE", "DELETE", "DROP", "ALTER", "IF", "EXECUTE", "EXEC" };
                foreach (var item in reportDef.Summary.PreQueries)
                {
                    // Each pre-query value is split on the literal marker [GO] into separate
                    // batches, with empty pieces dropped, and each batch is sent as its own
                    // command.
                    var queries = item.Value.Split(new[] { "[GO]" }, StringSplitOptions.RemoveEmptyEntries);
                    var sqlPreQry = string.Empty;
                    foreach (var qry in queries)
                    {
                        sqlPreQry = qry.Trim();
                        if (sqlKeywords.Any(k => sqlPreQry.StartsWith(k, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            cmd.CommandText = qry;
                            await cmd.ExecuteNonQueryAsync();
                        }
                        else
                        {
                            // The procedure name is the text up to the first space, or the whole
                            // text when there is no space; for example "usp_Load 5, 'A'" gives
                            // "usp_Load".
                            var spName = sqlPreQry.Trim().Substring(0, sqlPreQry.IndexOf(" ") == -1 ? sqlPreQry.Length : sqlPreQry.IndexOf(" "));
                            // Counts SQL and CLR stored procedures with that name, so a nonzero
                            // result means the batch starts with an existing procedure.
                            cmd.CommandText = @" SELECT count(*) FROM sys.objects WHERE object_id = OBJECT_ID(@spName)
                                AND type IN(N'P', N'PC')";
                            cmd.Parameters.AddWithValue("@spName", spName);

                            int spFound = Convert.ToInt32(await cmd.ExecuteScalarAsync());
                            // Parameters are cleared so the next batch sent on this command
                            // carries no leftover @spName.
                            cmd.Parameters.Clear();
                            if (spFound > 0)
                            {
                                // An existing procedure is run by putting EXEC before the whole
                                // batch, which keeps the arguments that followed its name;
                                // otherwise the batch is sent unchanged.
                                cmd.CommandText = "EXEC " + qry;
                                await cmd.ExecuteNonQueryAsync();
                            }
                            else
                            {
                                cmd.CommandText = qry;
                                await cmd.ExecuteNonQueryAsync();
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(reportDef.Summary.ProcedureCall))
                {
                    // The procedure runs with no parameters added. The report SELECT later uses a
                    // new SqlCommand, so the StoredProcedure command type set here does not carry
                    // over to it.
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = reportDef.Summary.ProcedureCall;
                    await cmd.ExecuteNonQueryAsync();
                }

                string selectExpr = string.Empty;
                List<string> displayedColumns = new List<string>();
                string columnExpr = string.Empty;

                bool hasAggregateCol = false;
                if (string.IsNullOrEmpty(reportDef.GetGroupByCriteria()))
                {
                    hasAggregateCol = reportDef.Columns.Any(c => c.HasAggregateFunction);
                }
                else
                    hasAggregateCol = true;

                // Only displayable columns go into the inner SELECT list, and the aliases gathered
                // so far are passed to GetFieldNameDisplayable at each step; three columns a, b
                // and c give "a,b ,c ".
                foreach (Column c in reportDef.Columns)
                {
                    if (!c.ColNotDisplayable)
                    {
                        columnExpr = c.GetFieldNameDisplayable(displayedColumns.ToArray());

                        if (string.IsNullOrEmpty(selectExpr))
                        {
                            selectExpr = columnExpr;
                        }
                        else
                        {
                            selectExpr += string.Format(",{0} ", columnExpr);
                        }

                        displayedColumns.Add(c.FieldNameAlias);
                    }
                }

                // User filters are built first, then hidden-column filters, using the same
                // parameter list and counter: if the user filter takes @f1 and @f2, the hidden
                // filters start at @f3. Each call resets havingExpr, so the value from the second
                // call is the one used.
                if (tableview.Query.UserFilters != null)
                {
                    BuildFilter(userFilterexpr, sqlParam, sqlRel, exlRel, tableview.Filters, tableview.Table, reportDef, ref fpNumner, out havingExpr);
                    BuildFilter(hiddenFiltersexpr, sqlParam, sqlRel, exlRel, tableview.Filters, tableview.Table, reportDef, ref fpNumner, out havingExpr, true);
                }

                string hiddenFilterCriteria = string.Empty;
                // Hidden filters are joined to the definition's own selection criteria with AND,
                // or start the WHERE clause when there are no criteria.
                if (hiddenFiltersexpr.Length > 0)
                {
                    if (string.IsNullOrEmpty(reportDef.Summary.SelCriteria))
                    {
                        hiddenFilterCriteria = " WHERE " + hiddenFiltersexpr.ToString();
                    }
                    else
                    {
                        hiddenFilterCriteria = " AND " + hiddenFiltersexpr.ToString();
                    }
                }

                // Shape: SELECT [DISTINCT] A.* FROM (SELECT columns tables [WHERE criteria and
                // hidden filters] [GROUP BY]) A. Hidden filters apply inside the derived table,
                // while user filters, HAVING and ORDER BY are appended to the outer query.
                // DISTINCT is added only when the report title is exactly "Tender Summary".
                string fullSelectExpr = string.Format("SELECT {4} A.* FROM(SELECT {0} {1} {2} {3}) A", selectExpr, reportDef.Summary.TablesQueried,
                    string.IsNullOrEmpty(reportDef.Summary.SelCriteria) ? hiddenFilterCriteria : " WHERE " + reportDef.Summary.SelCriteria + hiddenFilterCriteria, string.IsNullOrEmpty(reportDef.GetGroupByCriteria()) ? "" : " GROUP BY " + reportDef.GetGroupByCriteria(), reportDef.Summary.ReportTitle == "Tender Summary" ? "DISTINCT" : "");

                if (userFilterexpr.Length > 0)
                {
                    if (fExpr.Length > 0)
                        fExpr.Append(" AND ");

                    // The user filter is wrapped in parentheses so its OR connectors stay grouped
                    // as one condition.
                    fExpr.AppendFormat("({0})", userFilterexpr.ToString());
                }

                string qry0 = fExpr.ToString();

                if (!string.IsNullOrEmpty(qry0))
                {
                    if (qry0.Contains("True") || qry0.Contains("False"))
                    {
                        qry0.Replace("True", "0");
                        qry0.Replace("False", "1");
                    }

                    // The filter goes into the outer query's WHERE and is tested against the
                    // derived table A.
                    fullSelectExpr += " WHERE " + qry0;
                }

                if (!string.IsNullOrEmpty(havingExpr))
                    fullSelectExpr += " HAVING " + havingExpr;


                // Each comma-separated sort entry is matched to a column either by its full field
                // name or, for a dotted field name, by starting with the part after the first dot;
                // entries that match no column are dropped.
                if (!string.IsNullOrEmpty(reportDef.Summary.SortOrder))
                {
                    List<string> dSortOrder = new List<string>();
                    string[] sortOrders = reportDef.Summary.SortOrder.Split(',');
                    for (int i = 0; i < sortOrders.Length; i++)
                    {
                        Column dc = reportDef.Columns.FirstOrDefault(c =>
                        {
                            string fieldExpr = c.FieldName;
                            if (c.FieldName.Trim().Equals(sortOrders[i].Trim(), StringComparison.OrdinalIgnoreCase))
                                return true;
                            if (c.FieldName.Contains("."))
                            {
                                fieldExpr = c.FieldName.Substring(c.FieldName.IndexOf('.') + 1);
                            }
                            return sortOrders[i].Trim().StartsWith(fieldExpr.Trim(), StringComparison.OrdinalIgnoreCase);
                        });

                        if (dc != null)
                        {
                            // When the entry has a direction, the leading field name is removed
                            // and the rest is appended to the bracketed column title; "Total DESC"
                            // with a column whose field is "INV.Total" and whose title is "Invoice
                            // Total" gives "[Invoice Total]  DESC".
                            int ndx = sortOrders[i].Trim().IndexOf(' ');
                            if (ndx > 0)
                            {
                                sortOrders[i] = sortOrders[i].Trim().Replace(sortOrders[i].Trim().Substring(0, ndx), "");

                                dSortOrder.Add(dc.Title.ToFormattedSqlColumnTitle() + " " + sortOrders[i]);
                            }
                            else
                            {
                                dSortOrder.Add(dc.Title.ToFormattedSqlColumnTitle());
                            }
                        }
                    }

                    if (dSortOrder.Count() > 0)
                    {
                        fullSelectExpr += " ORDER BY " + string.Join(",", dSortOrder);
                    }
                }

                // Parameters gathered by both BuildFilter calls are attached to a new command that
                // holds the final statement, again with no time limit.
                cmd = new SqlCommand(fullSelectExpr, con) { CommandTimeout = 0 };
                foreach (SqlParameter param in sqlParam)
                    cmd.Parameters.Add(param);

                SqlDataAdapter dsk = new SqlDataAdapter(cmd);
                var ds = new DataSet();
                // Fill runs synchronously on the connection that is already open and loads the
                // result into the DataSet.
                dsk.Fill(ds);

                return ds;
            }
        }

        /// <summary>
        /// Appends SQL for each non-null condition to sqlText, joining each one after the first
        /// with OR or AND according to that condition's own LogicalOr flag. Null entries are
        /// skipped and do not count as the first. hiddenColumnsFiltersOnly is passed to
        /// GetSqlConditions to choose which conditions come back.
        /// </summary>
        public static void BuildFilter(StringBuilder sqlText, ArrayList sqlParam, Hashtable sqlRel, ArrayList exlRel, rrFilterConditions filters, rrTable table, ReportDefinition reportDef, ref int fpNumner, out string havingExpr, bool hiddenColumnsFiltersOnly = false)
        {
            rrFilterConditionSql[] ConSqls = filters.GetSqlConditions(hiddenColumnsFiltersOnly);
            rrFilterConditionSql rs;
            var hexpr = new StringBuilder();
            havingExpr = string.Empty;
            int j = 0;
            for (int i = 0; i <= ConSqls.Count() - 1; i++)
            {
                if (ConSqls[i] != null)
                {
                    rs = ConSqls[i];
                    if (j > 0)
                    {
                        if (rs.LogicalOr)
                            sqlText.Append(" OR ");
                        else
                            sqlText.Append(" AND ");
                    }

                    string qry0 = GetFilterExpression(
                        sqlParam, sqlRel, exlRel, table, ref fpNumner, rs, reportDef);

                    sqlText.Append(qry0);
                    j++;
                }
            }

            // Every DateTime parameter in the shared list, including those added by earlier calls,
            // is switched to Date, so only the date part is sent.
            for (int counter = 0; counter < sqlParam.Count; counter++)
            {
                SqlParameter item = (SqlParameter)sqlParam[counter];
                if (item.SqlDbType == SqlDbType.DateTime)
                    item.SqlDbType = SqlDbType.Date;
            }
            havingExpr = hexpr.ToString();
        }

        private static string GetFilterExpression(ArrayList sqlParam, Hashtable sqlRel, ArrayList exlRel, rrTable table,
        ref int fpNumner, rrFilterConditionSql fs, ReportDefinition reportDef)
        {
            string rs = string.Empty;
            string s1 = string.Empty, s2 = string.Empty;
            rrFilterComparisionOperator op = fs.Operator;
            rrTableRelation rel;
            object val1 = fs.Value;
            object val2 = fs.Value2;

            var sb = new StringBuilder();
            for (int j = 0; j <= fs.OpenBrackets; j++)
                sb.Append("(");

            if (fs.Table != null && fs.Table != string.Empty)
            {
                if (sqlRel != null && exlRel != null)
                {
                    // A table-qualified condition records its relation in sqlRel the first time
                    // its table appears, unless the lower-cased table name is in exlRel; if the
                    // column has no relation either, ArgumentNullException is thrown.
                    if (!exlRel.Contains(fs.Table.ToLower()))
                    {
                        rel = sqlRel[fs.Table] as rrTableRelation;
                        if (rel == null)
                        {
                            rel = fs.Column.Relation;
                            if (rel == null)
                                throw new ArgumentNullException();

                            sqlRel.Add(fs.Table, rel);
                        }
                    }
                }

                // Table and field are each bracket-quoted, giving for example "[INV].[Total] ".
                sb.AppendFormat("{0}.{1} ", fs.Table.ToSqlColumnNamedFormat(), fs.Field.ToSqlColumnNamedFormat());

            }
            else
            {
                // Rich text and multiline rich text columns are compared as dates through Convert
                // with style 101; a field that already contains a convert call is wrapped in a
                // second Convert(Date, ...).
                if (fs.Column.Type == rrTableColumnType.RichText || fs.Column.Type == rrTableColumnType.RichMultilineText)
                {
                    if (fs.Column.Field.ToLower().Contains("convert"))
                    {
                        sb.AppendFormat("Convert(Date, Convert(Date, {0}),101) ", fs.Column.Field);
                    }
                    else
                        sb.AppendFormat("Convert(Date, {0}{1},101) ", string.Empty, fs.Column.Field);
                }
                else if (fs.Column.Name != "ExtendedDescription")
                {
                    string fld = string.Empty;
                    if (fs.Column.Type == rrTableColumnType.Double)
                    {
                        // Double columns are cast to decimal with as many places as the current
                        // culture's currency digits, such as decimal(16,2) when that is 2, so the
                        // text depends on the culture of the running thread.
                        fld = string.Format("Convert(decimal(16,{0}),{1}{2})", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalDigits, string.Empty, fs.Column.Field);
                    }
                    else
                        fld = fs.Column.Field;

                    sb.Append(fld);
                }
                else
                {
                    // The ExtendedDescription column is cast to nVarchar(4000) before it is
                    // compared.
                    sb.AppendFormat("CONVERT(nVarchar(4000),{0}{1},0) ", string.Empty, fs.Column.Field);
                }
            }

            // opStart marks where the operator text begins, so the list branch below can cut the
            // operator off and write IN or NOT IN instead.
            int opStart = sb.Length;
            switch (op)
            {
                case rrFilterComparisionOperator.EqualTo:
                    // For a checkbox backed by a string column, a DBNull value becomes IS NULL, or
                    // IS NOT NULL for NotEqualTo, and no parameter is added later.
                    if (fs.Column.Type == rrTableColumnType.RichCheckbox && fs.Column.SourceColumnType == typeof(string) && val1 == DBNull.Value)
                        sb.Append(" IS NULL");
                    else
                        sb.Append("= ");
                    break;
                case rrFilterComparisionOperator.NotEqualTo:
                    if (fs.Column.Type == rrTableColumnType.RichCheckbox && fs.Column.SourceColumnType == typeof(string) && val1 == DBNull.Value)
                        sb.Append(" IS NOT NULL ");
                    else
                        sb.Append("<> ");
                    break;
                case rrFilterComparisionOperator.LessThan:
                    sb.Append("< ");
                    break;
                case rrFilterComparisionOperator.LessOrEqual:
                    sb.Append("<= ");
                    break;
                case rrFilterComparisionOperator.GreaterThan:
                    sb.Append("> ");
                    break;
                case rrFilterComparisionOperator.GreaterOrEqual:
                    sb.Append(">= ");
                    break;
                case rrFilterComparisionOperator.Like:
                    if (fs.LogicalNot)
                        sb.Append(" NOT LIKE ");
                    else
                        sb.Append(" LIKE ");
                    break;
                case rrFilterComparisionOperator.Between:
                    if (fs.LogicalNot)
                        sb.Append(" NOT BETWEEN ");
                    else
                        sb.Append(" BETWEEN ");
                    break;
                case rrFilterComparisionOperator.IsNull:
                    if (fs.LogicalNot)
                        sb.Append(" IS NOT NULL");
                    else
                        sb.Append(" IS NULL");
                    break;
            }

            switch (op)
            {
                case rrFilterComparisionOperator.Like:
                    // The value is wrapped in % on both sides unless it already ends with %: "abc"
                    // becomes "%abc%" while "abc%" stays as it is.
                    rs = Convert.ToString(val1);
                    if (!rs.EndsWith("%"))
                        rs = "%" + rs + "%";

                    s1 = string.Format("@f{0}", ++fpNumner);
                    sb.Append(s1);
                    sqlParam.Add(new SqlParameter(s1, rs));
                    break;
                case rrFilterComparisionOperator.Between:
                    s1 = string.Format("@f{0}", ++fpNumner);
                    sb.Append(s1);
                    sb.Append(" AND ");
                    s2 = string.Format("@f{0}", ++fpNumner);
                    sb.Append(s2);

                    SqlParameter p1, p2;
                    // Between takes two numbered parameters; for rich text columns both are typed
                    // Date to match the converted column, otherwise their types are inferred from
                    // the values.
                    if (fs.Column.Type == rrTableColumnType.RichText || fs.Column.Type == rrTableColumnType.RichMultilineText)
                    {
                        p1 = new SqlParameter(s1, SqlDbType.Date);
                        p1.Value = val1;
                        p2 = new SqlParameter(s2, SqlDbType.Date);
                        p2.Value = val2;

                        sqlParam.Add(p1);
                        sqlParam.Add(p2);
                    }
                    else
                    {
                        sqlParam.Add(new SqlParameter(s1, val1));
                        sqlParam.Add(new SqlParameter(s2, val2));
                    }
                    break;
                // IsNull needs no parameter.
                case rrFilterComparisionOperator.IsNull:
                    break;

                default:
                    if (fs.Column.Type == rrTableColumnType.RichCheckbox && fs.Column.SourceColumnType == typeof(string) && val1 == DBNull.Value)
                        break;

                    // A list of several values takes one number each: "a,b,c" with fpNumner at 0
                    // writes "IN (@f1,@f2,@f3)", or "NOT IN" for NotEqualTo. A single value falls
                    // through to the one-parameter path.
                    if ((rrRichContentSubType)fs.Column.SubType == rrRichContentSubType.StringArrayCsv)
                    {
                        // Any operator that reaches this point becomes IN when the value holds a
                        // comma, except NotEqualTo, which becomes NOT IN; list items are used as
                        // written, without trimming.
                        var strArr = Convert.ToString(val1).Split(',');
                        if (strArr.Length > 1)
                        {
                            sb.Length = opStart;
                            sb.Append(op == rrFilterComparisionOperator.NotEqualTo ? " NOT IN " : " IN ");
                            sb.Append("(");
                            string climit = string.Empty;
                            foreach (var c in strArr)
                            {
                                string pn = string.Format("@f{0}", ++fpNumner);
                                climit += pn + ",";
                                sqlParam.Add(new SqlParameter(pn, c));
                            }
                            // The trailing comma left by the loop is removed before the list is
                            // closed.
                            sb.Append(climit.Substring(0, climit.Length - 1));
                            sb.Append(")");
                            break;
                        }
                    }

                    s1 = string.Format("@f{0}", ++fpNumner);
                    sb.Append(s1);
                    switch (fs.Column.Type)
                    {
                        // Integer and Boolean values are sent as NVarChar, so SQL Server converts
                        // them when comparing.
                        case rrTableColumnType.Integer:
                        case rrTableColumnType.Boolean:
                            sqlParam.Add(new SqlParameter(s1, SqlDbType.NVarChar)
                            {
                                Value = val1
                            });
                            break;
                        case rrTableColumnType.RichText:
                            // RichText is typed DateTime here, and BuildFilter's final loop then
                            // changes it to Date.
                            sqlParam.Add(new SqlParameter(s1, SqlDbType.DateTime) { Value = val1 });
                            break;
                        case rrTableColumnType.RichMultilineText:
                            sqlParam.Add(new SqlParameter(s1, SqlDbType.Date) { Value = val1 });
                            break;
                        case rrTableColumnType.RichCheckbox:
                            // A checkbox over a string column sends Value2 instead of Value.
                            if (fs.Column.SourceColumnType == typeof(string))
                            {
                                sqlParam.Add(new SqlParameter(s1, SqlDbType.NVarChar) { Value = val2 });
                            }
                            else
                                sqlParam.Add(new SqlParameter(s1, val1));
                            break;
                        default:
                            // A null value in this default case is sent as DBNull.Value.
                            if (val1 == null)
                                val1 = DBNull.Value;

                            sqlParam.Add(new SqlParameter(s1, val1));
                            break;
                    }
                    break;
            }

            for (int j = 0; j <= fs.CloseBrackets; j++)
                sb.Append(")");
            return sb.ToString();
        }
    }

}
