namespace MELDADEX.Central.Models.AppData
{
    /// <summary>
    /// What an accounts receivable link (AR_Link.LinkType) joins an account to.
    /// </summary>
    public enum AR_AccountAlias
    {
        NoAccountCustomer
    }
}
