/*
 * Control contract for overriding an order deposit; Init takes the deposit as a decimal, matching
 * the Order_OverrideDeposit commands on ITransactionViewModel.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using MetaData;
    using Models;
    using ViewModels;

    #endregion

    [InterfaceMetadata("IOverrideDepositControl", "IOverrideDepositControl", "3899278C-A394-49EB-A9C5-A8224139BE8A", true, false, "View")]
    public interface IOverrideDepositControl : BaseClasses.IRHControl
    {
        #region Control Methods

        void Init(decimal deposit);

        #endregion
    }
}
