namespace MELDADEX.Store.Core.EntityFramework.Enums
{
    /// <summary>
    /// What an accounts receivable link (AR_AccountLink.LinkType) joins an account to.
    /// </summary>
    public enum ARAccountTypes
    {
        Customer
    }
}
