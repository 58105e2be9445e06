/*
 * Net display contract; Init receives an ITransactionViewModel, the contract that also declares
 * Transaction_NetDisplayCommand.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using MetaData;

    using ViewModels;

    #endregion

    [InterfaceMetadata("INetDisplayView", "INetDisplayView", "2fe42b00-6431-4c33-ab49-442ee4ff86a5", true, false, "View")]
    public interface INetDisplayView
    {
        #region Control Methods

        void Init(ITransactionViewModel transactionViewModel);
        #endregion
    }
}
