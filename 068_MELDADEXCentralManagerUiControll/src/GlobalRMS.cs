using System.Windows.Forms;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// <summary>
    /// Shows an error the user has to know about.
    /// </summary>
    public static class GlobalRMS
    {
        public static void HandleError(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// An error raised in the caller's event handler.
        /// </summary>
        public static void HandleError(object caller, System.Exception ex)
        {
            HandleError(ex.Message);
        }
    }
}
