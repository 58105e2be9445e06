using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Cryptographer;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The sign-in window the main window opens first, against the HQUser table.
    /// </summary>
    [Collection("Central database")]
    public sealed class SignInTests
    {
        private readonly CentralDatabase central;

        public SignInTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndCountedAsAFailedAttempt()
        {
            // The head office settings: accounts lock after three failed sign-ins.
            central.Scalar("INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts) VALUES (1, 3)");
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, Password) VALUES ('clerk', 'Clerk', @password)", new SqlParameter("@password", Cryptographer.Encrypt("right")));
            var form = new UserLoginForm();
            form.Show();
            // The window is ready once its load has run (the version label is filled last).
            CentralDatabase.PumpUntil(() => form.Controls.Find("lblVersion", true)[0].Text != "");
            form.Controls.Find("txtUser", true)[0].Text = "clerk";
            form.Controls.Find("txtPassword", true)[0].Text = "wrong";
            // The refusal is shown in a message box; the timer closes it.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) => { foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) box.Close(); };
            closer.Start();
            ((Button)form.Controls.Find("cmdOK", true)[0]).PerformClick();

            CentralDatabase.PumpUntil(() => (int)central.Scalar("SELECT FailedLogonAttempts FROM HQUser WHERE ACCOUNT = 'clerk'") == 1);
            closer.Dispose();
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            form.Dispose();
        }
    }
}
