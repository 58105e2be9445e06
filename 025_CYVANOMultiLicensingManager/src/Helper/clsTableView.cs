using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.Helper
{

    /// <summary>
    /// Deal with WaitCursor
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        /// <summary>
        /// Save the previous cursor
        /// </summary>
        private Cursor previousCursor;
        /// <summary>
        /// window field
        /// </summary>
        private Control owner;

        /// <summary>
        /// Constructor for the WaitCursor class
        /// </summary>
        public WaitCursor()
        {
            Init(Form.ActiveForm);
        }

        /// <summary>
        /// Constructor for the WaitCursor class
        /// </summary>
        public WaitCursor(Form owner)
        {
            Init(owner);
        }

        public WaitCursor(Control owner)
        {
            Init(owner);
        }

        private void Init(Control owner)
        {
            // Form.ActiveForm is null when no form of the application is active. Then nothing
            // changes and Dispose does nothing.
            if (owner != null)
            {
                this.owner = owner;
                this.previousCursor = this.owner.Cursor;

                // Only this control's Cursor is set; other windows keep theirs.
                this.owner.Cursor = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// Resume the original window cursor
        /// </summary>
        public void Dispose()
        {
            // Restores the cursor saved at construction, replacing any cursor set in the meantime.
            // Use in a using block so it also runs on exceptions.
            if (owner != null)
                owner.Cursor = previousCursor;
        }
    }
}
