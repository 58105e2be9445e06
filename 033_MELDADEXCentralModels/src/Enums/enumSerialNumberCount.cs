/*
 * Serial number counts from Zero to Three, each equal to its number.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum enumSerialNumberCount
    {
        Zero = 0,
        One = 1,
        Two = 2,
        Three = 3
    }
}
