/*
 * Builds the central configuration options, each pairing a position with its caption through the
 * private Option factory. Every named property is expression-bodied, so each read calls Option
 * again and returns a fresh CentralConfigurationOption. Options builds a fresh list from those
 * reads each time. Positions run from 1 to 10 with no gaps, and Options lists them in that order.
 */
using System.Collections.Generic;

namespace MELDADEX.Central.Models.Configuration
{
    /// <summary>
    /// The central configuration options, each a bit of HQConfiguration's options value (bit
    /// position 1 is the lowest), with the caption the configuration screen shows. Options gives
    /// a new list of them each time.
    /// </summary>
    public static class CentralConfigurationOptions
    {
        /// <summary>
        /// Adding an option takes the next unused position, 11 as the code stands, and its own
        /// entry in Options, which is not built from these properties automatically.
        /// </summary>
        public static CentralConfigurationOption UseValueTax => Option(1, "Use value added tax");
        public static CentralConfigurationOption CalculateCentralItemCostAsWeightedAverage => Option(2, "Calculate central item cost as weighted average");
        public static CentralConfigurationOption ShowOrderingDetailsOnWKSH330_340 => Option(3, "Show ordering details on worksheets 330 and 340");
        public static CentralConfigurationOption ShowPreviouslyDefinedSubDescriptions => Option(4, "Show previously defined sub descriptions");
        public static CentralConfigurationOption DontOverrideItemDiscount => Option(5, "Do not override the item discount in the stores");
        public static CentralConfigurationOption DontOverrideItemBlockSales => Option(6, "Do not override item block sales in the stores");
        public static CentralConfigurationOption WS308UsesCurrentDataInCentralDatabase => Option(7, "Worksheet 308 uses the current data in the central database");
        public static CentralConfigurationOption WS304DoesNotChangeCentralData => Option(8, "Worksheet 304 does not change central data");
        public static CentralConfigurationOption WS351DoesNotChangeCentralData => Option(9, "Worksheet 351 does not change central data");
        public static CentralConfigurationOption NoServiceItemsOnStore => Option(10, "Do not offer service items to the stores");

        /// <summary>
        /// A new list is made on every read, so callers may sort or change it without affecting
        /// later reads or other callers.
        /// </summary>
        public static List<CentralConfigurationOption> Options => new List<CentralConfigurationOption>
        {
            UseValueTax,
            CalculateCentralItemCostAsWeightedAverage,
            ShowOrderingDetailsOnWKSH330_340,
            ShowPreviouslyDefinedSubDescriptions,
            DontOverrideItemDiscount,
            DontOverrideItemBlockSales,
            WS308UsesCurrentDataInCentralDatabase,
            WS304DoesNotChangeCentralData,
            WS351DoesNotChangeCentralData,
            NoServiceItemsOnStore
        };

        /// <summary>
        /// Nothing checks the range or looks for duplicates, so keeping positions unique is up to
        /// the properties above.
        /// </summary>
        private static CentralConfigurationOption Option(short bytePosition, string name)
        {
            return new CentralConfigurationOption { BytePosition = bytePosition, OptionName = name };
        }
    }
}
