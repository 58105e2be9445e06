/*
 * Shows the wait cursor on a form or control for the span of a using block, and Dispose puts back
 * the cursor that control had before.
 */
using System;
using System.Windows.Forms;

namespace MELDADEX.APP.Forms
{
    public sealed class WaitCursor : IDisposable
	{
		private Cursor previousCursor;
		private Control owner;

		/// <summary>
		/// When no form of the application is active, Form.ActiveForm is null and this instance
		/// changes nothing.
		/// </summary>
		public WaitCursor()
		{
			Init(Form.ActiveForm);
		}

		public WaitCursor(Form owner)
		{
			Init(owner);
		}
        public WaitCursor(Control owner)
        {
            Init(owner);
        }
        /// <summary>
        /// A null owner leaves both fields unset, making Dispose a no-op; nested instances restore
        /// correctly when disposed in reverse order, each putting back the cursor it saw.
        /// </summary>
        private void Init(Control owner)
        {
            if (owner != null)
            {
                this.owner = owner;
                previousCursor = this.owner.Cursor;
                this.owner.Cursor = Cursors.WaitCursor;
            }
        }
        #region IDisposable implementation
        public void Dispose()
		{
			if (owner != null)
			{
				owner.Cursor = previousCursor;
			}
		}
		#endregion
    }
}
