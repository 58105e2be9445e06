/*
 * Three values, Yes 0, No 1 and Update 2, numbered in declaration order.
 */
namespace MELDADEX.APP.Forms
{
    public enum CardFormExitCheckMode
    {
        Yes,
        No,
        Update,
    }
}
