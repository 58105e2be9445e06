using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.WinUI.Shared.Forms;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The licence screen as the main window's menu opens it ("License" in the application menu): the LicenseSpring
    /// stand-in refuses every key, so a key typed in and activated is refused with the screen's message.
    /// </summary>
    [Collection("Central database")]
    public sealed class LicenceScreensTests
    {
        public LicenceScreensTests(CentralDatabase central)
        {
        }

        [Fact]
        public void AKeyTypedIntoTheLicenceScreenOfTheMenuIsRefused()
        {
            var step = 0;
            string message = null;
            var stillAsked = false;
            var deadline = DateTime.Now.AddSeconds(30);
            using (var main = new MainForm())
            using (var timer = new Timer { Interval = 100 })
            {
                // The screen and its message are modal: each tick acts in the newest one; the click that opens the
                // message runs after the tick.
                timer.Tick += (s, e) =>
                {
                    var screen = Application.OpenForms.OfType<LicenseSpringForm>().FirstOrDefault(f => f.Visible);
                    var others = Application.OpenForms.Cast<Form>().Where(f => f != main && f != screen && f.Visible).ToList();
                    if (screen == null) return;
                    if (DateTime.Now > deadline)
                    {
                        others.ForEach(f => f.Close());
                        screen.Close();
                    }
                    else if (step == 0 && screen.Controls.Find("panelActivate", true).Single().Visible)
                    {
                        step = 1;
                        screen.Controls.Find("txtLicenseKey", true).OfType<UltraTextEditor>().Single().Text = "TEST-KEYX-0000-0001";
                        var activate = screen.Controls.Find("btnActivate", true).OfType<UltraButton>().Single();
                        screen.BeginInvoke((Action)activate.PerformClick);
                    }
                    else if (step == 1 && others.Count > 0)
                    {
                        step = 2;
                        message = others[0].Text;
                        others.ForEach(f => f.Close());
                    }
                    else if (step == 2 && others.Count == 0)
                    {
                        step = 3;
                        stillAsked = screen.Controls.Find("panelActivate", true).Single().Visible;
                        screen.Close();
                    }
                };
                timer.Start();
                // The window shows its menu once the database upgrade at its start has run (PopulateUi, on Shown, which
                // goes on to the sign-in): here it is shown as that upgrade leaves it.
                All(main).OfType<UltraToolbarsDockArea>().First().ToolbarsManager.Visible = true;
                var file = All(main).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripDropDownButton>()).Single(b => b.Text == "File");
                file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "License").PerformClick();
                CentralDatabase.PumpUntil(() => step == 3 || DateTime.Now > deadline);
            }
            Assert.Equal(3, step);
            Assert.Equal(AppResource.License_Message_Title, message);
            Assert.True(stillAsked);
        }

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
