using MELDADEX.Central.Manager.WinUI.Licensing;
using Xunit;

namespace CentralManagerProgram.Tests
{
    /// <summary>
    /// The start's licence check (what LicenseStartup.Validate does for Main): with the LicenseSpring
    /// stand-in refusing, the check fails and asks for the licence dialog, so Main returns before
    /// the main window. The service factory is initialized on the stand-in's database first, as
    /// Main does.
    /// </summary>
    [Collection("Central database")]
    public sealed class LicenceStartTests
    {
        public LicenceStartTests(CentralDatabase central)
        {
        }

        [Fact]
        public void WithoutALicenceTheCheckFailsAfterAskingForTheLicenceDialog()
        {
            var dialogs = 0;
            var coordinator = new LicenseCoordinator(status => { }, () => dialogs++);
            coordinator.EnsureInitialized();

            Assert.False(coordinator.ValidateLicense());
            Assert.Equal(1, dialogs);
        }
    }
}
