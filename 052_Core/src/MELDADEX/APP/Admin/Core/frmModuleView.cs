/*
 * Lists the rows of the RR_AppKey table in a read-only grid. The constructor only stores the
 * connection string and builds the grid. Nothing is read until LoadLicenses runs, and each call
 * replaces the grid's data with a new table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// Shows the licence keys the store database holds (RR_AppKey), for the about box.
    /// </summary>
    public class frmModuleView : Form
    {
        private readonly string _connectionString;
        private readonly DataGridView grid;

        public frmModuleView(string connectionString)
        {
            _connectionString = connectionString;
            Text = AppResource.License_Message_Title;
            ClientSize = new System.Drawing.Size(560, 300);
            StartPosition = FormStartPosition.CenterParent;
            grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            Controls.Add(grid);
        }

        /// <summary>
        /// Reads the keys; a database without the table shows none.
        /// </summary>
        public void LoadLicenses()
        {
            var table = new DataTable();
            using (var cnn = new SqlConnection(_connectionString))
            {
                cnn.Open();
                object exists = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'RR_AppKey'", cnn).ExecuteScalar();
                // SELECT * lets the grid's columns follow the table, so a column added to
                // RR_AppKey appears without code changes.
                if (Convert.ToInt32(exists) > 0) new SqlDataAdapter("SELECT * FROM RR_AppKey", cnn).Fill(table);
            }
            grid.DataSource = table;
        }
    }
}
