/*
 * Serial states: UnAvailable -1, Available 0 (the default) and Sold 1.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum SerialStatus
    {
        UnAvailable = -1,
        Available = 0,
        Sold = 1
    }
}
