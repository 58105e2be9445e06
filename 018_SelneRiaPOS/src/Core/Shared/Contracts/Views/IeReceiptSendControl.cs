/*
 * An IRHControl for sending e-receipts with one parameterless Init.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using BaseClasses;

    using Views;

    #endregion
    public interface IeReceiptSendControl : IRHControl
    {
        void Init();
    }
}
