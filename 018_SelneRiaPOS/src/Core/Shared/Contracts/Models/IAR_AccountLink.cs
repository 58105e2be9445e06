namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    #region Using Directives

    using System.Linq;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion

    /// <summary>
    /// <para>
    /// The IAR_AccountLink type.
    /// <para>This type extracted from the framework.</para>
    /// </para>
    /// </summary>
    [InterfaceMetadata
    (
        "IAR_AccountLink",
        "IAR_AccountLink",
        "86F78911-14B4-4636-9BCF-14A5F28EBF04",
        true,
        false,
        "Model"
    )]
    public interface IAR_AccountLink : IModel
    {
        #region Properties
        #region Public
        #region Instance
        #region ReadWrite

        /// <summary>
        /// Gets or sets the link identifier.
        /// </summary>
        /// <value>
        /// The link identifier.
        /// </value>
        int LinkID { get; set; }

        /// <summary>
        /// Gets or sets the type of the link.
        /// </summary>
        /// <value>
        /// The type of the link.
        /// </value>
        byte LinkType { get; set; }

        /// <summary>
        /// Gets or sets the account identifier.
        /// </summary>
        /// <value>
        /// The account identifier.
        /// </value>
        int AccountID { get; set; }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
