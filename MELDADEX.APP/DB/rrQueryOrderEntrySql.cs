using System;


namespace MELDADEX.APP.DB
{
    /// <summary>
    /// [Serializable] includes every field in runtime serialization, so renaming or retyping the
    /// public fields changes the serialized form.
    /// </summary>
    [Serializable]
    public class rrQueryOrderEntrySql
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
        /// If true then the column name used in the query will be just the column name rather than prefixed with
        /// the "A." join-alias.  Used when ordering by columns that are aliased in the result.
        /// </summary>
        public bool Alias;

        /// <summary>
        /// Constructor for an entry that descripes one column as a column that might be contained in the select table, or in a related table.
        /// </summary>
        /// <param name="column">Name of the column by which the query results should be ordered</param>
        /// <param name="descending">If true, column should be sorted in descending order</param>
        /// <param name="collate">If the column is sorted alphabetically, this is a unique collating order over-ride name to use</param>
        public rrQueryOrderEntrySql(string column, bool alias, bool descending, string collate)
        {
            // An empty name is rejected just like null, both through ArgumentNullException for
            // "column".
            if (String.IsNullOrEmpty(column))
            {
                throw new ArgumentNullException("column");
            }

            this.Column = column;
            this.Collate = collate;
            this.Descending = descending;
            // With Alias set, BuildOrder writes [Column]; otherwise it writes A.[Column].
            this.Alias = alias;
        }



        /// <summary>
        /// Converts the legacy version of the data structure to the new one
        /// </summary>
        /// <param name="column">Standard structure to copy to this</param>
        public rrQueryOrderEntrySql(rrQueryOrderEntry entry, bool alias)
        {
            // Only a null entry is rejected; Column is copied as it stands without being checked
            // again.
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            this.Column = entry.Column;
            this.Collate = entry.Collate;
            this.Descending = entry.Descending;
            // The older entry has no alias flag, so the caller must supply it.
            this.Alias = alias;
        }



        /// <summary>
        /// Constructor for an ascending order entry using the default collation order
        /// </summary>
        /// <param name="column">Name of the column by which the query results should be ordered</param>
        /// <param name="descending">If true, column should be sorted in descending order</param>
        public rrQueryOrderEntrySql(string column, bool alias, bool descending)
            : this(column, alias, descending, null)
        {
        }



        /// <summary>
        /// Constructor for an ascending order entry using the default collation order
        /// </summary>
        /// <param name="column">Name of the column by which the query results should be ordered</param>
        public rrQueryOrderEntrySql(string column, bool alias)
            : this(column, alias, false, null)
        {
        }
    }
}
