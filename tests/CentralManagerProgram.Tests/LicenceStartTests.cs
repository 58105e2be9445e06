using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.WinUI.Shared.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The program's start: Program.Main, with the LicenseSpring stand-in refusing, asks once for the
    /// licence dialog and returns on its no-licence path, before the main window.
    /// </summary>
    [Collection("Central database")]
    public sealed class LicenceStartTests
    {
        public LicenceStartTests(CentralDatabase central)
        {
        }

        [Fact]
        public void MainWithoutALicenceEndsAfterTheLicenceDialogWithoutTheMainWindow()
        {
            var dialogs = new HashSet<Form>();
            var mainWindows = 0;
            // The licence dialog is modal: the timer sees it and closes it, as a user without a key would.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is LicenseSpringForm)
                        dialogs.Add(form);
                    else if (form is MainForm)
                        mainWindows++;
                    else
                        continue;
                    form.Close();
                }
            };
            closer.Start();
            try
            {
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                closer.Dispose();
            }
            Assert.Single(dialogs);
            Assert.Equal(0, mainWindows);
        }
    }
}
