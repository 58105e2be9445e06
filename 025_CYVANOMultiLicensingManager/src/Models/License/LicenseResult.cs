using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;

namespace CYVANO.MultiLicensingManager.Models.License
{
    /// <summary>
    /// Class created to handle <see cref="IProdLicenseTransactions"/> result.
    /// </summary>
    internal class LicenseResult
    {
        /// <summary>
        /// Get or set the license mode of the product.
        /// </summary>
        internal EnumLicenseMode LicenseMode { get; set; }

        /// <summary>
        /// Get or Set Expiry date of the license.
        /// </summary>
        internal DateTime ExpiryDate { get; set; }


        /// <summary>
        /// Get or Set License Options Integer Flags.
        /// </summary>
        internal int Options { get; set; }

        /// <summary>
        /// Get or Set License Fail Reason.
        /// </summary>
        internal EnumFailReason FailReason { get; set; }

        /// <summary>
        /// Maps every EnumFeature value to whether its bit is set in Options. Value n tests bit
        /// n-1, so value 1 tests mask 1 and value 3 tests mask 4. Add throws if two enum names
        /// share a value.
        /// </summary>
        internal Dictionary<EnumFeature, bool> GetOption()
        {
            Dictionary<EnumFeature, bool> result = new Dictionary<EnumFeature, bool>();

            Array rrProductFeaturesEnum = Enum.GetValues(typeof(EnumFeature));
            int featureLength = rrProductFeaturesEnum.Length;

            foreach (EnumFeature item in rrProductFeaturesEnum)
            {
                // A value of 0 or below gives a fraction that Convert.ToInt32 rounds to 0, so that
                // feature always reads false.
                var checker = (this.Options & Convert.ToInt32(Math.Pow(2, (Convert.ToInt16(item) - 1)))) != 0;
                result.Add(item, checker);
            }
            return result;
        }

    }
}
