namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A login of the application (a cashier, a head-office user) whose roles can be set; it is
    /// also the login's dictionary entry.
    /// </summary>
    public interface ISysLoginRecord : IDictionaryEntry
    {
    }
}
