/*
 * Console tool that upgrades the database tables. It registers a trace logger, reads the options,
 * and falls back to the stored settings when no connection string is given, then runs the upgrade.
 * It returns 0 on success and 1 when logger setup or the upgrade fails; most messages go to both
 * the log and the console.
 */
namespace MELDADEX.Central.ForceInstallTables
{
    using CommandLine;
    using SelneRia.POS.Core.Shared.Service.Logging;
    using SelneRia.POS.Core.Shared.Services;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.Services;
    using MELDADEX.Central.Manager.Services.Legacy;
    using MELDADEX.Central.Manager.Services.SQL;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Threading.Tasks;

    internal static class Program
    {
        private static async Task<int> Main(string[] args)
        {
            try
            {
                // Without a logger the tool stops with exit code 1 before it parses any arguments.
                if (!RegisterLog())
                {
                    return 1;
                }

                // These defaults stay in effect when parsing fails, because WithParsed only runs
                // on a successful parse.
                var connectionString = string.Empty;
                var forceInstallAll = true;
                Parser.Default.ParseArguments<ConsoleArguments>(args).WithParsed(o =>
                {
                    connectionString = o.ConnectionString;
                    forceInstallAll = o.ForceInstallAll.Value;
                });

                // An empty or whitespace-only option falls back to the connection string stored in
                // RHSettings.
                if (string.IsNullOrWhiteSpace(connectionString))
                {
                    IRHSettings settings = new RHSettings(new MeldadexLogger(), new CryptographyManager());
                    connectionString = settings.ConnectionString;
                }

                WriteMessage($"forceInstallAll = {forceInstallAll}");
                WriteMessage(AppResource.MSG_TABLES_START_CREATE);
                var commands = new DatabaseManagerCommands(null, null);
                await commands.ExecuteUpgradeDatabaseAsync(connectionString, forceInstallAll);
                WriteMessage(AppResource.MSG_TABLES_UPDATED_SUCCESSFULLY);

                return 0;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // For SQL error number 18456, the full exception goes only to the log and the
                // console shows a resource message. Other SQL errors are written in full to both.
                if (ex.Number == 18456)
                {
                    Logger.WriteException(ex);
                    Console.WriteLine(AppResource.MSG_SQLSERVICE_CLOSE);
                }
                else
                {
                    WriteException(ex);
                }

                WriteMessage(AppResource.MSG_TABLES_UPDATED_FAILED);

                return 1;
            }
            catch (Exception ex)
            {
                // Non-SQL failures report only the message text, with no stack trace.
                WriteMessage(ex.Message);

                WriteMessage(AppResource.MSG_TABLES_UPDATED_FAILED);

                return 1;
            }
        }

        private static bool RegisterLog()
        {
            try
            {
                // The name of the folder that holds the executable becomes part of the log path.
                // For example, a folder named Central gives "Central\Force Install Tables".
                var directory = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
                var subDirectoryName = directory.Name;
                // An existing ILogger registration is kept, so a second call does not replace it.
                if (!ServiceProvider.Instance.IsRegistered(typeof(ILogger)))
                {
                    var logger = new TraceLogger("Force.Install.Tables.log", $@"{subDirectoryName}\Force Install Tables");
                    ServiceProvider.Instance.RegisterService(typeof(ILogger), logger);
                }

                return true;
            }
            catch (Exception)
            {
            }

            // Any exception while building or registering the logger is swallowed and reported as
            // false.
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
