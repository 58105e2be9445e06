namespace MELDADEX.APP.DB
{
    /// <summary>
    /// How a column's table joins the list's table; a filter on a joined table records it.
    /// </summary>
    public class rrTableRelation
    {
    }
}
