/*
 * Payment control contract; isVoiding defaults to false, so a plain Init() call takes the non-void
 * path.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using BaseClasses;

    using Views;

    #endregion

    public interface IPaymentControl : IRHControl
    {
        void Init(bool isVoiding = false);
    }
}
