namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    #endregion

    /// <summary>
    /// Factory Interface for Category
    /// </summary>
            [InterfaceMetadata(
            Name : "ICategoryFactory",
            DisplayName : "ICategoryFactory",
            ID : "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton:true,
            DoSortProperties : false,
            CategoryName : "Factory")]

    public interface ICategoryFactory : ICacheableFactory<ICategory>
    {
        /// <summary>
        /// Validates the specified category code.
        /// </summary>
        /// <param name="categoryCode">The category code.</param>
        /// <returns></returns>
        bool ValidateCode(string categoryCode);
    }
}
