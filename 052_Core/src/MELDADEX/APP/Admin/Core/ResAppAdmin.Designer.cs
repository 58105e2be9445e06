using System.Globalization;
using System.Resources;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// Static text localization.
    /// </summary>
    static class ResAppAdmin
    {

        static ResourceManager manager;

        static ResourceManager Manager
        {
            get
            {
                if (manager == null)
                {
                    manager = new ResourceManager("MELDADEX.APP.Admin.ResAppAdmin", typeof(ResAppAdmin).Assembly);
                }
                return manager;
            }
        }

        public static CultureInfo Culture
        {
            get
            {
                return ResAppText.Culture;
            }
        }

        /// <summary>
        /// Gets translation text.
        /// </summary>
        public static string Text(string key)
        {
            return Manager.GetString(key, Culture);
        }

        /// <summary>
        /// Gets translation text with params.
        /// </summary>
        public static string Text(string key, params object[] par)
        {
            
            return string.Format(Culture, Manager.GetString(key, Culture), par);
        }

    }
}
