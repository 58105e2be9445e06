/*
 * Delegate that takes no parameters and returns nothing.
 */
namespace MELDADEX.APP.Forms
{
    public delegate void GridViewHandler();
}
