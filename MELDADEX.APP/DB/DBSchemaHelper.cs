using System;
using System.Collections.Generic;
using MELDADEX.APP.Common;
namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Database Column
    /// </summary>
    [Serializable]
    public class rrTableColumn
    {
        public string Name;                     // Column name (unique identifier)
        public string Field;                    // Database column/field with a relation column maps to relation foreign key
        public string Caption;                  // Column caption (shown to the user)
        public rrTableColumnType Type;          // Column data type
        public int SubType;                     // Column sub type
        public string Param;                    // Column parameters
        private rrTableRelation _rel;		    // Foreign table relation
        public Type SourceColumnType;           // Type of the column's source values (option lists and checkboxes read as strings or numbers)
        public string FieldName;                // Field an option list shows from the table named in Param
        public bool Hidden;                     // Filtered inside the list's query rather than over its result

        /// <summary>
        /// Create empty table column.
        /// </summary>
        public rrTableColumn()
        {
        }

        /// <summary>
        /// Create new table column (no caption).
        /// </summary>
        /// <param name="name">Column unique identifier</param>
        /// <param name="type">Column data type</param>
        public rrTableColumn(string name, rrTableColumnType type)
        {
            // Field starts equal to Name; AddRelation may later point it at a foreign key.
            Name = name; Field = name;
            Caption = name; Type = type;
        }

        /// <summary>
        /// Create new table column.
        /// </summary>
        /// <param name="name">Column unique identifier</param>
        /// <param name="caption">Column caption</param>
        /// <param name="type">Column data type</param>
        public rrTableColumn(string name, string caption, rrTableColumnType type)
        {
            Name = name; Field = name;
            Caption = caption;  Type = type;
        }

        /// <summary>
        /// Create new table column.
        /// </summary>
        /// <param name="name">Column unique identifier</param>
        /// <param name="caption">Column caption</param>
        /// <param name="type">Column data type</param>
        /// <param name="subType">Column sub type</param>
        /// <param name="param">Column parameters</param>
        public rrTableColumn(string name, string caption, rrTableColumnType type,
                             int subType, string param) : this(name, caption, type)
        { SubType = subType; Param = param; }

        /// <summary>
        /// Create new table column read through a relation: alias names the relation (its Table)
        /// that rrTable.AddRelation adds later, field the column read in that table.
        /// </summary>
        public rrTableColumn(string name, string caption, rrTableColumnType type, string alias,
                             string field, int subType, string param) : this(name, caption, type, subType, param)
        { Alias = alias; FieldName = field; }

        /// <summary>
        /// Relation alias given to the column before its relation is added (see rrTable.AddRelation).
        /// </summary>
        public string Alias;

        /// <summary>
        /// Returns column relation (for foreign keys only).
        /// </summary>
        public rrTableRelation Relation { get { return _rel; } }

        /// <summary>
        /// Turns column into a foreign key associated with the given table.
        /// </summary>
        /// <param name="rel">Table relation</param>
        public rrTableRelation AddRelation(string field, rrTableRelation rel)
        {
            if (rel == null) { throw new ArgumentNullException("relation"); }
            _rel = rel;
            // Field is replaced by the foreign key field, so after this call Field no longer
            // equals Name. The filter and selection SQL objects read Field.
            this.Field = field;
            return _rel;
        }

        /// <summary>
        /// Returns true if the column has field, caption, name fields not null.
        /// </summary>
        public bool Searchable
        {
            // Only null is tested, so empty strings still count as searchable. The parameterless
            // constructor leaves all three null.
            get { return (Field != null && Name != null && Caption != null); }
        }

        /// <summary>
        /// Returns the column parameters split by ';' (or null if none).
        /// </summary>
        public string[] ParamArray
        {
            get
            {
                if (Param == null) { return null;  }
                // Empty items are kept: "a;;b" gives three entries, and an empty Param gives one
                // empty entry.
                return Param.Split(new char[] { ';' });
            }
        }

    }

    /// <summary>
    /// Table Column Index Definition
    /// </summary>
    public class rrTableIndex
    {
        public string Name;         // Index name or identifier
        public string Field;        // Column which is indexed
        public bool Clustered;      // Use clustered index

        /// <summary>
        /// Create empty table index.
        /// </summary>
        public rrTableIndex()
        {
        }
        /// <summary>
        /// Create new table index.
        /// </summary>
        /// <param name="name">Index name</param>
        /// <param name="field">Indexed field</param>
        /// <param name="clustered">True to create clustered, false if non-clustered table index</param>
        public rrTableIndex(string name, string field, bool clustered)
        {
            Name = name; Field = field; Clustered = clustered;
        }
    }

    /// <summary>
    /// Database Column Relation
    /// </summary>
    [Serializable]
    public class rrTableRelation
    {
        public string Table;		// Table2 containing the tableKey
        public string PrimaryKey;	// Table2 primary key
        public string ForeignKey;	// Table1 foreign key
        public rrTableRelationType Type;
        public string Filter;		// Additional relation filter

        /// <summary>
        /// Create empty table relation.
        /// </summary>
        public rrTableRelation()
        {
        }

        /// <summary>
        /// Create new table relation.
        /// </summary>
        /// <param name="table">Foreign table name</param>
        /// <param name="primaryKey">Foreign table key (primary key)</param>
        /// <param name="foreignKey">Foreign key column name</param>
        public rrTableRelation(string table, string primaryKey, string foreignKey)
        {
            Table = table; PrimaryKey = primaryKey;
            ForeignKey = foreignKey;
            // A relation made without an explicit type is an outer join.
            Type = rrTableRelationType.Outer;
        }

        /// <summary>
        /// Create new table relation.
        /// </summary>
        /// <param name="table">Foreign table name</param>
        /// <param name="primaryKey">Foreign table key (primary key)</param>
        /// <param name="foreignKey">Foreign key column name</param>
        /// <param name="type">Outer or Inner type</param>
        public rrTableRelation(string table, string primaryKey, string foreignKey,
                               rrTableRelationType type)
        {
            Table = table; PrimaryKey = primaryKey;
            ForeignKey = foreignKey; Type = type;
        }

        /// <summary>
        /// Create new table relation.
        /// </summary>
        /// <param name="table">Foreign table name</param>
        /// <param name="primaryKey">Foreign table key (primary key)</param>
        /// <param name="foreignKey">Foreign key column name</param>
        /// <param name="type">Outer or Inner type</param>
        /// <param name="filter">Additional relation filter</param>
        public rrTableRelation(string table, string primaryKey, string foreignKey,
                               rrTableRelationType type, string filter) :
               this(table, primaryKey, foreignKey, type) { Filter = filter; }

        /// <summary>
        /// Relation identifier
        /// </summary>
        public string Key
        {
            // Table "Customer" with ForeignKey "CustID" gives "CUSTOMER:CUSTID". Upper-casing
            // makes keys that differ only in case equal. A null part formats as empty, e.g.
            // ":CUSTID".
            get { return String.Format("{0}:{1}", Table, ForeignKey).ToUpper(); }
        }
    }

    /// <summary>
    /// Database Table Definition
    /// </summary>
    public class rrTable
    {
        /// <summary>
        /// Columns are kept sorted by name, so enumeration follows key order, not the order of
        /// AddColumn calls.
        /// </summary>
        private SortedList<string, rrTableColumn> _cols;
        private Dictionary<string, rrTableIndex> _idxs;
        public readonly string Name;            // Table name		
        public readonly string Caption;         // Table caption 
        public readonly string Key;             // Table key (primary key) column 
        /// <summary>
        /// KeyCode may be null, as Blank(name) passes none.
        /// </summary>
        public readonly string KeyCode;         // Table alternative key column (code)

        public rrTable(string name, string caption, string key) : this(name, caption, key, null)
        {
        }

        /// <summary>
        /// A table keyed on several columns: Key stays null.
        /// </summary>
        public rrTable(string name, string caption, string[] keys) : this(name, caption, null, null)
        {
            PrimaryKeys = keys;
        }

        public readonly string[] PrimaryKeys;   // Table key columns when keyed on several

        /// <summary>
        /// Adds a relation by its alias (rel.Table): each column declared with that alias becomes a
        /// foreign key on rel.ForeignKey through it.
        /// </summary>
        public void AddRelation(rrTableRelation rel)
        {
            if (rel == null) { throw new ArgumentNullException("relation"); }
            foreach (rrTableColumn col in _cols.Values)
            {
                if (col.Alias == rel.Table) { col.AddRelation(rel.ForeignKey, rel); }
            }
        }

        public rrTable(string name, string caption, string key, string keycode)
        {
            Name = name; Caption = caption; 
            Key = key; KeyCode  = keycode; 
            _cols = new SortedList<string, rrTableColumn>();
            // Indexes stay off (null) until EnableIndexes; HasIndexes and GetIndex both test for
            // that null.
            _idxs = null;
        }

        /// <summary>
        /// Database Table Columns
        /// </summary>
        public SortedList<string, rrTableColumn> Columns
        {
            get { return _cols; }
        }

        /// <summary>
        /// Database Table Indexes
        /// </summary>
        public Dictionary<string, rrTableIndex> Indexes
        {
            get { return _idxs; }
        }    

        /// <summary>
        /// Returns true if the table has table indexes.
        /// </summary>
        public bool HasIndexes
        {
            get { return _idxs != null; }
        }

        /// <summary>
        /// Add a column to the table. Returns the column added.
        /// </summary>
        /// <param name="col">Table column (must not be null)</param>
        /// <returns>Table column</returns>
        public rrTableColumn AddColumn(rrTableColumn col)
        {
            if (col == null) { throw new ArgumentNullException("column"); }
            // The name is the key in Columns. Adding a column with an existing name replaces the
            // earlier one instead of throwing.
            if (String.IsNullOrEmpty(col.Name)) { throw new ArgumentNullException("column.name"); }
            _cols[col.Name] = col;
            return col;
        }

        /// <summary>
        /// Retrieves a table column
        /// </summary>
        /// <param name="index">Column unique identifier</param>
        /// <returns>Table column</returns>
        public rrTableColumn this[string index]
        {
            get
            {
                rrTableColumn col = null;
                foreach (KeyValuePair<string, rrTableColumn> c in _cols)
                {
                    // Lookup ignores case, while the SortedList keys are case-sensitive. Columns
                    // added as "Code" and "CODE" are both kept, and whichever comes first in key
                    // order is returned. Returns null when nothing matches; a null index throws
                    // NullReferenceException.
                    if (c.Key.ToUpper() == index.ToUpper())
                    {
                        col = c.Value; break;
                    }
                }
                return col;
            }
        }

        /// <summary>
        /// Enable table indexing
        /// </summary>
        public void EnableIndexes()
        {
            if (_idxs == null) { _idxs = new Dictionary<string, rrTableIndex>(); }            
        }

        /// <summary>
        /// Add a index to the table. Returns the index added.
        /// </summary>
        /// <param name="idx">Table index (must not be null)</param>
        /// <returns>Table index</returns>
        public rrTableIndex AddIndex(rrTableIndex idx)
        {
            if (idx == null) { throw new ArgumentNullException("index"); }            
            // EnableIndexes must be called first; until then _idxs is null and this line throws
            // NullReferenceException. Indexes are keyed by Field, not Name, so a second index on
            // the same field replaces the first, and GetIndex expects the field.
            _idxs[idx.Field] = idx;
            return idx;
        }

        /// <summary>
        /// Retrieves a table index
        /// </summary>
        /// <param name="index">Index unique identifier</param>
        /// <returns>Table index</returns>
        public rrTableIndex GetIndex(string index)
        {
            // A table without indexes enabled returns null here instead of throwing.
            if (_idxs == null) { return null; }
            rrTableIndex rt;

            if (_idxs.TryGetValue(index, out rt))
            {
                return rt;
            }            
            return null;
        }

        /// <summary>
        /// Resolve a query order entry against this table, handling the case
        /// where the column is an outer foreign key (joined table).
        /// </summary>
        public rrQueryOrderEntrySql ResolveQueryOrder(rrQueryOrderEntry entry)
        {
            if (entry == null) { throw new ArgumentNullException("entry"); }
            // The key column is matched by exact, case-sensitive name and passed through unchanged
            // with false, unlike the case-insensitive lookup below.
            if (entry.Column == this.Key)
            {
                return new rrQueryOrderEntrySql(entry, false);
            }
            rrTableColumn col = this[entry.Column];
            // Only a plain column (no relation, non-empty Field) is mapped to its database field.
            // A related column, an empty Field or a name not in the table all fall through to the
            // entry as given, with true.
            if (col != null && col.Relation == null && !String.IsNullOrEmpty(col.Field))
            {
                return new rrQueryOrderEntrySql(col.Field, false, entry.Descending, entry.Collate);
            }
            return new rrQueryOrderEntrySql(entry, true);
        }
    }

    /// <summary>
    /// A cache of all table schemas
    /// </summary>
    public static class TableSchema
    {
        public const string KEY = "ID";
        private static MiniCache _cache;

        private static MiniCache Cache
        {
            get
            {
                // Created on first access only.
                if (_cache == null)
                {
                    _cache = MiniCacheManager.Create("TABLE", 10, 10);
                }
                return _cache;
            }
        }
        /// <summary>
        /// Find a table schema in cache with a table key.
        /// </summary>
        /// <param name="key">Registered key</param>
        /// <returns>A table schema or null</returns>
        public static rrTable Get(string key)
        {
            // Returns null both when the key is missing and when the cached object is not an
            // rrTable.
            return Cache.Get(key) as rrTable;
        }
        /// <summary>
        /// Add new table schema to the cache
        /// </summary>
        /// <param name="key">Registered key for later retrieval</param>
        /// <param name="table">Table schema</param>
        public static void Add(string key, rrTable table)
        {
            // A null table is ignored, so this call caches nothing for that key.
            if (table != null) { Cache.Add(key, table); }
        }

        /// <summary>
        /// Create a new blank table schema
        /// </summary>
        /// <param name="name">Table name</param>
        /// <param name="caption">Table caption</param>
        /// <returns>Table schema</returns>
        public static rrTable Blank(string name, string caption, string key, string keycode)
        {
            return new rrTable(name, caption, key, keycode);
        }
        /// <summary>
        /// Create a new blank table schema
        /// </summary>
        /// <param name="name">Table name</param>
        /// <returns>Table schema</returns>
        public static rrTable Blank(string name, string key, string keycode)
        {
            return new rrTable(name, name, key, keycode);
        }
        /// <summary>
        /// Create a new blank table schema
        /// </summary>
        /// <param name="name">Table name</param>
        /// <returns>Table schema</returns>
        public static rrTable Blank(string name, string keycode)
        {
            // Tables made without an explicit key use "ID" as the primary key column.
            return new rrTable(name, name, KEY, keycode);
        }
        /// <summary>
        /// Create a new blank table schema
        /// </summary>
        /// <param name="name">Table name</param>
        /// <returns>Table schema</returns>
        public static rrTable Blank(string name)
        {
            // No alternative key here, so KeyCode is null and a view built on this table starts
            // with a null KeyColumn.
            return new rrTable(name, name, KEY, null);
        }
    }
}
