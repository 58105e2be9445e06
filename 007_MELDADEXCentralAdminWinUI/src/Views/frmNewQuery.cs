/*
 * Runs the selected text, or the whole box when nothing is selected, against the connection given
 * at construction. Every result set is kept in Results, while the grid shows only the first. Each
 * run replaces Results, and the number passed in is used only in the form's Name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// A query window on the connected database: the statements typed run as one batch; the first
    /// result set shows in the grid, and the rows affected or the server's error below it.
    /// </summary>
    public class frmNewQuery : Form
    {
        private readonly string _connectionString;
        private UltraTextEditor txtQuery;
        private UltraButton btnExecute;
        private DataGridView grdResult;
        private UltraTextEditor txtMessages;

        public frmNewQuery(int number, string connectionString)
        {
            _connectionString = connectionString;
            InitializeComponent();
            Name = "frmNewQuery" + number;
        }

        public DataSet Results { get; private set; }

        private void btnExecute_Click(object sender, EventArgs e)
        {
            string sql = txtQuery.SelectionLength > 0 ? txtQuery.SelectedText : txtQuery.Text;
            if (string.IsNullOrWhiteSpace(sql)) return;
            Results = new DataSet();
            try
            {
                using (new MELDADEX.APP.Forms.WaitCursor(this))
                using (var connection = new SqlConnection(_connectionString))
                {
                    // A timeout of 0 lets a long batch run with no time limit.
                    var command = new SqlCommand(sql, connection) { CommandTimeout = 0 };
                    int affected = 0;
                    // Counts are summed over every statement that reports one, so an update of 3
                    // rows followed by an insert of 2 reports 5.
                    command.StatementCompleted += (s, args) => affected += args.RecordCount;
                    // Fill opens and closes the connection itself, so no explicit Open is needed.
                    new SqlDataAdapter(command).Fill(Results);
                    grdResult.DataSource = Results.Tables.Count > 0 ? Results.Tables[0] : null;
                    txtMessages.Text = string.Format(CentralResource.MSG_QUERY_ROWS_AFFECTED, affected);
                }
            }
            catch (SqlException ex)
            {
                // On a server error the grid is cleared and the error message replaces the row
                // count.
                grdResult.DataSource = null;
                txtMessages.Text = ex.Message;
            }
        }

        private void InitializeComponent()
        {
            txtQuery = new UltraTextEditor { Name = "txtQuery", Multiline = true, Dock = DockStyle.Top, Height = 160, ScrollBars = ScrollBars.Both };
            btnExecute = new UltraButton { Name = "btnExecute", Text = AppResource.CMD_RUN, Dock = DockStyle.Top };
            grdResult = new DataGridView { Name = "grdResult", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            txtMessages = new UltraTextEditor { Name = "txtMessages", Multiline = true, ReadOnly = true, Dock = DockStyle.Bottom, Height = 60 };
            btnExecute.Click += btnExecute_Click;
            Controls.Add(grdResult);
            Controls.Add(txtMessages);
            Controls.Add(btnExecute);
            Controls.Add(txtQuery);
            ClientSize = new System.Drawing.Size(640, 420);
        }
    }
}
