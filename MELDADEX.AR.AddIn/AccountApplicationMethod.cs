namespace MELDADEX.AR.AddIn
{
    /// <summary>
    /// How a payment or charge is applied to the account's open entries: to the oldest first
    /// (FIFO), to the entries picked (APPLYING_METHOD), as a balance forward, to one document, or
    /// to the account in general. The account stores it as a byte.
    /// </summary>
    public enum AccountApplicationMethod : byte
    {
        FIFO,
        APPLYING_METHOD,
        BalanceForward,
        ApplicationToDocument,
        General
    }
}
