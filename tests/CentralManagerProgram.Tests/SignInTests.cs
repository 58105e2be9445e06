/*
 * Drives the sign-in window against HQUser and HQConfiguration rows in the shared central database
 * and checks both the messages shown and the rows left behind. Each test inserts a user whose
 * password is stored as Cryptographer.Encrypt gives it. It then shows the window, waits for
 * lblVersion to be filled, types the credentials and clicks a button, while a timer reads and
 * closes every message box as PumpUntil pumps. Tests after the first insert the configuration row
 * only if it is missing. Those that switch on password expiry or a lock-out period switch it off
 * again in finally, as later tests read the same row.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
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
        /// <summary>
        /// The collection's shared database fixture, handed in by xUnit through the constructor.
        /// </summary>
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
            // The row holds the encrypted password; the window is given the plain text.
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, Password) VALUES ('clerk', 'Clerk', @password)", new SqlParameter("@password", Cryptographer.Encrypt("right")));
            var form = new UserLoginForm();
            form.Show();
            // The window is ready once its load has run (the version label is filled last).
            CentralDatabase.PumpUntil(() => form.Controls.Find("lblVersion", true)[0].Text != "");
            form.Controls.Find("txtUser", true)[0].Text = "clerk";
            form.Controls.Find("txtPassword", true)[0].Text = "wrong";
            // The refusal is shown in a message box; the timer closes it.
            var closer = new Timer { Interval = 100 };
            // Each tick closes every open form except the sign-in window, whatever it is.
            closer.Tick += (sender, e) => { foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) box.Close(); };
            closer.Start();
            ((Button)form.Controls.Find("cmdOK", true)[0]).PerformClick();

            // The counter goes from 0 to 1 for one wrong password; the cast needs the column to
            // come back as an int.
            CentralDatabase.PumpUntil(() => (int)central.Scalar("SELECT FailedLogonAttempts FROM HQUser WHERE ACCOUNT = 'clerk'") == 1);
            closer.Dispose();
            // A refused sign-in must not close the window with OK.
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            form.Dispose();
        }

        [Fact]
        public void ARightPasswordReachesTheUsersLicenceWhichRefusesTheSeat()
        {
            // Inserting only when no configuration row exists keeps a single row, whichever test
            // runs first.
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts) VALUES (1, 3)");
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, Password) VALUES ('keeper', 'Keeper', @password)", new SqlParameter("@password", Cryptographer.Encrypt("Sesame-1")));
            var messages = new List<string>();
            var form = SignIn("keeper", "Sesame-1", messages);
            try
            {
                CentralDatabase.PumpUntil(() => messages.Count == 1);
                // The licence stand-in refuses every key: the sign-in stops at the seat, the window stays in sign-in mode.
                Assert.Equal(AppResource.MSG_LIC_INVALID, messages[0]);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                // The change-password fields stay hidden, since nothing asked for a change.
                Assert.False(form.Controls.Find("txtNewPassword", true)[0].Visible);
                Assert.NotEqual("keeper", Global.LoggedUser?.Account);
                // A right password leaves the failed attempt counter at 0.
                Assert.Equal(0, (int)central.Scalar("SELECT FailedLogonAttempts FROM HQUser WHERE ACCOUNT = 'keeper'"));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void AnExpiredPasswordIsChangedBeforeTheSignInGoesOn()
        {
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts) VALUES (1, 3)");
            // Only a null NextNumber is set; an existing value is left as it is.
            central.Scalar("UPDATE HQConfiguration SET NextNumber = '1;1' WHERE NextNumber IS NULL");
            // Passwords expire after 30 days, with a reminder from 5 days before.
            central.Scalar("UPDATE HQConfiguration SET PasswordExpireCheck = 1, PasswordWillExpire = 30, ReminderPeriod = 5");
            // Changed 40 days ago against a 30-day limit, so the password is already expired; the
            // new user's ID is kept for the history check.
            var user = central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, Password, PasswordChangedDate) VALUES ('roamer', 'Roamer', @password, DATEADD(day, -40, GETDATE())); SELECT SCOPE_IDENTITY()", new SqlParameter("@password", Cryptographer.Encrypt("Old-pass1")));
            var messages = new List<string>();
            var form = SignIn("roamer", "Old-pass1", messages);
            try
            {
                CentralDatabase.PumpUntil(() => messages.Count == 1);
                // The message is filled with 5, the reminder period set above.
                Assert.Equal(string.Format(AppResource.MSG_FORCETOCHANGEPASSWORD, 5), messages[0]);
                // The window has switched to change-password mode, showing the new password field.
                Assert.True(form.Controls.Find("txtNewPassword", true)[0].Visible);
                Assert.NotEqual(DialogResult.OK, form.DialogResult);

                // The old password again is refused, and the window stays in change-password mode.
                foreach (var password in new[] { "Old-pass1", "New-pass2" })
                {
                    form.Controls.Find("txtNewPassword", true)[0].Text = password;
                    form.Controls.Find("txtConfirmPassword", true)[0].Text = password;
                    ((Button)form.Controls.Find("cmdOK", true)[0]).PerformClick();
                    // Each click adds one message: the second for the refused old password, the
                    // third for the accepted new one.
                    CentralDatabase.PumpUntil(() => messages.Count == (password == "Old-pass1" ? 2 : 3));
                }
                Assert.Equal(AppResource.MSG_CANNOT_SAME_OLD_PASSWORD, messages[1]);
                Assert.Equal(CentralResource.MSG_HQUSER_PASSWORD_UPDATE, messages[2]);
                // Back in sign-in mode: the user signs in again with the new password.
                Assert.False(form.Controls.Find("txtNewPassword", true)[0].Visible);
                // The stored password now decrypts to the new one.
                Assert.Equal("New-pass2", Cryptographer.Decrypt((string)central.Scalar("SELECT Password FROM HQUser WHERE ACCOUNT = 'roamer'")));
                // Exactly one history row for this user after one change.
                Assert.Equal(1, (int)central.Scalar("SELECT COUNT(*) FROM MELDADEX_CentralUserPasswordHistory WHERE HQUserID = @user", new SqlParameter("@user", user)));
                // No row for this user has a change date older than a day, so the date was moved
                // to now.
                Assert.Equal(0, (int)central.Scalar("SELECT COUNT(*) FROM HQUser WHERE ACCOUNT = 'roamer' AND PasswordChangedDate < DATEADD(day, -1, GETDATE())"));
            }
            finally
            {
                // Expiry is switched off even on failure, so later sign-ins in the collection are
                // not forced to change passwords.
                central.Scalar("UPDATE HQConfiguration SET PasswordExpireCheck = 0");
                form.Dispose();
            }
        }

        [Fact]
        public void ALockedAccountIsRefusedUntilItsLockOutPeriodHasPassed()
        {
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts) VALUES (1, 3)");
            // Lock-out lasts 15 minutes from the row's LastUpdated.
            central.Scalar("UPDATE HQConfiguration SET LockOutPeriod = 15");
            // Both locked by three failed sign-ins: one just now, one 30 minutes ago (the lock lasts 15).
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, Password, FailedLogonAttempts, LastUpdated) VALUES ('locked', 'Locked', @password, 3, GETDATE())", new SqlParameter("@password", Cryptographer.Encrypt("Sesame-1")));
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, Password, FailedLogonAttempts, LastUpdated) VALUES ('lapsed', 'Lapsed', @password, 3, DATEADD(minute, -30, GETDATE()))", new SqlParameter("@password", Cryptographer.Encrypt("Sesame-1")));
            try
            {
                // locked: updated now, still within 15 minutes, so refused with its attempts left
                // at 3; lapsed: updated 30 minutes ago, past 15, so the sign-in goes on to the
                // licence check and its attempts are reset to 0.
                foreach (var (user, message, attempts) in new[] { ("locked", AppResource.MSG_LOGON_ATTEMPTS_FAIL, 3), ("lapsed", AppResource.MSG_LIC_INVALID, 0) })
                {
                    var messages = new List<string>();
                    using (var form = SignIn(user, "Sesame-1", messages))
                    {
                        CentralDatabase.PumpUntil(() => messages.Count == 1);
                        Assert.Equal(message, messages[0]);
                        // The counter is read back per user after the sign-in has answered.
                        Assert.Equal(attempts, (int)central.Scalar("SELECT FailedLogonAttempts FROM HQUser WHERE ACCOUNT = @user", new SqlParameter("@user", user)));
                    }
                }
            }
            finally
            {
                // Lock-out is switched off even on failure, as the configuration row is shared.
                central.Scalar("UPDATE HQConfiguration SET LockOutPeriod = 0");
            }
        }

        [Fact]
        public void ALockedAccountsPasswordIsNotChangedWhileItsLockOutPeriodLasts()
        {
            central.Scalar("IF NOT EXISTS (SELECT * FROM HQConfiguration) INSERT INTO HQConfiguration (AccountLockedCheck, LockOutAttempts) VALUES (1, 3)");
            // Same 15-minute lock-out; the row below is locked just now with 3 attempts.
            central.Scalar("UPDATE HQConfiguration SET LockOutPeriod = 15");
            central.Scalar("INSERT INTO HQUser (ACCOUNT, USERNAME, Password, FailedLogonAttempts, LastUpdated) VALUES ('barred', 'Barred', @password, 3, GETDATE())", new SqlParameter("@password", Cryptographer.Encrypt("Sesame-1")));
            try
            {
                var messages = new List<string>();
                // The window's "Change password" with the right current password, then a new one typed twice.
                using (var form = SignIn("barred", "Sesame-1", messages, "cmdChangePassword"))
                {
                    // Waits until the window has switched to change-password mode.
                    CentralDatabase.PumpUntil(() => form.Controls.Find("txtNewPassword", true)[0].Visible);
                    form.Controls.Find("txtNewPassword", true)[0].Text = "New-pass2";
                    form.Controls.Find("txtConfirmPassword", true)[0].Text = "New-pass2";
                    ((Button)form.Controls.Find("cmdOK", true)[0]).PerformClick();
                    CentralDatabase.PumpUntil(() => messages.Count == 1);
                    // The change is refused with the lock-out message while the lock lasts.
                    Assert.Equal(AppResource.MSG_LOGON_ATTEMPTS_FAIL, messages[0]);
                }
                // The stored password still decrypts to the old one.
                Assert.Equal("Sesame-1", Cryptographer.Decrypt((string)central.Scalar("SELECT Password FROM HQUser WHERE ACCOUNT = 'barred'")));
            }
            finally
            {
                central.Scalar("UPDATE HQConfiguration SET LockOutPeriod = 0");
            }
        }

        /// <summary>
        /// Opens the sign-in window and clicks OK (or the given button) with the user and password; a timer reads and closes each
        /// message box the window shows (Mono's keeps its text in a field of its own).
        /// </summary>
        private static UserLoginForm SignIn(string user, string password, List<string> messages, string button = "cmdOK")
        {
            var form = new UserLoginForm();
            form.Show();
            CentralDatabase.PumpUntil(() => form.Controls.Find("lblVersion", true)[0].Text != "");
            form.Controls.Find("txtUser", true)[0].Text = user;
            form.Controls.Find("txtPassword", true)[0].Text = password;
            // Add returns false for a form already seen, so a box still closing on a later tick is
            // not read twice.
            var closed = new HashSet<Form>();
            var closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                // Only modal forms other than the sign-in window are treated as message boxes.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal && closed.Add(f)).ToList())
                {
                    // GetField returns null where the box's type has no such field, and then its
                    // title is used instead.
                    messages.Add(box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text);
                    box.Close();
                }
            };
            // The timer lives as long as the form, so the caller must dispose the form to stop it.
            form.Disposed += (sender, e) => closer.Dispose();
            closer.Start();
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            // Returned while messages may still be arriving; callers pump until the count they
            // expect.
            return form;
        }
    }
}
