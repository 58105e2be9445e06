/*
 * Order delivery and invoice states; NotReceived and Received alias Open (0) and Completed (5).
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum OrderDelInvStatus
    {
        Open = 0,
        Partial = 1,
        Completed = 5,
        NotAvailable = -1,
        NotReceived = Open,
        Received = Completed,
    }
}
