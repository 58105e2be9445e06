/*
 * Forces the database tables to be installed, then exits with 0 on success or 1 on any failure.
 * Main first sets up logging, then takes the connection string from the first argument, or from
 * the POP database configuration when that argument is missing or blank. On one connection it
 * raises the compatibility level to 90 if lower, then runs every install action in one
 * transaction, records the application version as the database version, and commits.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.Resources;
using MELDADEX.POP.BO;
using MELDADEX.RMS.AddOn;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;

namespace MELDADEX.APP.ForceInstallTables
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            try
            {
                // WriteMessage and WriteException both use Logger, so logging is set up first; if
                // that fails the program exits with 1 and prints nothing.
                if (!RegisterLog())
                {
                    return 1;
                }

                var connectionString = String.Empty;
                if (args.Length >= 1)
                {
                    connectionString = args[0];
                }

                // A blank first argument, such as " ", counts as no argument and falls back to the
                // configuration.
                if (String.IsNullOrWhiteSpace(connectionString))
                {
                    var configuration = ConfigurationManagement.Read(null, rrappConfigurationType.POPDatabase);
                    connectionString = configuration.Database.ConnectionString;
                }

                WriteMessage(AppResource.MSG_TABLES_START_CREATE);
                using (var conn = new SqlConnection(connectionString))
                {
                    conn.Open();
                    // This runs before BeginTransaction, so the level change is not part of the
                    // transaction and stays even if the install later fails.
                    var cmd = new SqlCommand("DECLARE @dbname nvarchar(128) SELECT @dbname = db_name() if (SELECT compatibility_level FROM sys.databases WHERE [name] = @dbname) < 90 EXEC sp_dbcmptlevel @dbname, 90", conn);
                    cmd.ExecuteNonQuery();
                    var tran = conn.BeginTransaction();

                    var bizRule = BusinessRule.DbAdm;
                    var dataAcc = new DataAccess(conn.ConnectionString);
                    var actions = bizRule.GetActionList_Install();
                    // Actions run in list order on the shared transaction, printing one dot each.
                    // An exception skips Commit, and disposing the connection rolls the
                    // transaction back.
                    foreach (var dbAction in actions)
                    {
                        DbAction.ExecuteScript(dbAction.Command, tran);
                        Console.Write(".");
                    }
                    Console.WriteLine();

                    // The version is written in the same transaction, so it is recorded only if
                    // every script succeeded.
                    dataAcc.SetCurrentDbVersion(bizRule, bizRule.AppVersion, tran);

                    tran.Commit();
                }
                WriteMessage(AppResource.MSG_TABLES_UPDATED_SUCCESSFULLY);
                return 0;
            }
            catch (SqlException sex)
            {
                // Error 18456 is SQL Server's login failure; it is logged, but the console shows
                // only a short message instead of the full exception.
                if (sex.Number == 18456)
                {
                    Logger.WriteException(sex);
                    Console.WriteLine(AppResource.MSG_SQLSERVICE_CLOSE);
                }
                else
                {
                    WriteException(sex);
                }
                WriteMessage(AppResource.MSG_TABLES_UPDATED_FAILED);
            }
            catch (Exception ex)
            {
                WriteException(ex);
                WriteMessage(AppResource.MSG_TABLES_UPDATED_FAILED);
            }
            return 1;
        }

        private static bool RegisterLog()
        {
            try
            {
                var path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                var basePath = (new DirectoryInfo(Path.GetDirectoryName(path))).Name;
                // The log folder takes the name of the executable's directory only when it matches
                // one of the two product names; any other name falls back to the Store Manager
                // name.
                if (!"MELDADEX POS".Equals(basePath) && !"MELDADEX Store Manager".Equals(basePath))
                    basePath = "MELDADEX Store Manager";
                // A logger that is already registered is kept as it is.
                if (!ServiceProvider.Instance.IsRegistered(typeof(ILogger)))
                {
                    var logger = new TraceLogger("Force.Install.Tables.log", basePath + @"\Force Install Tables");
                    ServiceProvider.Instance.RegisterService(typeof(ILogger), logger);
                }
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        private static void WriteMessage(string message)
        {
            Logger.WriteMessage(message);
            Console.WriteLine(message);
        }
        private static void WriteException(Exception ex)
        {
            Logger.WriteException(ex);
            Console.WriteLine(ex);
        }
    }
}
