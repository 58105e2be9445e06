/*
 * Quartz jobs for background license work, where each Execute hands ProcessJob to a thread-pool
 * task. The renewal and payment-details jobs check connectivity first, then sleep a random 30 to
 * 60 seconds before calling ConsumeAPI; the reset-store job checks connectivity and then calls
 * Global.CheckAndResetLicneseDB. IsInternetConnected signals a working connection by returning
 * null or an empty string, and any other text is the failure reason that gets logged.
 */
using System;
using System.Threading.Tasks;
using Quartz;
using MELDADEX.ProdLicense.Rules;
using MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense;
using System.Threading;

namespace MELDADEX.MLMWinService
{
    public class ScheduledJob : IJob
    {
        public void ProcessJob(string strLog)
        {
            Global.WriteLog("In process Auto renewal job Day Condition match. Time: " + DateTime.Now.ToLocalTime());

            // Connectivity is checked once before the delay and is not rechecked after sleeping.
            string strInternetStatus = ConsumeAPI.IsInternetConnected("");
            if (string.IsNullOrEmpty(strInternetStatus))
            {
                // Random.Next excludes its upper bound, so the wait is 30000 to 59999
                // milliseconds, differing on each run.
                int intRandTime = r.Next(30000, 60000);
                // rambdam Delay of 30 secconds to 60 Seconds
                Global.WriteLog("Before Delay:  Random Time : " + intRandTime + " Time: " + DateTime.Now.ToLocalTime());
                // Thread.Sleep blocks the thread-pool thread started by Execute, so the job stays
                // running for the whole delay.
                System.Threading.Thread.Sleep(intRandTime);
                Global.WriteLog("After Delay:  Random Time : " + intRandTime + " Time: " + DateTime.Now.ToLocalTime());

                // PerformTask returns false only when a service call reports status 2; null
                // results, other statuses and exceptions all count as success here.
                bool boolReturn = PerformTask();

                Global.WriteLog("After PerformTask:  Random Time : " + intRandTime + " Time: " + DateTime.Now.ToLocalTime());


                if (boolReturn)
                {
                    Global.WriteLog("After perform task sucessfully:  Random Time : " + intRandTime + " Time: " + DateTime.Now.ToLocalTime());
                }
                else
                {
                    Global.WriteLog("Perform Task failed. Random Time : " + intRandTime + " Time: " + DateTime.Now.ToLocalTime());
                }
            }
            else
            {
                Global.WriteLog("In process Auto renewal job Internet failure: " + strInternetStatus + " " + DateTime.Now.ToLocalTime());
            }

        }

        
        public Task Execute(IJobExecutionContext context)
        {
            // Quartz awaits the returned task, so the job counts as running until ProcessJob,
            // sleep included, completes.
            return System.Threading.Tasks.Task.Run(() => ProcessJob("This job completed on " + DateTime.Now + "."));
        }

        private bool PerformTask()
        {


            Global.WriteLog(" WindowsService: " + "Service Started at " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
            try
            {
                EPResult epResult = new EPResult();
                Global.WriteLog("WindowsService: Calling Get EP - " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString());
                epResult = ConsumeAPI.GetEP();

                // A null plan result is logged and treated as success without attempting the
                // renewal call.
                if (epResult != null)
                {
                    // Statuses 1 and 2 stop here and log only ErrorMessage; any other status logs
                    // message and goes on to the availability check and re-licensing call.
                    if (epResult.status == 1)
                    {
                        Global.WriteLog(" WindowsService: Get enhancement planing - " + epResult.ErrorMessage + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                        return true;
                    }
                    else if (epResult.status == 2)
                    {
                        Global.WriteLog(" WindowsService: Get enhancement planing - " + epResult.ErrorMessage + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                        return false;
                    }
                    else
                    {
                        Global.WriteLog(" WindowsService: Get enhancement planing - " + epResult.message + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");

                        VerifyAvailablityResult res = new VerifyAvailablityResult();
                        // Reached only when the plan status is neither 1 nor 2; this result's
                        // statuses are read the same way, with 2 the only failure.
                        res = ConsumeAPI.VerifyAvailablityAndAutoReLicense();
                        if (res != null)
                        {
                            if (res.status == 1)
                            {
                                Global.WriteLog(" WindowsService: Auto renewal license - " + res.ErrorMessage + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                                return true;
                            }
                            else if (res.status == 2)
                            {
                                Global.WriteLog(" WindowsService: Auto renewal license - " + res.ErrorMessage + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                                return false;
                            }
                            else
                            {
                                Global.WriteLog(" WindowsService: Auto renewal license - " + res.message + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                                return true;
                            }

                            
                        }
                        else
                        {
                            Global.WriteLog(" WindowsService: Auto renewal license - result is null - " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                            return true;
                        }
                    }                    
                }
                else
                {
                    Global.WriteLog(" WindowsService: Get enhancement planing - result is null - " + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either call are logged, with the inner exception in full when
                // present, and reported as success, so the caller logs the run as successful.
                Global.WriteLog(" WindowsService: On start " + ex.Message + System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToShortTimeString() + "\n");
                if (ex.InnerException != null)
                    Global.WriteLog(ex.InnerException.ToString());

                return true;
            }
        }


        /// <summary>
        /// Per-instance generator used only for the delay.
        /// </summary>
        private Random r = new Random();

    }

    public class ScheduledJobPaymentDetails : IJob
    {
        public void ProcessJob(string strLog)
        {
            string strInternetStatus = ConsumeAPI.IsInternetConnected("");
            if (string.IsNullOrEmpty(strInternetStatus))
            {
                // Same 30000 to 59999 millisecond wait as the renewal job, but nothing is logged
                // before or after it.
                int intRandTime = r.Next(30000, 60000);

                // rambdam Delay of 30 secconds to 60 Seconds
                System.Threading.Thread.Sleep(intRandTime);

                // Only status 1 is logged, as an error; other statuses, a null result and the
                // no-connection case produce no log entry.
                EPResult epResult = ConsumeAPI.GetPaymentTerminalLicenseDetails();
                if (epResult != null)
                {
                    if (epResult.status == 1)
                    {
                        Global.WriteLog("Error:" + epResult.ErrorMessage);
                    }
                }

            }

        }
        public Task Execute(IJobExecutionContext context)
        {
            return System.Threading.Tasks.Task.Run(() => ProcessJob("This job completed on " + DateTime.Now + "."));
        }

        private Random r = new Random();
    }

    public class ScheduledJobResetStore : IJob
    {
        public void ProcessJob(string strLog)
        {
            Global.WriteLog("In process Reset Store job Day Condition matchTime: " + DateTime.Now.ToLocalTime());

            string strInternetStatus = ConsumeAPI.IsInternetConnected("");
            if (string.IsNullOrEmpty(strInternetStatus))
            {
                int intRandTime = r.Next(30000, 60000);
                // The reset runs without any delay, and its boolean result only chooses which line
                // is logged.
                if (Global.CheckAndResetLicneseDB())
                    Global.WriteLog("In timerResetstoreCheck__Elapsed after reset db");
                else
                    Global.WriteLog("In timerResetstoreCheck__Elapsed reset db failed");
            }
            else
            {
                Global.WriteLog("In process Reset Store job Internet failure: " + strInternetStatus + " " + DateTime.Now.ToLocalTime());
            }

        }
        public Task Execute(IJobExecutionContext context)
        {
            return System.Threading.Tasks.Task.Run(() => ProcessJob("This job completed on " + DateTime.Now + "."));
        }

        private Random r = new Random();
    }
}
