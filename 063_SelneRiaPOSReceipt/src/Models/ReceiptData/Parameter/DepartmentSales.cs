namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;

    /// <summary>
    /// A plain holder whose values are set by the caller. The percentage is kept both as text and
    /// as a decimal.
    /// </summary>
    internal class DepartmentSales : ParameterBase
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
