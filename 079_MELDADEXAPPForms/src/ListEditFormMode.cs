/*
 * Default is 0 and Edit is 2, so no member has the value 1.
 */
namespace MELDADEX.APP.Forms
{
    public enum ListEditFormMode
    {
        Default,
        Edit = 2,
    }
}
