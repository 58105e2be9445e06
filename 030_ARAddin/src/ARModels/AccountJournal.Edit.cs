namespace ARAddin.ARModels
{
    public partial class AccountJournal
    {
        /// <summary>
        /// The account the line is charged to (null before it is resolved).
        /// </summary>
        public AccountModel ARAccount => _account;

        /// <summary>
        /// Commits the line's edited amount and balance: rounded, with their local and account
        /// currency figures following them.
        /// </summary>
        public void EndEdit()
        {
            AdjustAmount(Amount);
            AdjustBalance(Balance);
        }
    }
}
