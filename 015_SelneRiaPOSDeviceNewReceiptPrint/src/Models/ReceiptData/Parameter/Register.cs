/*
 * Wraps a register number for the receipt, given through the constructor and exposed as the Number
 * parameter value.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Register : ParameterBase
    {
        public Register(int number)
        {
            Number = number;
        }

        [ParameterValue]
        public int Number { get; set; }
    }
}
