namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An ID, code and name row of a lookup list.
    /// </summary>
    public class IdCodeName : IdAndName
    {
        public string Code { get; set; }
    }
}
