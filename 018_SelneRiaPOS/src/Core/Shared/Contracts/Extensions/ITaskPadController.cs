using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    /// <summary>
    /// The task pad panel's controller. The till creates it with the other extensions; from then
    /// on it puts the cashier's task pad, or the custom buttons, into
    /// ITransactionViewModel.TaskPadContent at each login.
    /// </summary>
    [InterfaceMetadata("ITaskPadController", "The controller for Taskpad Panel", "5B0E8C1D-7A44-4C2B-9E61-3D8F2A6C9B17", false, false, "View")]
    public interface ITaskPadController
    {
    }
}
