using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Receipt.Framework
{
    /// <summary>
    /// Gives access to the current transaction and the service provider. UIBase implements it.
    /// </summary>
    public interface IUIBase
    {
        ITransaction Transaction
        {
            get;
        }

        ServiceProvider ServiceProvider
        {
            get;
        }
    }
}
