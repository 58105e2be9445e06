namespace SelneRia.POS.Core.Shared.Contracts.InfoPanels
{
    #region Using Directives

    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.Contracts.Extensions;
    using SelneRia.POS.Core.Shared.MetaData;

    #endregion


    /// <summary>
    /// <para>The IInfoPanelController type.</para>
    /// <para>This type extracted from the framework.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "IInfoPanelController",
        "The controller for Info Panel",
        "6DEE4F31-AA1D-46CD-92C9-B1D417C990DB",
        true,
        false,
        "View"
    )]
    public interface IInfoPanelController
    {
        #region Methods
        #region Public
        #region Instance

        /// <summary>
        /// Loads the contents.
        /// </summary>
        /// <returns>
        /// An enumeration of custom info panel content.
        /// </returns>
        IEnumerable<ICustomInfoPanelContent> LoadContents();
        #endregion
        #endregion
        #endregion
    }
}
