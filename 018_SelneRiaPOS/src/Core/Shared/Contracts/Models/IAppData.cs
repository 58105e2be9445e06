namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion

    /// <summary>
    /// <para>
    /// The IAppData type.
    /// <para>This type extracted from the framework.</para>
    /// </para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAppData",
        "IAppData",
        "C62C8FA7-AC38-4142-AFB9-52BDE8D8A7B5",
        true,
        false,
        "Model"
    )]
    public interface IAppData : IModel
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
        /// Gets or sets the number.
        /// </summary>
        /// <value>
        /// The number.
        /// </value>
        int Number { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        string Text { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        string Data { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
