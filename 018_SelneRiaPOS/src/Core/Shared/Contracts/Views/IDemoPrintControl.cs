/*
 * An IRHControl with a single parameterless Init for demo printing.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    #region Using Directives

    using BaseClasses;

    using Views;

    #endregion

    public interface IDemoPrintControl : IRHControl
    {
        void Init();
    }
}
