/*
 * Additional central settings held as one shared instance, which the config manager replaces with
 * the copy read from the configuration file. InitSyncPageSize defaults to 1000, and the others
 * default to false or 0.
 */
using MELDADEX.Central.Communication.Settings;
using MELDADEX.Communication.Flash.Components;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralSetting : IRMHCSetting, IRMHFlashAdditionalSetting
    {
        #region [singleton]
        private static MELDEZOCentralSetting instance;
        public static MELDEZOCentralSetting Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOCentralSetting();
                }
                return instance;
            }
            // The setter lets the loaded copy replace the lazily created default.
            set
            {
                instance = value;
            }
        }
        #endregion

        public int InitSyncPageSize { get; set; } = 1000;

        public bool IsDebugMode { get; set; }

        public int WS501PageSize { get; set; }

        public bool IsDisableCustomerDownload { get; set; }
    }
}
