/*
 * Receipt-level values: tax system, a count and purchase limit type. There is no
 * OnGetParameterValue override, so Build leaves them as assigned.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Receipt : ParameterBase
    {
        [ParameterValue]
        public TaxSystem TaxSystem { get; set; }

        [ParameterValue]
        public int Count { get; set; }

        [ParameterValue]
        public PurchaseLimitTypeEnum PurchaseLimitType { get; set; }
    }
}
