namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    #endregion

    /// <summary>
    /// Model Interface for Category
    /// </summary>
    [InterfaceMetadata(
        Name: "ICategory",
        DisplayName: "ICategory",
        ID: "e7fa5a15-bfdf-4c0b-b814-95f07342e5ec",
        Singleton: true,
        DoSortProperties: false,
        CategoryName: "Model")]
    public interface ICategory : ICacheableModel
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
        /// Gets or sets the department ID.
        /// </summary>
        int DepartmentID { get; set; }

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
