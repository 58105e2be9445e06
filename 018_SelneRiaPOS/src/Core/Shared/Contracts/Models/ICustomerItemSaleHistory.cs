namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using System;
    using MetaData;
    #endregion

    /// <summary>
    ///     Model Interface for Customer Item Sale History
    /// </summary>
    [InterfaceMetadata(
             Name : "ICustomerItemSaleHistory",
             DisplayName : "ICustomerItemSaleHistory",
             ID : "C7C18FEF-39AF-4F4F-B486-2D9979686F6C",
             Singleton : true,
             DoSortProperties : false,
             CategoryName : "Model")]
    public interface ICustomerItemSaleHistory : IModel
    {
        /// <summary>
        ///     Gets or sets the transaction number.
        /// </summary>
        /// <value>The transaction number.</value>
        int TransactionNumber { get; set; }

        /// <summary>
        ///     Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        string AccountNumber { get; set; }

        /// <summary>
        ///     Gets or sets the item lookup code.
        /// </summary>
        /// <value>The item lookup code.</value>
        string ItemLookupCode { get; set; }

        /// <summary>
        ///     Gets or sets the customer ID.
        /// </summary>
        /// <value>The customer ID.</value>
        int CustomerID { get; set; }

        /// <summary>
        ///     Gets or sets the item ID.
        /// </summary>
        /// <value>The item ID.</value>
        int ItemID { get; set; }

        /// <summary>
        ///     Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        DateTime Time { get; set; }

        /// <summary>
        ///     Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        double Quantity { get; set; }

        /// <summary>
        ///     Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        decimal Price { get; set; }
    }
}
