/*
 * An IRHControl for test payments with a single parameterless Init.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using BaseClasses;

    using Views;

    #endregion

    public interface ITestPaymentControl : IRHControl
    {
        void Init();
    }
}
