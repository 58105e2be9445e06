/*
 * Turns a query object's base text, system filters, user filters and selection filter into a
 * parameterized SQL WHERE clause and a matching JOIN clause. The constructor walks every filter
 * group and appends each non-empty piece to one shared WHERE buffer, joined by AND. Each value
 * becomes a numbered SqlParameter, and each joined table is recorded once and written into the
 * text as a positional placeholder. Build must run after construction: it writes the JOIN text and
 * fills the placeholders with table names or caller-chosen aliases. Until then Filter and Join are
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Linq;      
using MELDADEX.APP.DB;

namespace CYVANO.MultiLicensingManager.Helper
{
    /// <summary>
    /// A helper class for converting BLL constructs into SQL constructs
    /// </summary>
    internal class TableQueryBuilder
    {
        /// <summary>
        /// Distinct joined tables in first-use order. A relation's index in this list is the number
        /// in its "{n}" placeholder in the WHERE text.
        /// </summary>
        List<rrTableRelation> sqlRel;
        List<SqlParameter> sqlParam;
        /// <summary>
        /// WHERE text as built so far, still holding "{n}" relation placeholders that Build
        /// resolves.
        /// </summary>
        StringBuilder sqlWhere;

        /// <summary>
        /// Holds the finished WHERE text; stays null until Build runs.
        /// </summary>
        string whereText;
        string joinText;

        int paramNumber;

        /// <summary>
        /// Initialize a new instance of the TableQueryBuilder helper class based on a BLL filter object
        /// </summary>
        /// <param name="query">The BLL filter object</param>
        /// <param name="userfilt">Whether the user and selection filters are applied</param>
        public TableQueryBuilder(rrTableQuery query, bool userfilt)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            sqlRel = new List<rrTableRelation>();
            sqlParam = new List<SqlParameter>();
            sqlWhere = new StringBuilder();

            whereText = null;
            joinText = null;

            paramNumber = 0;

            // Only the WHERE buffer, relations and parameters are filled here. Callers must call
            // Build before reading Filter or Join.
            BuildFilters(query, userfilt);
        }

        /// <summary>
        /// The where clause of the SQL query
        /// </summary>
        public string Filter
        {
            get { return whereText; }
        }

        /// <summary>
        /// The join clause of the SQL query
        /// </summary>
        public string Join
        {
            get { return joinText; }
        }

        /// <summary>
        /// The SQL parameters
        /// </summary>
        public IEnumerable<SqlParameter> Parameters
        {
            get { return sqlParam; }
        }

        /// <summary>
        /// Appends up to four pieces, each wrapped in parentheses and joined by AND: base filter,
        /// system filters, user filters, selection filter. A piece that yields an empty string is
        /// skipped, so no dangling AND appears.
        /// </summary>
        private void BuildFilters(rrTableQuery query, bool userfilt)
        {
            if (!string.IsNullOrEmpty(query.BaseFilter))
            {
                if (sqlWhere.Length > 0)
                {
                    sqlWhere.Append(" AND ");
                }

                sqlWhere.AppendFormat("({0})", query.BaseFilter);
            }

            string sqlf;
            if (query.SystFilters != null)
            {
                sqlf = BuildFilter(query.SystFilters);

                if (!string.IsNullOrEmpty(sqlf))
                {
                    if (sqlWhere.Length > 0)
                    {
                        sqlWhere.Append(" AND ");
                    }

                    sqlWhere.AppendFormat("({0})", sqlf);
                }
            }

            // User and selection filters apply only when userfilt is true. System filters and the
            // base filter always apply.
            if (query.UserFilters != null & userfilt)
            {
                sqlf = BuildFilter(query.UserFilters);

                if (!string.IsNullOrEmpty(sqlf))
                {
                    if (sqlWhere.Length > 0)
                    {
                        sqlWhere.Append(" AND ");
                    }

                    sqlWhere.AppendFormat("({0})", sqlf);
                }
            }

            if (query.SelectFilter != null & userfilt)
            {
                sqlf = BuildSelect(query.SelectFilter);

                if (!string.IsNullOrEmpty(sqlf))
                {
                    if (sqlWhere.Length > 0)
                    {
                        sqlWhere.Append(" AND ");
                    }

                    sqlWhere.AppendFormat("({0})", sqlf);
                }
            }
        }

        /// <summary>
        /// Renders an array of conditions left to right as one boolean expression. Each condition
        /// is joined to the previous one by its own OR/AND flag. Nothing in the code gives AND
        /// precedence; grouping comes only from the bracket counts.
        /// </summary>
        private string BuildFilter(rrFilterConditionSql[] filters)
        {
            if (filters == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            foreach (rrFilterConditionSql filter in filters)
            {
                rrFilterComparisionOperator oper = filter.Operator;
                object value = filter.Value;
                object value2 = filter.Value2;

                int brackets = filter.CloseBrackets;

                // The first condition gets no connector, so its LogicalOr flag has no effect.
                if (sb.Length > 0)
                {
                    if (filter.LogicalOr)
                    {
                        sb.Append(" OR ");
                    }
                    else
                    {
                        sb.Append(" AND ");
                    }
                }

                // Runs OpenBrackets + 1 times, so every condition is wrapped in at least one pair
                // of parentheses. The closing loop below mirrors this with brackets + 1.
                for (int i = 0; i <= filter.OpenBrackets; i++)
                {
                    sb.Append("(");
                }

                // A condition without a field is only valid as an existence test on a related
                // table with Equals. Any other combination throws NotSupportedException.
                if (string.IsNullOrEmpty(filter.Field) == true)
                {
                    if (!string.IsNullOrEmpty(filter.Table) &&
                        filter.RelType == rrTableRelationType.Exists &&
                        filter.Operator == rrFilterComparisionOperator.Equals)
                    {
                        // The value acts as a flag. For example, false gives "NOT EXISTS (SELECT *
                        // FROM T WHERE [Key] = A.[Fk])".
                        if (!Convert.ToBoolean(value))
                        {
                            sb.Append("NOT ");
                        }

                        sb.AppendFormat("EXISTS (SELECT * FROM {0} WHERE [{1}] = A.[{2}]",
                            SQLQuery.WrapTableName(filter.Table), QuoteIdentifier(filter.TableKey), QuoteIdentifier(filter.ForeignKey));

                        if (!string.IsNullOrEmpty(filter.RelFilter))
                        {
                            sb.AppendFormat(" AND {0}", filter.RelFilter);
                        }

                        sb.Append(")");
                    }
                    else
                    {
                        throw new NotSupportedException("filter");
                    }
                }
                else
                {
                    string tabref = null;

                    if (!string.IsNullOrEmpty(filter.Table))
                    {
                        // Exists relations with a field become a correlated subquery instead of a
                        // join. The operator and parameter below are appended inside it, after
                        // "AND [Field] ".
                        if (filter.RelType == rrTableRelationType.Exists)
                        {
                            sb.AppendFormat("EXISTS (SELECT * FROM {0} WHERE [{1}] = A.[{2}]",
                                SQLQuery.WrapTableName(filter.Table), QuoteIdentifier(filter.TableKey), QuoteIdentifier(filter.ForeignKey));

                            if (!string.IsNullOrEmpty(filter.RelFilter))
                            {
                                sb.AppendFormat(" AND {0}", filter.RelFilter);
                            }

                            sb.AppendFormat(" AND [{0}] ", QuoteIdentifier(filter.Field));

                            // The subquery's opening parenthesis has no closer of its own, so one
                            // extra closing bracket is scheduled here.
                            brackets++;
                        }
                        else
                        {
                            // Other relation types are registered as joins. The column is written
                            // against the "{n}" placeholder that AddRelation returns.
                            tabref = AddRelation(new rrTableRelation(
                                filter.Table, filter.TableKey, filter.ForeignKey, filter.RelType, filter.RelFilter));

                            sb.AppendFormat("{0}.[{1}] ", tabref, QuoteIdentifier(filter.Field));
                        }
                    }
                    else
                    {
                        // "A" is the alias the generated text uses for the main table, both here
                        // and in the ON clauses Build writes.
                        sb.AppendFormat("A.[{0}] ", QuoteIdentifier(filter.Field));
                    }

                    // Writes the comparison operator. LogicalNot is honored only for StartsWith,
                    // Between and Blank; the plain comparisons ignore it.
                    switch (oper)
                    {
                        case rrFilterComparisionOperator.Equals:
                            sb.Append("= ");
                            break;
                        case rrFilterComparisionOperator.NotEquals:
                            sb.Append("<> ");
                            break;
                        case rrFilterComparisionOperator.LessThan:
                            sb.Append("< ");
                            break;
                        case rrFilterComparisionOperator.LessThanOrEqualTo:
                            sb.Append("<= ");
                            break;
                        case rrFilterComparisionOperator.GreaterThan:
                            sb.Append("> ");
                            break;
                        case rrFilterComparisionOperator.GreaterThanOrEqualTo:
                            sb.Append(">= ");
                            break;
                        case rrFilterComparisionOperator.StartsWith:
                            if (filter.LogicalNot)
                            {
                                sb.Append("NOT LIKE ");
                            }
                            else
                            {
                                sb.Append("LIKE ");
                            }
                            break;
                        case rrFilterComparisionOperator.Between:
                            if (filter.LogicalNot)
                            {
                                sb.Append("NOT BETWEEN ");
                            }
                            else
                            {
                                sb.Append("BETWEEN ");
                            }
                            break;
                        case rrFilterComparisionOperator.Blank:
                            if (filter.LogicalNot)
                            {
                                sb.Append("IS NOT NULL");
                            }
                            else
                            {
                                sb.Append("IS NULL");
                            }
                            break;
                    }

                    string fparam;
                    // Writes the right-hand side. Blank needs no parameter, Between needs two, and
                    // every other operator needs one.
                    switch (oper)
                    {
                        case rrFilterComparisionOperator.StartsWith:
                            // The value goes through Convert.ToString before the wildcard check
                            // below.
                            string strfval = Convert.ToString(value);

                            // A pattern that already ends in "%" is used as given. Otherwise it is
                            // wrapped on both sides: "abc" becomes "%abc%", so LIKE matches
                            // anywhere in the column.
                            if (!strfval.EndsWith("%"))
                            {
                                strfval = "%" + strfval + "%";
                            }

                            fparam = string.Format("@f{0}", ++paramNumber);

                            sb.Append(fparam);

                            sqlParam.Add(new SqlParameter(fparam, (object)strfval));

                            break;

                        // Example with value 10 and value2 20: "A.[Qty] BETWEEN @f1 AND @f2". A
                        // null bound is sent as DBNull.
                        case rrFilterComparisionOperator.Between:

                            fparam = string.Format("@f{0}", ++paramNumber);

                            sb.Append(fparam);

                            sqlParam.Add(new SqlParameter(fparam, value == null ? DBNull.Value : value));

                            sb.Append(" AND ");

                            fparam = string.Format("@f{0}", ++paramNumber);

                            sb.Append(fparam);

                            sqlParam.Add(new SqlParameter(fparam, value2 == null ? DBNull.Value : value2));

                            break;

                        case rrFilterComparisionOperator.Blank:
                            break;

                        default:

                            // Plain comparisons send a null value as DBNull, which keeps the
                            // parameter typed for ADO.NET.
                            fparam = string.Format("@f{0}", ++paramNumber);

                            sb.Append(fparam);

                            sqlParam.Add(new SqlParameter(fparam, value == null ? DBNull.Value : value));

                            break;
                    }
                }

                for (int i = 0; i <= brackets; i++)
                {
                    sb.Append(")");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds an IN list from the selection values, or a null test when Values is null. A
        /// non-null but empty array produces "IN ()".
        /// </summary>
        private string BuildSelect(rrFilterSelectionsSql fs)
        {
            if (fs == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();

            string tabref = null;
            string fparam = null;

            if (!string.IsNullOrEmpty(fs.Table))
            {
                // Uses the same join registration as field filters, so a table already used there
                // shares its placeholder.
                tabref = AddRelation(new rrTableRelation(fs.Table, fs.TableKey,
                    fs.ForeignKey, fs.RelType, fs.RelFilter));
                sb.AppendFormat("{0}.[{1}] ", tabref, QuoteIdentifier(fs.Field));
            }
            else
            {
                sb.AppendFormat("A.[{0}] ", QuoteIdentifier(fs.Field));
            }

            if (fs.Values == null)
            {
                if (fs.LogicalNot)
                {
                    sb.Append("IS NOT NULL");
                }
                else
                {
                    sb.Append("IS NULL");
                }
            }
            else
            {
                if (fs.LogicalNot)
                {
                    sb.Append("NOT ");
                }

                sb.Append("IN (");

                // One parameter per value. For example, three values after two earlier parameters
                // give "IN (@f3,@f4,@f5)".
                for (int i = 0; i < fs.Values.Length; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(",");
                    }

                    fparam = string.Format("@f{0}", ++paramNumber);

                    sb.Append(fparam);
                        
                    sqlParam.Add(new SqlParameter(fparam, (object)fs.Values[i]));
                }

                sb.Append(")");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Finds an existing relation with the same Key or appends a new one. Returns the
        /// placeholder "{index}", so repeated uses of one table share one join.
        /// </summary>
        private string AddRelation(rrTableRelation rel)
        {
            if (rel == null)
            {
                throw new ArgumentNullException("relation");
            }

            string key = rel.Key;

            int index = -1;
            // Linear search that stops at the first match; duplicates are decided only by Key.
            for (int i = 0; ((i < sqlRel.Count) && (index < 0)); i++)
            {
                if (key.Equals(sqlRel[i].Key))
                {
                    index = i;
                }
            }

            if (index < 0)
            {
                index = sqlRel.Count;
                sqlRel.Add(rel);
            }

            // Both char operands are promoted via string concatenation. Index 2, for example,
            // yields "{2}", which string.Format in Build later replaces.
            return '{' + index.ToString() + '}';
        }

        /// <summary>
        /// Doubles every "]" so a name can sit inside T-SQL square brackets without ending the
        /// identifier early.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Rebuild the query strings
        /// </summary>
        public void Build()
        {
            // Resolves every relation to a real join with no substitutions.
            Build(null);
        }

        /// <summary>
        /// Rebuild the query strings with an optional join substitution selector
        /// </summary>
        /// <param name="joinSelect">a string specifying selection/substitution of joins</param>
        public void Build(string joinSelect)
        {
            // With no relations there are no placeholders, so the WHERE text is used as is and no
            // join text is produced.
            if (sqlRel.Count <= 0)
            {
                joinText = null;
                whereText = sqlWhere.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                List<string> fin = new List<string>();
                Dictionary<string, string> js = new Dictionary<string, string>();

                // Parses entries of the form "KEY" or "KEY$alias" separated by ';'. Keys are
                // stored upper-cased, so a relation's Key matches only if it equals that
                // upper-cased form.
                if (!string.IsNullOrEmpty(joinSelect))
                {
                    string[] fjn = joinSelect.Split(new char[] { ';' });
                    if (fjn != null)
                    {
                        foreach (string jn in fjn)
                        {
                            string k, v; int i = jn.IndexOf('$');
                            if (i < 0)
                            {
                                k = jn; v = null;
                            }
                            else
                            {
                                k = jn.Substring(0, i);
                                v = jn.Substring(i + 1);
                            }

                            // A later entry with the same key overwrites an earlier one.
                            js[k.ToUpper()] = v;
                        }
                    }
                }

                foreach (rrTableRelation rel in sqlRel)
                {
                    string joinref = null;

                    // A relation named in joinSelect gets no JOIN here; the caller is expected to
                    // supply that table some other way.
                    if (!js.ContainsKey(rel.Key))
                    {
                        switch (rel.Type)
                        {
                            case rrTableRelationType.Inner:
                                sb.Append("INNER JOIN ");
                                break;
                            case rrTableRelationType.Outer:
                                sb.Append("LEFT OUTER JOIN ");
                                break;
                            // Exists relations are written as subqueries, not joins, so one
                            // reaching this point cannot be rendered and throws.
                            case rrTableRelationType.Exists:
                                throw new NotImplementedException("relation");
                        }

                        // Argument order matters: {2} is the main table's foreign key and {1} is
                        // the joined table's primary key. For example: "INNER JOIN T ON A.[CustId]
                        // = T.[Id] ".
                        sb.AppendFormat("{0} ON A.[{2}] = {0}.[{1}] ",
                            SQLQuery.WrapTableName(rel.Table), QuoteIdentifier(rel.PrimaryKey), QuoteIdentifier(rel.ForeignKey));

                        if (!string.IsNullOrEmpty(rel.Filter))
                        {
                            // The relation filter is prefixed with "A.", so it is written as a
                            // reference on the main table alias.
                            sb.AppendFormat("AND A.{0} ", rel.Filter);
                        }
                    }
                    else
                    {
                        // The alias after '$' becomes the text that replaces this relation's
                        // placeholder.
                        js.TryGetValue(rel.Key, out joinref);
                    }

                    // Without an alias, placeholders resolve to the wrapped table name itself,
                    // which is also how the JOIN above refers to it.
                    if (string.IsNullOrEmpty(joinref))
                    {
                        joinref = SQLQuery.WrapTableName(rel.Table);
                    }

                    fin.Add(joinref);
                }

                joinText = sb.ToString();
                // Positions in fin match relation indexes, so "{0}" gets the first relation's
                // reference, "{1}" the second's, and so on.
                whereText = string.Format(sqlWhere.ToString(), fin.ToArray());
            }
        }
    }
}
