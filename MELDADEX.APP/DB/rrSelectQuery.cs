using System;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// Encapsulates the select and join portions of an SQL query on a single base table.  The 
    /// encapsulation include all parameters and filters required to complete a join without 
    /// using other information outside of this object (i.e. encapsulation).
    /// </summary>
    [Serializable]
    public partial class rrSelectQuery
    {
        /// <summary>
        /// SQL select portion, i.e., "A.[CDE] as [Code]".
        /// </summary>
        public string Select;

        /// <summary>
        /// SQL table join portion, i.e., "t_rrsUser AS A [LEFT JOIN] [t_rrsDatabase] AS B ON B.[ID] = A.[iDatabase]".
        /// </summary>
        public string Join;

        /// <summary>
        /// Relationship joins, i.e., including CD rows, or IN rows.
        /// </summary>
        public string Related;

        /// <summary>
        /// Order by portion, i.e., "A.[Name] ASC". 
        /// </summary>
        public string Order;

        /// <summary>
        /// Always applied filter for the query .
        /// </summary>
        public string Filter;

        /// <summary>
        /// Field values for any parameter objects that are used in the SQL query.  The 
        /// names of the parameter must be consistently named in the select, join, 
        /// and filter portions.
        /// </summary>
        public SqlParamValue[] Parameters;

        //
        // Constructor
        //
        public rrSelectQuery()
        {
        }

        // 
        // Constructor
        // 
        public rrSelectQuery(string select)
        {
            // Join, Related, Order, Filter and Parameters stay null until set.
            Select = select;
        }

        // 
        // Constructor
        // 
        public rrSelectQuery(string select, string join, string related)
        {
            Select = select;
            Join = join;
            // Order, Filter and Parameters stay null until set separately.
            Related = related;
        }
    }
}
