using System.Diagnostics;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    /// <summary>
    /// Opens the system's mail program on a new message to an address (a mailto: start, as the
    /// sales rep card does); an empty address or a failed start does nothing.
    /// </summary>
    public static class Mail
    {
        public static void NewMail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return;
            try
            {
                Process.Start(string.Format("mailto:{0}", email));
            }
            catch
            {
            }
        }
    }
}
