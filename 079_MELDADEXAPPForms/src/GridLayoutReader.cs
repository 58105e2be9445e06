/*
 * Delegate that returns an rrListLayout for a given integer index.
 */
namespace MELDADEX.APP.Forms
{
    public delegate rrListLayout GridLayoutReader(int index);
}
