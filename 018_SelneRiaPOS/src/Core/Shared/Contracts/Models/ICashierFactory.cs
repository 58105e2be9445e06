namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    using System.Collections.Generic;
    #endregion

    /// <summary>
    /// Factory Interface for Cashier
    /// </summary>
        [InterfaceMetadata(
            Name : "ICashierFactory",
            DisplayName : "ICashierFactory",
            ID : "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Factory")]
    public interface ICashierFactory : IFactory<ICashier>, IReadOnlyFactory<ICashier>
    {
        /// <summary>
        /// The get by number method.
        /// </summary>
        /// <param name="number">
        /// The number.
        /// </param>
        /// <returns>
        /// The <see cref="ICashier"/>.
        /// </returns>
        ICashier GetByNumber(string number);

        /// <summary>
        /// The get by id and password method.
        /// </summary>
        /// <param name="cashierId">
        /// The cashier id.
        /// </param>
        /// <param name="password">
        /// The password.
        /// </param>
        /// <returns>
        /// The <see cref="ICashier"/>.
        /// </returns>
        ICashier GetByIdAndPassword(int cashierId, string password);

        /// <summary>
        /// Gets the ext cashier.
        /// </summary>
        /// <param name="cashierID">The identifier.</param>
        /// <returns></returns>
        ICashier GetByNumberExt(string cashierID);
        /// <summary>
        /// Gets the collection by number, for scanner.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        IEnumerable<ICashier> GetCollectionByNumber(string number);

        /// <summary>
        /// Updates the cashier ext.
        /// </summary>
        /// <param name="cashierId">The cashier identifier.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        bool UpdateCashierExtPasswordCashierExt(int cashierId, string password);

        /// <summary>
        /// Checks if exists cashier external by cashier.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        bool CheckIfExistsCashierExternalByCashierID(int id);
        /// <summary>
        /// Updates the password of the cashier with the given ID; the returned flag reports the
        /// outcome.
        /// </summary>
        bool UpdateCashierPassword(int Id, string password);
        /// <summary>
        /// Sets the password reset flag of the cashier with the given ID to the given value.
        /// </summary>
        bool UpdateCashier_PasswordResetFlag(int Id, bool value);
        /// <summary>
        /// Checks whether the cashier with the given ID may access the loyalty program.
        /// </summary>
        bool CheckAllowedToAccessTheLoyaltyProgramByCashierID(int id);
    }
}
