namespace MELDADEX.APP.BO
{
    /// <summary>
    /// The options of a report that its options control edits (bound field by field).
    /// </summary>
    public abstract class roBase
    {
    }
}
