/*
 * Central service proxy manager that adds nothing to its base beyond a single, lazily created
 * instance, which MELDEZOCentralController returns as its ProxyManager.
 */
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Central.Communication.Central.Managers
{
    public class MELDEZOCentralServiceProxyManager : MELDADEXFlashServiceProxyManager
    {
        #region [singleton]
        private static MELDEZOCentralServiceProxyManager instance;
        public static MELDEZOCentralServiceProxyManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOCentralServiceProxyManager();
                }
                return instance;
            }
        }
        #endregion
    }
}
