/*
 * Stats view contract with parameterless Focus and Init; this Focus returns nothing, unlike
 * IPOSMainWindow.Focus.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using MetaData;

    #endregion

    [InterfaceMetadata("IStatsView", "IStatsView", "8de8da06-356d-4b3e-a18e-f08f078dad7d", true, false, "View")]
    public interface IStatsView
    {
        #region Control Methods

        void Focus();

        void Init();
        #endregion
    }        
}
