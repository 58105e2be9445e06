/*
 * Asks which part of a list to memorize: its layout, its features or its record limit. Each option
 * is enabled only when the list data allows it. The button pressed is the choice: Save gives OK,
 * restoring the default gives Abort, and Cancel gives Cancel. The caller reads What to learn which
 * option was chosen.
 */
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Asks what of the list to memorize (its layout, features or record limit) and whether to
    /// save it (OK) or restore the default (Abort).
    /// </summary>
    public class frmListMemorize : Form
    {
        private readonly RadioButton optLayout;
        private readonly RadioButton optFeatures;
        private readonly RadioButton optLimit;

        public frmListMemorize(rrListDataExt data)
        {
            Text = AppResource.LBL_MEMORIZE;
            ClientSize = new System.Drawing.Size(300, 130);
            StartPosition = FormStartPosition.CenterParent;
            optLayout = new RadioButton { Text = AppResource.FRM_LISTVIEW, Left = 12, Top = 10, Width = 270, Enabled = data.LayoutsEnabled };
            optFeatures = new RadioButton { Text = AppResource.FRM_LISTSET, Left = 12, Top = 34, Width = 270, Enabled = data.SettingsEnabled };
            // The option checked next is the first enabled one, tried in the order layout,
            // features, limit. When neither of the first two is enabled, the limit option is
            // checked even if it is disabled too.
            optLimit = new RadioButton { Text = AppResource.LBL_MAX_RECORDS, Left = 12, Top = 58, Width = 270, Enabled = data.RecLimitEnabled };
            (optLayout.Enabled ? optLayout : optFeatures.Enabled ? optFeatures : optLimit).Checked = true;
            var save = new Button { Text = AppResource.CMD_SAVE, Left = 54, Top = 96, Width = 75, DialogResult = DialogResult.OK };
            // Abort is the result the caller receives when the default is to be restored.
            var restore = new Button { Text = AppResource.LBL_RESET_VIEW, Left = 135, Top = 96, Width = 75, DialogResult = DialogResult.Abort };
            var cancel = new Button { Text = AppResource.CMD_CANCEL, Left = 216, Top = 96, Width = 75, DialogResult = DialogResult.Cancel };
            AcceptButton = save;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { optLayout, optFeatures, optLimit, save, restore, cancel });
        }

        public rrMemorizeChoice What
        {
            get
            {
                // When neither of the first two options is checked, the answer is ReadLimit, even
                // if nothing is checked.
                if (optLayout.Checked) return rrMemorizeChoice.Layout;
                if (optFeatures.Checked) return rrMemorizeChoice.Features;
                return rrMemorizeChoice.ReadLimit;
            }
            set
            {
                // Each option is set directly from the value. A value that matches none of them
                // unchecks all three, and the getter then reports ReadLimit.
                optLayout.Checked = value == rrMemorizeChoice.Layout;
                optFeatures.Checked = value == rrMemorizeChoice.Features;
                optLimit.Checked = value == rrMemorizeChoice.ReadLimit;
            }
        }
    }
}
