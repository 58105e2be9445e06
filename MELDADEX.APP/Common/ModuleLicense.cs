using MELDADEX.APP.Core;

namespace MELDADEX.APP.Common
{
    /// <summary>
    /// The licence a module runs under, as its licence check described it.
    /// </summary>
    public class ModuleLicense
    {
        public ModuleLicense(LicenseDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        public LicenseDescriptor Descriptor { get; }
    }
}
