using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;

namespace MELDADEX.POP.BO
{
    /// <summary>
    /// The administration of the store database's tables (the POP module, 1020): the version of
    /// the tables this program needs, and their install script, the store schema, as batches.
    /// </summary>
    public class DbAdmRule : DatabaseAdminBase
    {
        public const int MODULE = 1020;
        private const string SCRIPT = "MELDADEX.POP.BO.RMHStore.sql";

        internal DbAdmRule()
            : base(new ModuleDescriptor(MODULE, "POP", new Version(2, 86)), new Version(2, 86))
        {
        }

        /// <summary>
        /// The version the install brings the tables to.
        /// </summary>
        public Version AppVersion
        {
            get { return RequiredVersion; }
        }

        /// <summary>
        /// The install script's batches (split at GO lines), in order.
        /// </summary>
        public List<DbAction> GetActionList_Install()
        {
            var list = new List<DbAction>();
            var batch = new StringBuilder();
            using (var reader = new StreamReader(OpenScript()))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                    {
                        if (batch.Length > 0) list.Add(new DbAction(batch.ToString()));
                        batch.Clear();
                    }
                    else
                    {
                        batch.AppendLine(line);
                    }
                }
            }
            if (batch.ToString().Trim().Length > 0) list.Add(new DbAction(batch.ToString()));
            return list;
        }

        /// <summary>
        /// Installing runs the store schema; there are no upgrade steps between versions yet, so an
        /// upgrade only records the version; removal drops nothing and forgets the version.
        /// </summary>
        protected override DatabaseAdminScriptBase GetScript(DatabaseAdminActionEnum type, Version from)
        {
            switch (type)
            {
                case DatabaseAdminActionEnum.Install:
                    return new DatabaseAdminScriptBase(this, AppVersion, OpenScript);
                case DatabaseAdminActionEnum.Upgrade:
                    return new DatabaseAdminScriptBase(this, AppVersion);
                case DatabaseAdminActionEnum.Remove:
                    return new DatabaseAdminScriptBase(this, null);
                default:
                    return null;
            }
        }

        private static Stream OpenScript()
        {
            return typeof(DbAdmRule).Assembly.GetManifestResourceStream(SCRIPT);
        }
    }
}
