/*
 * Holds one lazily made MELDADEXFlashMemoryCacheManager: the first read of Instance creates it,
 * every later read returns that same object, and nothing here replaces it.
 */
namespace MELDADEX.Communication.Flash.Managers
{
    public class MELDADEXFlashMemoryCacheManager : IRMHFlashMemoryCacheManager
    {
        #region [singleton]
        private static MELDADEXFlashMemoryCacheManager instance;
        public static MELDADEXFlashMemoryCacheManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDADEXFlashMemoryCacheManager();
                }
                return instance;
            }
        }
        #endregion
    }
}
