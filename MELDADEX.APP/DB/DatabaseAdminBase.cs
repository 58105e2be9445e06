using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MELDADEX.APP.Common;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The database administration of one module: the version of its tables the module needs,
    /// the version the database holds (RR_APPLICATION, APPID the module's number, ID 1, TEXT the
    /// version), and the scripts that install, upgrade or remove its tables.
    /// </summary>
    public abstract class DatabaseAdminBase
    {
        private const string VersionTable = "RR_APPLICATION";

        protected DatabaseAdminBase(ModuleDescriptor module, Version requiredVersion)
        {
            Module = module;
            RequiredVersion = requiredVersion;
        }

        public ModuleDescriptor Module { get; }

        public Version RequiredVersion { get; }

        /// <summary>
        /// The version found by the last Check; null when the module's tables are not installed.
        /// </summary>
        public Version CurrentVersion { get; private set; }

        public bool IsInstalled
        {
            get { return CurrentVersion != null; }
        }

        public bool IsUpToDate
        {
            get { return CurrentVersion != null && CurrentVersion >= RequiredVersion; }
        }

        public string ErrorMessage
        {
            get
            {
                return IsInstalled
                    ? ResAppText.Text("ERR_DB_VERSION", Module.Title, CurrentVersion.ToString(2), RequiredVersion.ToString(2))
                    : ResAppText.Text("ERR_DB_NOT_INSTALLED", Module.Title);
            }
        }

        /// <summary>
        /// Reads the module's version from the database; true when it is up to date.
        /// </summary>
        public bool Check(SqlDatabaseScope scope)
        {
            CurrentVersion = null;
            var exists = new SqlCommand("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @table");
            exists.Parameters.AddWithValue("@table", VersionTable);
            if (Convert.ToInt32(scope.ExecuteScalar(exists)) > 0)
            {
                var read = new SqlCommand("SELECT [TEXT] FROM RR_APPLICATION WHERE [APPID] = @app AND [ID] = 1");
                read.Parameters.AddWithValue("@app", Module.Number);
                Version version;
                if (Version.TryParse(Convert.ToString(scope.ExecuteScalar(read)), out version)) CurrentVersion = version;
            }
            return IsUpToDate;
        }

        /// <summary>
        /// The actions open to the module: install or upgrade while it is not up to date, then
        /// removal and running a script of one's own.
        /// </summary>
        public List<DatabaseAdminAction> GetActionList(SqlDatabaseScope scope)
        {
            var list = new List<DatabaseAdminAction>();
            if (Check(scope)) list.Add(DatabaseAdminAction.GetZeroAction());
            else list.Add(IsInstalled ? DatabaseAdminAction.GetUpgradeAction() : DatabaseAdminAction.GetInstallAction());
            list.Add(DatabaseAdminAction.GetRemoveAction());
            list.Add(DatabaseAdminAction.GetScriptAction());
            return list;
        }

        /// <summary>
        /// The scripts of the action for the database as it is; null when there is nothing to do.
        /// An upgrade of a module that is not installed installs it.
        /// </summary>
        public DatabaseAdminScriptBase GetActionScript(SqlDatabaseScope scope, DatabaseAdminActionEnum type)
        {
            Check(scope);
            switch (type)
            {
                case DatabaseAdminActionEnum.Install:
                    return GetScript(DatabaseAdminActionEnum.Install, null);
                case DatabaseAdminActionEnum.Upgrade:
                    if (IsUpToDate) return null;
                    return IsInstalled ? GetScript(DatabaseAdminActionEnum.Upgrade, CurrentVersion) : GetScript(DatabaseAdminActionEnum.Install, null);
                case DatabaseAdminActionEnum.Remove:
                    return IsInstalled ? GetScript(DatabaseAdminActionEnum.Remove, CurrentVersion) : null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The module's scripts for the action (Install, Upgrade from the given version, or Remove).
        /// </summary>
        protected abstract DatabaseAdminScriptBase GetScript(DatabaseAdminActionEnum type, Version from);

        /// <summary>
        /// Records the module's version; null removes the record.
        /// </summary>
        public void WriteVersion(SqlDatabaseScope scope, Version version)
        {
            var del = new SqlCommand("DELETE FROM RR_APPLICATION WHERE [APPID] = @app AND [ID] = 1");
            del.Parameters.AddWithValue("@app", Module.Number);
            scope.ExecuteNonQuery(del);
            if (version == null) return;
            var ins = new SqlCommand("INSERT INTO RR_APPLICATION ([APPID], [ID], [TEXT]) VALUES (@app, 1, @text)");
            ins.Parameters.AddWithValue("@app", Module.Number);
            ins.Parameters.AddWithValue("@text", version.ToString());
            scope.ExecuteNonQuery(ins);
        }
    }
}
