namespace MELDADEX.APP.DB
{
    /// <summary>
    /// What the database administration does for a module.
    /// </summary>
    public enum DatabaseAdminActionEnum
    {
        Nothing,
        Check,
        Install,
        Upgrade,
        Remove,
        Run
    }
}
