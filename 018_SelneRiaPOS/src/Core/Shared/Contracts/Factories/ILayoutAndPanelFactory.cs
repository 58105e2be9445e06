using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    /// <summary>
    /// <para>The ILayoutAndPanelFactory type.</para>
    /// </summary>
    [InterfaceMetadata
    (
        "ILayoutAndPanelFactory",
        "ILayoutAndPanelFactory",
        "DB4B7533-9784-48C1-A4FB-2C649CC41D83",
        true,
        false,
        "Factory"
    )]
    public interface ILayoutAndPanelFactory
    {
        #region Methods
        #region Public
        #region Instance
        #region ORM

        /// <summary>
        /// Layouts the and panel get by ID.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        IBaseLayoutAndPanel LayoutAndPanel_GetByID(int id);

        /// <summary>
        /// Layouts the name of the and panel get by.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IBaseLayoutAndPanel LayoutAndPanel_GetByName(string name);

        /// <summary>
        /// Layouts the and panel save.
        /// </summary>
        /// <param name="baseLayoutAndPanel">The base layout and panel.</param>
        /// <returns></returns>
        bool LayoutAndPanel_Save(IBaseLayoutAndPanel baseLayoutAndPanel);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
