using System;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// An entry in a query's sort specification which descripes one collumn of the output that the output
    /// should be sorted by.  The collumn might be in either the select table or in a table that has a 
    /// relation with the select tables.
    /// </summary>
    [Serializable]
    public class rrQueryOrderEntry
    {

        /// <summary>
        /// Name of the column
        /// </summary>
        public string Column;

        /// <summary>
        /// If the column is sorted alphabetically with a unique collating order over-ride its name is here
        /// </summary>
        public string Collate;

        /// <summary>
        /// If set to Descending, the column is sorted in reverse order 
        /// </summary>
        public bool Descending;

        /// <summary>
        /// Constructor for an entry that descripes one column as a column that might be contained in the select table, or in a related table.
        /// </summary>
        /// <param name="column">Name of the column by which the query results should be ordered</param>
        /// <param name="descending">If true, column should be sorted in descending order</param>
        /// <param name="collate">If the column is sorted alphabetically, this is a unique collating order over-ride name to use</param>
        public rrQueryOrderEntry(string column, bool descending, string collate)
        {
            // An empty name is rejected just like null, both through ArgumentNullException for
            // "column".
            if (string.IsNullOrEmpty(column))
            {
                throw new ArgumentNullException("column");
            }

            this.Column = column;
            // A null Collate means the default collation order.
            this.Collate = collate;
            this.Descending = descending;
        }



        /// <summary>
        /// Constructor for an ascending order entry using the default collation order
        /// </summary>
        /// <param name="column">Name of the column by which the query results should be ordered</param>
        /// <param name="descending">If true, column should be sorted in descending order</param>
        public rrQueryOrderEntry(string column, bool descending)
            : this(column, descending, null)
        {
        }


        /// <summary>
        /// Constructor for an ascending order entry using the default collation order
        /// </summary>
        /// <param name="column">Name of the column by which the query results should be ordered</param>
        public rrQueryOrderEntry(string column)
            : this(column, false, null)
        {
        }

    }
}
