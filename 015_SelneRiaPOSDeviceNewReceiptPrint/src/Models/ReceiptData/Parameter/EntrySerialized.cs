/*
 * Receipt parameter for an item's serial numbers, copied from an ISerial when Build runs
 * OnGetParameterValue.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class EntrySerialized : ParameterBase
    {
        /// <summary>
        /// Null when built with the parameterless constructor; then Build sets nothing.
        /// </summary>
        private ISerial _serial;

        public EntrySerialized() { }
        
        public EntrySerialized(ISerial serial)
        {
            this._serial = serial;
        }

        /// <summary>
        /// Description and Sold are never set from the serial here, only by direct assignment.
        /// </summary>
        [ParameterValue]
        public string Description { get; set; }

        [ParameterValue]
        public string Number1 { get; set; }

        [ParameterValue]
        public string Number2 { get; set; }

        [ParameterValue]
        public string Number3 { get; set; }

        [ParameterValue]
        public bool Sold { get; set; }

        [ParameterValue]
        public string SN1 { get; set; }

        [ParameterValue]
        public string SN2 { get; set; }

        [ParameterValue]
        public string SN3 { get; set; }

        protected override void OnGetParameterValue()
        {
            if (null != _serial)
            {
                Number1 = _serial.SerialNumber;
                Number2 = _serial.SerialNumber2;
                Number3 = _serial.SerialNumber3;
                // SN1 to SN3 repeat Number1 to Number3, so both names give the same three serial
                // numbers; for example, SerialNumber2 appears as both Number2 and SN2.
                SN1 = _serial.SerialNumber;
                SN2 = _serial.SerialNumber2;
                SN3 = _serial.SerialNumber3;
            }
            base.OnGetParameterValue();
        }
    }
}
