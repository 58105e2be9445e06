namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The mail server settings that purchase orders are e-mailed through.
    /// </summary>
    public class SmptConnectionSettingsModel
    {
    }
}
