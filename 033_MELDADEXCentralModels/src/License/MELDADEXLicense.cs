using System;

namespace MELDADEX.Central.Models.License
{
    /// <summary>
    /// One shared instance, created on the first read of Instance and reused afterwards.
    /// </summary>
    public class MELDEZOLicense : Framework.Structural.MELDADEXLicenseSpringBase
    {
        static MELDEZOLicense instance;

        public static MELDEZOLicense Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOLicense();
                }
                return instance;
            }
        }
    }
    internal class LicenceParam
    {
        internal Version AppVersion;
        internal int AppNumber;
        internal string AppCode;
        internal bool DatabaseHQ;
        internal LicenceStatus Status;
        /// <summary>
        /// All eight bits are set until Options is assigned.
        /// </summary>
        internal byte Options = 0xFF;

        /// <summary>
        /// Requires a non-empty AppCode and a non-zero AppNumber. Status, version and DatabaseHQ
        /// are not checked.
        /// </summary>
        internal bool Valid { get { return !(string.IsNullOrEmpty(AppCode) || (AppNumber == 0)); } }
    }
}
