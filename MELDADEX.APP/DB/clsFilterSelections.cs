using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Possible selection from one column
    /// </summary>
    [Serializable]
    public class rrFilterSelection
    {
        public int ID;          // Option ID
        public string Title;    // Option title
        /// <summary>
        /// Create a new selection
        /// </summary>
        /// <param name="id">Option ID</param>
        /// <param name="title">Option Title</param>
        public rrFilterSelection(int id, string title)
        {
            ID = id; Title = title;
        }
        /// <summary>
        /// Copy a new selection from another one
        /// </summary>
        /// <param name="select">Selection</param>
        public rrFilterSelection(rrFilterSelection select)
        {
            // select must not be null.
            ID = select.ID; Title = select.Title;
        }

    }
    public class rrFilterSelectionEdit : rrFilterSelection
    {
        private bool _selected;             // Is selected

        /// <summary>
        /// Create a new edit selection from ID and title
        /// </summary>
        /// <param name="id">Option ID</param>
        /// <param name="title">Option Title</param>
        public rrFilterSelectionEdit(int id, string title) : base(id, title)
        {
            _selected = false;
        }
        /// <summary>
        /// Copy a new edit selection from another one
        /// </summary>
        /// <param name="select">Selection</param>
        public rrFilterSelectionEdit(rrFilterSelection select) : base(select)
        {
             // Selection state is never copied, even when the source is another edit selection, so
             // copied rows start unselected.
             _selected = false;
        }
        /// <summary>
        /// Name to show in the list box
        /// </summary>
        public string Name
        {
            get { return Title; }
        }

        public bool Selected
        {
            get { return _selected; } set { _selected = value; }
        }
    }
    /// <summary>
    /// Selections from one column
    /// </summary>
    [Serializable]
    public class rrFilterSelectionsSql
    {
        public string Field;                        // Column we are filtering
        public bool LogicalNot;                     // Filter NOT (Not in previous one)
        public int[] Values;                        // Selected ID list.
        public string Table;                        // Filtered table if outer join
        public string TableKey;                     // Outer join key - if OuterTable indicated
        public string ForeignKey;                   // Foreign key - if OuterTable indicated
        public rrTableRelationType RelType;
        public string RelFilter;                    // Optional outer join filter (closure) (Table outer join only).

        /// <summary>
        /// Create a sql list of allowed selections
        /// </summary>
        /// <param name="col">Foreign column</param>
        public rrFilterSelectionsSql(rrTableColumn col)
        {
            if (col == null) { throw new ArgumentNullException("column"); }
            // For a related column, Field is the foreign key field. Join details are copied only
            // when a relation exists.
            Field = col.Field;
            rrTableRelation rel = col.Relation;
            if (rel != null)
            {
                Table = rel.Table;
                TableKey = rel.PrimaryKey;
                ForeignKey = rel.ForeignKey;
                RelType = rel.Type;
                RelFilter = rel.Filter;
            }
        }
    }
    /// <summary>
    /// Allowed selections from one column.
    /// </summary>
    public class rrFilterSelections : List<rrFilterSelection>
    {
        private rrTableColumn _col;             // Foreign column
        public bool LogicalNot;                 // Filter NOT (Not in previous one)

        /// <summary>
        /// Create a selection on a foreign column
        /// </summary>
        /// <param name="col">Foreign column</param>
        public rrFilterSelections(rrTableColumn col)
        {
            _col = col;
        }
      
        /// <summary>
        /// Table column definition
        /// </summary>
        public rrTableColumn Column { get { return _col; } }

        /// <summary>
        /// Return a sql selection for the query
        /// </summary>
        /// <returns>Returns filter selections</returns>
        public rrFilterSelectionsSql GetSqlSelections()
        {
            // Returns null when there is no column or no selection, which callers read as no
            // restriction.
            if (_col == null) { return null; }
            if (this.Count <= 0) { return null; }
            rrFilterSelectionsSql fl = new rrFilterSelectionsSql(_col);
            fl.LogicalNot = LogicalNot;
            List<int> ls = new List<int>();
            foreach (rrFilterSelection fs in this)
            {
                // IDs keep list order; duplicates are not removed.
                ls.Add(fs.ID);
            }
            fl.Values = ls.ToArray();
            return fl;
        }

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        /// <returns>Returns a String that represents the current Object.</returns>
        public override string ToString()
        {
            if (_col == null) { return String.Empty; }
            if (this.Count <= 0) { return String.Empty; }
            // E.g. caption Status with titles Active and Expired gives "Status = Active, Expired",
            // or "Status <> Active, Expired" with LogicalNot. Titles are not quoted.
            StringBuilder st = new StringBuilder(_col.Caption);
            if (LogicalNot)
            {
                st.Append(" <> ");
            }
            else
            {
                st.Append(" = ");
            }
            bool first = true;
            foreach (rrFilterSelection fs in this)
            {
                if (first) { first = false; }
                else { st.Append(", "); }
                st.Append(fs.Title);
            }
            return st.ToString();
        }
    }
    /// <summary>
    /// Allowed selections from one column (used by data bindings).
    /// </summary>
    public class rrFilterSelectionsEdit : BindingList<rrFilterSelectionEdit>
    {
        private rrTableColumn _col;             // Foreign column
        public bool LogicalNot;                 // Filter NOT (Not in previous one)

        /// <summary>
        /// Returns a column which selections are based
        /// </summary>
        public rrTableColumn Column
        {
            get { return _col; }
        }
        /// <summary>
        /// Copy a new list of selection
        /// </summary>
        /// <param name="fs">Filter selections</param>
        public void Copy(rrFilterSelections fs)
        {
            if (fs == null) { throw new ArgumentNullException("filters"); }
            _col = fs.Column;
            this.Clear();
            foreach (rrFilterSelection f in fs)
            {
                this.Add(new rrFilterSelectionEdit(f));
            }
            // LogicalNot is taken from the source, and all rows start unselected.
            LogicalNot = fs.LogicalNot;
        }
        /// <summary>
        /// Copy a new list of selections
        /// </summary>
        /// <param name="column">Columnn</param>
        public void Copy(rrTableColumn column)
        {
            if (column == null) { throw new ArgumentNullException("column"); }
            _col = column;
            // LogicalNot keeps its previous value here.
            this.Clear();
        }

        /// <summary>
        /// Returns a new filter selections from current selection list.
        /// </summary>
        /// <returns>Filter selections</returns>
        public rrFilterSelections GetSelections()
        {
            // _col is null if Copy was never called; GetSqlSelections then returns null.
            rrFilterSelections sl = new rrFilterSelections(_col);
            sl.LogicalNot = LogicalNot;
            foreach (rrFilterSelectionEdit f in this)
            {
                if (f.Selected)
                {
                    sl.Add(new rrFilterSelection(f));
                }
            }
            // All rows selected without NOT is the same as no filter, so the list is emptied. With
            // none selected the list is also empty, so both cases mean no restriction. With NOT
            // and all selected, the full list is kept.
            if (sl.Count == this.Count && !sl.LogicalNot)
            {
                /* everything selected: no restriction needed */
                sl.Clear();
            }
            return sl;
        }
    }
}
