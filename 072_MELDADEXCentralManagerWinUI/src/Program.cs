/*
 * Boots the central manager: it initializes the service container, resolves the connection string
 * factory, sets process-wide web request settings, hands the connection string to the flash
 * bridge, starts file logging, prepares culture and resources, and only runs MainForm once
 * LicenseStartup.Validate accepts the arguments. The exit handler writes the grace state and then
 * releases the held license, each step in its own try block. EnsureSingleDbInstance asks SQL
 * Server whether another session from this machine carries this database's exact program name.
 */
using LicenseSpring;
using MELDADEX.APP.Forms;
using MELDADEX.Central.FlashBridge.Arguments;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Licensing;
using MELDADEX.Central.Models.License;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.WinUI.Shared;
using MELDADEX.Framework.Arguments;
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Data.SqlClient;

namespace MELDADEX.Central.Manager.WinUI
{
    internal static class Program
    {
        private static bool _loggerInitialized;

        [STAThread]
        static void Main(string[] args)
        {
            // The container must be initialized before Resolve, because the connection string
            // factory comes from it.
            ServiceFactory.Default.Initialize();
            var connectionStringFactory = ServiceFactory.Default.Resolve<IConnectionStringFactory>();
       
            // A server certificate is accepted only when SslPolicyErrors reports no errors; the
            // setting applies to every ServicePointManager-based request in the process.
            ServicePointManager.ServerCertificateValidationCallback =
                                        (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = true;
            // With a null default proxy, web requests connect directly instead of through a system
            // proxy.
            WebRequest.DefaultWebProxy = null;

            // The bridge is given the same connection string the factory returns, with StoreID
            // fixed at 0.
            MELDADEXFlashBridge.Instance.Initialize(new MELDADEXFlashBridgeInitArgument
            {
                ConnectionString = connectionStringFactory.GetConnectionString(),
                StoreID = 0
            });

            InitializeCentralManagerLogger();

            // Keeps the thread culture as it is at startup, before the resource language is set
            // up.
            FormHelper.MachinCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
            MELDADEX.Central.WinUI.Shared.Helper.InitializeResourceLanguage();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Tek shutdown giriÅŸ noktasÄ±
            Application.ApplicationExit -= Application_ApplicationExit;
            // Removing before adding leaves exactly one subscription, so the exit handler cannot
            // run twice.
            Application.ApplicationExit += Application_ApplicationExit;

            // When validation fails, Main returns before any form is shown.
            if (!LicenseStartup.Validate(args))
            {
                return;
            }

            Application.Run(new MainForm());
        }

        private static void InitializeCentralManagerLogger()
        {
            // The flag is set only after a successful Initialize, so a failed attempt is tried
            // again on the next call.
            if (_loggerInitialized)
            {
                return;
            }

            try
            {
                var logFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "SelneRia",
                    "Logs",
                    "CentralManager");

                // CreateDirectory does nothing if the folder already exists; any failure here or
                // in Initialize is swallowed and the app runs without this logger.
                Directory.CreateDirectory(logFolder);

                MELDEZOLogger.Instance.Initialize(new MELDADEXLoggerInitArgument
                {
                    SourceName = "MELDADEX Central Manager",
                    Folder = logFolder,
                    FileName = "MELDEZOCentralManager"
                });

                _loggerInitialized = true;
            }
            catch (Exception)
            {
            }
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            // Separate try blocks mean a failure writing grace still lets the license release run.
            try
            {
                // önce grace'i diske yaz (liste boşken sıfırlanmasın)
                LicenseStartup.UpdateGraceOnExit();
            }
            catch { }

            try
            {
                // lisansı server'a geri bırak (session’ı serbest bırakır)
                var lic = MELDADEX.Central.Models.License.MELDEZOLicense.Instance.GetLicense();
                // Release is called only when a license is actually held.
                if (lic != null)
                {
                    lic.Release(false);
                }
            }
            catch { }
        }

        /// <summary>
        /// Bu DB'ye ikinci bir CentralManager örneğinin zaten bağlı olup olmadığını kontrol eder.
        /// Yalnızca exact "RMHCM_" + &lt;db&gt; program_name ile eşleşir; prefix kullanılmaz.
        /// TargetPosAdmin, TargetPosService, backend host'ları bu kontrolden etkilenmez.
        /// Belirsiz durumlarda (yetki yok, SQL hatası) true döner — ikinci girişi BLOKLAMAZ.
        /// </summary>
        private static bool EnsureSingleDbInstance(IConnectionStringFactory csf)
        {
            try
            {
                using (var conn = new SqlConnection(csf.GetConnectionString()))
                {
                    conn.Open();

                    using (var cmd = conn.CreateCommand())
                    {
                        string dbName = conn.Database;
                        string machine = Environment.MachineName;

                        // The query returns a row only for another session (spid other than this
                        // one) from the same host name whose program_name is exactly "RMHCM_" plus
                        // the database, e.g. "RMHCM_Store1" for database Store1.
                        cmd.CommandText = @"SELECT TOP (1) 1
                                          FROM master.dbo.sysprocesses WITH (NOLOCK)
                                          WHERE hostname = @h
                                          AND spid <> @@SPID
                                          AND program_name = @exact";

                        cmd.Parameters.AddWithValue("@h", machine);
                        cmd.Parameters.AddWithValue("@exact", "RMHCM_" + dbName);

                        // ExecuteScalar gives null when no row matches, so true means no other
                        // instance was found.
                        return cmd.ExecuteScalar() == null;
                    }
                }
            }
            catch
            {
                // Yetki, bağlantı veya SQL hatası → güvenli yol: ikinci girişi BLOKLAMA
            }

            // Reached only when opening or querying threw, so an unclear result never blocks
            // startup.
            return true;
        }
    }
}
