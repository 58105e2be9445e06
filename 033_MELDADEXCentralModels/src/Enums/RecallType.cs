/*
 * Incomplete is -1, so counting resumes with None at 0 through TransactionOnHold at 5.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum RecallType
    {
        Incomplete = -1,
        None,
        ReturnType,
        FromOffline,
        VoidATransaction,
        WorkOrderLayawayQuotationBackOrder,
        TransactionOnHold
    }
}
