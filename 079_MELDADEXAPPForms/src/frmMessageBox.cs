/*
 * A message box built as a form. SetMessage fills it in and must be called before the box is
 * shown, since the constructor adds no buttons. Each button carries its DialogResult, so clicking
 * it closes the box with that answer. The buttons fill the bottom panel from the right.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// A message box as a form of its own: the message, its caption and the buttons asked for, each closing the box
    /// with its answer.
    /// </summary>
    public class frmMessageBox : Form
    {
        private readonly Label _lblMessage = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
        /// <summary>
        /// Right-to-left flow puts the first button added at the far right.
        /// </summary>
        private readonly FlowLayoutPanel _pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };

        public frmMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(400, 160);
            Controls.Add(_lblMessage);
            Controls.Add(_pnlButtons);
        }

        public void SetMessage(string message, string caption, MessageBoxButtons buttons)
        {
            _lblMessage.Text = message;
            Text = caption;
            // Removes the earlier buttons, so calling SetMessage again replaces them rather than
            // adding more.
            _pnlButtons.Controls.Clear();
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    AddButtons(DialogResult.Cancel, DialogResult.OK);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButtons(DialogResult.No, DialogResult.Yes);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    // Cancel sits at the right, then No, then Yes. Yes is the default and Esc
                    // answers Cancel.
                    AddButtons(DialogResult.Cancel, DialogResult.No, DialogResult.Yes);
                    break;
                // Any other value of MessageBoxButtons, including OK, gives a single OK button.
                default:
                    AddButtons(DialogResult.OK);
                    break;
            }
        }

        /// <summary>
        /// The buttons from the right; the last one is the default.
        /// </summary>
        private void AddButtons(params DialogResult[] results)
        {
            foreach (var result in results)
            {
                // The caption is the enum name as it stands, such as "Yes", and is not translated.
                var button = new Button { Text = result.ToString(), DialogResult = result };
                _pnlButtons.Controls.Add(button);
                // Each pass overwrites the default, so the last button added answers Enter.
                AcceptButton = button;
            }
            // The first button added, at the far right, answers Esc. With OK alone, Esc also
            // answers OK.
            CancelButton = (IButtonControl)_pnlButtons.Controls[0];
        }
    }
}
