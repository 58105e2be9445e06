/*
 * Checks that, during a return, the weight module's poll clears a weight the scale had set on the
 * transaction. The constructor registers a transaction mock that stores its properties and a
 * configuration with a register in the static service provider, and sets the scale weight
 * environment variable. Dispose undoes all three, so other tests see none of it.
 */
using System;
using System.Windows.Threading;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.WAM.US;
using Xunit;

namespace POSViews.Tests
{
    public class WAMTests : IDisposable
    {
        private readonly Mock<ITransaction> transaction;

        /// <summary>
        /// The till hands the module its transaction and configuration through the service
        /// provider; the scale has goods on it.
        /// </summary>
        public WAMTests()
        {
            MonoWpf.Resolve();
            transaction = new Mock<ITransaction>();
            // SetupAllProperties makes the mock keep whatever is written to it, so the test can
            // read back what the poll changed.
            transaction.SetupAllProperties();
            var configuration = new Mock<IConfiguration>();
            configuration.SetupGet(c => c.Register).Returns(Mock.Of<IRegister>());
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), transaction.Object);
            ServiceProvider.Instance.RegisterService(typeof(IConfiguration), configuration.Object);
            Environment.SetEnvironmentVariable("POINTOFSERVICE_SCALE_WEIGHT", "1.25");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("POINTOFSERVICE_SCALE_WEIGHT", null);
            ServiceProvider.Instance.UnRegisterService(typeof(ITransaction));
            ServiceProvider.Instance.UnRegisterService(typeof(IConfiguration));
        }

        [Fact]
        public void DuringAReturnThePollZeroesTheWeightTheScaleSet()
        {
            var sale = transaction.Object;
            sale.Transaction_IsReturn = true;
            sale.Weight = 1.25;
            sale.IsWeightAutomatic = true;
            sale.WeightUnit = "kg";

            var wam = new WAMModel();
            wam.InitWAM();
            Assert.True(wam.IsEnable);

            // The poll runs on the dispatcher of the thread that started it, every 200 ms.
            var frame = new DispatcherFrame();
            var stop = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            stop.Tick += (sender, e) => { stop.Stop(); frame.Continue = false; };
            stop.Start();
            // PushFrame pumps this thread's dispatcher until the 500 ms timer ends the frame,
            // which is long enough for at least two 200 ms polls.
            Dispatcher.PushFrame(frame);

            // All three scale fields must be reset: weight 0.0, not automatic, and an empty unit.
            Assert.Equal(new object[] { 0.0, false, "" }, new object[] { sale.Weight, sale.IsWeightAutomatic, sale.WeightUnit });
        }
    }
}
