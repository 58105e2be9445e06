namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using MetaData;
    #endregion

    /// <summary>
    ///     Model Interface for DepartmentSales
    /// </summary>
        [InterfaceMetadata(
            Name : "IDepartmentSales",
            DisplayName : "IDepartmentSales",
            ID : "4A7E6046-C6C9-4982-9967-27481AD1C519",
            Singleton:true,
            DoSortProperties : false,
            CategoryName : "Model")]
 
    public interface IDepartmentSales : IModel
    {
        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        ///     Gets or sets the sales.
        /// </summary>
        /// <value>The sales.</value>
        decimal Sales { get; set; }

        /// <summary>
        ///     Gets or sets the percentage sales.
        /// </summary>
        /// <value>The percentage sales.</value>
        string PercentageSales { get; set; }

        /// <summary>
        ///     Gets or sets the percentage.
        /// </summary>
        /// <value>The percentage.</value>
        decimal Percentage { get; set; }
    }
}
