/*
 * Four values, Default 0, Multi 1, Add 2 and Custom 3, numbered in declaration order.
 */
namespace MELDADEX.APP.Forms
{
    public enum LookupFormAction
    {
        Default,
        Multi,
        Add,
        Custom,
    }
}
