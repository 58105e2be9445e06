using System.Data;
using System.Windows.Forms;

namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// Runs a receivables report of its session and shows its rows in a window of the session's
    /// parent window.
    /// </summary>
    public class ReportTrigger
    {
        private readonly Session _session;

        public ReportTrigger(Session session)
        {
            _session = session;
        }

        public string ReportType { get; private set; }

        public void SetReportType(string reportType)
        {
            ReportType = reportType;
        }

        /// <summary>Returns the report window, or null for a report the session has no query for.</summary>
        public Form TriggerReport(string reportType)
        {
            var command = _session.Command[reportType];
            if (command == null)
                return null;

            var table = new DataTable(reportType);
            using (var adapter = new System.Data.SqlClient.SqlDataAdapter(command))
                adapter.Fill(table);

            var form = new Form { Text = reportType, Owner = _session.ParentForm, Width = 800, Height = 500 };
            form.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, Name = "grdReport" });
            form.Show();
            return form;
        }
    }
}
