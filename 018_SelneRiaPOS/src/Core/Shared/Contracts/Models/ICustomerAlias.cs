namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using MetaData;
    #endregion

    /// <summary>
    /// Model Interface for Customer Alias
    /// </summary>
    [InterfaceMetadata(
            Name : "ICustomerAlias",
            DisplayName : "ICustomerAlias",
            ID : "e8b3ad16-59be-44e5-a2a1-92d9286b5d69",
            Singleton : true,
            DoSortProperties : false,
            CategoryName : "Model")]
    public interface ICustomerAlias : ICacheableModel
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        string AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets the account alias.
        /// </summary>
        string AccountAlias { get; set; }

        /// <summary>
        /// Gets a value indicating whether this alias is not new.
        /// </summary>
        bool IsNotNew { get; }
    }
}
