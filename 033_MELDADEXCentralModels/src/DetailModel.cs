namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The type whose resources the detail cards' designer code asks for; it holds none.
    /// </summary>
    public class DetailModel
    {
    }
}
