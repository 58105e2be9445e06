/*
 * Internal carriers of licence data. LicenseResult holds the licence mode, expiry date, a bit mask
 * of options and a failure reason, and GetOption expands that mask into one flag per feature. The
 * two terminal and connection classes are plain holders.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Models.License
{
    internal class LicenseResult
    {
        internal MELDADEX.ProdLicense.Rules.EnumLicenseMode LicenseMode { get; set; }
        internal DateTime ExpiryDate { get; set; }
        internal int Options { get; set; }
        internal EnumFailReason FailReason { get; set; }
        internal Dictionary<EnumFeature, bool> GetOption()
        {
            Dictionary<EnumFeature, bool> dic = new Dictionary<EnumFeature, bool>();

            foreach (EnumFeature item in Enum.GetValues(typeof(EnumFeature)))
            {
                // A feature with numeric value n maps to bit n-1. Example: Options 5 (binary 101)
                // makes feature 1 true, feature 2 false and feature 3 true. For value 0, 2^-1 =
                // 0.5, which Convert.ToInt32 rounds to 0, so that flag is always false.
                bool value = (Options & Convert.ToInt32(Math.Pow(2, Convert.ToInt16(item) - 1))) != 0;
                dic.Add(item, value);
            }
            return dic;
        }
    }
}
namespace MELDADEX.Central.Models.License
{
    internal class RRAppTerminalModel
    {
        internal int AppId { get; set; }
        internal int RegisterId { get; set; }
        internal string Description { get; set; }
        internal int Number { get; set; }

    }
}
namespace MELDADEX.Central.Models.License
{
    internal class SqlAppConnModel
    {
        internal string Hostname { get; set; }
        internal string Program_Name { get; set; }

    }
}
