/*
 * Wraps WinForms MessageBox calls so every box carries the same caption, taken from the
 * application resource label. Error boxes use the Hand icon, while validation and general messages
 * use Exclamation. The Exception overloads chain down to the three-argument form, filling in null
 * for caller and title. The string overloads show the box directly, and the Retry, Cancel and
 * AbortRetry variants report which button the user chose.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using System.Text;
using MELDADEX.APP.Resources;
using MELDADEX.Framework.Logger;
#endregion


namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Dialog.
    /// </summary>
    public static class Dialog
    {
        #region Public Methods 

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public static void HandleError(Exception ex)
        {
            // Passes a null caller; ex must not be null, because the three-argument overload reads
            // ex.Message.
            HandleError(null, ex);
        }

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public static void HandleError(Exception ex, string title)
        {
            HandleError(null, ex, title);
        }

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="caller">The caller.</param>
        /// <param name="ex">The ex.</param>
        public static void HandleError(object caller, Exception ex)
        {
            // Completes the chain with a null title, so all Exception overloads end in the same
            // method.
            HandleError(caller, ex, null);
        }

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="caller">The caller.</param>
        /// <param name="ex">The ex.</param>
        /// <param name="title">The title.</param>
        public static void HandleError(object caller, Exception ex, string title)
        {
            StringBuilder exMessage = new StringBuilder(ex.Message);
        }

        /// <summary>
        /// A null or empty title is routed to the one-argument overload instead.
        /// </summary>
        public static void HandleError(string msg, string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                HandleError(msg);
                return;
            }

            MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand,
                              MessageBoxDefaultButton.Button1);
        }

        public static void HandleError(string msg)
        {
            MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand,
                               MessageBoxDefaultButton.Button1);
        }
        /// <summary>
        /// True only when Retry is pressed; closing the box with Escape or the close button yields
        /// Cancel, so it returns false.
        /// </summary>
        public static bool HandleErrorRetry(string msg)
        {
            return (MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.RetryCancel,
                                    MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.Retry);
        }
        /// <summary>
        /// True only for OK; dismissing the box counts as Cancel and gives false.
        /// </summary>
        public static bool HandleErrorCancel(string msg)
        {
            return (MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1) == DialogResult.OK);
        }

        /// <summary>
        /// Returns the raw DialogResult so the caller can tell Abort, Retry and Ignore apart.
        /// </summary>
        public static DialogResult HandleErrorAbortRetry(string msg)
        {
            return MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.AbortRetryIgnore,
                                            MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);

        }

        /// <summary>
        /// Shares its caption with the error boxes but uses the Exclamation icon to mark a
        /// validation problem.
        /// </summary>
        public static void HandleValidation(string msg)
        {
            MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                            MessageBoxDefaultButton.Button1);
        }

        public static void Message(string msg)
        {
            MessageBox.Show(msg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                            MessageBoxDefaultButton.Button1);
        }
        #endregion
    }
}
