using System;
using SelneRia.POS.Core.Model;

namespace SelneRia.POS.Core.Shared.Service.Exceptions
{
    /// <summary>
    /// Shows logged errors and messages to the cashier; Logger calls it when one is registered.
    /// </summary>
    public interface IExceptionGUI : Services.IService
    {
        void PopException(Exception ex, bool isError);
        void PopError(string message, bool isError);
        void PopMessage(string message, bool isError);
        void PopRHException(RHException detail);
    }
}
