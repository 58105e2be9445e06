/*
 * Runs the license check at application start and records grace-period state at exit through one
 * shared LicenseCoordinator. Validate creates the coordinator on first use and asks it to
 * validate, and the coordinator reports status changes to the main form and can open the license
 * dialog through the two callbacks passed to it. UpdateGraceOnExit does nothing when Validate
 * never ran.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Licensing;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Framework.Logger;

namespace MELDADEX.Central.Manager.WinUI.Licensing
{
    /// <summary>
    /// Helper for License Validation during startup
    /// </summary>
    internal static class LicenseStartup
    {
        /// <summary>
        /// Created once under the lock in Ensure and null until Validate has run.
        /// </summary>
        private static LicenseCoordinator _coord;
        private static readonly object _sync = new object();

        /// <summary>
        /// Checks before and after taking the lock so concurrent first calls build and initialize
        /// only one coordinator.
        /// </summary>
        private static void Ensure()
        {
            if (_coord != null) return;
            lock (_sync)
            {
                if (_coord != null) return;
                _coord = new LicenseCoordinator(UpdateStatusCallback, ShowLicenseDialogCallback);
                _coord.EnsureInitialized();
            }
        }

        /// <summary>
        /// Acts only when the first open form is the main form; the update is marshalled onto that
        /// form's thread when called from another thread, and errors are logged rather than raised,
        /// with logging failures ignored.
        /// </summary>
        private static void UpdateStatusCallback(string status)
        {
            try
            {
                if (System.Windows.Forms.Application.OpenForms != null &&
                    System.Windows.Forms.Application.OpenForms.Count > 0)
                {
                    var form = System.Windows.Forms.Application.OpenForms[0];
                    if (form is MELDADEX.Central.Manager.WinUI.Forms.MainForm mainForm)
                    {
                        if (mainForm.InvokeRequired)
                        {
                            mainForm.Invoke((Action)(() =>
                            {
                                mainForm.ViewManager?.UpdateLicenseStatus(status);
                            }));
                        }
                        else
                        {
                            mainForm.ViewManager?.UpdateLicenseStatus(status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try { MELDEZOLogger.Instance.Error($"[LICENSE] UpdateStatusCallback error: {ex.Message}"); } catch { }
            }
        }

        /// <summary>
        /// Shows the license form modally, blocking until it closes, and disposes it afterwards.
        /// </summary>
        private static void ShowLicenseDialogCallback()
        {
            using (var form = new MELDADEX.Central.WinUI.Shared.Forms.LicenseSpringForm())
            {
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Validate license using the LicenseSpring SDK.
        /// </summary>
        public static bool Validate(string[] args)
        {
            Ensure();
            bool success = _coord.ValidateLicense();

            // A false result is only logged here; ending the application is left to the caller.
            if (!success)
            {
                // License validation failed - exit gracefully
                try { MELDEZOLogger.Instance.Error("[LICENSE] License validation failed at startup - exiting application"); } catch { }
            }

            return success;
        }

        /// <summary>
        /// Update grace period on exit
        /// </summary>
        public static void UpdateGraceOnExit()
        {
            try
            {
                _coord?.UpdateGraceOnExitSafe();
            }
            catch (Exception ex)
            {
                try { MELDEZOLogger.Instance.Error($"[LICENSE] UpdateGraceOnExit error: {ex.Message}"); } catch { }
            }
        }
    }
}
