/*
 * Holds one hour's sales total and transaction count; Report receives a list of these from the
 * factory and sums both fields.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    using Framework.Models.ReceiptData.Parameter;
    internal class ReportHour : ParameterBase
    {
        [ParameterValue]
        public int Hour { get; set; }

        [ParameterValue]
        public decimal Sales { get; set; }

        [ParameterValue]
        public int TransactionCount { get; set; }
    }
}
