/*
 * Builds the tender dialogs' view models on DialogTestBase's mocked transaction and checks what
 * they compute: the calculator's total of counted notes and coins, and the change-due dialog's
 * change list, totals and closing. The constructor sets the thread culture to en-US, and the
 * dollar strings the asserts expect depend on it. Entry gives its mock a stored Amount that
 * ChangeAmount writes to, so any change the dialog makes to an entry can be seen afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Xunit;

namespace POSDialogs.Tests
{
    /// <summary>
    /// The money dialogs of a tender: the currency calculator's count of notes and coins, and the
    /// change-due dialog the dashboard shows when the sale is completed (TransactionFinishedViewModel).
    /// </summary>
    public class TenderTests : DialogTestBase
    {
        /// <summary>
        /// With en-US, amounts are formatted with a dollar sign and a decimal point, as in
        /// "$20.00".
        /// </summary>
        public TenderTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        /// <summary>
        /// A denomination mock with only a label and a value.
        /// </summary>
        private static ITenderDenominations Denomination(string description, decimal value)
        {
            var denomination = new Mock<ITenderDenominations>();
            denomination.Setup(o => o.Description).Returns(description);
            denomination.Setup(o => o.Value).Returns(value);
            return denomination.Object;
        }

        /// <summary>
        /// Amount is a stored property. AmountInCurrentCulture reads it at call time and
        /// ChangeAmount writes it, so a change made through one is seen through the others.
        /// </summary>
        private static Mock<ITenderEntry> Entry(decimal amount)
        {
            var entry = new Mock<ITenderEntry>();
            entry.SetupProperty(o => o.Amount, amount);
            entry.Setup(o => o.AmountInCurrentCulture).Returns(() => entry.Object.Amount);
            entry.Setup(o => o.Tender).Returns(new Mock<ITender>().Object);
            entry.Setup(o => o.ChangeAmount(It.IsAny<decimal>())).Callback<decimal>(value => entry.Object.Amount = value);
            return entry;
        }

        [Fact]
        public void TheCurrencyCalculatorAddsTheCountedDenominationsAndRefusesAZeroCount()
        {
            var viewModel = new CurrencyCalculatorViewModel();
            viewModel.Init(new InitCurrencyCalculatorControlArgs { TenderDenominations = new[] { Denomination("$20", 20m), Denomination("25c", 0.25m) }, Culture = CultureInfo.CurrentCulture });
            Assert.Equal(0m, viewModel.Total);
            // With every count at zero the total is 0, and OK cannot run.
            Assert.False(viewModel.OkCommand.CanExecute(null));

            viewModel.Currencies[0].Quantity = 2;
            viewModel.Currencies[1].Quantity = 3;

            // 2 × 20.00 + 3 × 0.25 = 40.75.
            Assert.Equal(40.75m, viewModel.Total);
            Assert.True(viewModel.OkCommand.CanExecute(null));
        }

        [Fact]
        public void TheChangeDueListsTheNegativeTendersAsChangeAndTotalsWhatWasTendered()
        {
            var cash = Entry(20m);
            var change = Entry(-2.54m);
            var changeCopy = Entry(-2.54m);
            // Clone returns a separate mock, so the dialog can make the copy's amount positive
            // while the transaction's own entry stays at −2.54.
            change.Setup(o => o.Clone()).Returns(changeCopy.Object);
            Transaction.Setup(o => o.TenderEntryCollection).Returns(new ObservableCollectionEx<ITenderEntry> { cash.Object, change.Object });
            Transaction.Setup(o => o.Transaction_TransactionType).Returns(TransactionType.Sales);
            // 17.46 to be tendered against 20.00 in cash leaves 2.54 in change.
            Transaction.Setup(o => o.Transaction_TotalWillBeTendered).Returns(17.46m);

            var viewModel = new TransactionFinishedViewModel();
            // Init is given no arguments and reads the transaction from the service provider.
            viewModel.Init(null);

            Assert.Equal(2.54m, viewModel.ChangeTenderCollection.Single().Amount);
            Assert.Equal(-2.54m, change.Object.Amount);
            Assert.True(viewModel.IsShowChangeDataGrid);
            Assert.True(viewModel.IsShowTenderPanel);
            // TotalTendered shows only the positive tender, 20.00, and does not subtract the
            // change.
            Assert.Equal("$20.00", viewModel.TotalTendered);
            Assert.Equal("$17.46", viewModel.Total);

            // A payout hands its amount back as one change tender, not as a list.
            Transaction.Setup(o => o.Transaction_TransactionType).Returns(TransactionType.PayOut);
            // Init again on the same view model reads the changed transaction type.
            viewModel.Init(null);
            Assert.False(viewModel.IsShowChangeDataGrid);
            Assert.True(viewModel.IsShowChangeTender);
        }

        [Fact]
        public void TheChangeScreenStaysWhileADrawerIsStillOpen()
        {
            var drawer = new Mock<IDeviceCashDrawer>();
            drawer.Setup(o => o.CashDrawer2IsOpened).Returns(true);
            // The drawer service is registered as a list of drawers, and in it only drawer 2
            // reports being open.
            ServiceProvider.Instance.RegisterService(typeof(IDeviceCashDrawer), new List<IDeviceCashDrawer> { drawer.Object });
            Transaction.Setup(o => o.TenderEntryCollection).Returns(new ObservableCollectionEx<ITenderEntry>());
            // Automatic closing is turned on, so only the drawer that is still open can keep the
            // screen up.
            Transaction.Setup(o => o.Configuration.ConfigurationOptions.POS_AutomaticallyCloseChangeScreen).Returns(true);
            var viewModel = new TransactionFinishedViewModel();
            bool closed = false;
            // RequestClose sets the flag, which has to stay false.
            viewModel.RequestClose += (sender, result) => closed = true;
            try
            {
                viewModel.Init(null);

                // Drawer 1 is shut while drawer 2 is still open: the screen stays.
                Transaction.Raise(o => o.CashDrawerEvent_Closed += null, 1);
                Assert.False(closed);
            }
            finally
            {
                // Removed in the finally block so that the drawer list does not carry over to
                // other tests through the shared service provider.
                ServiceProvider.Instance.UnRegisterService(typeof(IDeviceCashDrawer));
            }
        }
    }
}
