/*
 * Drives the customer card the way a user would. The card is opened either from the customers list
 * window or built directly; fields are filled through each control's Text, and saves are triggered
 * by clicking enabled toolbar items found by caption. Modal windows block the test's own call, so
 * timers ticking inside the modal message loop find the open card or message box and act on it.
 * Each test then checks the Customer table through the database fixture that xUnit injects into
 * every class of the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The customer card (CustomerDetailForm) as the customers grid opens it.
    /// </summary>
    [Collection("Central database")]
    public sealed class CustomerCardTests
    {
        /// <summary>
        /// Shared database fixture; its Scalar runs the SQL that seeds each test and reads back the
        /// results it checks.
        /// </summary>
        private readonly CentralDatabase central;

        public CustomerCardTests(CentralDatabase central)
        {
            this.central = central;
        }

        [Fact]
        public void NewCustomerAddedFromTheGridAndSavedIsInTheDatabase()
        {
            // The grid lists a customer already (on an empty table the SQL stand-in types its
            // computed PriceLevelText column as a number, which the saved row's refresh then fails on).
            central.Scalar("INSERT INTO Customer (ID, AccountNumber, FirstName, LastName) VALUES (0, 'C-001', 'Grace', 'Hopper')");
            // The customers list window, whose New tool opens the card under test.
            var grid = new GridForm(DataSourceKind.Customers);
            grid.Show();
            // Counts the ticks that found a loaded card. The first tick types the fields, and
            // reaching 200 (200 × 50 ms = 10 s) means the save never closed the card.
            var ticks = 0;
            // Kept once found, so the save is clicked once and later ticks skip the search.
            ToolStripItem save = null;
            // The card opens modally: type into it and save from within its own message loop (a
            // card the save does not close is closed after 10 s).
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Only a visible card whose title shows it has read its record counts; ticks
                // before that return without counting.
                var card = Application.OpenForms.OfType<CustomerDetailForm>().FirstOrDefault(f => f.Visible && Loaded(f));
                if (card == null)
                    return;
                // Post-increment: true on the first loaded tick only, so the fields are typed
                // once.
                if (ticks++ == 0)
                {
                    card.Activate();
                    Type(card, "txtAccountNum", "C-100");
                    Type(card, "txtFirstName", "Ada");
                    Type(card, "txtLastName", "Lovelace");
                    Type(card, "txtCity", "London");
                }
                else if (ticks == 200)
                    card.Close();
                else if (save == null && (save = All(card).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == AppResource.TOOL_BTN_SAVE1 && i.Enabled)) != null)
                    save.PerformClick();
            };
            timer.Start();
            // Blocks while the modal card is open, because the timer runs inside the card's own
            // loop; it returns once the save or the timeout closes the card.
            ClickTool(grid, AppResource.LBL_NEW);
            timer.Dispose();
            grid.Dispose();
            // A count under 200 proves the save closed the card, not the timeout.
            Assert.True(ticks < 200);
            // The filter uses every typed field, so a match shows that each field reached the
            // saved row.
            Assert.Equal("Lovelace", central.Scalar("SELECT LastName FROM Customer WHERE AccountNumber = 'C-100' AND FirstName = 'Ada' AND City = 'London'"));
        }

        [Fact]
        public void NewCustomerUnderATakenAccountNumberIsRefusedAndSavedUnderAFreeOne()
        {
            central.Scalar("INSERT INTO Customer (ID, AccountNumber, FirstName, LastName) VALUES (0, 'C-200', 'Alan', 'Turing')");
            // Built directly as a new record and shown non-modally, so the test can keep typing
            // and pumping between saves.
            var card = new CustomerDetailForm(new DetailContext { IsNew = true });
            card.Show();
            CentralDatabase.PumpUntil(() => Loaded(card));
            card.Activate();
            Type(card, "txtAccountNum", "C-200");
            Type(card, "txtLastName", "Hamilton");

            // The refusal is a message box: closed as the user would.
            var messages = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Any visible window whose type sits in the Windows Forms namespace itself, such
                // as a message box, is counted and closed; the card's type lives in the program's
                // own namespace.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Namespace == typeof(Form).Namespace).ToList())
                {
                    messages++;
                    box.Close();
                }
            };
            timer.Start();
            ClickTool(card, AppResource.TOOL_BTN_SAVE1);
            // Waits for exactly one refusal before checking that nothing was written.
            CentralDatabase.PumpUntil(() => messages == 1);
            Assert.True(card.Visible);
            Assert.Equal(1, central.Scalar("SELECT COUNT(*) FROM Customer WHERE AccountNumber = 'C-200'"));

            // The same still-open card, retyped to a free number, must now save and close itself.
            Type(card, "txtAccountNum", "C-201");
            ClickTool(card, AppResource.TOOL_BTN_SAVE1);
            CentralDatabase.PumpUntil(() => !card.Visible);
            timer.Dispose();
            // Still one message, so the second save raised none.
            Assert.Equal(1, messages);
            Assert.Equal("Hamilton", central.Scalar("SELECT LastName FROM Customer WHERE AccountNumber = 'C-201'"));
            card.Dispose();
        }

        /// <summary>The card has read its customer: its title names it.</summary>
        private static bool Loaded(Form card) => card.Text.StartsWith(AppResource.LBL_CUSTOMER + ":");

        /// <summary>As a user types: into the field, then the text.</summary>
        private static void Type(Form card, string field, string text)
        {
            // Find searches all nested children; index 0 throws when the name is absent, which
            // fails the test.
            var control = card.Controls.Find(field, true)[0];
            // Focused first, so the text changes on the active control as it would when typing.
            card.ActiveControl = control;
            control.Text = text;
        }

        /// <summary>
        /// Waits until an enabled item with that caption exists, then looks it up again for the
        /// click.
        /// </summary>
        private static void ClickTool(Control form, string caption)
        {
            Func<ToolStripItem> tool = () => All(form).OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripItem>()).FirstOrDefault(i => i.Text == caption && i.Enabled);
            CentralDatabase.PumpUntil(() => tool() != null);
            tool().PerformClick();
        }

        /// <summary>
        /// Depth-first walk yielding every descendant, parent before its children, so toolstrips
        /// nested in panels are found by type.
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
