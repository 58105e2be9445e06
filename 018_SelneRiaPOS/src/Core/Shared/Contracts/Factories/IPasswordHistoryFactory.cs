namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    #region Using Directives
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    #endregion

    /// <summary>
    /// <para>The IPasswordHistoryFactory type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    public interface IPasswordHistoryFactory : IReadOnlyFactory<IPasswordHistory>
    {
        #region Methods
        #region Public
        #region Instance
        #region Orm

        /// <summary>
        /// Inserts the specified cashier identifier.
        /// </summary>
        /// <param name="cashierID">The cashier identifier.</param>
        /// <param name="password">The password.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool Insert(int cashierID, string password);

        /// <summary>
        /// Passwords the history check by cashier identifier.
        /// </summary>
        /// <param name="cashierID">The cashier identifier.</param>
        /// <param name="password">The password.</param>
        /// <param name="keepPasswordHistory">The keep password history.</param>
        /// <returns>
        /// A System.Boolean.
        /// </returns>
        bool CheckPasswordHistoryByCashierIDAndPassword(int cashierID, string password, int keepPasswordHistory);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
