namespace ARAddin.Model
{
    /// <summary>
    /// An AR account's status (AR_Account.Status): a stopped, blocked or inactive account takes no
    /// account transaction.
    /// </summary>
    public enum AccountStatus : byte
    {
        Active,
        Stop,
        Blocked,
        Inactive
    }
}
