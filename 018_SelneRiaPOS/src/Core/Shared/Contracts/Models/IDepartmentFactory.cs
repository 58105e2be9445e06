namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    #endregion

    /// <summary>
    /// Factory Interface for Department
    /// </summary>
                [InterfaceMetadata(
            Name : "IDepartmentFactory",
            DisplayName : "IDepartmentFactory",
            ID : "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton : true,
            DoSortProperties : false,
            CategoryName : "Factory")]
    public interface IDepartmentFactory : ICacheableFactory<IDepartment>
    {
        /// <summary>
        /// Validates the specified department code.
        /// </summary>
        /// <param name="departmentCode">The department code.</param>
        /// <returns></returns>
        bool ValidateCode(string departmentCode);
    }
}
