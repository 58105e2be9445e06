namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The parts of the select query under the names the Central Manager's legacy list (072
    /// DbSelect) reads them: the join (the FROM clause), the relations and the fixed filter.
    /// </summary>
    public partial class rrTableQuery
    {
        public string Join
        {
            get { return Select?.Join; }
        }

        public string Related
        {
            get { return Select?.Related; }
        }

        public string Filters
        {
            get { return Select?.Filter; }
        }
    }
}
