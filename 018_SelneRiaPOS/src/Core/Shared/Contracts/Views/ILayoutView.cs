/*
 * Layout view contract: a settable ContentControl Dashboard, the same type ITransactionViewModel
 * exposes, and a parameterless Init.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using MetaData;

    using System.Windows.Controls;

    #endregion

    [InterfaceMetadata("ILayoutView", "ILayoutView", "2fe42b00-6431-4c33-ab49-442ee4ff86a5", true, false, "View")]
    public interface ILayoutView
    {
        #region Public Properties

        ContentControl Dashboard { get; set; }
        #endregion

        #region Control Methods

        void Init();
        #endregion
    }
}
