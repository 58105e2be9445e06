/*
 * Two-state status in which the default value 0 is Open.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum Status
    {
        Open = 0,
        Closed = 1
    }
}
