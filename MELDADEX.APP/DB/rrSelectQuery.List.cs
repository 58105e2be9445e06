namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The legacy list (072 DbSelect) writes the query into its SELECT as text: the select portion.
    /// </summary>
    public partial class rrSelectQuery
    {
        public override string ToString()
        {
            return Select;
        }
    }
}
