/*
 * Builds a fixed-size About dialog entirely in code, with no designer. The caller's entity type
 * picks the program name shown in the title and the first label, the version is read from the
 * running assembly, and a single OK button both accepts and cancels.
 */
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// The About box of a head office program: its name, version and copyright.
    /// </summary>
    public class About : Form
    {
        public About(CentralEntityType entityType)
        {
            // Only Admin gets the administrator name; every other entity type gets the store
            // operations name.
            string program = entityType == CentralEntityType.Admin ? CentralResource.RMHCENTRALADMINISTRATOR : AppResource.STORE_OPR_MANAGER;
            Text = AppResource.APP_ABOUT + " " + program;
            var lblProgram = new UltraLabel { Name = "lblProgram", Left = 12, Top = 12, Width = 330, Text = program };
            var lblVersion = new UltraLabel { Name = "lblVersion", Left = 12, Top = 40, Width = 330, Text = AppResource.LBL_VERSION + " " + Assembly.GetExecutingAssembly().GetName().Version };
            var lblCopyright = new UltraLabel { Left = 12, Top = 68, Width = 330, Text = AppResource.LBL_COY_RIGHT };
            var btnOk = new UltraButton { Left = 267, Top = 100, Width = 75, Text = AppResource.CMD_OK, DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { lblProgram, lblVersion, lblCopyright, btnOk });
            // One button serves as both, so Enter and Esc each close the dialog with OK.
            AcceptButton = CancelButton = btnOk;
            ClientSize = new System.Drawing.Size(354, 136);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
