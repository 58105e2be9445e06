namespace MELDADEX.Central.Models.AppData
{
    /// <summary>
    /// Whether sales on an account are checked against its credit limit.
    /// </summary>
    public enum CreditLimitCheckType
    {
        NoCreditLimit
    }
}
