/*
 * Starts autorun.hta, using the folder that holds the launcher's executable as the working
 * directory.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace SetupLauncher
{
    class Program
    {
        static void Main(string[] args)
        {
            Process myProc = new Process();
            myProc.StartInfo.FileName = "autorun.hta";
            // Strips ProductName plus ".exe" from the executable path, e.g.
            // C:\Setup\SetupLauncher.exe with ProductName SetupLauncher gives C:\Setup\; this
            // needs the exe file name to equal ProductName.
            myProc.StartInfo.WorkingDirectory = Application.ExecutablePath.Substring(0, Application.ExecutablePath.Length - (Application.ProductName.Length + ".exe".Length));
            myProc.Start();
        }
    }
}
