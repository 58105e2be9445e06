/*
 * Default is 0, so an unset value differs from both False 1 and True 2.
 */
namespace MELDADEX.APP.Forms
{
    public enum rrGridBoolean
    {
        Default,
        False,
        True,
    }
}
