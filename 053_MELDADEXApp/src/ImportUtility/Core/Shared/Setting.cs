using MELDADEX.App.ImportUtility.Core.Shared.Enum;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.Services.Legacy;

namespace MELDADEX.App.ImportUtility.Core.Shared
{
    /// <summary>
    /// The import utility's settings: the mode it runs in, and the central settings
    /// (MELDADEX.Central.config) that name the central database and the licence options.
    /// </summary>
    public static class Setting
    {
        public static class AppData
        {
            public static EnumMode Mode { get; set; }
        }

        public static class IUSettings
        {
            public static EnumMode Mode { get; set; }
        }

        public static class Central
        {
            public static IRHSettings CentralRHSettings { get; } = new RHSettings(new MeldadexLogger(), new CryptographyManager());
        }
    }
}
