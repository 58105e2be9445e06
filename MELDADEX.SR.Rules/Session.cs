using System.Windows.Forms;

namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// A reports session of the receivables reports: its database connection, its prepared report
    /// commands, the window its reports belong to and the trigger that runs a report.
    /// </summary>
    public class Session
    {
        private Session()
        {
            Database = new Database();
            Command = new Command(Database);
            ReportTrigger = new ReportTrigger(this);
        }

        public static Session Create()
        {
            return new Session();
        }

        public Database Database { get; }

        public Command Command { get; }

        public ReportTrigger ReportTrigger { get; }

        public Form ParentForm { get; set; }
    }
}
