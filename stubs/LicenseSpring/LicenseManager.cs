// Stand-in for the LicenseSpring licence-server client library: the licence manager. There is no
// licence server here, and this stand-in answers as one that refuses everything: it is reachable,
// it activates no key, and it never holds a local licence. No key or setting changes that.
using System;

namespace LicenseSpring
{
    public interface ILicenseManager
    {
        bool IsOnline(bool throwExceptions);
        ILicense ActivateLicense(LicenseID licenseId);
        ILicense CurrentLicense();
        void Initialize(Configuration configuration);
    }

    public sealed class LicenseManager : ILicenseManager
    {
        private static readonly LicenseManager instance = new LicenseManager();

        private Configuration configuration;

        private LicenseManager()
        {
        }

        public static ILicenseManager GetInstance()
        {
            return instance;
        }

        public void Initialize(Configuration configuration)
        {
            this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public bool IsOnline(bool throwExceptions)
        {
            return configuration != null;
        }

        public ILicense ActivateLicense(LicenseID licenseId)
        {
            if (configuration == null)
                throw new LicenseSpringException("The licence manager is not initialized.");
            throw new LicenseSpringException("The licence server refused to activate the key.");
        }

        public ILicense CurrentLicense()
        {
            return null;
        }
    }
}
