namespace MELDADEX.APP.DB
{
    /// <summary>
    /// A list over a table: its query and its filter conditions.
    /// </summary>
    public class rrTableView
    {
        public rrTableView(rrTable table)
        {
            Table = table;
        }

        public rrTable Table { get; }

        public rrQuery Query { get; set; } = new rrQuery();

        public rrFilterConditions Filters { get; set; } = new rrFilterConditions();
    }
}
