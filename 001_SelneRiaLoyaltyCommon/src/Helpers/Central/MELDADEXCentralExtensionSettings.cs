using SelneRia.POS.Core.Shared.Helpers;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    public class MELDADEXCentralExtensionSettings : RHSettingsBase
    {
        private const string EXTENSION_NAME = "MELDADEXCentralExtension";

        /// <summary>
        /// Central server address, stored under the MELDADEXCentralExtension settings name.
        /// </summary>
        public static string MELDEZOServerUrl
        {
            get { return GetValue(EXTENSION_NAME, "MELDEZOServerUrl", false); }
            set { SetValue(EXTENSION_NAME, "MELDEZOServerUrl", value); }
        }
    }
}
