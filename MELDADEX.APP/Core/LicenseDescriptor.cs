using System;
using MELDADEX.ProdLicense.Rules;

namespace MELDADEX.APP.Core
{
    /// <summary>
    /// The result of a product's licence check: the product, its mode, expiry, version, options,
    /// licence type, fail reason and code.
    /// </summary>
    [Serializable]
    public class LicenseDescriptor
    {
        public LicenseDescriptor(int number, string name, string serial, EnumLicenseMode licenseMode, DateTime? expireDate,
            decimal version, byte options, EnumLicenseType licenseType, int failReason, string code)
        {
            Number = number;
            Name = name;
            Serial = serial;
            LicenseMode = licenseMode;
            ExpireDate = expireDate;
            Version = version;
            Options = options;
            LicenseType = licenseType;
            FailReason = failReason;
            Code = code;
        }

        public int Number { get; }

        public string Name { get; }

        public string Serial { get; }

        public EnumLicenseMode LicenseMode { get; }

        public DateTime? ExpireDate { get; }

        public decimal Version { get; }

        public byte Options { get; }

        public EnumLicenseType LicenseType { get; }

        /// <summary>
        /// The licence type, as the terminal list names it.
        /// </summary>
        public EnumLicenseType LicType
        {
            get { return LicenseType; }
        }

        /// <summary>
        /// The product's serial, as the licence manager's key build names it.
        /// </summary>
        public string ProductCode
        {
            get { return Serial; }
        }

        public int FailReason { get; }

        public string Code { get; }
    }
}
