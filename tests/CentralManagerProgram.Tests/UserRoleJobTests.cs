/*
 * Drives the user role card and the password policy screen the way a user would, then checks the
 * rows they write to the shared central database. Each test shows a form and calls
 * CentralDatabase.PumpUntil, which pumps the message loop until the form has loaded. It then edits
 * controls found by name, clicks the save item found by its resource text, and reads the result
 * back with central.Scalar. The recursive All walk reaches tool strips and editors nested at any
 * depth. Message boxes raised during a save are closed by a WinForms timer, whose ticks run on the
 * UI thread while the click's own message loop is running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Enums;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The users and roles screens: a central user role given a right in its privileges tree and
    /// saved from its card; the password policy's reminder rule.
    /// </summary>
    [Collection("Central database")]
    public sealed class UserRoleJobTests
    {
        /// <summary>
        /// The collection's shared database fixture. Each test writes and reads its own role code,
        /// because the checks select by Code alone.
        /// </summary>
        private readonly CentralDatabase central;

        /// <summary>
        /// xUnit injects the fixture that the "Central database" collection shares, so every test
        /// class in that collection works on the same database.
        /// </summary>
        public UserRoleJobTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void ACentralUserRoleIsSavedWithTheRightTickedInItsTree()
        {
            // The context the central user roles grid opens a new role with.
            var context = new UserRolesDetailContext { IsNew = true, PrivilegesType = PrivilegesType.OnlyCentralManager, Rules = CentralAccessTokens.Build() };
            // Built on the same context the grid uses for a new role, so the card starts empty
            // with nothing to load but the rights tree.
            var form = new CentralUserRoleDetailForm(context);
            form.Show();
            // Controls.Find with true searches nested containers. Indexing [0] throws at once if
            // the tree is missing.
            var tree = (UltraTree)form.Controls.Find("utAccess", true)[0];
            // The tree fills after Show. The wait lasts until the loyalty group node exists,
            // because ticking or typing before then would act on an empty card.
            CentralDatabase.PumpUntil(() => tree.GetNodeByKey(CentralAccessTokens.LoyaltyPrivileges.KEY) != null);
            form.Controls.Find("txtCode", true)[0].Text = "R1";
            form.Controls.Find("txtName", true)[0].Text = "Loyalty desk";

            // Ticking the loyalty group grants it and the right under it; the worksheets stay off.
            tree.GetNodeByKey(CentralAccessTokens.LoyaltyPrivileges.KEY).CheckedState = CheckState.Checked;
            // Checking a parent node carries down, so the right beneath the loyalty group is now
            // checked too.
            Assert.Equal(CheckState.Checked, tree.GetNodeByKey(CentralAccessTokens.LoyaltyPrivileges.ALLOWED_TO_ACCESS_THE_LOYALTY_PROGRAM).CheckedState);
            // Node "0" is the top of the tree; with only part of its subtree checked it turns
            // Indeterminate rather than Checked.
            Assert.Equal(CheckState.Indeterminate, tree.GetNodeByKey("0").CheckedState);

            // The save item is matched by its resource text and must be enabled. First throws if
            // the card has not counted the edits as a change, so this line also checks that the
            // tick enabled saving.
            All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled).PerformClick();

            // The save completes asynchronously. The as-cast yields null until the query returns a
            // string, so the loop waits for the row to exist.
            CentralDatabase.PumpUntil(() => central.Scalar("SELECT Privileges FROM MELDADEX_ApplicationRole WHERE Code = 'R1'") as string != null);
            // Privileges are stored as one string of tokens joined by '-'.
            var privileges = ((string)central.Scalar("SELECT Privileges FROM MELDADEX_ApplicationRole WHERE Code = 'R1'")).Split('-');
            Assert.Contains(CentralAccessTokens.LoyaltyPrivileges.KEY, privileges);
            // A right left unticked is still stored, with ":0" appended: the worksheet cost right
            // under the untouched branch appears as SHOWCOSTINFO:0.
            Assert.Contains(CentralAccessTokens.Worksheets.POPlanner.SHOWCOSTINFO + ":0", privileges);
            // The privileges type the context opened with is written back to the role row.
            Assert.Equal((int)PrivilegesType.OnlyCentralManager, System.Convert.ToInt32(central.Scalar("SELECT PrivilegesType FROM MELDADEX_ApplicationRole WHERE Code = 'R1'")));
            form.Dispose();
        }

        /// <summary>
        /// A role opened from the central user roles grid and given every right by ticking the top
        /// of its tree: the card counts it as a change, and the role is saved with the rights.
        /// </summary>
        [Fact]
        public void ACentralUserRoleGivenEveryRightAtTheTopOfItsTreeIsSaved()
        {
            // The role starts with an empty privileges string, so any token found after the save
            // came from ticking the tree.
            central.Scalar("INSERT INTO MELDADEX_ApplicationRole (Code, Name, PrivilegesType, Privileges) VALUES ('R3', 'Head office desk', 3, '')");
            var ticked = false;
            var saved = false;
            // The callback returns false while the card is not ready or its save is still
            // disabled, and true once the save has been queued.
            ListGridsTests.DoubleClickRow(DataSourceKind.CentralUserRoles, "Code", "R3", form =>
            {
                // Any form other than the role card gives no tree, and so a false return at the
                // next line.
                var tree = form is CentralUserRoleDetailForm ? (UltraTree)form.Controls.Find("utAccess", true)[0] : null;
                // The wait lasts until the loyalty group node exists, meaning the tree has been
                // filled from the saved role.
                if (tree?.GetNodeByKey(CentralAccessTokens.LoyaltyPrivileges.KEY) == null)
                    return false;
                // The top node is ticked only on the first ready call. Later calls, made while
                // save is still disabled, skip this step and only look for the button again.
                if (!ticked)
                    tree.GetNodeByKey("0").CheckedState = CheckState.Checked;
                ticked = true;
                // Save stays disabled until the card registers the tick as a change.
                // FirstOrDefault then yields null, and returning false asks for another call.
                var save = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled);
                if (save == null)
                    return false;
                // BeginInvoke queues the click, so the callback returns first and the save runs
                // from the message loop afterwards.
                form.BeginInvoke((Action)save.PerformClick);
                // Sets saved and returns true in one expression; saved stays false if the card
                // never became ready.
                return saved = true;
            });

            Assert.True(saved);
            // The loyalty group key can only be present because ticking the top of the tree
            // granted every right beneath it.
            CentralDatabase.PumpUntil(() => ((string)central.Scalar("SELECT Privileges FROM MELDADEX_ApplicationRole WHERE Code = 'R3'")).Split('-').Contains(CentralAccessTokens.LoyaltyPrivileges.KEY));
        }

        [Fact]
        public void APasswordReminderNotBeforeTheMaximumAgeIsRefusedAndAnEarlierOneSaved()
        {
            // The store configuration the password policy screen edits.
            central.Scalar("INSERT INTO Configuration (StoreID, PasswordWillExpire, ReminderPeriod) VALUES (0, 10, 5)");
            var form = new PasswordPolicyForm();
            form.Show();
            var maxAge = (Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtPasswordMaxAge", true)[0];
            // Editing before the load completes would let the loaded values overwrite the test's
            // edits.
            CentralDatabase.PumpUntil(() => System.Convert.ToInt32(maxAge.Value) == 10);
            // The refusals are shown in message boxes; the timer closes them.
            var closer = new Timer { Interval = 100 };
            // Every open form except the policy form is closed on each tick. ToList copies
            // OpenForms first, because closing a form changes that collection while it is being
            // enumerated.
            closer.Tick += (sender, e) => { foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) box.Close(); };
            closer.Start();
            try
            {
            ((Infragistics.Win.UltraWinEditors.UltraCheckEditor)form.Controls.Find("chkPasswordExpiryPeriodically", true)[0]).Checked = true;
            // The maximum age becomes 30 and the reminder 30: a reminder equal to the maximum age
            // is one the save must refuse.
            maxAge.Value = 30;
            var reminder = (Infragistics.Win.UltraWinEditors.UltraNumericEditor)form.Controls.Find("txtShowReminder", true)[0];
            reminder.Value = 30;
            // Matched without the Enabled filter, since the same item is clicked again for the
            // second save.
            var save = All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).First(i => i.Text == AppResource.TOOL_BTN_SAVE1);
            save.PerformClick();
            // A refused save changes no row, so there is nothing to wait for. Instead the loop is
            // pumped for about half a second (25 × 20 ms) before checking that the stored reminder
            // is still 5.
            for (var i = 0; i < 25; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.Equal(5, System.Convert.ToInt32(central.Scalar("SELECT ReminderPeriod FROM Configuration WHERE StoreID = 0")));

            // 29 is below the maximum age of 30, so this save is accepted.
            reminder.Value = 29;
            save.PerformClick();
            CentralDatabase.PumpUntil(() => System.Convert.ToInt32(central.Scalar("SELECT ReminderPeriod FROM Configuration WHERE StoreID = 0")) == 29);
            // The accepted save also stores the new maximum age of 30, which the refused save had
            // left unwritten.
            Assert.Equal(30, System.Convert.ToInt32(central.Scalar("SELECT PasswordWillExpire FROM Configuration WHERE StoreID = 0")));
            }
            finally
            {
                // The timer is disposed before the form, so no tick runs against a disposed form.
                closer.Dispose();
                form.Dispose();
            }
        }

        /// <summary>
        /// A depth-first, pre-order walk over every nested control; the control passed in is not
        /// itself yielded.
        /// </summary>
        private static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                    yield return grandChild;
            }
        }
    }
}
