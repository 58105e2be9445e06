namespace MELDADEX.Central.Models.AppData
{
    /// <summary>
    /// The kind of an accounts receivable account.
    /// </summary>
    public enum AccountType
    {
        NoAccount
    }
}
