namespace MELDADEX.Central.Tool.ConsistencyChecker.Common.Models
{
    /// <summary>
    /// As NumberCheckerModel, for the rows of a span of a store's transactions.
    /// </summary>
    public class TransactionEntityCheckerModel : NumberCheckerModel
    {
        public int FromTransactionNumber { get; set; }

        public int ToTransactionNumber { get; set; }
    }
}
