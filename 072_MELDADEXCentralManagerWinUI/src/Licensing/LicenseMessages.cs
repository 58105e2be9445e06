/*
 * Supplies the licensing library's user-facing texts from the application's localized resources,
 * either returned unchanged or with a value filled into the resource's format string.
 */
using System;
using MELDADEX.APP.Resources;
using MELDADEX.Licensing;

namespace MELDADEX.Central.Manager.WinUI.Licensing
{
    internal class LicenseMessages : ILicenseMessages
    {
        public string CannotStartOfflineGraceNotInitialized
        {
            get
            {
                return AppResource.License_Cannot_Start_Offline_Grace_Not_Initialized;
            }
        }

        public string CannotStartOfflineGraceExpired
        {
            get
            {
                return AppResource.License_Cannot_Start_Offline_Grace_Expired;
            }
        }

        public string CannotRestoreInternetAfterGrace
        {
            get
            {
                return AppResource.License_Cannot_Restore_Internet_After_Grace_Period_Msg;
            }
        }

        public string LicenseMessageTitle
        {
            get
            {
                return AppResource.License_Message_Title;
            }
        }

        public string ExceededMaxSimultaneousUser
        {
            get
            {
                return AppResource.License_Exceeded_The_Max_Simultaneous_User;
            }
        }

        /// <summary>
        /// Rounds the remaining time up to whole hours and treats a negative span as 0: 1.2 hours
        /// shows 2, 30 minutes shows 1, and an already passed deadline shows 0.
        /// </summary>
        public string FormatCannotRestoreInternetInGrace(TimeSpan remaining)
        {
            int hours = remaining < TimeSpan.Zero
                ? 0
                : (int)Math.Ceiling(remaining.TotalHours);
            return string.Format(AppResource.License_Cannot_Restore_Internet_In_Grace_Period_Msg, hours);
        }

        /// <summary>
        /// The time text is inserted exactly as the caller formatted it.
        /// </summary>
        public string FormatGracePeriodStartedPopup(string timeDisplay)
        {
            return string.Format(AppResource.License_Grace_Period_Started_Popup, timeDisplay);
        }
    }
}
