/*
 * Drives the cashier login form through its private click handlers, with user and password typed
 * into its editors before it is shown. Messages are collected by Dialogs. Each test inserts its
 * own cashier straight into the Cashier table with a plain password. Store policy is set through
 * the Configuration table, and Dispose zeroes every policy column afterwards; cashiers are left in
 * place. The constructor points the static entity framework instance at the fixture's store before
 * every test. Tests check the form's DialogResult, the context's user code and the database
 * columns the login writes.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.BO;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.Store.Core.EntityFramework;
using Xunit;

namespace APP.Tests
{
    /// <summary>
    /// The admin core's cashier login (052 frmLogin) on the store database: the login button with
    /// a right and a wrong password, the password expiry reminder, and a password change against
    /// the store's password policy and password history. Each test has a cashier of its own; the
    /// store's policy is set for the test and put back.
    /// </summary>
    [Collection("Store")]
    public class LoginTests : IDisposable
    {
        private readonly StoreFixture _store;

        public LoginTests(StoreFixture store)
        {
            _store = store;
            MELDADEXStoreEntityFramework.Instance = new MELDADEXStoreEntityFramework(store.ConnectionString);
        }

        public void Dispose()
        {
            // Resets every password policy column to 0, so no test's policy reaches the next one.
            _store.Execute("UPDATE Configuration SET PasswordExpireCheck = 0, PasswordWillExpire = 0, ReminderPeriod = 0, KeepPasswordHistory = 0, " +
                "AccountLockedCheck = 0, LockOutAttempts = 0, LockOutPeriod = 0, ComplexityRequired = 0, PasswordLength = 0, NoOfUpperCase = 0, NoOfNumeric = 0, NoOfSpecialChar = 0");
        }

        private void AddCashier(string number, string password)
        {
            // Values are concatenated into the SQL, so cashier numbers and passwords must not
            // contain quotes. PasswordChangedDate starts at now.
            _store.Execute("INSERT INTO Cashier (Number, Name, Password, SecurityLevel, PasswordChangedDate) VALUES ('" + number + "', 'Cashier " + number + "', '" + password + "', 0, GETDATE())");
        }

        private static frmLogin Login(BusinessContext context, string user, string password)
        {
            // Fills the user and password before Show, so the form opens with them.
            var form = new frmLogin(context, "Store Manager", "1.0");
            StoreFixture.Field<UltraTextEditor>(form, "txtUser").Text = user;
            StoreFixture.Field<UltraTextEditor>(form, "txtPassword").Text = password;
            form.Show();
            return form;
        }

        private static void Click(Form form, string handler)
        {
            // Runs the named private handler with the form as sender, as a click would.
            StoreFixture.Call(form, handler, form, EventArgs.Empty);
        }

        [Fact]
        public void RightPasswordLogsTheCashierOn()
        {
            AddCashier("201", "pass201");
            var context = new BusinessContext(_store.ConnectionString);
            using (var dialogs = new Dialogs())
            using (var form = Login(context, "201", "pass201"))
            {
                // A right password closes the form with OK, shows no message and sets the
                // context's user code.
                Click(form, "Button1_Click");
                Assert.Empty(dialogs.Messages);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("201", context.Access.UserCode);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndCounted()
        {
            AddCashier("202", "pass202");
            var context = new BusinessContext(_store.ConnectionString);
            using (var dialogs = new Dialogs())
            using (var form = Login(context, "202", "wrong"))
            {
                Click(form, "Button1_Click");
                Click(form, "Button1_Click");
                Assert.Equal(new[] { AppResource.INVALID_USERNAME_PASSWORD, AppResource.INVALID_USERNAME_PASSWORD }, dialogs.Messages);
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            // Each refused click adds one to FailedLogonAttempts, so two clicks give 2.
            Assert.Equal(2, _store.Scalar("SELECT FailedLogonAttempts FROM Cashier WHERE Number = '202'"));

            // The right password clears the count.
            using (var dialogs = new Dialogs())
            using (var form = Login(context, "202", "pass202"))
            {
                Click(form, "Button1_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // One successful logon puts the count back to 0.
            Assert.Equal(0, _store.Scalar("SELECT FailedLogonAttempts FROM Cashier WHERE Number = '202'"));
        }

        [Fact]
        public void PasswordNearItsExpiryAsksForANewOne()
        {
            AddCashier("203", "pass203");
            // Changed 26 days ago against a 30-day expiry, the password has 4 days left, within
            // the 5-day reminder.
            _store.Execute("UPDATE Cashier SET PasswordChangedDate = DATEADD(day, -26, GETDATE()) WHERE Number = '203'");
            _store.Execute("UPDATE Configuration SET PasswordExpireCheck = 1, PasswordWillExpire = 30, ReminderPeriod = 5");
            var context = new BusinessContext(_store.ConnectionString);
            using (var dialogs = new Dialogs())
            using (var form = Login(context, "203", "pass203"))
            {
                Click(form, "Button1_Click");
                // Exactly one message, formatted with 5; the form stays open with
                // DialogResult.None.
                Assert.Equal(new[] { string.Format(AppResource.MSG_FORCETOCHANGEPASSWORD, 5) }, dialogs.Messages);
                Assert.Equal(DialogResult.None, form.DialogResult);
            }

            // Changed 20 days ago, the password is not yet due.
            _store.Execute("UPDATE Cashier SET PasswordChangedDate = DATEADD(day, -20, GETDATE()) WHERE Number = '203'");
            // Changed 20 days ago, the password has 10 days left, which is more than 5, so there
            // is no reminder and logon succeeds.
            using (var dialogs = new Dialogs())
            using (var form = Login(context, "203", "pass203"))
            {
                Click(form, "Button1_Click");
                Assert.Empty(dialogs.Messages);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void PasswordChangeFollowsThePolicyAndTheHistory()
        {
            AddCashier("204", "Old-pass1");
            // Policy: at least 8 characters, 1 capital and 1 digit, no special character required,
            // and the last 3 passwords kept.
            _store.Execute("UPDATE Configuration SET ComplexityRequired = 1, PasswordLength = 8, NoOfUpperCase = 1, NoOfNumeric = 1, NoOfSpecialChar = 0, KeepPasswordHistory = 3");
            var context = new BusinessContext(_store.ConnectionString);
            using (var dialogs = new Dialogs())
            using (var form = Login(context, "204", "Old-pass1"))
            {
                var newPassword = StoreFixture.Field<UltraTextEditor>(form, "txtNewPassword");
                var confirm = StoreFixture.Field<UltraTextEditor>(form, "txtConfirmPassword");

                // The change button logs on with the current password, keeps it in the history and
                // shows the new password's fields.
                Click(form, "cmdChangePassword_Click");
                Assert.Empty(dialogs.Messages);
                Assert.True(newPassword.Visible);
                // The history stores the password encrypted, while Cashier holds it as plain text.
                string kept = (string)_store.Scalar("SELECT Password FROM PasswordHistory WHERE ID = (SELECT ID FROM Cashier WHERE Number = '204')");
                Assert.Equal("Old-pass1", Cryptographer.Decrypt(kept));

                // Four refused attempts follow, each giving exactly one message in order: a
                // mismatched confirmation, 7 characters, no capital, and a password from the
                // history.
                newPassword.Text = "Newpass1";
                confirm.Text = "Newpass2";
                Click(form, "Button1_Click");
                newPassword.Text = "short1A";
                confirm.Text = "short1A";
                Click(form, "Button1_Click");
                newPassword.Text = "nocapital1";
                confirm.Text = "nocapital1";
                Click(form, "Button1_Click");
                newPassword.Text = "Old-pass1";
                confirm.Text = "Old-pass1";
                Click(form, "Button1_Click");
                Assert.Equal(new[]
                {
                    AppResource.MSG_CONFIRMPASS_MATCH,
                    "The password must have at least 8 characters.",
                    "The password must have at least 1 capital letters.",
                    "The password must differ from the last 3 passwords.",
                }, dialogs.Messages);
                // The refusals leave the stored password unchanged.
                Assert.Equal("Old-pass1", _store.Scalar("SELECT Password FROM Cashier WHERE Number = '204'"));

                newPassword.Text = "Newpass1";
                confirm.Text = "Newpass1";
                Click(form, "Button1_Click");
                // The fifth message confirms the update, and the new password's fields are hidden
                // again.
                Assert.Equal(AppResource.MSG_CASHIERUPDATE, dialogs.Messages[4]);
                Assert.False(newPassword.Visible);
            }
            Assert.Equal("Newpass1", _store.Scalar("SELECT Password FROM Cashier WHERE Number = '204'"));
        }
    }
}
