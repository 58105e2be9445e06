namespace MELDADEX.POP.BO
{
    /// <summary>
    /// The store's business rules.
    /// </summary>
    public static class BusinessRule
    {
        private static readonly DbAdmRule _dbAdm = new DbAdmRule();

        /// <summary>
        /// The administration of the store database's tables.
        /// </summary>
        public static DbAdmRule DbAdm
        {
            get { return _dbAdm; }
        }
    }
}
