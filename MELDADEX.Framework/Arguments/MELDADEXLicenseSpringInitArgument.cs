using MELDADEX.Framework.Logger;

namespace MELDADEX.Framework.Arguments
{
    /// <summary>
    /// What a program hands its LicenseSpring licence holder at start: the product's keys and code,
    /// the folder of the local licence file, the program's mutex name and a logger.
    /// </summary>
    public class MELDADEXLicenseSpringInitArgument
    {
        public string ApiKey { get; set; }

        public string SharedKey { get; set; }

        public string ProductCode { get; set; }

        public string LicenseFilePath { get; set; }

        public string MutexName { get; set; }

        public IRMHLogger Logger { get; set; }
    }
}
