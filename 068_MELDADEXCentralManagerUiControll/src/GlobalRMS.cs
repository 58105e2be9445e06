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
    }
}
