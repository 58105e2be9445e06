/*
 * Batch states with explicit values -1, 0 and 2.
 */
namespace CYVANO.MultiLicensingManager.Services
{
    public enum STBatchStatus
    {
        bsUnknown = -1,
        bsOpened = 0,
        /// <summary>
        /// No member has value 1, so casting 1 yields an unnamed value.
        /// </summary>
        bsClosed = 2
    }
}
