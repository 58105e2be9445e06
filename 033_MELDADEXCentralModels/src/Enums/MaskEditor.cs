/*
 * Declares two bare values, one and two, numbered 0 and 1.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum MaskEditor
    {
        one,two
    }
}
