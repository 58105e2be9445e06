/*
 * Runs the licensing service and its three Quartz jobs in-process with no licence server
 * reachable. The service type is looked up by name, created through a constructor that may be
 * non-public, and started and stopped by reflection; the schedules it registers are read back from
 * the default Quartz scheduler and checked by computing fire times from their cron expressions.
 * Each job is executed once with a null context and judged by the log lines the fixture collects.
 * The ConsumeAPI calls are checked with and without seeded licence key and register rows, which
 * are deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MELDADEX.MLMWinService;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using Xunit;

namespace Licensing.Tests
{
    /// <summary>
    /// The MLM service (074) as the service controller runs it: OnStart registers its three
    /// schedules; each job, run once, finds no licence server here and takes its own path.
    /// </summary>
    [Collection("Licensing")]
    public class MLMServiceTests
    {
        /// <summary>
        /// Gives the tests the collected log lines and a way to run SQL against the licensing
        /// database.
        /// </summary>
        private readonly LicensingFixture fixture;

        public MLMServiceTests(LicensingFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartRegistersTheThreeSchedules()
        {
            var serviceType = typeof(JobScheduler).Assembly.GetType("MELDADEX.MLMWinService.WinService");
            // true lets Activator use a non-public parameterless constructor.
            var service = Activator.CreateInstance(serviceType, true);
            // OnStart is invoked with an empty argument array, as a start with no parameters.
            serviceType.GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            ILookup<Type, string> schedules;
            try
            {
                // The test relies on the default factory returning the same scheduler that OnStart
                // started.
                var scheduler = new StdSchedulerFactory().GetScheduler().GetAwaiter().GetResult();
                Assert.True(scheduler.IsStarted);
                // Every trigger is read as a cron trigger and grouped by its job's type, so a job
                // with several triggers gives several expressions under one key.
                schedules = scheduler.GetTriggerKeys(GroupMatcher<TriggerKey>.AnyGroup()).GetAwaiter().GetResult()
                    .Select(key => (ICronTrigger)scheduler.GetTrigger(key).GetAwaiter().GetResult())
                    .ToLookup(trigger => scheduler.GetJobDetail(trigger.JobKey).GetAwaiter().GetResult().JobType, trigger => trigger.CronExpressionString);
            }
            finally
            {
                // Stopped in finally, so a failed assertion above still leaves no scheduler
                // running for other tests.
                serviceType.GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
            }
            // One key per job type.
            Assert.Equal(3, schedules.Count);

            // Month-end renewal: the last seven days of each month, whichever month the service
            // started in, at 10:00, 10:30, 17:00 and 17:30 (in 2024 February has 29 days, April 30).
            Assert.Equal(new[] { new DateTime(2024, 2, 23, 10, 0, 0), new DateTime(2024, 2, 23, 10, 30, 0), new DateTime(2024, 2, 23, 17, 0, 0), new DateTime(2024, 2, 23, 17, 30, 0), new DateTime(2024, 2, 24, 10, 0, 0) },
                FireTimes(schedules[typeof(ScheduledJob)], new DateTime(2024, 2, 1), 5));
            // From the 17:00 fire on the last day of a 30-day month, the next fires are 17:30 that
            // day and then 10:00 on the following month's seventh-from-last day.
            Assert.Equal(new[] { new DateTime(2024, 4, 30, 17, 30, 0), new DateTime(2024, 5, 25, 10, 0, 0) },
                FireTimes(schedules[typeof(ScheduledJob)], new DateTime(2024, 4, 30, 17, 0, 0), 2));

            // Terminal licence sync: Fridays at 10:00 and 17:00 (1 May 2024 is a Wednesday).
            Assert.Equal(new[] { new DateTime(2024, 5, 3, 10, 0, 0), new DateTime(2024, 5, 3, 17, 0, 0), new DateTime(2024, 5, 10, 10, 0, 0) },
                FireTimes(new[] { schedules[typeof(ScheduledJobPaymentDetails)].Single() }, new DateTime(2024, 5, 1, 12, 0, 0), 3));

            // Store-reset check: every day at 10:00, 10:30, 17:00 and 17:30.
            Assert.Equal(new[] { new DateTime(2024, 5, 1, 17, 0, 0), new DateTime(2024, 5, 1, 17, 30, 0), new DateTime(2024, 5, 2, 10, 0, 0) },
                FireTimes(new[] { schedules[typeof(ScheduledJobResetStore)].Single() }, new DateTime(2024, 5, 1, 10, 45, 0), 3));
        }

        /// <summary>
        /// The next times that any of the cron expressions fires.
        /// </summary>
        private static DateTime[] FireTimes(IEnumerable<string> crons, DateTime after, int count)
        {
            var expressions = crons.Select(cron => new CronExpression(cron)).ToList();
            var times = new DateTime[count];
            // The DateTime converts implicitly to a DateTimeOffset in local time.
            DateTimeOffset time = after;
            for (int i = 0; i < count; i++)
            {
                // The earliest next fire across all expressions wins; because each step starts
                // strictly after the last time found, a time shared by two expressions appears
                // once, and .Value throws if none fires again.
                time = expressions.Min(expression => expression.GetNextValidTimeAfter(time).Value);
                // Converted back to local time so it compares with the expected DateTime values.
                times[i] = time.LocalDateTime;
            }
            return times;
        }

        [Fact]
        public async Task MonthEndRenewalWithNoServerLogsTheFailedConnection()
        {
            // Drains earlier log lines, so only this job's lines are read below.
            fixture.TakeLog();
            // The job runs with a null context, which this test relies on it not needing.
            await new ScheduledJob().Execute(null);
            var log = fixture.TakeLog();
            Assert.Contains(log, line => line.Contains("In process Auto renewal job Day Condition match"));
            Assert.Contains(log, line => line.Contains("In process Auto renewal job Internet failure: Please check your connection"));
            // The failed connection stops the job before its EP call.
            Assert.DoesNotContain(log, line => line.Contains("Calling Get EP"));
        }

        [Fact]
        public async Task TerminalSyncWithNoServerDoesNothing()
        {
            fixture.TakeLog();
            await new ScheduledJobPaymentDetails().Execute(null);
            // Without a server this job writes no log line at all.
            Assert.Empty(fixture.TakeLog());
        }

        [Fact]
        public async Task StoreResetCheckWithNoServerLogsTheFailedConnection()
        {
            fixture.TakeLog();
            await new ScheduledJobResetStore().Execute(null);
            var log = fixture.TakeLog();
            Assert.Contains(log, line => line.Contains("In process Reset Store job Internet failure: Please check your connection"));
            Assert.DoesNotContain(log, line => line.Contains("reset db"));
        }

        [Fact]
        public void LicenceRequestsStopWithoutKeyOrServer()
        {
            try
            {
                // No licence key: the terminal sync stops before its request.
                var sync = ConsumeAPI.GetPaymentTerminalLicenseDetails();
                // Status 1 with the not-activated message when no key row exists.
                Assert.Equal(1, sync.status);
                Assert.Equal("The license is not activated.", sync.ErrorMessage);

                // With a key, the renewal's calls stop at the server connection (status 2: tried again).
                fixture.Execute("INSERT INTO RR_AppKey (ID, Code, Name) VALUES (30425, 'K-30425', 'Store Manager')");
                // The key row is now present, so the call goes as far as the connection.
                var ep = ConsumeAPI.GetEP();
                Assert.Equal(2, ep.status);
                Assert.StartsWith("Please check your connection", ep.ErrorMessage);
                // The renewal check also reports status 2 when the server cannot be reached.
                Assert.Equal(2, ConsumeAPI.VerifyAvailablityAndAutoReLicense().status);

                // The sync posts the registers: the request fails (status 1, its error).
                fixture.Execute("INSERT INTO Register (Number, Description) VALUES ('1', 'Front')");
                // With a register present the sync gets as far as its request.
                sync = ConsumeAPI.GetPaymentTerminalLicenseDetails();
                Assert.Equal(1, sync.status);
                // The error carries the failed name lookup, since no server name resolves here.
                Assert.Contains("NameResolutionFailure", sync.ErrorMessage);
            }
            finally
            {
                // Removes the seeded key and register rows even when an assertion failed, so later
                // tests start without them.
                fixture.Execute("DELETE FROM RR_AppKey; DELETE FROM Register");
            }
        }
    }
}
