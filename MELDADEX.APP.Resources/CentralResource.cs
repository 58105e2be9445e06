/*
 * Holds the state every CentralResource partial file relies on: one ResourceManager, created on
 * first use and reused afterwards, and the Culture passed to every GetString call. Strings are not
 * cached here; the ResourceManager loads and keeps resource sets per culture itself.
 */
using System.Globalization;
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The head-office administrator's captions and messages, read from CentralResource.resx in
    /// the current UI culture.
    /// </summary>
    public partial class CentralResource
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MELDADEX.APP.Resources.CentralResource", typeof(CentralResource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Null by default, which makes each lookup use the calling thread's CurrentUICulture;
        /// setting it fixes the culture for all properties and all threads.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        public static string CMD_EXPORT => ResourceManager.GetString(nameof(CMD_EXPORT), Culture);

        public static string CMD_LOAD => ResourceManager.GetString(nameof(CMD_LOAD), Culture);

        public static string CMD_SAVE => ResourceManager.GetString(nameof(CMD_SAVE), Culture);

        public static string LBL_FILTER => ResourceManager.GetString(nameof(LBL_FILTER), Culture);

        public static string LBL_NEW_VALUES => ResourceManager.GetString(nameof(LBL_NEW_VALUES), Culture);

        public static string LBL_VAL_DATA => ResourceManager.GetString(nameof(LBL_VAL_DATA), Culture);

        public static string MSG_CONFIRM_SAVE_CHANGES => ResourceManager.GetString(nameof(MSG_CONFIRM_SAVE_CHANGES), Culture);

        public static string MSG_COULD_NOT_LOAD_RESOURCE => ResourceManager.GetString(nameof(MSG_COULD_NOT_LOAD_RESOURCE), Culture);

        public static string MSG_SAVED_SUCCESSFULLY => ResourceManager.GetString(nameof(MSG_SAVED_SUCCESSFULLY), Culture);

        public static string STORE_OPR_ADMIN => ResourceManager.GetString(nameof(STORE_OPR_ADMIN), Culture);
    }
}
