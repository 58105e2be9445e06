/*
 * Gives UI classes the service provider singleton and a transaction service. The transaction
 * service is looked up on first access and then cached.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Device.NewReceiptPrinter.Framework
{
  public abstract class UIBase : IUIBase
  {
    ITransaction transaction;

    public ITransaction Transaction
    {
      get
      {
        // While no ITransaction is registered this returns null and does not cache, so a later
        // access tries the lookup again.
        if (transaction == null)
          if (ServiceProvider.IsRegistered(typeof (ITransaction)))
            transaction = (ITransaction) ServiceProvider.GetService(typeof (ITransaction));
        return transaction;
      }
    }

    public ServiceProvider ServiceProvider
    {
      get { return SelneRia.POS.Core.Shared.Services.ServiceProvider.Instance; }
    }
  }
}
