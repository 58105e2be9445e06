/*
 * Drives each device extension through the Till base class. The configuration mock enables and
 * names the device, Load brings the extension in, and events raised on the transaction mock play
 * the till's part. Results are read back from the device object, from the file the line display
 * writes, from the transaction mock's recorded calls, or from how long a read takes. Tests that
 * wait on timers or callbacks either pump the dispatcher or block on an event with a five-second
 * limit, so a failure cannot hang the run.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Microsoft.PointOfService;
using Moq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Extensions;
using Xunit;

namespace Receipts.Tests
{

    public class PoleDisplayTests : Till
    {
        [Fact]
        public void TheDisplayShowsTheItemAddedTheTotalTenderedAndChangeAndTheClosedRegister()
        {
            // The en-US culture makes amounts appear as "$3.50".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Configuration.Setup(c => c.Register.PoleDisplayEnabled).Returns(true);
            Configuration.Setup(c => c.Register.PoleDisplayName).Returns("LineDisplay");
            // DefaultValue.Mock makes the item's unset members return mocks instead of null.
            var item = new Mock<ITransactionItem> { DefaultValue = DefaultValue.Mock };
            item.Setup(i => i.Quantity).Returns(1);
            item.Setup(i => i.ExtendedPrice).Returns(3.5m);
            item.Setup(i => i.OriginalDescription).Returns("Green tea");
            Transaction.Setup(t => t.TransactionItemCollection).Returns(new ObservableCollectionEx<ITransactionItem> { item.Object });
            Transaction.Setup(t => t.Transaction_Total).Returns(3.5m);
            // A change of -1.5 is shown as "$1.50" on the second row once the tender completes.
            Transaction.Setup(t => t.Transaction_Change).Returns(-1.5m);
            Load<IDevice>("SelneRia.POS.Device.PoleDisplay");
            Transaction.Raise(t => t.TransactionEvent_InvokeStartApplication += null);

            Transaction.Raise(t => t.ItemEvent_Added += null, item.Object, EventArgs.Empty);
            Assert.Equal(new[] { "Green tea", "$3.50" }, Screen());

            Transaction.Raise(t => t.TenderEvent_Begin += null);
            Assert.Equal(new[] { SharedConstants.POLEDISPLAY_ACTION_TOTAL_MESAGE + " $3.50", "" }, Screen());

            Transaction.Raise(t => t.TenderEvent_Completed += null, Mock.Of<ITenderEntry>(), EventArgs.Empty);
            Assert.Equal(new[] { SharedConstants.POLEDISPLAY_ACTION_TENDERED_MESSAGE + " $3.50", SharedConstants.POLEDISPLAY_ACTION_CHANGE_MESSAGE + " $1.50" }, Screen());

            Transaction.Raise(t => t.TransactionEvent_InvokeShutdownApplication += null);
            Assert.Equal(new[] { SharedConstants.POLEDISPLAY_ACTION_REGISTERCLOSED_MESSAGE, "" }, Screen());
        }

        [Fact]
        public void TheNextSalesTotalShowsInTheTillsCurrencyAfterAForeignTender()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Configuration.Setup(c => c.Register.PoleDisplayEnabled).Returns(true);
            Configuration.Setup(c => c.Register.PoleDisplayName).Returns("LineDisplay");
            Transaction.Setup(t => t.Transaction_Total).Returns(3.5m);
            // A foreign tender with an exchange rate of 0.9 and the fr-FR culture becomes the
            // active tender before the next sale.
            var euro = Mock.Of<ITenderEntry>(e => e.Tender.IsForeign == true && e.Tender.Currency.ExchangeRate == 0.9 && e.Tender.TenderCulture == new CultureInfo("fr-FR"));
            Load<IDevice>("SelneRia.POS.Device.PoleDisplay");
            Transaction.Raise(t => t.TransactionEvent_InvokeStartApplication += null);
            Transaction.Raise(t => t.TenderEvent_ActiveTenderChanged += null, euro);

            // After a new sale begins, the total is again $3.50 in en-US form, neither scaled by
            // 0.9 nor formatted as fr-FR.
            Transaction.Raise(t => t.TransactionEvent_Begin += null);
            Transaction.Raise(t => t.TenderEvent_Begin += null);

            Assert.Equal(new[] { SharedConstants.POLEDISPLAY_ACTION_TOTAL_MESAGE + " $3.50", "" }, Screen());
        }

        /// <summary>
        /// The two rows of the display, with the runs of spaces that align their parts made one.
        /// </summary>
        private static string[] Screen()
        {
            // Each row is split on spaces with empty parts dropped and rejoined by one space, so a
            // row "A   $1" compares as "A $1".
            return Array.ConvertAll(File.ReadAllLines(DeviceFile("LineDisplay")), row => string.Join(" ", row.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
        }
    }

    public class CashDrawerTests : Till
    {
        public CashDrawerTests()
        {
            Configuration.Setup(c => c.Register.CashDrawer1Enabled).Returns(true);
            Configuration.Setup(c => c.Register.CashDrawer1Name).Returns("CashDrawer");
        }

        [Fact]
        public void ACompletedTenderOpensTheDrawerWhichIsReportedClosedAfterItsWait()
        {
            Configuration.Setup(c => c.Register.CashDrawer1WaitForClose).Returns(true);
            // The drawer waits for close with an OpenTimeout of 1, and the test expects the closed
            // report within five seconds.
            Configuration.Setup(c => c.Register.CashDrawer1OpenTimeout).Returns(1);
            // This tender pops the drawer because its tender type does not suppress it.
            var cash = Mock.Of<ITenderEntry>(e => e.Amount == 10m && e.Tender.DoNotPopCashDrawer == false);
            Transaction.Setup(t => t.TenderEntryCollection).Returns(new ObservableCollectionEx<ITenderEntry> { cash });
            var drawer = Load<IDeviceCashDrawer>("MELDADEX.POS.Devices.CashDrawer");
            Transaction.Raise(t => t.TransactionEvent_InvokeStartApplication += null);
            Assert.False(drawer.CashDrawer1IsOpened);

            Transaction.Raise(t => t.TenderEvent_Completed += null, cash, EventArgs.Empty);
            Assert.True(drawer.CashDrawer1IsOpened);

            var frame = new DispatcherFrame();
            // The callback ends the frame as soon as the closed report arrives. Otherwise the
            // timer ends it after 5000 ms, and Verify then fails instead of the test hanging.
            Transaction.Setup(t => t.OnCashDrawerEventClosed(1)).Callback(() => frame.Continue = false);
            new Timer(_ => frame.Continue = false, null, 5000, Timeout.Infinite);
            Dispatcher.PushFrame(frame);
            Transaction.Verify(t => t.OnCashDrawerEventClosed(1), Times.Once);
        }

        [Fact]
        public void ARequestOpensTheDrawer()
        {
            // Here no tender is set up, so the open request alone must open the drawer.
            var drawer = Load<IDeviceCashDrawer>("MELDADEX.POS.Devices.CashDrawer");
            Transaction.Raise(t => t.TransactionEvent_InvokeStartApplication += null);

            Transaction.Raise(t => t.DeviceEvent_OpenCashDrawer += null);

            Assert.True(drawer.CashDrawer1IsOpened);
        }
    }

    public class WeightScaleTests : Till
    {
        public WeightScaleTests()
        {
            Configuration.Setup(c => c.Register.ScaleEnabled).Returns(true);
            Configuration.Setup(c => c.Register.ScaleName).Returns("Scale");
            // The extension gets a mock active view from the transaction rather than null.
            Transaction.Setup(t => t.ActiveView).Returns(Mock.Of<ITransactionView>());
        }

        /// <summary>
        /// The read waits the scale's timeout and keeps no weight; the cashier's warning that ends
        /// this path (then the weight -1) is a WPF message box, which does not run here.
        /// </summary>
        [Fact]
        public void AReadOfTheEmptyScaleTimesOutAndKeepsNoWeight()
        {
            Load<IDevice>("SelneRia.POS.Device.WeightScale");
            Transaction.Raise(t => t.TransactionEvent_AppLaunched += null);
            var watch = Stopwatch.StartNew();

            // The exception from the warning box is absorbed so that the timing and weight checks
            // still run.
            Record.Exception(() => Transaction.Raise(t => t.TransactionEvent_ReadWeightScale += null, 1.5));

            // The read must last at least one second and end within five.
            Assert.InRange(watch.ElapsedMilliseconds, 1000, 5000);
            Transaction.VerifySet(t => t.Weight = It.IsAny<double>(), Times.Never);
        }

        [Fact]
        public void InAsyncModeTheEmptyScaleReadsZeroAndClearsTheWeight()
        {
            Transaction.Setup(t => t.IsAsyncWeightScale).Returns(true);
            var read = new ManualResetEventSlim();
            // The event is set only when Weight is written as exactly 0.0.
            Transaction.SetupSet(t => t.Weight = 0.0).Callback((double _) => read.Set());
            Load<IDevice>("SelneRia.POS.Device.WeightScale");

            Transaction.Raise(t => t.TransactionEvent_AppLaunched += null);

            // Only the launch event is raised, so in async mode the zero read happens on its own,
            // and it must arrive within five seconds.
            Assert.True(read.Wait(5000));
            Transaction.VerifySet(t => t.IsWeightAutomatic = false);
        }
    }

    public class ScannerTests : Till
    {
        [Fact]
        public void TheConfiguredScannerIsClaimedAndItsLabelIsLookedUp()
        {
            Configuration.Setup(c => c.Register.ScannerEnabled).Returns(true);
            Configuration.Setup(c => c.Register.ScannerName).Returns("Scanner");
            Transaction.Setup(t => t.ActiveView).Returns(Mock.Of<ITransactionView>());
            var scanner = Load<IDevice>("SelneRia.POS.Device.Scanner");

            Transaction.Raise(t => t.TransactionEvent_AppLaunched += null);
            // A UPC-A scan of "012345678905" must reach the transaction's item-or-customer lookup
            // unchanged.
            Scanner.Scan("012345678905", BarCodeSymbology.Upca);

            Assert.Equal("Scanner", scanner.DeviceName);
            Transaction.Verify(t => t.Transaction_LookupItemOrCustomer("012345678905"));
        }
    }
}
