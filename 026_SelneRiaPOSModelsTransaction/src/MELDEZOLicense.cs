using MELDADEX.Framework.Structural;

namespace SelneRia.POS.Models.Transaction
{
    public class MELDEZOLicense : MELDADEXLicenseSpringBase
    {
        private static MELDEZOLicense instance;
        /// <summary>
        /// Created on the first read, then the same object is returned on every later read.
        /// </summary>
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

        public MELDEZOLicense()
        {

        }
    }
}
