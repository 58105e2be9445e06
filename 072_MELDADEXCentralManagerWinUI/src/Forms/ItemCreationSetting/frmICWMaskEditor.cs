using System;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
    /// <summary>
    /// The dialog in which a user mask is typed: at most maxLength characters of the value type
    /// (0 letters, 1 digits, 2 letters and digits); mark types 1 and 4 take upper case, 2 and 5
    /// lower case. OK keeps the typed text as Mask.
    /// </summary>
    public class frmICWMaskEditor : Form
    {
        private readonly TextBox txtMask = new TextBox { Name = "txtMask", Left = 12, Top = 12, Width = 220 };
        private readonly Button btnOK = new Button { Name = "btnOK", Text = "OK", Left = 76, Top = 44 };
        private readonly Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Left = 157, Top = 44, DialogResult = DialogResult.Cancel };
        private readonly byte _valueType;

        public string Mask { get; private set; }

        public frmICWMaskEditor(string mask, bool isAvailableChangeType, byte valueType, byte markType, byte maxLength)
        {
            _valueType = valueType;
            Text = AppResource.LBL_MASK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(244, 78);
            txtMask.MaxLength = maxLength;
            txtMask.CharacterCasing = markType == 1 || markType == 4 ? CharacterCasing.Upper
                : markType == 2 || markType == 5 ? CharacterCasing.Lower : CharacterCasing.Normal;
            txtMask.Text = mask;
            txtMask.ReadOnly = !isAvailableChangeType;
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { txtMask, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string text = txtMask.Text;
            bool valid = text.Length > 0 && text.All(c => _valueType == 0 ? char.IsLetter(c)
                : _valueType == 1 ? char.IsDigit(c) : char.IsLetterOrDigit(c));
            if (!valid)
            {
                MessageBox.Show(this, AppResource.LBL_MASK, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Mask = text;
            DialogResult = DialogResult.OK;
        }
    }
}
