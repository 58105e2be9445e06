/*
 * None is 0, File is 1, Application follows at 2, and Help is set to 8.
 */
namespace MELDADEX.APP.Forms
{
    public enum rrMainMenuParent
    {
        None,
        File = 1,
        Application,
        Help = 8
    }
}
