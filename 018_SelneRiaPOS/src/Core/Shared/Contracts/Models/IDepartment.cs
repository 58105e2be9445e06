namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    #endregion

    /// <summary>
    /// Model Interface for Department
    /// </summary>
    [InterfaceMetadata(
            Name : "IDepartment",
            DisplayName : "IDepartment",
            ID : "38f2dfb7-8aee-422e-b333-4f79a67cb8ae",
            Singleton : true,
            DoSortProperties : false,
            CategoryName : "Model")]
 
    public interface IDepartment : ICacheableModel
    {
        /// <summary>
        /// Gets or sets the headquarters ID.
        /// </summary>
        int HQID { get; set; }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        string Code { get; set; }
    }
}
