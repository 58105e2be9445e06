using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.Controllers
{
    public interface IRMHCWizardController
    {
        MELDADEXServiceProvider ServiceProvider { get; }

        bool IsRunSilent { get; set; }

        /// <summary>
        /// The host the service listens on.
        /// </summary>
        string ServerIP { get; }

        /// <summary>
        /// Saves the config the steps made as the service's config, runs the service's checks on
        /// it and installs the service; what went wrong, or empty.
        /// </summary>
        string Finish();
    }
}
