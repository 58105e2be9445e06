/*
 * Reads a culture name from the stored settings and applies it as the UI language for two resource
 * classes and the calling thread.
 */
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;

namespace MELDADEX.Central.WinUI.Shared
{
    public class Helper
    {
        public static void InitializeResourceLanguage()
        {
            // A new settings object is built here, with its own logger and cryptography manager,
            // only to read the configured culture name.
            IRHSettings rhSettings = new RHSettings(new MeldadexLogger(), new CryptographyManager());
            // Change the UI language according to the settings
            var uiCulture = CultureInfo.GetCultureInfo(rhSettings.Culture);

            if (uiCulture != null)
            {
                // Both resource classes get the same culture so their strings are looked up in one
                // language.
                AppResource.Culture = uiCulture;
                ResAppText.Culture = uiCulture;

                // Only the calling thread's UI culture changes; other threads keep theirs.
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }
    }
}
