/*
 * Asks which rows of a resource to show: all rows, only the modified ones, or only those not
 * modified. "All" is checked at the start. OK calls Apply, which raises LoadFilter with the choice
 * and then closes the form with OK. Cancel closes it without raising the event.
 */
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.ResMgr
{
    /// <summary>
    /// Asks which rows of the resource to show; OK hands the choice to the editor through
    /// LoadFilter.
    /// </summary>
    public class frmFilterResource : Form
    {
        public delegate void LoadFilterHandler(filterType type);

        public event LoadFilterHandler LoadFilter;

        private readonly RadioButton optAll;
        private readonly RadioButton optModified;
        private readonly RadioButton optUnModified;

        public frmFilterResource()
        {
            Text = CentralResource.LBL_FILTER;
            ClientSize = new System.Drawing.Size(260, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            optAll = new RadioButton { Text = "All", Left = 12, Top = 10, Width = 230, Checked = true };
            optModified = new RadioButton { Text = "Modified", Left = 12, Top = 34, Width = 230 };
            optUnModified = new RadioButton { Text = "Not modified", Left = 12, Top = 58, Width = 230 };
            // OK carries no DialogResult, so the form stays open until Apply sets it.
            var ok = new Button { Text = "OK", Left = 92, Top = 88, Width = 75 };
            var cancel = new Button { Text = "Cancel", Left = 173, Top = 88, Width = 75, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => Apply();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { optAll, optModified, optUnModified, ok, cancel });
        }

        public filterType Type
        {
            // Modified is checked first, then UnModified. When neither is checked, the answer is
            // All.
            get { return optModified.Checked ? filterType.Modified : optUnModified.Checked ? filterType.UnModified : filterType.All; }
            set
            {
                // Each option is set directly from the value, so the setter does not depend on the
                // radio buttons unchecking each other.
                optAll.Checked = value == filterType.All;
                optModified.Checked = value == filterType.Modified;
                optUnModified.Checked = value == filterType.UnModified;
            }
        }

        public void Apply()
        {
            // With no subscriber, nothing is raised but the form still closes. If a handler
            // throws, DialogResult is never set and the form stays open.
            LoadFilter?.Invoke(Type);
            DialogResult = DialogResult.OK;
        }
    }
}
