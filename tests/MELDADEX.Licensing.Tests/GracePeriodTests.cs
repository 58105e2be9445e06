/*
 * Checks the licence manager's offline grace period across three managers that share one app code.
 * An online start seeds the grace period, and an offline start inside it runs in offline mode
 * until ticks use up a short period. A later offline start then finds the period expired and must
 * exit. The managers must run in this order because each reads the grace state the previous one
 * left.
 */
using System;
using System.Threading;
using Xunit;

namespace MELDADEX.Licensing.Tests
{
    public class GracePeriodTests
    {
        /// <summary>
        /// Fixed messages, so the test can compare the returned error text with "expired".
        /// </summary>
        private class Messages : ILicenseMessages
        {
            public string CannotStartOfflineGraceNotInitialized => "not initialized";
            public string CannotStartOfflineGraceExpired => "expired";
            public string CannotRestoreInternetAfterGrace => "restore internet";
            public string LicenseMessageTitle => "licence";
            public string ExceededMaxSimultaneousUser => "max users";
            public string FormatCannotRestoreInternetInGrace(TimeSpan remaining) => "remaining " + remaining;
        }

        private static GracePeriodManager NewManager(string appCode) =>
            new GracePeriodManager(new GraceConfiguration { AppCode = appCode, ProductCode = "test" }, new Messages(), null, null);

        [Fact]
        public void OfflineStartPassesInsideTheGracePeriodAndFailsPastIt()
        {
            // A unique app code keeps this test's grace state apart from any other run.
            string appCode = "test-" + Guid.NewGuid().ToString("N");
            using (var online = NewManager(appCode))
            {
                // The licence server answered and the local licence is valid: a grace period is seeded.
                Assert.False(online.HandleLicenseStartup(true, true).ShouldExitApplication);
            }
            using (var offline = NewManager(appCode))
            {
                // The first argument is false: the licence server is not reached, while the local
                // licence is valid.
                var inside = offline.HandleLicenseStartup(false, true);
                Assert.True(inside.IsOfflineMode);
                Assert.False(inside.ShouldExitApplication);

                // Offline heartbeats use up a short period until none is left.
                offline.StartGracePeriod(TimeSpan.FromMilliseconds(50));
                offline.ConsumeTickWhileOffline();
                // Sleeping well past the 50 ms period ensures the next tick finds nothing left.
                Thread.Sleep(200);
                Assert.False(offline.ConsumeTickWhileOffline());
                Assert.True(offline.IsExpired);
            }
            using (var past = NewManager(appCode))
            {
                var result = past.HandleLicenseStartup(false, true);
                Assert.False(result.IsOfflineMode);
                Assert.True(result.ShouldExitApplication);
                Assert.Equal("expired", result.ErrorMessage);
                // Clears the grace period kept for this app code once the checks are done.
                past.ClearGracePeriod(true);
            }
        }
    }
}
