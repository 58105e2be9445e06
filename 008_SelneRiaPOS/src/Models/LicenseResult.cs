/*
 * Unpacks the Options bit field into one true or false flag per EnumFeature value.
 */
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;

namespace SelneRia.POS.Models
{
    public class LicenseResult
    {
        public EnumLicenseMode LicenseMode { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int Options { get; set; }
        public EnumFailReason FailReason { get; set; }

        public Dictionary<EnumFeature, bool> GetOption()
        {
            var options = new Dictionary<EnumFeature, bool>();
            var count = Enum.GetValues(typeof(EnumFeature)).Length;
            foreach (EnumFeature feature in Enum.GetValues(typeof(EnumFeature)))
            {
                // Feature value n reads bit n−1: with Options 5, values 1 and 3 are on and 2 is
                // off. A value of 0 gives 2^−1 = 0.5, which Convert.ToInt32 rounds to 0, so that
                // feature is always false.
                var option = (Options & Convert.ToInt32(Math.Pow(2, Convert.ToInt16(feature) - 1))) != 0;
                options.Add(feature, option);
            }
            return options;
        }
    }
}
