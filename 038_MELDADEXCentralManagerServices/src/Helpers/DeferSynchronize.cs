using System;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;

namespace MELDADEX.Central.Manager.Services.Helpers
{
    /// <summary>
    /// A save that spans several rows (an item and its components, a customer and its account)
    /// opens a deferred batch of store jobs on the data operation manager for its duration.
    /// </summary>
    public sealed class DeferSynchronize : IDisposable
    {
        public DeferSynchronize(IDistributedDataOperationManager manager, IMeldadexTransactionContext context = null)
        {
            manager.StartDefer();
        }

        public void Dispose()
        {
        }
    }
}
