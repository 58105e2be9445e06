using LicenseSpring;
using MELDADEX.Framework.Arguments;

namespace MELDADEX.Framework.Structural
{
    /// <summary>
    /// A program's LicenseSpring licence holder: it sets up the licence manager from the start
    /// argument and hands out the manager, its configuration and the local licence (none until the
    /// licence server has activated one).
    /// </summary>
    public abstract class MELDADEXLicenseSpringBase<TArgument> where TArgument : MELDADEXLicenseSpringInitArgument
    {
        private Configuration _configuration;
        private ILicenseManager _licenseManager;

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// The name of this program instance, added to the hardware ID when set.
        /// </summary>
        public string InstanceName { get; set; }

        public TArgument Argument { get; private set; }

        public virtual void Initialize(TArgument argument)
        {
            Argument = argument;
            _configuration = new Configuration(argument.ApiKey, argument.SharedKey, argument.ProductCode,
                new ExtendedOptions { LicenseFilePath = argument.LicenseFilePath });
            var manager = LicenseManager.GetInstance();
            manager.Initialize(_configuration);
            _licenseManager = manager;
            IsInitialized = true;
        }

        public Configuration GetConfiguration()
        {
            return _configuration;
        }

        public ILicenseManager GetLicenseManager()
        {
            return _licenseManager;
        }

        /// <summary>
        /// The licence stored on this machine, or null.
        /// </summary>
        public ILicense GetLocalLicense()
        {
            return _licenseManager?.CurrentLicense();
        }

        public ILicense GetLicense()
        {
            return GetLocalLicense();
        }
    }
}
