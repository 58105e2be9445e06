/*
 * Holds shipping details for a receipt: carrier, service, tracking number, notes and whether
 * shipping is charged; nothing in this class sets them.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    using Framework.Models.ReceiptData.Parameter;
    internal class Shipping : ParameterBase
    {
        [ParameterValue]
        public string Carrier { get; set; }

        [ParameterValue]
        public string Service { get; set; }

        [ParameterValue]
        public bool Charge { get; set; }

        [ParameterValue]
        public string TrackingNumber { get; set; }

        [ParameterValue]
        public string Notes { get; set; }
    }
}
