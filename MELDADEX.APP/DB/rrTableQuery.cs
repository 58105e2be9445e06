using System;


namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Used to describe a query on a table.  This is the new SQL Query 
    /// version that has building knowledge of the eventual SQL query necessary to perform 
    /// both the select and join operation that should be performed to complete a 
    /// relational query.
    /// </summary>
    [Serializable]
    public partial class rrTableQuery
    {

        /// <summary>
        /// SQL Table name
        /// </summary>
        public string Name;

        /// <summary>
        /// Primary key of the table
        /// </summary>
        public string Key;

        /// <summary>
        /// The SQL query which defines the SELECT and JOIN portions of the eventual search query 
        /// for this table
        /// </summary>
        public rrSelectQuery Select;

        /// <summary>
        /// Indicates how the returned list should be sorted
        /// </summary>
        public rrQueryOrderEntrySql[] SortOrder;

        /// <summary>
        /// Defined conditions the user requests in their search
        /// (set BEFORE calling the query method)
        /// </summary>
        public rrFilterConditionSql[] UserFilters;

        /// <summary>
        /// System defined conditions that are required by the query 
        /// (set BEFORE calling the query method)
        /// </summary>
        public rrFilterConditionSql[] SystFilters;

        /// <summary>
        /// For selections returned in a query, this is the filter that was used to 
        /// create the query.  This filter, when combined with the selection references 
        /// and saved queries, provides enough information to recreate the original 
        /// selection exactly.
        /// (set AFTER calling the query method)
        /// </summary>
        public rrFilterSelectionsSql SelectFilter;

        /// <summary>
        /// If set, the content of the query will always be filtered by this string 
        /// </summary>
        public string BaseFilter;

        /// <summary>
        /// Any parameter required by the BaseFilter
        /// </summary>
        public string Parameter;

        /// <summary>
        /// If set, will be returned in the main query
        /// </summary>
        public string TableIndex;

        /// <summary>
        /// Limits the number of results returned to the parameter set
        /// </summary>
        public int MaxRecords;
        
        /// <summary>
        /// Constructs a new search query using the supplied table name
        /// </summary>
        /// <param name="name">Table Name</param>
        public rrTableQuery(string name)
        {            
            Name = name;
            // Key defaults to "ID". SortOrder stays null, and BuildOrder returns null for it.
            Key = "ID";
        }
        
        /// <summary>
        /// Constructs a new search query using the supplied table name and primary key field name
        /// </summary>
        /// <param name="name">Name of the table to search objects in</param>
        /// <param name="key">Name of the key to search for objects with</param>
        public rrTableQuery(string name, string key)
        {            
            Name = name;
            // Neither name nor key is validated here; null is stored as given.
            Key = key;
        }

        /// <summary>
        /// Constructs a new search query using the supplied table name primary key field name
        /// </summary>
        /// <param name="name">Name of the table to search objects in</param>
        /// <param name="key">Name of the key to search for objects with</param>
        /// <param name="keycode">Name of the code to order by (i.e. Database)</param>
        public rrTableQuery(string name, string key, string keycode)
        {            
            Name = name;
            Key = key;

            // A null or empty keycode leaves SortOrder null. Otherwise it becomes one ascending,
            // non-aliased entry, so BuildOrder yields "A.[keycode]".
            if (!String.IsNullOrEmpty(keycode))
            {
                SortOrder = new rrQueryOrderEntrySql[]
                {
                    new rrQueryOrderEntrySql(keycode, false)
                };
            }
        }
        
        /// <summary>
        /// Constructs a new search query using the supplied table description
        /// </summary>
        /// <param name="table">The table to search</param>
        public rrTableQuery(rrTable table)
        {
            // Unlike the other constructors, this one rejects a null argument.
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            Name = table.Name;
            Key = table.Key;

            // Same rule as the keycode constructor, using table.KeyCode.
            if (!String.IsNullOrEmpty(table.KeyCode))
            {
                SortOrder = new rrQueryOrderEntrySql[]
                {
                    new rrQueryOrderEntrySql(table.KeyCode,false)
                };
            }
        }

        public void TestName(string name)
        {

        }
    }
}
