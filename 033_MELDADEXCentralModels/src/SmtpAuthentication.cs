namespace MELDADEX.Central.Models
{
    /// <summary>
    /// How the mail server is signed in to: not at all, or with the configured user name and
    /// password.
    /// </summary>
    public enum SmtpAuthentication
    {
        None,
        Custom
    }
}
