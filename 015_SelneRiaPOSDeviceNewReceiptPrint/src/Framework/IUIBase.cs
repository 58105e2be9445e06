/*
 * Gives receipt components access to the current transaction and the service provider.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Device.NewReceiptPrinter.Framework
{
    public interface IUIBase
    {
        ITransaction Transaction { get;  }
        ServiceProvider ServiceProvider { get; }
    }
}
