namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The names the Central Manager's legacy list (072 frmBaseList, DbSelect) reads the view under:
    /// its user filters are this view's Filters; the system filters, the record limit, the index
    /// hint and the grouping are set by the list that opens the view.
    /// </summary>
    public partial class rrTableView
    {
        private rrFilterConditions _systflt;

        public rrFilterConditions UserFilters
        {
            get { return _userflt; }
        }

        public rrFilterConditions SystFilters
        {
            get { return _systflt ?? (_systflt = CreateFilters()); }
        }

        public bool HasUserFilters
        {
            get { return _userflt.Count > 0; }
        }

        public bool HasSystFilters
        {
            get { return SystFilters.Count > 0; }
        }

        public bool WithLimit { get; set; }

        public bool ShowFilterFirst { get; set; }

        public string GroupByCriteria { get; set; }

        public string DatabaseIndex
        {
            get { return TableIndex; }
        }

        public bool HasDatabaseIndex
        {
            get { return !string.IsNullOrEmpty(TableIndex); }
        }

        public bool HasSortColumn
        {
            get { return !string.IsNullOrEmpty(SortColumn); }
        }
    }
}
