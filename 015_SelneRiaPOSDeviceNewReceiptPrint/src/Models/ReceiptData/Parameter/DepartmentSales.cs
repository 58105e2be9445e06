/*
 * Receipt parameter for one department's sales, carrying numeric and text percentages; it has no
 * constructor logic or hook override, so callers set every value.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

    public class DepartmentSales : ParameterBase
    {
        [ParameterValue]
        public string Name { get; set; }

        [ParameterValue]
        public decimal Sales { get; set; }

        [ParameterValue]
        public string PercentageSales { get; set; }

        [ParameterValue]
        public decimal Percentage { get; set; }
    }
}
