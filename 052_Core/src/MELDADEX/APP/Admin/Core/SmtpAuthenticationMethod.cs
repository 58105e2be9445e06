namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// How the mail server is logged on to.
    /// </summary>
    public enum SmtpAuthenticationMethod
    {
        None,
        Anonymous,
        Login,
        BASIC,
        AUTO,
        CleartextProvidedByUser
    }
}
