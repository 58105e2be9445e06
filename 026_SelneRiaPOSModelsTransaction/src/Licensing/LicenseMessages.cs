/*
 * Supplies the licensing layer's user-facing texts by returning localized strings from
 * UXResources. Most members are read-only properties. The one formatter puts a whole number of
 * hours into its message.
 */
namespace SelneRia.POS.Models.Transaction.Licensing
{
    using System;
    using SelneRia.POS.Resources;

    internal sealed class LicenseMessages : MELDADEX.Licensing.ILicenseMessages
    {
        public string CannotStartOfflineGraceNotInitialized
        {
            get { return UXResources.License_Cannot_Start_Offline_Grace_Not_Initialized; }
        }

        public string CannotStartOfflineGraceExpired
        {
            get { return UXResources.License_Cannot_Start_Offline_Grace_Expired; }
        }

        public string CannotRestoreInternetAfterGrace
        {
            get { return UXResources.License_Cannot_Restore_Internet_After_Grace_Period_Msg; }
        }

        public string LicenseMessageTitle
        {
            get { return UXResources.License_Message_Title; }
        }

        public string ExceededMaxSimultaneousUser
        {
            get { return UXResources.License_Exceeded_The_Max_Simultaneous_User; }
        }

        public string FormatCannotRestoreInternetInGrace(TimeSpan remaining)
        {
            // A negative time becomes 0 hours. Otherwise partial hours round up: 2h10m gives
            // TotalHours 2.17 and so 3, and 30 minutes gives 1.
            int hours = remaining < TimeSpan.Zero ? 0 : (int)Math.Ceiling(remaining.TotalHours);
            return string.Format(UXResources.License_Cannot_Restore_Internet_In_Grace_Period_Msg, hours);
        }
    }
}
