/*
 * Integer status codes for a worksheet store job: 0 for new, 1 for processing, 2 for failed.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public static class WorksheetStoreJobStatus
    {
        public const int New = 0;
        public const int Processing = 1;
        public const int Fail = 2;
    }
}
