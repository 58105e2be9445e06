/*
 * Lets callers pass a WindowStatus to SetCurrentScreenSolution, which returns nothing.
 */
using SelneRia.POS.Core.Shared.Utilities.JsonModel;

namespace SelneRia.POS.Core.Shared.Contracts.ViewModels
{
    public interface IAppController
    {
        void SetCurrentScreenSolution(WindowStatus windowStatus);
    }
}
