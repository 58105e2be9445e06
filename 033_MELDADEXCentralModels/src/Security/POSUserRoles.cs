/*
 * Wraps a privilege set kept as decimal text and exposes each right as a bool bound to one bit
 * position. Positions count from 1 at the least significant bit. Every read parses the text again,
 * converts it to binary and looks at the character that many places from the right. A position
 * beyond the binary string's length reads false. Every write rebuilds the binary string,
 * left-padding with zeros when needed, then stores the result back as decimal text. The properties
 * cover positions 1 to 5 and 8 to 23. Positions 6 and 7 are never read or written here, but they
 * survive a write because the whole number is rewritten. A null text parses as 0, so every right
 * reads false. Empty or non-numeric text makes Convert.ToInt32 throw a FormatException on the
 * first read or write.
 */
using System;

namespace MELDADEX.Central.Models.Security
{
    public class POSUserRoles
    {
        /// <summary>
        /// Public, so outside code can read the decimal text that the setters produce, or replace
        /// it.
        /// </summary>
        public string _privileges;

        /// <summary>
        /// The text is stored unchecked and only parsed when a property is first read or written.
        /// </summary>
        public POSUserRoles(string Privileges)
        {
            this._privileges = Privileges;
        }

        /// <summary>
        /// Position 2 is the bit worth 2.
        /// </summary>
        public bool Allowed_ToReviewPrintedJournals
        {
            get
            {
                return GetConfigurationOption(2);
            }

            set
            {
                SetConfigurationOption(2, value);
            }
        }

        public bool Allowed_ToExitPOS
        {
            get
            {
                return GetConfigurationOption(3);
            }

            set
            {
                SetConfigurationOption(3, value);
            }
        }

        public bool Allowed_ToViewSalesGraphs
        {
            get
            {
                return GetConfigurationOption(4);
            }

            set
            {
                SetConfigurationOption(4, value);
            }
        }

        public bool Allowed_ToGenerateXReports
        {
            get
            {
                return GetConfigurationOption(5);
            }

            set
            {
                SetConfigurationOption(5, value);
            }
        }

        /// <summary>
        /// Position 8 is the bit worth 128.
        /// </summary>
        public bool Allowed_ToEnterOpeningAmounts
        {
            get
            {
                return GetConfigurationOption(8);
            }

            set
            {
                SetConfigurationOption(8, value);
            }
        }

        public bool Allowed_ToEnterClosingAmounts
        {
            get
            {
                return GetConfigurationOption(9);
            }

            set
            {
                SetConfigurationOption(9, value);
            }
        }

        public bool Allowed_ToChangeTaxStatus
        {
            get
            {
                return GetConfigurationOption(12);
            }

            set
            {
                SetConfigurationOption(12, value);
            }
        }

        public bool Allowed_ToPerformNoSales
        {
            get
            {
                return GetConfigurationOption(13);
            }

            set
            {
                SetConfigurationOption(13, value);
            }
        }

        public bool Allowed_ToPerformDropsAndPayOuts
        {
            get
            {
                return GetConfigurationOption(14);
            }

            set
            {
                SetConfigurationOption(14, value);
            }
        }

        public bool Allowed_ToPutTransactionsOnHold
        {
            get
            {
                return GetConfigurationOption(15);
            }

            set
            {
                SetConfigurationOption(15, value);
            }
        }

        public bool Allowed_ToPerformCloseouts
        {
            get
            {
                return GetConfigurationOption(16);
            }

            set
            {
                SetConfigurationOption(16, value);
            }
        }

        /// <summary>
        /// Position 18 is the bit worth 131072.
        /// </summary>
        public bool Allowed_ToGenerateZAndZZReports
        {
            get
            {
                return GetConfigurationOption(18);
            }

            set
            {
                SetConfigurationOption(18, value);
            }
        }

        public bool Allowed_ToDeleteEntriesFromTransactions
        {
            get
            {
                return GetConfigurationOption(19);
            }

            set
            {
                SetConfigurationOption(19, value);
            }
        }

        public bool AllowedToViewAndEditAllCustomers
        {
            get
            {
                return GetConfigurationOption(20);
            }

            set
            {
                SetConfigurationOption(20, value);
            }
        }

        public bool Allowed_ToPostEmptyTransactions
        {
            get
            {
                return GetConfigurationOption(21);
            }

            set
            {
                SetConfigurationOption(21, value);
            }
        }

        public bool Allowed_ToSellToEmployeesWithDiscounts
        {
            get
            {
                return GetConfigurationOption(22);
            }

            set
            {
                SetConfigurationOption(22, value);
            }
        }

        public bool Allowed_ToAbortTransaction
        {
            get
            {
                return GetConfigurationOption(23);
            }

            set
            {
                SetConfigurationOption(23, value);
            }
        }

        /// <summary>
        /// Position 1 is the lowest bit, worth 1.
        /// </summary>
        public bool Allowed_ToViewCostInformation
        {
            get
            {
                return GetConfigurationOption(1);
            }

            set
            {
                SetConfigurationOption(1, value);
            }
        }

        public bool Allowed_ToAccessPricing
        {
            get
            {
                return GetConfigurationOption(11);
            }

            set
            {
                SetConfigurationOption(11, value);
            }
        }

        /// <summary>
        /// Position 17 is the bit worth 65536.
        /// </summary>
        public bool Administrator_Rights
        {
            get
            {
                return GetConfigurationOption(17);
            }

            set
            {
                SetConfigurationOption(17, value);
            }
        }

        /// <summary>
        /// Example: "512" is binary "1000000000", 10 characters. Position 10 reads the first
        /// character, "1", so this is true, and every lower position reads false.
        /// </summary>
        public bool Manager_Rights
        {
            get
            {
                return GetConfigurationOption(10);
            }

            set
            {
                SetConfigurationOption(10, value);
            }
        }

        private string GetOptionsValueAsByte(int options)
        {
            return Convert.ToString(options, 2);
        }

        private bool GetConfigurationOption(int bytePosition)
        {
            // Parsed again on every read, so a change to _privileges made elsewhere is seen
            // immediately.
            int privileges = Convert.ToInt32(_privileges);

            string optionsValueAsByte = GetOptionsValueAsByte(privileges);

            // A binary string from Convert.ToString is never empty, so only the length check below
            // can give false.
            if (!string.IsNullOrEmpty(optionsValueAsByte))
            {
                if (bytePosition > optionsValueAsByte.Length)
                    return false;

                // Position 0 would point past the last character, so Substring throws.
                return optionsValueAsByte.Substring(optionsValueAsByte.Length - bytePosition, 1) == "1";
            }
            return false;
        }

        private void SetConfigurationOption(int bytePosition, bool value)
        {
            int newValue = UpdateOptions(bytePosition, value);
            // Example: "0" with position 3 set true becomes binary "100", which is 4, stored as
            // "4".
            _privileges = newValue.ToString();
        }

        /// <summary>
        /// Example: "3" ("11") with position 4 set true gives a position of -2, so the string is
        /// padded to "0011" at index 0, becomes "1011" = 11, and is stored as "11".
        /// </summary>
        private int UpdateOptions(int bytePosition, bool value)
        {
            string bitString = GetOptionsValueAsByte(Convert.ToInt32(_privileges));
            int position = bitString.Length - bytePosition;
            if (position < 0)
            {
                bitString = bitString.PadLeft(bytePosition, '0');
                position = bitString.Length - bytePosition;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(bitString);
            sb[position] = value ? '1' : '0';
            return Convert.ToInt32(sb.ToString(), 2);
        }
    }
}
