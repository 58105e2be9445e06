/*
 * Extends the shared caption factory contract. It adds operations that fill caption text into a
 * customer or an item, and one that picks a caption by style.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using BaseClasses;
    using System.Collections.Generic;
    using Enumerations;
    using MetaData;

    /// <summary>
    /// Factory Interface for Custom Caption
    /// </summary>
    [InterfaceMetadata(
            Name:"ICustomCaptionFactory",
            DisplayName: "ICustomCaptionFactory",
            ID: "3e3893e8-3510-4089-b144-f6bb443221f6",
            Singleton: true,
            DoSortProperties: false,
            CategoryName: "Factory")]
    public interface ICustomCaptionFactory : IFactory<ICustomCaption>, IReadOnlyFactory<ICustomCaption>
    {
        /// <summary>
        /// Returns nothing, so any captions it supplies must land on the customer passed in.
        /// </summary>
        void PopulateForCustomer(ICustomer customer);

        void PopulateForItem(IItem item);

        /// <summary>
        /// Takes the caption set as an argument, so a caller can pass captions it already holds,
        /// and returns the caption text for the given style.
        /// </summary>
        string GetCaptionByCaptionEntityAndStyle(CustomCaptionStyle customCaptionStyle,
            IEnumerable<ICustomCaption> allCustomCaptions);
    }
}
