/*
 * Three values, Synch 0, Check 1 and Exit 2, numbered in declaration order.
 */
namespace MELDADEX.APP.Forms
{
    public enum CardFormCheckChangeMode
    {
        Synch,
        Check,
        Exit,
    }
}
