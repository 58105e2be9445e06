/*
 * Holds one hourly row of a register report: the hour, its sales and its transaction count, which
 * Report sums into its hourly totals.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class ReportHour : ParameterBase
    {
        [ParameterValue]
        public int Hour { get; set; }

        [ParameterValue]
        public decimal Sales { get; set; }

        [ParameterValue]
        public int TransactionCount { get; set; }
    }
}
