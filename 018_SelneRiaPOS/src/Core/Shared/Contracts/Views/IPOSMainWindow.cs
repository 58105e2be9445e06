/*
 * Main window contract: Focus returns a bool, as UIElement.Focus does, and GetMainWindow hands out
 * the underlying Telerik RadWindow.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    using MetaData;

    using Telerik.Windows.Controls;

    [InterfaceMetadata("IPOSMainWindow", "IPOSMainWindow", "F5316869-98F2-45FF-A08A-DC21422E1BED", true, false, "View")]
    public interface IPOSMainWindow
    {
        #region Control Methods

        bool Focus();
        #endregion

        #region Public Methods

        RadWindow GetMainWindow();
        #endregion
    }
}
