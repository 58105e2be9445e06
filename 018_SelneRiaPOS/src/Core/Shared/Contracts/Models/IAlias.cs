namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion
    /// <summary>
    /// <para>The IAlias type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAlias",
        "IAlias",
        "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5",
        true,
        false,
        "Model"
    )]
    public interface IAlias : ICacheableModel
    {
        #region Properties
        #region Public
        #region Instance
        #region ReadWrite

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        int ID { get; set; }

        /// <summary>
        /// Gets or sets the item identifier.
        /// </summary>
        /// <value>
        /// The item identifier.
        /// </value>
        int ItemID { get; set; }

        /// <summary>
        /// Gets or sets the alias.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        string Alias { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
