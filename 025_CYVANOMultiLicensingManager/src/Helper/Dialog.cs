/*
 * Static message box helpers that use the application's product name as the title and default to
 * the first button: an error notice, an error that asks for OK or Cancel, and an exclamation
 * notice.
 */
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.Helper
{
    internal static class Dialog
    {
        public static void HandleError(string msg)
        {
            MessageBox.Show(msg,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// True only when the user picks OK; Cancel, or closing the box with Escape, gives false.
        /// </summary>
        public static bool HandleErrorCancel(string msg)
        {
            return (MessageBox.Show(msg,
                Application.ProductName,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1) == DialogResult.OK);
        }

        public static void Message(string msg)
        {
            MessageBox.Show(msg,
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation,
                MessageBoxDefaultButton.Button1);
        }
    }
}
