using System;
using System.Linq;
using Quartz;
using Quartz.Impl;
using MELDADEX.ProdLicense.Rules;

namespace MELDADEX.MLMWinService
{
    public class JobScheduler
    {
        public void Start()
        {
            IScheduler scheduler = schedFact.GetScheduler().GetAwaiter().GetResult();
            scheduler.Start();

            // Last day of the current month. days becomes the final seven days, for example
            // "25-31" in a 31-day month or "22-28" in a 28-day February. It is computed once here,
            // and is only logged; the triggers below use "L" offsets, so each month uses its own last seven days.
            DateTime last = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
            DateTime[] lastWeekDays = new[] { 0, 1, 2, 3, 4, 5, 6 }.Select(i => last.Date.AddDays(-i)).ToArray();
            string days = (last.AddDays(-6).Day) + "-" + last.Day;

            //  Start new task every 30 minutes in the 10:00 and 17:00 hours during the last seven days of the month
            Global.WriteLog("In job start schedule. " + days + "Time: " + DateTime.Now.ToLocalTime());
            IJobDetail job1 = JobBuilder.Create<ScheduledJob>().Build();
            int hr = DateTime.Now.Hour;
            int min = DateTime.Now.Minute;
            // Quartz cron: second 0, every 30 minutes within hours 10 and 17, so 10:00, 10:30,
            // 17:00 and 17:30 on those days.
            ITrigger trigger1 = TriggerBuilder.Create().WithCronSchedule("0 0/30 10,17 L * ? *").Build();
            scheduler.ScheduleJob(job1, trigger1).GetAwaiter().GetResult();
            for (int i = 1; i <= 6; i++)
            {
                scheduler.ScheduleJob(TriggerBuilder.Create().ForJob(job1).WithCronSchedule("0 0/30 10,17 L-" + i + " * ? *").Build()).GetAwaiter().GetResult();
            }
        }

        public void Stop()
        {
            IScheduler scheduler = schedFact.GetScheduler().GetAwaiter().GetResult();
            scheduler.Shutdown();
        }


        private ISchedulerFactory schedFact = new StdSchedulerFactory();
    }


    public class JobSchedulerPaymentDetails
    {
        public void Start()
        {
            IScheduler scheduler = schedFact.GetScheduler().GetAwaiter().GetResult();
            scheduler.Start();

            //  Start new task at 10:00 and 17:00 on Friday
            Global.WriteLog("In job start details schedule.Time: "  + DateTime.Now.ToLocalTime());
            IJobDetail job1 = JobBuilder.Create<ScheduledJobPaymentDetails>().Build();
            // Fires at 10:00 and 17:00 on Fridays. "?" is required in day-of-month when
            // day-of-week is given.
            ITrigger trigger1 = TriggerBuilder.Create().WithCronSchedule("0 0 10,17 ? * FRI").Build();
            scheduler.ScheduleJob(job1, trigger1);
        }

        public void Stop()
        {
            IScheduler scheduler = schedFact.GetScheduler().GetAwaiter().GetResult();
            scheduler.Shutdown();
        }


        private ISchedulerFactory schedFact = new StdSchedulerFactory();
    }

    public class JobSchedulerResetStore
    {
        public void Start()
        {
            IScheduler scheduler = schedFact.GetScheduler().GetAwaiter().GetResult();
            scheduler.Start();

            //  Start new task every 30 minutes in the 10:00 and 17:00 hours every day
            IJobDetail job1 = JobBuilder.Create<ScheduledJobResetStore>().Build();
            // Four runs a day: 10:00, 10:30, 17:00 and 17:30.
            ITrigger trigger1 = TriggerBuilder.Create().WithCronSchedule("0 0/30 10,17 * * ? ").Build();
            scheduler.ScheduleJob(job1, trigger1);
        }

        public void Stop()
        {
            IScheduler scheduler = schedFact.GetScheduler().GetAwaiter().GetResult();
            scheduler.Shutdown();
        }


        private ISchedulerFactory schedFact = new StdSchedulerFactory();
    }
}
