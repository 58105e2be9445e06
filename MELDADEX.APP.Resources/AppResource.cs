using System.Globalization;
using System.Resources;

namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The application's shared captions, read from AppResource.resx in the current UI culture.
    /// </summary>
    public class AppResource
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MELDADEX.APP.Resources.AppResource", typeof(AppResource).Assembly);
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string LBL_SALESREPR_INACTIVE => ResourceManager.GetString(nameof(LBL_SALESREPR_INACTIVE), Culture);

        public static string LBL_WHOLENUMBER => ResourceManager.GetString(nameof(LBL_WHOLENUMBER), Culture);

        public static string LBL_DO_NOT_ALLOW_EDIT_UNIT_OF_MEASURE => ResourceManager.GetString(nameof(LBL_DO_NOT_ALLOW_EDIT_UNIT_OF_MEASURE), Culture);
    }
}
