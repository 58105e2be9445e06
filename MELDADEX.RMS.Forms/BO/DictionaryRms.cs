// Stand-in for the legacy RMS business dictionary registration; the stand-in module has no
// business objects of its own to register.
namespace MELDADEX.RMS.BO
{
    public static class DictionaryRms
    {
        public static void Register(DesktopContext context)
        {
        }
    }
}
