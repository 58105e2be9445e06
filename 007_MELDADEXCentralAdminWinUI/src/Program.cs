/*
 * Starts the admin application. It hooks AppDomain unhandled exceptions to Dialog.HandleError and
 * turns on visual styles with GDI-based text rendering. It stores the thread's current culture in
 * FormHelper.MachinCultureInfo before Helper.InitializeResourceLanguage runs, then runs MainForm
 * until it closes. Any exception on this thread that escapes to Main during startup or the message
 * loop goes to the same dialog.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Admin.WinUI.Helpers;
using MELDADEX.Central.Admin.WinUI.Properties;
using MELDADEX.Central.Admin.WinUI.Views;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared;

namespace MELDADEX.Central.Admin.WinUI {
    internal static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main() {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            try {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                FormHelper.MachinCultureInfo = Thread.CurrentThread.CurrentCulture;

                Helper.InitializeResourceLanguage();

                Application.Run(new MainForm());
            } catch (Exception ex) {
                Dialog.HandleError(ex.ToString());
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            Dialog.HandleError(e.ExceptionObject.ToString());
        }
    }
}
