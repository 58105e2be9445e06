/*
 * Publishes the running program's version, the configured server and database as
 * "server\database", and the current local date and time as bindable strings. Constructing the
 * model starts a background thread that calls Refresh once a second for the life of the process,
 * so all three change notices are raised on that thread rather than the UI thread.
 */
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Reflection;
using System.Threading;

namespace SelneRia.POS.Core.Model
{
    public class AppVersionModel : System.ComponentModel.INotifyPropertyChanged
    {
        private Thread AppVersionThread;
        private string _version;
        private string _database;
        private string _myDateTime;

        public AppVersionModel()
        {
            SetAppVersionThread();
        }
        void Refresh()
        {
            // Any failure, such as a null entry assembly, is swallowed so the loop keeps running,
            // and the properties keep their last values.
            try
            {
                this.Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
                this.Database = RHSettingsBase.ServerName + "\\" + RHSettingsBase.DatabaseName;
                this.MyDateTime = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString();
            }
            catch
            {
            }
        }
        private void SetAppVersionThread()
        {
            // Starts a thread only if none exists or the previous one has ended, so repeated calls
            // do not stack threads.
            if (this.AppVersionThread == null || !this.AppVersionThread.IsAlive)
            {
                this.AppVersionThread = new Thread(new ThreadStart(this.AppVersionStartStart));
                // A background thread does not keep the process alive once the application exits.
                this.AppVersionThread.IsBackground = true;
                this.AppVersionThread.Start();
            }
        }
        private void AppVersionStartStart()
        {
            try
            {
                while (true)
                {
                    Refresh();
                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
                // Reached only if something outside Refresh throws, such as an interrupted Sleep;
                // the loop then ends and the values stop updating.
                Logger.WriteException(ex);
            }
        }
        /// <summary>
        /// These setters do not compare values, so each property raises PropertyChanged on every
        /// one-second refresh, even when its text is unchanged.
        /// </summary>
        public string Version { get { return _version; } set { _version = value; this.NotifyPropertyChanged("Version"); } }
        public string Database { get { return _database; } set { _database = value; this.NotifyPropertyChanged("Database"); } }
        public string MyDateTime { get { return _myDateTime; } set { _myDateTime = value; this.NotifyPropertyChanged("MyDateTime"); } }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
