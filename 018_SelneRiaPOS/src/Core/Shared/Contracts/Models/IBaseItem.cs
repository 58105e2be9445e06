namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion

    /// <summary>
    /// <para>The IBaseItem type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IBaseItem",
        "IBaseItem",
        "4ba9927d-515f-4b7a-83b7-fed90cc04e2e",
        true,
        false,
        "Model"
    )]
    public interface IBaseItem : ICacheableModel
    {
        #region Properties
        #region Public
        #region Instance
        #region ReadWrite

        /// <summary>
        /// Gets or sets the item lookup code.
        /// </summary>
        /// <value>
        /// The item lookup code.
        /// </value>
        string ItemLookupCode { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the sub identifier.
        /// </summary>
        /// <value>
        /// The sub identifier.
        /// </value>
        string SubID { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        double Quantity { get; set; }

        /// <summary>
        /// Gets or sets the available quantity.
        /// </summary>
        /// <value>
        /// The available quantity.
        /// </value>
        double AvailableQuantity { get; set; }

        /// <summary>
        /// Gets or sets the quantity committed.
        /// </summary>
        /// <value>
        /// The quantity committed.
        /// </value>
        double QuantityCommitted { get; set; }

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>
        /// The type of the item.
        /// </value>
        ItemType ItemType { get; set; }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        /// <value>
        /// The name of the category.
        /// </value>
        string CategoryName { get; set; }

        /// <summary>
        /// Gets or sets the category code.
        /// </summary>
        /// <value>
        /// The category code.
        /// </value>
        string CategoryCode { get; set; }

        /// <summary>
        /// Gets or sets the name of the department.
        /// </summary>
        /// <value>
        /// The name of the department.
        /// </value>
        string DepartmentName { get; set; }

        /// <summary>
        /// Gets or sets the department code.
        /// </summary>
        /// <value>
        /// The department code.
        /// </value>
        string DepartmentCode { get; set; }

        /// <summary>
        /// Gets or sets the cost.
        /// </summary>
        /// <value>
        /// The cost.
        /// </value>
        decimal Cost { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inactive].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [inactive]; otherwise, <c>false</c>.
        /// </value>
        bool Inactive { get; set; }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        string Alias { get; set; }

        /// <summary>
        /// Gets or sets the tender identifier.
        /// </summary>
        /// <value>
        /// The tender identifier.
        /// </value>
        int TenderID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is global voucher.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is global voucher; otherwise, <c>false</c>.
        /// </value>
        bool IsGlobalvoucher { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [item cannot be sold].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [item cannot be sold]; otherwise, <c>false</c>.
        /// </value>
        bool? ItemCannotBeSold { get; set; }

        /// <summary>
        /// Gets or sets the name of the picture.
        /// </summary>
        /// <value>
        /// The name of the picture.
        /// </value>
        string PictureName { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
