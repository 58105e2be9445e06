/*
 * Treats the HQOptions integer as a set of boolean flags, one per bit. Positions count from 1 at
 * the least significant bit, and reads and writes go through the binary text of the integer rather
 * than bit operators. The named properties use the positions held by CentralConfigurationOptions,
 * and HQOptions exposes the raw value so a caller can store it after changes. DefaultItemType is
 * kept separately and never enters the bit mask.
 */
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;

using System;
using System.Text;

namespace MELDADEX.Central.Manager.Services.Data.Configuration
{
    public sealed class Options : IOptions
    {
        /// <summary>
        /// The current bit mask. Every flag setter replaces it with a recomputed value.
        /// </summary>
        int _optionValue;

        public Options(int optionValue)
        {
            _optionValue = optionValue;
        }

        bool IOptions.OptionValueOf(int position) => GetConfigurationOption(position);

        void IOptions.SetValueOf(int position, bool value) => SetConfigurationOption(position, value);

        bool IOptions.UseValueAddedTax
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.UseValueTax); }
            set { SetConfigurationOption(CentralConfigurationOptions.UseValueTax, value); }
        }
        bool IOptions.CalculateCentralItemCostAsWeightedAverage
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.CalculateCentralItemCostAsWeightedAverage); }
            set { SetConfigurationOption(CentralConfigurationOptions.CalculateCentralItemCostAsWeightedAverage, value); }
        }

        bool IOptions.ShowOrderingDetailsOnWKSH330_340
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.ShowOrderingDetailsOnWKSH330_340); }
            set { SetConfigurationOption(CentralConfigurationOptions.ShowOrderingDetailsOnWKSH330_340, value); }
        }
        bool IOptions.ShowPreviouslyDefinedSubDescriptions
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.ShowPreviouslyDefinedSubDescriptions); }
            set { SetConfigurationOption(CentralConfigurationOptions.ShowPreviouslyDefinedSubDescriptions, value); }
        }
        int IOptions.HQOptions
        {
            get { return _optionValue; }
            set { _optionValue = value; }
        }

        bool IOptions.DontOverrideItemDiscount
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.DontOverrideItemDiscount); }
            set { SetConfigurationOption(CentralConfigurationOptions.DontOverrideItemDiscount, value); }
        }
        bool IOptions.DontOverrideItemBlockSales
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.DontOverrideItemBlockSales); }
            set { SetConfigurationOption(CentralConfigurationOptions.DontOverrideItemBlockSales, value); }
        }
        bool IOptions.WS308UsesCurrentDataInCentralDatabase
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.WS308UsesCurrentDataInCentralDatabase); }
            set { SetConfigurationOption(CentralConfigurationOptions.WS308UsesCurrentDataInCentralDatabase, value); }
        }

        bool IOptions.NoServiceItemsOnStore
        {
            get { return GetConfigurationOption(CentralConfigurationOptions.NoServiceItemsOnStore); }
            set { SetConfigurationOption(CentralConfigurationOptions.NoServiceItemsOnStore, value); }
        }

        /// <summary>
        /// The type a new item gets when the screen gives none; NotAssigned leaves it as it is.
        /// </summary>
        ItemType IOptions.DefaultItemType { get; set; } = ItemType.NotAssigned;

        string GetOptionsValueAsByte(int options)
        {
            // Convert.ToString in base 2 gives the shortest binary text: 5 gives "101" and 0 gives
            // "0". A negative value gives the 32-digit two's complement form.
            return Convert.ToString(options, 2); //convert to binary
        }

        bool GetConfigurationOption(CentralConfigurationOption option) => GetConfigurationOption((int)option.BytePosition);
        /// <summary>
        /// Trace with _optionValue 5 ("101"): position 1 reads the last character "1" (true), and
        /// position 2 reads "0" (false). Position 4 exceeds the length 3, so it returns false
        /// without indexing.
        /// </summary>
        bool GetConfigurationOption(int bytePosition)
        {
            var b = GetOptionsValueAsByte(_optionValue);
            if (!string.IsNullOrEmpty(b))
            {
                if (bytePosition > b.Length)
                {
                    return false;
                }
                return b.Substring(b.Length - bytePosition, 1) == "1";
            }
            return false;
        }

        void SetConfigurationOption(int bytePosition, bool value) => _optionValue = UpdateOptions(_optionValue, bytePosition, value);
        void SetConfigurationOption(CentralConfigurationOption option, bool value) => _optionValue = UpdateOptions(_optionValue, option.BytePosition, value);


        /// <summary>
        /// Pads the binary text with leading zeros only when the position lies beyond it, then
        /// overwrites that character and parses the text back in base 2. Example: options 5,
        /// position 4, true pads "101" to "0101", sets index 0 to '1', and gives "1101" = 13.
        /// Clearing a bit beyond the length only adds a zero, so the value is unchanged.
        /// </summary>
        int UpdateOptions(int options, int bytePosition, bool value)
        {
            var b = GetOptionsValueAsByte(options); //convert to binary
            var i = b.Length - bytePosition;
            if (i < 0)
            {
                b = b.PadLeft(bytePosition, '0');
                i = b.Length - bytePosition;
            }

            var s = new StringBuilder(b);
            s[i] = value ? '1' : '0';
            // Base-2 parsing into Int32 accepts at most 32 digits, reading the 32nd as the sign,
            // so positions above 32 make the parse fail.
            return Convert.ToInt32(s.ToString(), 2);
        }

    }
}
