using System;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using ResAppText = MELDADEX.APP.Resources.ResAppText;


namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Dialog class that contains standard messages.
    /// </summary>
    public static class Dialog
    {
        /// <summary>
        /// Handles a system exception and shows the message to the user.
        /// </summary>
        /// <param name="ex">Exception to handle.</param>
        public static void HandleError(Exception ex)
        {
            HandleError(null, ex, null);
        }

        /// <summary>
        /// Handles a system exception and shows the message to the user.
        /// </summary>
        /// <param name="ex">Exception to handle.</param>
        /// <param name="title">Message box title bar.</param>
        public static void HandleError(Exception ex, string title)
        {
            HandleError(null, ex, title);
        }

        /// <summary>
        /// Handles a system exception and shows the message to the user.
        /// </summary>
        /// <param name="caller">The form that calls this method.</param>
        /// <param name="ex">Exception to handle.</param>
        public static void HandleError(object caller, Exception ex)
        {
            HandleError(caller, ex, null);
        }

        /// <summary>
        /// Handles a system exception and shows the message to the user.
        /// </summary>
        /// <param name="caller">The form that calls this method.</param>
        /// <param name="ex">Exception to handle.</param>
        /// <param name="title">Message box title bar.</param>
        public static void HandleError(object caller, Exception ex, string title)
        {
            // A null exception or a CancelException is ignored silently: nothing is shown or
            // published.
            if (ex == null || ex is CancelException)
            {
                return;
            }
            
            // Only one level is unwrapped. The inner message replaces the outer one, and deeper
            // inner exceptions are not read.
            StringBuilder text = new StringBuilder();

            // GET MESSAGE
            if (ex.InnerException != null)
            {
                text = new StringBuilder(ex.InnerException.Message);
            }
            else
            {
                text = new StringBuilder(ex.Message);
            }

            // A MessageException is shown as it is, without publishing
            if (ex is MessageException)
            {
                // A ValidationException gets the validation box only when no title is given; with
                // a title it goes to the error box. This branch shows ex.Message, not the inner
                // message.
                if (ex is ValidationException && string.IsNullOrEmpty(title))
                {
                    HandleValidation(ex.Message);
                    return;
                }

                HandleError(ex.Message, title);
                return;
            }

            // Any other exception is published
            bool isHigh = true;

            if (ex is SqlException)
            {
                // SQL errors of severity 16 or lower are shown but not published. Severity 17 and
                // above is published, like every other exception that is not a MessageException.
                isHigh = ((SqlException)ex).Class > 16;
            }

            if (isHigh)
            {
                ExceptionHandler.Publish(ex);
            }

            // DISPLAY RESULT
            HandleError(text.ToString(), title);
        }

        /// <summary>
        /// Shows the error message without logging it.
        /// </summary>
        /// <param name="msg">Exception message.</param>
        /// <param name="title">Form title bar message.</param>
        public static void HandleError(string msg, string title)
        {
            // An empty title uses the DLG_ERROR caption. A non-empty title only switches the
            // caption to STORE_OPR_MANAGER, and its own text is not shown.
            if (string.IsNullOrEmpty(title))
            {
                HandleError(msg);
                return;
            }

            MessageBox.Show(msg, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows the error message without logging it.
        /// </summary>
        /// <param name="msg">String error message.</param>
        public static void HandleError(string msg)
        {
            MessageBox.Show(msg, ResAppText.Text("DLG_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows the error message without logging it and retrieves a retry value.
        /// </summary>
        /// <param name="msg">String error message.</param>
        /// <returns>Retry value indicating whether the error is resolved or not.</returns>
        public static bool HandleErrorRetry(string msg)
        {
            // Returns true only for Retry; closing the box counts as Cancel.
            return MessageBox.Show(msg, ResAppText.Text("DLG_ERROR"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.Retry;
        }

        /// <summary>
        /// Shows the error message without logging it and retrieves a cancel value.
        /// </summary>
        /// <param name="msg">String error message.</param>
        /// <returns>Cancel value indicating cancel or not.</returns>
        public static bool HandleErrorCancel(string msg)
        {
            // Returns true when the user presses OK. Cancel, or closing the box, gives false.
            return MessageBox.Show(msg, ResAppText.Text("DLG_ERROR"), MessageBoxButtons.OKCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.OK;
        }

        public static DialogResult HandleErrorAbortRetry(string msg)
        {
            // The raw button is returned so callers can tell Abort, Retry and Ignore apart.
            return MessageBox.Show(msg, ResAppText.Text("DLG_ERROR"), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Handles a validation exception and shows the message to the users.
        /// </summary>
        /// <param name="msg">Validation error message.</param>
        public static void HandleValidation(string msg)
        {
            MessageBox.Show(msg, ResAppText.Text("DLG_VALIDATION"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows message to the user.
        /// </summary>
        /// <param name="msg">Message to show.</param>
        public static void Message(string msg)
        {
            // Uses the warning icon, the same as the validation box.
            MessageBox.Show(msg, ResAppText.Text("DLG_MESSAGE"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        public static void ConfirmAction(object sender, ConfirmActionEventArgs e)
        {
            // This is an event handler: the chosen button is written back into e.Result for the
            // raiser to read.
            e.Result = MessageBox.Show(e.Message, ApplicationData.Name, e.Buttons, e.Icon, e.DefaultButton);
        }
    }
}
