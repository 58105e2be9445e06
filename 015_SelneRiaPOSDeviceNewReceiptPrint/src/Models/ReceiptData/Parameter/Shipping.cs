/*
 * Holds a shipment's carrier, service, charge flag, tracking number and notes for a receipt. It
 * overrides no step of ParameterBase, so each value comes from whoever sets the properties.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Shipping : ParameterBase
    {
        public Shipping()
        {
        }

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
