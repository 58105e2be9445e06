namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The query of a list: the filters the user set.
    /// </summary>
    public class rrQuery
    {
        public rrFilterConditions UserFilters { get; set; }
    }
}
