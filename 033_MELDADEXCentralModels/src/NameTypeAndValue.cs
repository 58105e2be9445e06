namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A field of a sync job: its name, type and value.
    /// </summary>
    public class NameTypeAndValue
    {
    }
}
