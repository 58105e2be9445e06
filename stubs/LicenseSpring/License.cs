// Stand-in for the LicenseSpring licence-server client library: the licence and its details as the
// callers read them. The stand-in server never hands out a licence, so nothing implements ILicense.
using System;

namespace LicenseSpring
{
    public enum LicenseType
    {
        Perpetual,
        TimeLimited
    }

    public enum LicenseStatus
    {
        Active,
        Inactive,
        Disabled
    }

    public sealed class LicenseID
    {
        private LicenseID(string key)
        {
            Key = key;
        }

        public string Key { get; }

        public static LicenseID FromKey(string key)
        {
            return new LicenseID(key);
        }
    }

    public class Customer
    {
        public string Email { get; set; }
    }

    public class ProductDetails
    {
        public string ProductName { get; set; }
    }

    public interface ILicense
    {
        LicenseID Id();
        LicenseType Type();
        LicenseStatus Status();
        bool IsTrial();
        bool IsValid();
        int DaysRemaining();
        DateTime ValidityPeriod();
        Customer Owner();
        ProductDetails GetProductDetails();
        void Check(object installationFile = null, bool includeExpiredFeatures = false);
        void Release(bool throwExceptions);
    }
}
