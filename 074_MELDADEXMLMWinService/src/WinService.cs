/*
 * Hosts a Windows service whose start creates and starts three job scheduler objects and whose
 * stop halts them, logging exceptions through Global.WriteLog rather than letting them escape. It
 * also holds three timer handlers that each run a once-a-day job and then set their own timer's
 * Interval to one hour (3600000 ms) to retry soon or one day (86400000 ms) to wait for the next
 * day. The once-a-day guards come from ConsumeAPI time log tables, where a count of zero for a
 * date means the job has not yet been recorded for that day. The month-end handler depends on
 * PerformTask, which returns false only when a call should be retried within the hour.
 */
using MELDADEX.ProdLicense.Rules;
using MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense;
using System;
using System.IO;
using System.Timers;
using System.Linq;
using System.Reflection;

namespace MELDADEX.MLMWinService
{
    internal class WinService : System.ServiceProcess.ServiceBase
    {
        #region Global Variables
        /// <summary>
        /// Each handler below changes only its own timer's Interval, so the retry and daily
        /// cadences are kept per timer.
        /// </summary>
        private System.Timers.Timer _timer, _timer1, _timerResetstoreCheck;
        private DateTime _scheduleTime;
        /// <summary>
        /// One shared instance supplies the random pre-call delay in both the Tuesday and month-end
        /// handlers.
        /// </summary>
        private Random r = new Random();
        private bool IsPerform = false, IsPerformAutoRelicense = false;
        /// <summary>
        /// The scheduler fields are assigned in OnStart and stopped in OnStop in the same order.
        /// </summary>
        private JobScheduler scheduler;
        private JobSchedulerPaymentDetails SchedulerPaymentDetails;
        private JobSchedulerResetStore SchedulerResetStore;
        /// <summary>
        /// Resolves to the machine-wide CommonApplicationData folder, then SelneRia, then the entry
        /// assembly's name.
        /// </summary>
        string folderPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", Assembly.GetEntryAssembly().GetName().Name);
        #endregion

        /// <summary>
        /// ServiceBase.Run blocks while the service control manager dispatches start and stop
        /// requests to this instance.
        /// </summary>
        static void Main()
        {
            System.ServiceProcess.ServiceBase.Run(new WinService());
        }

        /// <summary>
        /// Sets the service name and creates _timer without an interval or Elapsed handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "MLMWinService";

            _timer = new System.Timers.Timer();
        }

        protected override void OnStart(string[] args)
        {
            // Schedulers start in sequence, so if one constructor or Start throws, the later ones
            // are never created; the catch logs it and OnStart returns normally, so the service
            // still reports as started.
            try
            {
                scheduler = new JobScheduler();
                scheduler.Start();

                SchedulerPaymentDetails = new JobSchedulerPaymentDetails();
                SchedulerPaymentDetails.Start();
                SchedulerResetStore = new JobSchedulerResetStore();
                SchedulerResetStore.Start();
            }
            catch (Exception ex)
            {
                Global.WriteLog(ex.Message);
                if (ex.InnerException != null)
                    Global.WriteLog(ex.InnerException.ToString());
            }
        }

        private void timerResetstoreCheck__Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                Global.WriteLog("In timerResetstoreCheck__Elapsed");
                // A non-empty return string is treated as having no connection.
                string ErrorMessage = ConsumeAPI.IsInternetConnected("");
                if (!String.IsNullOrEmpty(ErrorMessage))
                {
                    // Offline: check again in one hour instead of waiting a full day.
                    _timerResetstoreCheck.Interval = 3600000;
                }
                else
                {
                    // Both outcomes are only logged; a failed reset does not shorten the retry
                    // interval.
                    if (Global.CheckAndResetLicneseDB())
                        Global.WriteLog("In timerResetstoreCheck__Elapsed after reset db");
                    else
                        Global.WriteLog("In timerResetstoreCheck__Elapsed reset db failed");

                    // Once online, the next check is a day later whether or not the reset
                    // succeeded.
                    _timerResetstoreCheck.Interval = 86400000;
                }
            }
            catch (Exception ex)
            {
                Global.WriteLog(" WindowsService: On timerResetstoreCheck__Elapsed " + ex.Message + DateTime.Now.ToShortDateString()
                        + " " + DateTime.Now.ToShortTimeString() + "\n");
                if (ex.InnerException != null)
                    Global.WriteLog(ex.InnerException.ToString());

            }
        }

        private void _timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // On any other weekday the handler does nothing and leaves the interval unchanged.
                if (DateTime.Now.DayOfWeek == DayOfWeek.Tuesday)
                {
                    // The table is ensured first so the count query below has a table to read; a
                    // count of zero means no entry for today yet.
                    ConsumeAPI.CreateServiceLogdtlsTable();
                    int count = ConsumeAPI.SelectTimeLogdtls(DateTime.Now);
                    // The daily interval is set before the API work, so an exception later in the
                    // block still leaves the next tick a day away.
                    _timer1.Interval = 86400000;
                    if (count == 0)
                    {
                        // Next has an exclusive upper bound, so the delay is 30000 to 59999 ms,
                        // just under a minute at most.
                        int randommil = r.Next(30 * 1000, 60 * 1000);

                        // Sleep blocks the thread running this Elapsed handler for the whole
                        // delay.
                        System.Threading.Thread.Sleep(randommil);

                        EPResult result = ConsumeAPI.GetPaymentTerminalLicenseDetails();

                        if (result != null)
                        {
                            // Only status 1 is logged; every other status and a null result pass
                            // silently.
                            if (result.status == 1)
                            {
                                Global.WriteLog("Error:" + result.ErrorMessage);
                            }
                        }
                        // The day is recorded even when the call failed or returned null, so at
                        // most one attempt is made per Tuesday.
                        ConsumeAPI.InsertTimeLogdtls();
                        IsPerform = true;

                    }
                }

            }
            catch (Exception ex)
            {
                Global.WriteLog(" WindowsService: On timer1_Elapsed " + ex.Message + DateTime.Now.ToShortDateString()
                        + " " + DateTime.Now.ToShortTimeString() + "\n");
                if (ex.InnerException != null)
                    Global.WriteLog(ex.InnerException.ToString());

            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // For a month with 30 days this is day 30; for a February in a leap year it is the
                // 29th.
                var lastDayOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

                // Holds the last seven days counting back, index 0 being the last day, so for a
                // 30-day month the dates run from the 30th down to the 24th.
                DateTime[] weekendDays = Enumerable.Range(0, 7)
                 .Select(i => lastDayOfMonth.Date.AddDays(-i)).ToArray();
                DateTime firstDayDelta7 = lastDayOfMonth.Date.AddDays(-6);

                foreach (DateTime date in weekendDays)
                {
                    // At most one of the seven dates can equal today, so the body runs at most
                    // once per tick; on earlier days of the month the interval is left unchanged.
                    if (date == DateTime.Today.Date)
                    {
                        Global.WriteLog("Day Condition match : " + date);

                        ConsumeAPI.CreateServiceLogTable();
                        // The count is read before the connectivity check, so the table is created
                        // and queried even when offline.
                        int count = ConsumeAPI.SelectTimeLog(date);

                        string ErrorMessage = ConsumeAPI.IsInternetConnected("");
                        if (!String.IsNullOrEmpty(ErrorMessage))
                        {
                            _timer.Interval = 3600000;
                        }
                        else
                        {
                            // Daily is the default; if today is already logged (count not zero)
                            // nothing else runs.
                            _timer.Interval = 86400000;
                            if (count == 0)
                            {
                                int randommil = r.Next(30 * 1000, 60 * 1000);
                                Global.WriteLog("Before Delay:  Random Time : " + randommil + " Time: " + DateTime.Now.ToLocalTime());

                                System.Threading.Thread.Sleep(randommil);
                                Global.WriteLog("After Delay:  Random Time : " + randommil + " Time: " + DateTime.Now.ToLocalTime());


                                var IsResult = PerformTask();
                                Global.WriteLog("After PerformTask:  Random Time : " + randommil + " Time: " + DateTime.Now.ToLocalTime());

                                // Only a true result records today in the log, so after a false
                                // result the count stays zero and the job runs again in an hour.
                                if (IsResult)
                                {
                                    ConsumeAPI.InsertTimeLog();
                                    Global.WriteLog("After insert timeLog in table :  Random Time : " + randommil + " Time: " + DateTime.Now.ToLocalTime());
                                    _timer.Interval = 86400000;
                                }
                                else
                                {
                                    _timer.Interval = 3600000;
                                    Global.WriteLog("Perform Task failed. Random Time : " + randommil + " Time: " + DateTime.Now.ToLocalTime());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.WriteLog(" WindowsService: On timer_Elapsed " + ex.Message + DateTime.Now.ToShortDateString()
                        + " " + DateTime.Now.ToShortTimeString() + "\n");
                if (ex.InnerException != null)
                    Global.WriteLog(ex.InnerException.ToString());

            }
        }

        /// <summary>
        /// Returns true to mean the day's work is finished, even on null results and exceptions,
        /// and false only when GetEP or the auto relicense call reports status 2, which makes
        /// Timer_Elapsed retry in an hour.
        /// </summary>
        private bool PerformTask()
        {

            Global.WriteLog(" WindowsService: Service Started at " + DateTime.Now.ToShortDateString()
                    + " " + DateTime.Now.ToShortTimeString() + "\n");
            try
            {
                #region Get EP
                // This instance is replaced by the GetEP result two lines below.
                EPResult ep = new EPResult(); //EP-GetEnhancementPlaning
                Global.WriteLog("WindowsService: Calling Get EP - " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());

                ep = ConsumeAPI.GetEP();
                if (ep != null)
                {
                    // Status 1 ends the task as done and status 2 asks for a retry; any other
                    // status continues to the auto relicense call.
                    if (ep.status == 1)
                    {
                        Global.WriteLog(" WindowsService: Get enhancement planing - " + ep.ErrorMessage + DateTime.Now.ToShortDateString()
                        + " " + DateTime.Now.ToShortTimeString() + "\n");
                        return true;
                    }
                    else if (ep.status == 2)
                    {
                        Global.WriteLog(" WindowsService: Get enhancement planing - " + ep.ErrorMessage + DateTime.Now.ToShortDateString()
                      + " " + DateTime.Now.ToShortTimeString() + "\n");
                        return false;
                    }
                    else
                    {
                        // Non-error statuses log the message field, while statuses 1 and 2 log
                        // ErrorMessage.
                        Global.WriteLog(" WindowsService: Get enhancement planing - " + ep.message + DateTime.Now.ToShortDateString()
                      + " " + DateTime.Now.ToShortTimeString() + "\n");
                        //After Get EP, call auto Relicense API 

                        VerifyAvailablityResult ver = new VerifyAvailablityResult();
                        // Reached only when GetEP returned a result whose status was neither 1 nor
                        // 2.
                        ver = ConsumeAPI.VerifyAvailablityAndAutoReLicense();
                        if (ver != null)
                        {
                            // The same status mapping as GetEP: 1 finishes, 2 retries, anything
                            // else finishes.
                            if (ver.status == 1)
                            {
                                Global.WriteLog(" WindowsService: Auto renewal license - " + ver.ErrorMessage + DateTime.Now.ToShortDateString()
                                + " " + DateTime.Now.ToShortTimeString() + "\n");
                                return true;
                            }
                            else if (ver.status == 2)
                            {
                                Global.WriteLog(" WindowsService: Auto renewal license - " + ver.ErrorMessage + DateTime.Now.ToShortDateString()
                              + " " + DateTime.Now.ToShortTimeString() + "\n");
                                return false;
                            }
                            else
                            {
                                Global.WriteLog(" WindowsService: Auto renewal license - " + ver.message + DateTime.Now.ToShortDateString()
                              + " " + DateTime.Now.ToShortTimeString() + "\n");
                                return true;
                            }

                        }
                        else
                        {
                            Global.WriteLog(" WindowsService: Auto renewal license - result is null - " + DateTime.Now.ToShortDateString()
                                + " " + DateTime.Now.ToShortTimeString() + "\n");
                            // A null relicense result counts as done, so no hourly retry follows.
                            return true;
                        }
                    }
                }
                else
                {
                    Global.WriteLog(" WindowsService: Get enhancement planing - result is null - " + DateTime.Now.ToShortDateString()
                                     + " " + DateTime.Now.ToShortTimeString() + "\n");
                    return true;
                }
                #endregion

            }
            catch (Exception ex)
            {
                Global.WriteLog(" WindowsService: On start " + ex.Message + DateTime.Now.ToShortDateString()
                        + " " + DateTime.Now.ToShortTimeString() + "\n");
                if (ex.InnerException != null)
                    Global.WriteLog(ex.InnerException.ToString());
                // An exception is also treated as done, so Timer_Elapsed logs the day and waits a
                // full day rather than retrying hourly.
                return true;
            }
        }

        protected override void OnStop()
        {
            try
            {
                Global.WriteLog(" WindowsService: In Service Stop" + DateTime.Now.ToShortDateString()
                        + " " + DateTime.Now.ToShortTimeString() + "\n");

                // Stops the schedulers in the order OnStart started them; if one of these calls
                // throws, the rest and the final log line are skipped and the empty catch lets
                // OnStop return normally.
                scheduler.Stop();
                SchedulerPaymentDetails.Stop();
                SchedulerResetStore.Stop();

                Global.WriteLog(" WindowsService: Service Stopped at " + DateTime.Now.ToShortDateString()
                       + " " + DateTime.Now.ToShortTimeString() + "\n");
            }
            catch (Exception)
            {
            }
        }
    }
}
