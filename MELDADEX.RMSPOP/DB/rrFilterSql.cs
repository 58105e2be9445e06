/*
 * Turns a list's filter conditions into SQL fragments that the caller assembles into one SELECT
 * over the main table aliased A. AddJoin and AddTableKey append to the caller's join list and
 * WHERE text. BuildFilter writes each condition to the WHERE or HAVING text, numbering parameters
 * through the shared parmNo counter and recording related tables in the joined hashtable, and
 * BuildJoin then writes a JOIN for each recorded table. The same parmNo, sqlParms and joined
 * objects must be passed through all calls for one query, so that parameter names and aliases stay
 * unique.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Text;
using MELDADEX.APP.DB;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// Writes a list's conditions as SQL for the legacy list reader (072 DbSelect): the main table
    /// is "A", every value goes in a parameter @f1, @f2 ..., and a condition on a related table
    /// joins that table once (J1, J2 ... in the joined table, written by BuildJoin).
    /// </summary>
    public static class rrFilterSql
    {
        /// <summary>
        /// Keeps the query's own relation joins, so the filters can tell what is joined already.
        /// </summary>
        public static void AddJoin(ArrayList sqlJoinString, string related)
        {
            // Null or empty text is skipped, so the list holds only real join clauses.
            if (!string.IsNullOrEmpty(related))
                sqlJoinString.Add(related);
        }

        public static void AddTableKey(StringBuilder sqlFilters, ArrayList sqlParms, rrTable table, int id, ref int parmNo)
        {
            // parmNo is incremented first, so a counter starting at 0 makes this @f1 and later
            // filters continue from @f2.
            string parm = string.Format("@f{0}", ++parmNo);
            // AND is added only after existing text, so the key test can come first or after other
            // filters.
            if (sqlFilters.Length > 0)
                sqlFilters.Append(" AND ");
            sqlFilters.AppendFormat("(A.[{0}] = {1})", table.Key, parm);
            sqlParms.Add(new SqlParameter(parm, id));
        }

        public static void BuildFilter(StringBuilder filters, ArrayList sqlParms, Hashtable joined, ArrayList sqlJoinString,
            rrFilterConditions conditions, rrTable table, ref int parmNo)
        {
            string having = null;
            // A throwaway HAVING string lets the WHERE-only overload reuse the full one with
            // toHaving false.
            BuildFilter(filters, sqlParms, joined, sqlJoinString, conditions, table, ref parmNo, ref having, false);
        }

        /// <summary>
        /// With toHaving the conditions go to the HAVING clause (conditions on grouped values).
        /// </summary>
        public static void BuildFilter(StringBuilder filters, ArrayList sqlParms, Hashtable joined, ArrayList sqlJoinString,
            rrFilterConditions conditions, rrTable table, ref int parmNo, ref string parmHaveClause, bool toHaving)
        {
            rrFilterConditionSql[] sql = conditions?.GetSqlConditions();
            // With no conditions object or no SQL conditions, filters, parameters and the counter
            // stay untouched.
            if (sql == null)
                return;

            // For HAVING, the text builds on the clause so far and is written back at the end; for
            // WHERE, it appends straight into filters.
            StringBuilder sb = toHaving ? new StringBuilder(parmHaveClause ?? "") : filters;
            foreach (rrFilterConditionSql f in sql)
            {
                // Each condition after the first carries its own connector, so OR is set on the
                // condition that follows it.
                if (sb.Length > 0)
                    sb.Append(f.LogicalOr ? " OR " : " AND ");
                // One bracket always wraps the condition, on top of its own brackets; e.g.
                // OpenBrackets 1 opens with "((" and CloseBrackets 1 closes with "))".
                sb.Append('(', f.OpenBrackets + 1);

                string column = string.Format("A.[{0}]", f.Field);
                // Exists relations become a correlated subquery instead of a join, so they add no
                // alias to joined.
                bool exists = !string.IsNullOrEmpty(f.Table) && f.RelType == rrTableRelationType.Exists;
                if (exists)
                {
                    sb.AppendFormat("EXISTS (SELECT * FROM [{0}] WHERE [{1}] = A.[{2}]", f.Table, f.TableKey, f.ForeignKey);
                    if (!string.IsNullOrEmpty(f.RelFilter))
                        sb.AppendFormat(" AND {0}", f.RelFilter);
                    // Inside the subquery the field is left unqualified and preceded by AND,
                    // because the subquery's WHERE already holds the key test.
                    column = string.Format(" AND [{0}]", f.Field);
                }
                else if (!string.IsNullOrEmpty(f.Table))
                {
                    // Without a joined table the caller cannot write joins, so a joined-table
                    // condition throws NotSupportedException naming the table.
                    if (joined == null)
                        throw new NotSupportedException(f.Table);
                    var rel = new rrTableRelation(f.Table, f.TableKey, f.ForeignKey, f.RelType, f.RelFilter);
                    // Conditions on the same relation key share one alias; a new relation takes J
                    // plus the count so far plus one, so the third distinct table is J3.
                    if (!joined.ContainsKey(rel.Key))
                        joined.Add(rel.Key, new object[] { "J" + (joined.Count + 1), rel });
                    column = string.Format("{0}.[{1}]", ((object[])joined[rel.Key])[0], f.Field);
                }

                // An exists condition with no field only tests for related rows and writes no
                // comparison.
                if (!exists || !string.IsNullOrEmpty(f.Field))
                {
                    sb.Append(column).Append(' ');
                    AppendComparison(sb, sqlParms, f, ref parmNo);
                }
                // Closes the EXISTS subquery before the condition's own closing brackets.
                if (exists)
                    sb.Append(')');
                sb.Append(')', f.CloseBrackets + 1);
            }
            if (toHaving)
                parmHaveClause = sb.ToString();
        }

        private static void AppendComparison(StringBuilder sb, ArrayList sqlParms, rrFilterConditionSql f, ref int parmNo)
        {
            object value = f.Value;
            switch (f.Operator)
            {
                case rrFilterComparisionOperator.Blank:
                    // Blank binds no parameter and returns early; LogicalNot turns it into IS NOT
                    // NULL.
                    sb.Append(f.LogicalNot ? "IS NOT NULL" : "IS NULL");
                    return;
                case rrFilterComparisionOperator.StartsWith:
                    string text = Convert.ToString(value);
                    value = text.EndsWith("%") ? text : "%" + text + "%";
                    sb.Append(f.LogicalNot ? "NOT LIKE " : "LIKE ");
                    break;
                case rrFilterComparisionOperator.Between:
                    sb.Append(f.LogicalNot ? "NOT BETWEEN " : "BETWEEN ");
                    // Between binds two parameters, Value then Value2, e.g. "BETWEEN @f4 AND @f5".
                    sb.Append(AddParameter(sqlParms, value, ref parmNo)).Append(" AND ");
                    value = f.Value2;
                    break;
                default:
                    // Other operators take their SQL text from rrFilterCommon.Operator, followed
                    // by one parameter.
                    sb.Append(rrFilterCommon.Operator(f.Operator)).Append(' ');
                    break;
            }
            sb.Append(AddParameter(sqlParms, value, ref parmNo));
        }

        private static string AddParameter(ArrayList sqlParms, object value, ref int parmNo)
        {
            string parm = string.Format("@f{0}", ++parmNo);
            // A null value is sent as DBNull.
            sqlParms.Add(new SqlParameter(parm, value ?? DBNull.Value));
            return parm;
        }

        /// <summary>
        /// Joins each table the filters named, with its relation's own filter.
        /// </summary>
        public static void BuildJoin(StringBuilder sqlCommand, Hashtable joined, rrTable table)
        {
            // With no joined table there are no relation joins to write.
            if (joined == null)
                return;
            foreach (object[] entry in joined.Values)
            {
                var rel = (rrTableRelation)entry[1];
                // Inner relations get INNER JOIN and every other type gets LEFT JOIN, matching
                // alias.[PrimaryKey] to A.[ForeignKey]; a relation filter is added to the ON
                // clause.
                sqlCommand.AppendFormat("{0} JOIN [{1}] AS {2} ON {2}.[{3}] = A.[{4}]",
                    rel.Type == rrTableRelationType.Inner ? "INNER" : "LEFT", rel.Table, entry[0], rel.PrimaryKey, rel.ForeignKey);
                if (!string.IsNullOrEmpty(rel.Filter))
                    sqlCommand.AppendFormat(" AND ({0})", rel.Filter);
                // The trailing space keeps consecutive joins apart.
                sqlCommand.Append(' ');
            }
        }
    }
}
