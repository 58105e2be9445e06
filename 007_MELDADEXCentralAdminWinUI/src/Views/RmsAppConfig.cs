/*
 * Holds a picture path and SQL Server connection settings, and ToString turns those settings into
 * a connection string.
 */
namespace MELDADEX.Central.Admin.WinUI.Views {
    public class RmsAppConfig {
        public string PicturePath;
        public dbConnection Database = new dbConnection();
    }
    public class dbConnection {
        public string Server;
        public string Database;
        public string User;
        public string Password;

        /// <summary>
        /// A null or empty Password selects integrated security and ignores User; any other value
        /// gives a SQL login with a 15-second timeout. For example, Server srv, Database null and
        /// Password empty give Initial Catalog=;Data Source=srv;Integrated Security=true.
        /// </summary>
        public override string ToString() {
            var _initialCatalog = Database == null || Database == string.Empty ? string.Empty : Database;
            return Password == null || Password == string.Empty ?
                $"Initial Catalog={_initialCatalog};Data Source={Server};Integrated Security=true" :
                $"Initial Catalog={_initialCatalog};Data Source={Server};User ID={User};Connect TimeOut=15;Persist Security Info=True;Password={Password}";
        }
    }
}
