/*
 * A shared single instance that forwards idle-timeout resets to the registered ISecurity service.
 * The service is resolved from ServiceProvider on first use and then cached.
 */
using System.Timers;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public class SercurityIdleTimeHelper
    {
        #region Singleton
        private static SercurityIdleTimeHelper instance = new SercurityIdleTimeHelper();

        public static SercurityIdleTimeHelper Instance => instance;
        #endregion

        ISecurity sercurityService;

        public ISecurity SercurityService
        {
            get
            {
                // While no ISecurity is registered the field stays null, so the lookup is retried
                // on every access until registration happens.
                if (sercurityService == null)
                {
                    var serviceProvider = ServiceProvider.Instance;
                    if (serviceProvider.IsRegistered(typeof(ISecurity)))
                    {
                        sercurityService = (ISecurity)serviceProvider.GetService(typeof(ISecurity));
                    }
                }
                return sercurityService;
            }
        }

        public void Reset()
        {
            // Reset does nothing while no security service is available, so it can be called
            // before the services are set up.
            if (SercurityService != null)
            {
                SercurityService.Security_ResetIdleTimeOut();
            }
        }
    }
}
