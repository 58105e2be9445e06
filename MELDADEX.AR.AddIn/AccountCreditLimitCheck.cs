namespace MELDADEX.AR.AddIn
{
    /// <summary>
    /// Whose credit limit a charge is checked against: the account's or the customer's.
    /// </summary>
    public enum AccountCreditLimitCheck : byte
    {
        Account,
        Customer
    }
}
