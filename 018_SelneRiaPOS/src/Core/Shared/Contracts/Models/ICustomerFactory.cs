/*
 * Declares customer lookups beyond the shared factory operations. It covers full and skinny loads
 * by numeric ID or by account number, a search across full records, and account number generation.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using System.Collections.Generic;
    using MetaData;
    #endregion
    /// <summary>
    /// Factory Interface for Customer
    /// </summary>
    [InterfaceMetadata(
            Name: "ICustomerFactory",
            DisplayName: "ICustomerFactory",
            ID: "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Factory")]
    public interface ICustomerFactory : IFactory<ICustomer>, IReadOnlyFactory<ICustomer>
    {
        /// <summary>
        /// Overloaded by integer ID and by account number string; the skinny variants below take
        /// the same two keys.
        /// </summary>
        ICustomer GetCustomerFull(int id);

        ICustomer GetCustomerSkinny(int id);

        ICustomer GetCustomerFull(string accountNumber);

        ICustomer GetCustomerSkinny(string accountNumber);

        IEnumerable<ICustomer> GetLookupCollectionFull(string searchCriteria);

        /// <summary>
        /// Takes no input. PopulateAccountNumber below instead builds a number from the
        /// configuration and a given counter value.
        /// </summary>
        string GetDefaultAccountNumber();

        /// <summary>
        /// Populates the account number.
        /// </summary>
        /// <returns></returns>
        string PopulateAccountNumber(IConfiguration configuration, int nextAutoAccountNumber);
    }
}
