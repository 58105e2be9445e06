namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using BaseClasses;
    using System;
    using MetaData;
    #endregion

    /// <summary>
    /// Model Interface for Charge
    /// </summary>
        [InterfaceMetadata(
            Name : "ICharge",
            DisplayName : "ICharge",
            ID : "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5",
            Singleton:true,
            DoSortProperties : false,
            CategoryName : "Model")]
 
    public interface ICharge : IModel
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        DateTime LastUpdated { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Gets or sets the ext code.
        /// </summary>
        string ExtCode { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the extended description.
        /// </summary>
        string ExtendedDescription { get; set; }

        /// <summary>
        /// Gets or sets the tax group ID.
        /// </summary>
        int TaxGroupID { get; set; }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        int Priority { get; set; }

        /// <summary>
        /// Gets or sets the assignment.
        /// </summary>
        int Assignment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [inactive].
        /// </summary>
        bool Inactive { get; set; }

        /// <summary>
        /// Gets or sets the headquarter id.
        /// </summary>
        int? HQId { get; set; }

        /// <summary>
        /// Gets or sets the item tax.
        /// </summary>
        IItemTax ItemTax { get; set; }
    }
}
