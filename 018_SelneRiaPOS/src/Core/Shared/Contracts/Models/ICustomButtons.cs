namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region using
    using MetaData;
    using Contracts.Factories;
    using BaseClasses;
    using SelneRia.POS.Core.Shared.Enumerations;
    #endregion

    /// <summary>
    /// Model Interface for CustomButtons
    /// </summary>
    [InterfaceMetadata(
            Name : "ICustomButtons",
            DisplayName : "ICustomButtons",
            ID : "44258b0c-6d04-4964-a378-2050e2206f3e",
            Singleton : true,
            DoSortProperties : false,
            CategoryName : "Model")]
 
    public interface ICustomButtons : ICacheableModel
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        string Command { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        byte[] Picture { get; set; }

        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        CustomButtonStyle Style { get; set; }
    }
}
