/*
 * Presents one printer's receipt settings on a register as named flags, each a bit in that
 * register's Printer1Options or Printer2Options word. The constructor fixes the register and
 * printer number; every read and write goes straight to the register's word, so nothing is cached
 * and changes show on the register at once.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Text;

namespace SelneRia.POS.Models.Transaction
{
    public class RegisterPrinterOptionsModel : BaseModel, IPrinterOptions
    {
        private IRegister _register;
        /// <summary>
        /// Only 1 or 2 selects a word; any other number reads every flag as false and ignores
        /// writes.
        /// </summary>
        private int _printerNumber;

        public RegisterPrinterOptionsModel(IRegister register, int printerNumber)
        {
            _register = register;
            _printerNumber = printerNumber;
        }

        #region Properties

        /// <summary>
        /// Positions count from the least significant bit, as in ConfigurationOptionsModel.
        /// Position 1 is mask 1, 2 is mask 2 and 3 is mask 4. Asking the cashier is positions 1
        /// and 2 together (3, PrinterOptions.PrintAfterAsking).
        /// </summary>
        public bool SalesReceipt_DoNotPrintReceipt { get { return GetConfigurationOption(1); } set { SetConfigurationOption(1, value); } }
        public bool SalesReceipt_PrintAutomaticallyAfterEachTransaction { get { return GetConfigurationOption(2); } set { SetConfigurationOption(2, value); } }
        /// <summary>
        /// True only when positions 1 and 2 are both set. Setting writes both bits, so true also
        /// makes the two flags above read true, and false clears both. Example: a word of 1 reads
        /// DoNotPrintReceipt true and this false; setting this true gives 3.
        /// </summary>
        public bool SalesReceipt_PrintOnlyAfterAskCashier { get { return GetConfigurationOption(1) && GetConfigurationOption(2); } set { SetConfigurationOption(1, value); SetConfigurationOption(2, value); } }
        /// <summary>
        /// Position 3: setting it on a word of 3 pads "11" to "011" and gives "111", which is 7.
        /// </summary>
        public bool JournalReceiptForThisPrinter { get { return GetConfigurationOption(3); } set { SetConfigurationOption(3, value); } }

        #endregion Properties

        #region Private Methods

        private string GetOptionsValueAsByte(int options)
        {
            return Convert.ToString(options, 2);
        }

        /// <summary>
        /// A position above the word's highest digit counts as 0.
        /// </summary>
        private bool GetConfigurationOption(int bytePosition)
        {
            int options = 0;

            switch (_printerNumber)
            {
                case 1:
                    options = _register.Printer1Options;
                    break;

                case 2:
                    options = _register.Printer2Options;
                    break;
            }

            var val = GetOptionsValueAsByte(options);

            if (!string.IsNullOrEmpty(val))
            {
                if (bytePosition > val.Length)
                    return false;

                return val.Substring(val.Length - bytePosition, 1) == "1";
            }
            return false;
        }

        private void SetConfigurationOption(int bytePosition, bool value)
        {
            switch (_printerNumber)
            {
                case 1:
                    var options = UpdateOptions(_register.Printer1Options, bytePosition, value);
                    _register.Printer1Options = options;
                    break;

                case 2:
                    var options1 = UpdateOptions(_register.Printer2Options, bytePosition, value);
                    _register.Printer2Options = options1;
                    break;       
            }
        }

        /// <summary>
        /// Returns the word with one bit forced to value, padding with zeros when the position lies
        /// above the highest digit.
        /// </summary>
        private int UpdateOptions(int options, int bytePosition, bool value)
        {
            var currentOptionsString = GetOptionsValueAsByte(options);
            var index = currentOptionsString.Length - bytePosition;

            if (index < 0)
            {
                index = 0;
                currentOptionsString = currentOptionsString.PadLeft(bytePosition, '0');
            }

            var sb = new StringBuilder(currentOptionsString);
            sb[index] = value ? '1' : '0';

            return Convert.ToInt32(sb.ToString(), 2);
        }

        #endregion Private Methods
    }
}
