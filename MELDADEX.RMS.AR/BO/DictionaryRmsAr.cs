// Stand-in for the legacy AR business dictionary registration; the stand-in module has no
// business objects of its own to register.
using MELDADEX.RMS.BO;

namespace MELDADEX.RMS.AR.BO
{
    public static class DictionaryRmsAr
    {
        public static void Register(DesktopContext context)
        {
        }
    }
}
