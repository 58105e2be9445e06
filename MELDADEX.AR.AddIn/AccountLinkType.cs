namespace MELDADEX.AR.AddIn
{
    /// <summary>
    /// What an account is linked to (AR_AccountLink.LinkType): a customer.
    /// </summary>
    public enum AccountLinkType
    {
        Customer
    }
}
