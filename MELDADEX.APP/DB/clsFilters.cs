using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Common filter functions
    /// </summary>
    public static class rrFilterCommon
    {
        /// <summary>
        /// Return comparision operator identifier
        /// </summary>
        /// <param name="index">Filter comparision operator</param>
        /// <returns>Returns comparision operator identifier</returns>
        public static string Operator(rrFilterComparisionOperator index)
        {
            // Values not listed return an empty string. Blank maps to the word "BLANK", and no
            // value is written after it in the texts built here.
            switch (index)
            {
                case rrFilterComparisionOperator.Equals: return "=";
                case rrFilterComparisionOperator.NotEquals: return "<>";
                case rrFilterComparisionOperator.LessThan: return "<";
                case rrFilterComparisionOperator.LessThanOrEqualTo: return "<=";
                case rrFilterComparisionOperator.GreaterThan: return ">";
                case rrFilterComparisionOperator.GreaterThanOrEqualTo: return ">=";
                case rrFilterComparisionOperator.StartsWith: return "LIKE";
                case rrFilterComparisionOperator.Between: return "BETWEEN";
                case rrFilterComparisionOperator.Blank: return "BLANK";
            }
            return String.Empty;
        }
        /// <summary>
        /// Return logical operator identifier
        /// </summary>
        /// <param name="index">Filter logic operator</param>
        /// <returns>Returns logical operator identifier</returns>
        public static string Logic(rrFilterLogicOperator index)
        {
            switch (index)
            {
                case rrFilterLogicOperator.AND: return "AND";
                case rrFilterLogicOperator.OR: return "OR";
                case rrFilterLogicOperator.NOT: return "NOT";
            }
            return String.Empty;
        }
        /// <summary>
        /// Format value to be used by the filter.
        /// Date, Time or DateTime are returned in short date format.
        /// </summary>
        /// <param name="col">Table column</param>
        /// <param name="val">Filter value</param>
        /// <param name="val2">Filter secondary value</param>
        /// <returns>Returns the filter value to be used by the search query</returns>
        public static string FormatValue(rrTableColumn col, object val, object val2)
        {
            // col must not be null. Text and Code values are wrapped in single quotes as they are,
            // e.g. ABC gives 'ABC'.
            switch (col.Type)
            {
                case rrTableColumnType.Text:
                case rrTableColumnType.Code:
                    if (val != null) { return String.Format("'{0}'", val); }
                    break;

                case rrTableColumnType.Date:
                case rrTableColumnType.Time:
                case rrTableColumnType.DateTime:
                    // A DateTime is written in the current culture's short date pattern, in
                    // quotes, with the time of day dropped.
                    if (val != null) { return String.Format("'{0:d}'", val); }
                    break;

                case rrTableColumnType.Option:
                    // Option columns show Value2 instead of Value, and only when Value is set; a
                    // null Value2 gives an empty string.
                    if (val != null) { return System.Convert.ToString(val2); }
                    break;
            }
            // Other types use the value's own ToString. A null value gives an empty string for
            // every type.
            if (val != null) { return val.ToString(); }
            return String.Empty;
        }
    }

    /// <summary>
    /// Sql filter condition (single condition)
    /// </summary>
    [Serializable]
    public class rrFilterConditionSql
    {
        public string Field;                     // Column we are filtering
        public rrFilterComparisionOperator Operator;    // Filter comparision operator
        public object Value;                     // Filter value
        public object Value2;                    // Secondary filter value (Between operator only)
        public bool LogicalOr;                  // Filter OR previous one
        public bool LogicalNot;                 // Filter NOT (Not in previous one)
        public string Table;                // Filtered table if outer join
        public string TableKey;             // Outer join key - if Table indicated
        public string ForeignKey;           // Foreign key - if Table indicated
        public rrTableRelationType RelType;
        public string RelFilter;            // Optional outer join filter (closure) (Table outer join only).

        // How many open or closing brackets we are using for the filter.
        public int OpenBrackets;
        /// <summary>
        /// Together with OpenBrackets, filled by GetSqlConditions and read by GetText to place
        /// parentheses.
        /// </summary>
        public int CloseBrackets;
        protected rrTableColumn _col;

        /// <summary>
        /// Create a new filter SQL condition (used by search query)
        /// </summary>
        /// <param name="field">Table column idenfier</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="value">Filter value</param>
        public rrFilterConditionSql(string field, rrFilterComparisionOperator oper, object value)
        {
            Field = field; Operator = oper; Value = value;
        }

        /// <summary>
        /// Create a new filter SQL condition based on edit condition.
        /// </summary>
        /// <param name="f">Filter record</param>
        public rrFilterConditionSql(rrFilterCondition f)
        {
            // f and its column must not be null. For a related column, Field is the foreign key
            // field set by AddRelation.
            _col = f.Column;
            Field = _col.Field; Operator = f.Operator;
            Value = f.Value; Value2 = f.Value2;
            LogicalOr = f.LogicalOr; LogicalNot = false;
            rrTableRelation rel = _col.Relation;

            // Join details are copied only for related columns; otherwise Table, TableKey,
            // ForeignKey and RelFilter stay null.
            if (rel != null)
            {
                Table = rel.Table;
                TableKey = rel.PrimaryKey;
                ForeignKey = rel.ForeignKey;
                RelType = rel.Type;
                RelFilter = rel.Filter;
            }
            // NOT is folded into the operator where a counterpart is listed. LogicalNot ends up
            // true only for StartsWith, Between, Blank and any other operator not listed here.
            if (f.LogicalNot)
            {
                switch (Operator)
                {
                    case rrFilterComparisionOperator.Equals:
                        Operator = rrFilterComparisionOperator.NotEquals; break;
                    case rrFilterComparisionOperator.NotEquals:
                        Operator = rrFilterComparisionOperator.Equals; break;
                    case rrFilterComparisionOperator.LessThan:
                        Operator = rrFilterComparisionOperator.GreaterThanOrEqualTo; break;
                    case rrFilterComparisionOperator.LessThanOrEqualTo:
                        Operator = rrFilterComparisionOperator.GreaterThan; break;
                    case rrFilterComparisionOperator.GreaterThan:
                        Operator = rrFilterComparisionOperator.LessThanOrEqualTo; break;
                    case rrFilterComparisionOperator.GreaterThanOrEqualTo:
                        Operator = rrFilterComparisionOperator.LessThan; break;
                    default: LogicalNot = true; break;
                }
            }
        }

        /// <summary>
        /// Table column definition
        /// </summary>
        public rrTableColumn Column { get { return _col; } }
    }

    /// <summary>
    /// Table filter condition
    /// </summary>
    [Serializable]
    public class rrFilterCondition
    {
        protected rrTableColumn _col;
        public rrFilterComparisionOperator Operator;    // Filter comparision operator
        public object Value;                     // Filter value
        public object Value2;                     // Secondary filter value (Between operator only)
        public bool LogicalOr;                  // Filter OR previous one
        public bool LogicalNot;                 // Filter NOT (Not in previous one)

        /// <summary>
        /// Create a new filter condition
        /// </summary>
        /// <param name="col">Table column definition</param>
        public rrFilterCondition(rrTableColumn col)
        {
            if (col == null) { throw new ArgumentNullException("column"); }
            _col = col; 
        }

        /// <summary>
        /// Create a new filter condition
        /// </summary>
        /// <param name="col">Table column definition</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="val">Filter value</param>
        public rrFilterCondition(rrTableColumn col, rrFilterComparisionOperator oper, object val) :
               this(col) { Operator = oper;  Value = val; }

        /// <summary>
        /// Create a new filter condition
        /// </summary>
        /// <param name="col">Table column definition</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="val">Filter value</param>
        /// <param name="val2">Secondary filter value</param>
        public rrFilterCondition(rrTableColumn col, rrFilterComparisionOperator oper, object val, object val2) : 
               this(col, oper, val) { Value2 = val2; }

        /// <summary>
        /// Create a new filter condition
        /// </summary>
        /// <param name="col">Table column definition</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="val">Filter value</param>
        /// <param name="val2">Secondary filter value</param>
        /// <param name="logicalOr">True is previous condition is logical OR</param> 
        /// <param name="logicalNot">True is previous condition is logical NOT </param> 
        public rrFilterCondition(rrTableColumn col, rrFilterComparisionOperator oper, object val, 
            object val2, bool logicalOr, bool logicalNot) : this(col, oper, val, val2) 
        { LogicalOr = logicalOr; LogicalNot = logicalNot; }

        /// <summary>
        /// Copy new filter condition from other one
        /// </summary>
        /// <param name="condition">Filter condition</param>
        public rrFilterCondition(rrFilterCondition condition)
        { 
            // The column and the value objects are shared with the source condition.
            _col = condition._col; Operator = condition.Operator;
            Value = condition.Value; Value2 = condition.Value2;
            LogicalOr = condition.LogicalOr; LogicalNot = condition.LogicalNot;
        }

        /// <summary>
        /// Table column definition
        /// </summary>
        public rrTableColumn Column { get { return _col; } }
    }

    /// <summary>
    /// Filter condition used for data binding edit (with group logic)
    /// </summary>
    public class rrFilterConditionEdit : rrFilterCondition
    {
        /// <summary>
        /// 1 marks the first row, 2 an OR onto a different column than the row before (a new
        /// group), and 0 any other row. Only CalcGroups sets 1 and 2; new rows start at 0.
        /// </summary>
        internal int groupStart;                // Logic grouping 

        /// <summary>
        /// Create a new filter edit condition
        /// </summary>
        /// <param name="col">Table column definition</param>
        public rrFilterConditionEdit(rrTableColumn col) : base(col)
        {
            groupStart = 0;
        }

        /// <summary>
        /// Copy filter edit condition from other one
        /// </summary>
        /// <param name="condition">Filter edit condition</param>
        public rrFilterConditionEdit(rrFilterCondition condition) : base(condition)
        { 
            groupStart = 0;
        }

        /// <summary>
        /// User filter group name to show/hide
        /// </summary>
        public string Group
        {
            get 
            {
                // Only group starts report "OR"; every other row returns null.
                if (this.groupStart == 2)
                {
                    return rrFilterCommon.Logic(rrFilterLogicOperator.OR);
                }
                return null;
            }
        }

        /// <summary>
        /// Filter text representation like "And [Title] [Equals] 'Unemployed'".
        /// </summary>
        public string Name
        {
            get
            {
                StringBuilder st = new StringBuilder();
                if (_col != null)
                {
                    // The AND/OR prefix is left out for the first row and for group starts; Group
                    // supplies the OR for a group start. E.g. a plain OR row gives "OR Title", and
                    // a NOT on the first row gives "NOT Title".
                    if (this.groupStart == 0)
                    {
                        if (this.LogicalOr)
                        {
                            st.Append(rrFilterCommon.Logic(rrFilterLogicOperator.OR));
                        }
                        else
                        {
                            st.Append(rrFilterCommon.Logic(rrFilterLogicOperator.AND));
                        }
                        st.Append(" ");
                    }
                    if (this.LogicalNot)
                    {
                        st.Append(rrFilterCommon.Logic(rrFilterLogicOperator.NOT));
                        st.Append(" ");
                    }
                    st.Append(_col.Caption);
                }
                return st.ToString();
            }
        }

        /// <summary>
        /// Filter logical representation like "[Equals] 'Unemployed'".
        /// </summary>
        public string Filter
        {
            get
            {
                StringBuilder st = new StringBuilder();

                if (_col != null)
                {
                    st.Append(rrFilterCommon.Operator(this.Operator));

                    // Blank shows only the operator word. Between shows both values joined by AND,
                    // e.g. "BETWEEN 1 AND 5". Other operators show one value with a space on each
                    // side. NOT is shown by Name, not folded into the operator here.
                    switch (this.Operator)
                    {
                        case rrFilterComparisionOperator.Blank:
                            break;

                        case rrFilterComparisionOperator.Between:
                            st.AppendFormat(" {0} {1} {2}",
                            rrFilterCommon.FormatValue(_col, this.Value, null), 
                            rrFilterCommon.Logic(rrFilterLogicOperator.AND),
                            rrFilterCommon.FormatValue(_col, this.Value2, null));
                            break;

                        default:
                            st.AppendFormat(" {0} ",
                            rrFilterCommon.FormatValue(_col, this.Value, this.Value2));
                            break;
                    }
                }
                return st.ToString();
            }
        }

        /// <summary>
        /// Set new column definition
        /// </summary>
        /// <param name="value">Table column definition</param>
        public void SetColumn(rrTableColumn value)
        {
            // Changing the column does not rerun CalcGroups, though group marks depend on column
            // names.
            if (value == null) { throw new ArgumentNullException("column"); }
            _col = value;
        }
    }   
    /// <summary>
    /// List of table filter conditions
    /// </summary>
    [Serializable]
    public class rrFilterConditions : List<rrFilterCondition>
    {
        private rrTable _table;

        /// <summary>
        /// Create a new filter list for a table
        /// </summary>
        /// <param name="table">Table schema</param>
        public rrFilterConditions(rrTable table)
        {
            if (table == null) { throw new ArgumentNullException("table"); }
            _table = table;
        }

        /// <summary>
        /// Copy a new search filter list from another one
        /// </summary>
        /// <param name="fs">Search filters</param>
        public rrFilterConditions(rrFilterConditions fs)
        {
            if (fs == null) { throw new ArgumentNullException("filters"); }
            _table = fs.Table;
            // AddRange copies references, so both lists share the same condition objects, and
            // editing a condition changes both.
            this.AddRange(fs);
        }
        /// <summary>
        /// Returns filter list table
        /// </summary>
        public rrTable Table
        {
            get { return _table; }
        }
        /// <summary>
        /// Copy a new filter list from other one (table is not copied)
        /// </summary>
        /// <param name="fs">Search filters</param>
        public void Copy(rrFilterConditions fs)
        {
            if (fs == null) { throw new ArgumentNullException("filters"); }
            // The table is kept; only the conditions are replaced, and they are shared with fs.
            this.Clear();
            this.AddRange(fs);
        }
        /// <summary>
        /// Add new filter to the list
        /// </summary>
        /// <param name="column">Column filtered</param>
        /// <returns>Filter</returns>
        public rrFilterCondition AddFilter(rrTableColumn column)
        {
            rrFilterCondition fc = new rrFilterCondition(column);
            this.Add(fc); return fc;
        }
        /// <summary>
        /// Add new filter to the list
        /// </summary>
        /// <param name="column">Column filtered</param>
        /// <returns>Filter</returns>
        public rrFilterCondition AddFilter(string column)
        {
            // The name is looked up ignoring case. An unknown name gives a null column, and the
            // rrFilterCondition constructor throws ArgumentNullException.
            return AddFilter(this.Table[column]);
        }
        /// <summary>
        /// Add new filter to the list
        /// </summary>
        /// <param name="column">Column filtered</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="val">Filter value</param>
        /// <returns>Filter</returns>
        public rrFilterCondition AddFilter(rrTableColumn column, rrFilterComparisionOperator oper, object val)
        {
            rrFilterCondition fc = AddFilter(column);
            fc.Operator = oper; fc.Value = val;
            return fc;
        }
        /// <summary>
        /// Add new filter to the list
        /// </summary>
        /// <param name="column">Column filtered</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="val">Filter value</param>
        /// <returns>Filter</returns>
        public rrFilterCondition AddFilter(string column, rrFilterComparisionOperator oper, object val)
        {
            rrFilterCondition fc = AddFilter(column);
            fc.Operator = oper; fc.Value = val;
            return fc;
        }
        /// <summary>
        /// Add new filter to the list
        /// </summary>
        /// <param name="column">Column filtered</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="val">Filter value</param>
        /// <param name="val2">Secondary filter</param>
        /// <returns>Filter</returns>
        public rrFilterCondition AddFilter(string column, rrFilterComparisionOperator oper, object val, object val2)
        {
            rrFilterCondition fc = AddFilter(column, oper, val);
            fc.Value2 = val2;
            return fc;
        }
        /// <summary>
        /// Add new filter to the list
        /// </summary>
        /// <param name="column">Column filtered</param>
        /// <param name="oper">Comparision operator</param>
        /// <param name="val">Filter value</param>
        /// <param name="val2">Secondary filter </param>
        /// <param name="logicalOr">Is this condition logical OR </param>
        /// <param name="logicalNot">Is this condition logical NOT </param>
        /// <returns>Filter</returns>
        public rrFilterCondition AddFilter(string column, rrFilterComparisionOperator oper, object val, object val2,
                                          bool logicalOr, bool logicalNot)
        {
            rrFilterCondition fc = AddFilter(column, oper, val, val2);
            fc.LogicalOr = logicalOr; fc.LogicalNot = logicalNot;
            return fc;
        }
        /// <summary>
        /// Create new sql filter list from the condition list 
        /// </summary>
        /// <returns>Returns a list of sql conditions</returns>
        public rrFilterConditionSql[] GetSqlConditions()
        {
            // Returns null for an empty list, and callers treat null as no filter. Otherwise the
            // result has one entry per condition in the same order, so GetText can pair them by
            // index.
            if (Count <= 0) { return null; }
            rrFilterConditionSql fs, first, prev, sql;
            // logor marks where a run of ORs on one column begins. prev is the last group start,
            // i.e. the last OR onto a different column, or the first condition if there is none.
            // first is the first condition.
            rrFilterConditionSql logor = null;
            rrFilterConditionSql[] fss = new rrFilterConditionSql[this.Count];
            rrFilterCondition fc = this[0];
            fs = new rrFilterConditionSql(fc);
            rrFilterCondition pc = fc;
            fss[0] = sql = fs;
            first = prev = sql;
            for (int t = 1; t < this.Count; t++)
            {
                fc = this[t];
                fs = new rrFilterConditionSql(fc);
                if (fs.LogicalOr == false)
                {
                    // An AND ends an open same-column OR run: brackets go around the run, closed
                    // at the previous condition.
                    if (logor != null)
                    {
                        logor.OpenBrackets += 1;
                        sql.CloseBrackets += 1;
                        logor = null;
                    }
                }
                else
                {
                    // An OR onto a different column than the row before starts a new bracket
                    // group. The previous condition closes one bracket, this one opens one, and
                    // the first condition opens one when it leads the first group. E.g. A = 1 OR B
                    // = 2 AND C = 3 is bracketed as (A = 1) OR (B = 2 AND C = 3).
                    if (fc.Column.Name.CompareTo(pc.Column.Name) != 0)
                    {
                        if (logor != null)
                        {
                            // A run that begins at the group start gets no extra brackets, as the
                            // group's own brackets already enclose it.
                            if (logor != prev)
                            {
                                logor.OpenBrackets += 1;
                                sql.CloseBrackets += 1;
                            }
                            logor = null;
                        }
                        if (prev == first)
                        {
                            first.OpenBrackets += 1;
                        }
                        sql.CloseBrackets += 1;
                        fs.OpenBrackets += 1;
                        prev = fs;
                    }
                    else if (logor == null)
                    {
                        // An OR on the same column as the row before opens a run. It is bracketed
                        // at the next AND or column change, or after the loop.
                        logor = sql;
                    }
                }
                pc = fc;
                sql = fs; fss[t] = sql;
            }
            // The last condition's close count is set, not added, to close the last group's
            // bracket, if any group was started. Any close count given to it earlier in the loop is replaced.
            sql.CloseBrackets = (prev == first) ? 0 : 1;
            // A same-column OR run still open at the end is bracketed here, unless it began at the
            // last group start.
            if (logor != null && logor != prev)
            {
                logor.OpenBrackets += 1;
                sql.CloseBrackets += 1;
            }
            return fss;
        }

        /// <summary>
        /// Return a short filter text representation for the 
        /// Query column filtered by the condition.
        /// </summary>
        /// <returns>Returns a simple filter text over the column- can be used only with a single column</returns>
        public rrFilterConditionSql[] GetSqlConditions(bool hiddenColumnsFiltersOnly)
        {
            // The conditions on hidden columns, or those on the shown ones; never null.
            rrFilterConditionSql[] all = GetSqlConditions();
            if (all == null) { return new rrFilterConditionSql[0]; }
            return Array.FindAll(all, c => c.Column != null && c.Column.Hidden == hiddenColumnsFiltersOnly);
        }

        public override string ToString()
        {
            // Builds new SQL conditions on every call.
            return GetText(GetSqlConditions());
        }

        /// <summary>
        /// Convert an array of sql conditions to a short filter text representation
        /// </summary>
        /// <returns>Returns a short filter text representation.</returns>
        public string GetText(rrFilterConditionSql[] list)
        {
            if (list == null) { return String.Empty; }
            StringBuilder st = new StringBuilder();
            rrFilterConditionSql sql;
            rrFilterCondition cnd;
            // Loops over this list's Count and reads list[t]. The list must come from
            // GetSqlConditions on this same list with no changes in between, or a shorter array
            // throws IndexOutOfRangeException.
            for (int t = 0; t < this.Count; t++)
            {
                cnd = this[t]; sql = list[t];
                if (t > 0)
                {
                    st.Append(" ");
                    // The first condition's OR/AND flag is never written, as nothing comes before
                    // it.
                    if (sql.LogicalOr)
                    {
                        st.Append(rrFilterCommon.Logic(rrFilterLogicOperator.OR));
                    }
                    else
                    {
                        st.Append(rrFilterCommon.Logic(rrFilterLogicOperator.AND));
                    }
                    st.Append(" ");
                }
                for (int k = 0; k < sql.OpenBrackets; k++)
                {
                    st.Append("(");
                }

                st.Append(cnd.Column.Caption); st.Append(" ");
                if (sql.LogicalNot)
                {
                    st.Append(rrFilterCommon.Logic(rrFilterLogicOperator.NOT)); st.Append(" ");
                }
                // Operator and NOT come from the SQL condition, not from cnd. A NOT folded into
                // the operator shows as the swapped operator, e.g. NOT Equals reads as "<>".
                st.Append(rrFilterCommon.Operator(sql.Operator));

                switch (sql.Operator)
                {
                    case rrFilterComparisionOperator.Between:
                        st.AppendFormat(" {0} {1} {2}",
                        rrFilterCommon.FormatValue(cnd.Column, sql.Value, null),
                        rrFilterCommon.Logic(rrFilterLogicOperator.AND),
                        rrFilterCommon.FormatValue(cnd.Column, sql.Value2, null)); break;

                    case rrFilterComparisionOperator.Blank:
                        break;

                    default:
                        st.AppendFormat(" {0}",
                        rrFilterCommon.FormatValue(cnd.Column, sql.Value, sql.Value2)); break;
                }
                for (int k = 0; k < sql.CloseBrackets; k++)
                {
                    st.Append(")");
                }
            }
            return st.ToString();
        }
    }
    /// <summary>
    /// List of search filters used by data binding edit
    /// </summary>
    public class rrFilterConditionsEdit : BindingList<rrFilterConditionEdit>
    {
        private rrTable _table;

        /// <summary>
        /// Filter list
        /// </summary>
        public rrFilterConditionsEdit()
        {
        }
        /// <summary>
        /// Returns table definition
        /// </summary>
        public rrTable Table
        {
            get { return _table; }
        }
        /// <summary>
        /// Copy a new search filter list
        /// </summary>
        /// <param name="fs">Search filters</param>
        public void Copy(rrFilterConditions fs)
        {
            if (fs == null) { throw new ArgumentNullException("filters"); }
            _table = fs.Table;
            this.Clear();
            foreach (rrFilterCondition f in fs)
            {
                // Each row is a new edit object holding the condition's fields; the column object
                // is still shared.
                this.Add(new rrFilterConditionEdit(f));
            }
            // Group marks must be recalculated after loading, as the new rows all start at 0.
            CalcGroups();
        }
        /// <summary>
        /// Copy a new search filter list
        /// </summary>
        /// <param name="table">Table schema</param>
        public void Copy(rrTable table)
        {
            if (table == null) { throw new ArgumentNullException("table"); }
            _table = table;
            this.Clear();
            CalcGroups();
        }
        /// <summary>
        /// Returns a new filter list from filter edit conditions
        /// </summary>
        /// <returns>Returns filter conditions</returns>
        public rrFilterConditions GetFilters()
        {
            // Throws ArgumentNullException if neither Copy overload has set the table yet.
            rrFilterConditions fl = new rrFilterConditions(_table);
            foreach (rrFilterConditionEdit f in this)
            {
                // Only the condition fields are copied back; groupStart is edit-only and is
                // dropped.
                fl.Add(new rrFilterCondition(f));
            }
            return fl;
        }
        /// <summary>
        /// Optimize groups to show or hide (used to find groups)
        /// </summary>
        public int CalcGroups()
        {
            // Starts a group on the same rule as GetSqlConditions: an OR whose column Name differs
            // from the row before. Returns the number of groups including the first row. E.g. A,
            // OR B, AND C, OR C gives 2, as only B starts a new group. An empty list returns 0.
            int cnt = 0;
            if (this.Count == 0) { return cnt; }
            rrFilterConditionEdit prev, sel;

            sel = this[0];
            prev = sel; int g = 1;
            cnt++;
            // The first row is always marked 1, whatever its own OR flag.
            if (sel.groupStart != g) { sel.groupStart = g; }

            for (int index = 1; index < this.Count; index++)
            {
                sel = this[index]; g = 0;
                if (sel.LogicalOr && sel.Column.Name.CompareTo(prev.Column.Name) != 0)
                {
                    g = 2; cnt++;
                }
                prev = sel;
                if (sel.groupStart != g) { sel.groupStart = g; }
            }
            return cnt;
        }
    }
}
