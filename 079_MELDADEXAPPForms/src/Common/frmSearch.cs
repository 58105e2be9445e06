using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Forms.Common
{
    /// <summary>
    /// The list's search window: finds the typed text in the list's sorted column and makes the
    /// row found the active one. It stays open beside the list until the list closes it.
    /// </summary>
    public class frmSearch : Form
    {
        private readonly IModuleContext _ctx;
        private readonly TextBox txtSearch;
        private readonly Button cmdFind;
        private readonly Button cmdClose;
        private UltraGrid _grid;
        private bool _unloading;

        public frmSearch() : this(null)
        {
        }

        public frmSearch(IModuleContext ctx)
        {
            _ctx = ctx;
            Text = AppResource.FRM_LIST_SEARCH2;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(320, 64);
            txtSearch = new TextBox { Left = 8, Top = 8, Width = 304 };
            cmdFind = new Button { Left = 156, Top = 34, Width = 75, Text = AppResource.FRM_LIST_SEARCH2 };
            cmdClose = new Button { Left = 237, Top = 34, Width = 75, Text = AppResource.CMD_CLOSE };
            cmdFind.Click += (s, e) => Find();
            cmdClose.Click += (s, e) => Hide();
            AcceptButton = cmdFind;
            Controls.AddRange(new Control[] { txtSearch, cmdFind, cmdClose });
        }

        public string SearchText
        {
            get { return txtSearch.Text; }
            set { txtSearch.Text = value; }
        }

        public void InitGrid(UltraGrid grid)
        {
            _grid = grid;
        }

        /// <summary>
        /// Activates the first row whose sorted column starts with the text; false when none does.
        /// </summary>
        public bool Find()
        {
            if (_grid == null || string.IsNullOrEmpty(txtSearch.Text)) return false;
            return GridHelper.ActivateRow(_grid, GridHelper.FindText(_grid, txtSearch.Text));
        }

        /// <summary>
        /// Lets the window close for good (until then closing only hides it).
        /// </summary>
        public void Unload()
        {
            _unloading = true;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_unloading && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
