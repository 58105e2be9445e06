namespace MELDADEX.AR.AddIn
{
    /// <summary>
    /// The status an account summary shows; All when no account is loaded.
    /// </summary>
    public enum AccountStatus
    {
        Active,
        Stop,
        Blocked,
        Inactive,
        All
    }
}
