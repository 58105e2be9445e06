namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using BaseClasses;
    using Contracts.Factories;
    #endregion

    /// <summary>
    /// Factory Interface for Configuration
    /// </summary>
    [InterfaceMetadata(
            Name: "IConfigurationFactory",
            DisplayName: "IConfigurationFactory",
            ID: "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Factory")]
    public interface IConfigurationFactory : IFactory<IConfiguration>, IReadOnlyFactory<IConfiguration>
    {
        /// <summary>
        /// Gets the configuration record.
        /// </summary>
        IConfiguration Configuration_Get();

        /// <summary>
        /// Gets the base configuration record, through a call separate from Configuration_Get.
        /// </summary>
        IConfiguration Configuration_GetBase();

        /// <summary>
        /// Increases the next automatic account number after create new customer.
        /// </summary>
        void IncreaseNextAutoAccountNumberAfterCreateNewCustomer(IConfiguration configuration);
    }
}
