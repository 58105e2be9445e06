/*
 * Builds a two-column list in the constructor and fills it straight away from one query on
 * sys.databases for the connection's initial catalog, so the form opens with the values already
 * read. A SQL error goes to Dialog.HandleError, and the constructor still completes with the list
 * empty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// The properties of the database the connection names: its owner, when it was made, its
    /// collation and the size of its files.
    /// </summary>
    public class frmDatabaseProperties : Form
    {
        private readonly ListView lstProperties;

        public frmDatabaseProperties(SqlConnectionStringBuilder connection)
        {
            lstProperties = new ListView { Name = "lstProperties", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            lstProperties.Columns.Add(AppResource.FRM_SELECT_NAME, 150);
            lstProperties.Columns.Add(AppResource.VALUE, 230);
            var btnClose = new UltraButton { Text = AppResource.CMD_CLOSE, Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(lstProperties);
            Controls.Add(btnClose);
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(400, 220);
            StartPosition = FormStartPosition.CenterParent;
            Text = connection.InitialCatalog;
            try
            {
                using (var conn = new SqlConnection(connection.ConnectionString))
                {
                    conn.Open();
                    // File sizes are counted in 8 KB pages, so the sum times 8 divided by 1024
                    // gives megabytes: for example, 1280 pages give 10 MB. The cast to bigint
                    // keeps the sum from overflowing int. The subquery reads the files of the
                    // database the connection is open on.
                    var command = new SqlCommand(@"SELECT d.name, SUSER_SNAME(d.owner_sid) AS owner, d.create_date, d.collation_name,
    (SELECT SUM(CAST(f.size AS bigint)) * 8 / 1024.0 FROM sys.database_files f) AS size_mb
FROM sys.databases d WHERE d.name = @name", conn);
                    // The name is passed as a parameter rather than written into the SQL text.
                    command.Parameters.AddWithValue("@name", connection.InitialCatalog);
                    using (var reader = command.ExecuteReader())
                    {
                        // Only the first row is read; when no database matches, nothing is added.
                        if (reader.Read())
                        {
                            Add(AppResource.FRM_SELECT_NAME, reader["name"]);
                            Add(AppResource.LBL_OWNER, reader["owner"]);
                            Add(CentralResource.LBL_DATECREATED, reader["create_date"]);
                            Add(CentralResource.LBL_COLLATION, reader["collation_name"]);
                            Add(CentralResource.LBL_SIZE_MB, reader["size_mb"]);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }

        private void Add(string name, object value)
        {
            // Convert.ToString turns DBNull, for example an owner that SUSER_SNAME cannot resolve,
            // into an empty string.
            lstProperties.Items.Add(new ListViewItem(new[] { name, Convert.ToString(value) }));
        }
    }
}
