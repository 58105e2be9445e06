using System;
using System.IO;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The SQL scripts of one administration action of a module, run in one transaction; Commit
    /// records the module's database version the scripts bring it to (none for a removal).
    /// </summary>
    public class DatabaseAdminScriptBase
    {
        private readonly DatabaseAdminBase _owner;
        private readonly Version _version;
        private readonly Func<Stream>[] _scripts;

        public DatabaseAdminScriptBase(DatabaseAdminBase owner, Version version, params Func<Stream>[] scripts)
        {
            _owner = owner;
            _version = version;
            _scripts = scripts ?? new Func<Stream>[0];
        }

        public DatabaseAdminBase Owner
        {
            get { return _owner; }
        }

        public Version Version
        {
            get { return _version; }
        }

        /// <summary>
        /// The scripts, each opened afresh, in the order they run.
        /// </summary>
        public Stream[] Scripts
        {
            get { return Array.ConvertAll(_scripts, s => s()); }
        }

        public virtual void BeforeExecute(SqlDatabaseScope scope)
        {
        }

        public virtual void AfterExecute(SqlDatabaseScope scope)
        {
        }

        public virtual void Commit(SqlDatabaseScope scope)
        {
            _owner.WriteVersion(scope, _version);
        }
    }
}
