/*
 * A dialog that lists the databases on the connected database's server and hands back a connection
 * to the one picked. The constructor fills the list once from the connection passed in and
 * preselects that connection's current database. After the dialog closes, ReadForm turns the
 * selection into a new rrConfigDatabase by swapping only the catalog in the original connection
 * string.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
    /// <summary>
    /// Picks another database of the server the connected database is on; ReadForm gives the
    /// connection to the database picked.
    /// </summary>
    public class frmSelectDB : Form
    {
        private readonly rrConfigDatabase _connected;
        private readonly ListBox lstDatabases;

        public frmSelectDB(rrConfigDatabase connected)
        {
            _connected = connected;
            Text = AppResource.LBL_DATABASE;
            ClientSize = new System.Drawing.Size(300, 260);
            StartPosition = FormStartPosition.CenterParent;
            lstDatabases = new ListBox { Left = 8, Top = 8, Width = 284, Height = 210 };
            var ok = new Button { Text = AppResource.CMD_OK, Left = 136, Top = 226, Width = 75, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = AppResource.CMD_CANCEL, Left = 217, Top = 226, Width = 75, DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { lstDatabases, ok, cancel });
            // With no connection, or one that is not IsDefined, the list stays empty. Nothing can
            // then be picked, so ReadForm yields null.
            if (connected != null && connected.IsDefined)
            {
                foreach (string name in MELDADEX.APP.DB.Helper.Databases(connected.ConnectionString)) lstDatabases.Items.Add(name);
                lstDatabases.SelectedItem = connected.Name;
            }
        }

        public string SelectedDatabase
        {
            get { return lstDatabases.SelectedItem as string; }
            set { lstDatabases.SelectedItem = value; }
        }

        /// <summary>
        /// The connection to the database picked; null when none is picked.
        /// </summary>
        public void ReadForm(out rrConfigDatabase database)
        {
            database = null;
            if (_connected == null || SelectedDatabase == null) return;
            // All other connection settings are copied. For example, a connection to database A
            // with B picked gives the same server and login with Initial Catalog=B.
            var builder = new SqlConnectionStringBuilder(_connected.ConnectionString) { InitialCatalog = SelectedDatabase };
            database = new rrConfigDatabase { Server = _connected.Server, Name = SelectedDatabase, ConnectionString = builder.ConnectionString };
        }
    }
}
