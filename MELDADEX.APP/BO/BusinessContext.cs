using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A business context on one SQL Server database. The access manager is set once a user
    /// has logged on.
    /// </summary>
    public class BusinessContext : IBusinessContext, IDatabaseContext, IContextManager
    {
        private readonly SqlDatabase _database;
        private readonly BusinessProxy _proxy;
        private readonly BusinessDictionary _dictionary;

        public BusinessContext(string connectionString)
            : this(new SqlDatabase(connectionString))
        {
        }

        public BusinessContext(SqlDatabase database)
        {
            _database = database;
            _proxy = new BusinessProxy(this);
            _dictionary = new BusinessDictionary();
        }

        public SqlDatabase Database
        {
            get { return _database; }
        }

        public ContextAccessManager Access { get; set; }

        public BusinessProxy Proxy
        {
            get { return _proxy; }
        }

        public BusinessDictionary Dictionary
        {
            get { return _dictionary; }
        }

        public virtual void Clear()
        {
            _dictionary.Clear();
        }
    }
}
