using System;
using System.Windows.Forms;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A question a business object asks the user before it goes on, and the answer.
    /// </summary>
    public class ConfirmActionEventArgs : EventArgs
    {
        public ConfirmActionEventArgs(string message, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Message = message;
            Buttons = buttons;
            Icon = icon;
            DefaultButton = defaultButton;
        }

        public string Message { get; }

        public MessageBoxButtons Buttons { get; }

        public MessageBoxIcon Icon { get; }

        public MessageBoxDefaultButton DefaultButton { get; }

        public DialogResult Result { get; set; }
    }
}
