/*
 * Tests two voucher dialog view models, each built directly and given its Init arguments, with Moq
 * mocks for the tender, the vouchers and the items. The verification tests change the view model
 * only through its properties, then check OkCommand.CanExecute and whether the search state was
 * cleared. The item-pick test runs SearchCommand and ClearSearchCommand over a fixed set of three
 * items.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Xunit;

namespace POSDialogs.Tests
{
    /// <summary>
    /// The voucher dialogs: verification of a voucher tender (VoucherEvent_InvokeVerificationDialogHandler)
    /// and the pick of a voucher item, whose search filters the items.
    /// </summary>
    public class VoucherTests : DialogTestBase
    {
        /// <summary>
        /// Only Number and Balance are set up; any other voucher member the view model reads
        /// returns Moq's default.
        /// </summary>
        private static IVoucher Voucher(string number, decimal balance)
        {
            var voucher = new Mock<IVoucher>();
            voucher.Setup(o => o.Number).Returns(number);
            voucher.Setup(o => o.Balance).Returns(balance);
            return voucher.Object;
        }

        /// <summary>
        /// The sign of the tender amount picks the mode, as the tests show: 10 gives a payment with
        /// IsRefundVoucher false, and -10 gives a refund.
        /// </summary>
        private VoucherVerificationViewModel Verify(decimal amount)
        {
            var tender = new Mock<ITenderEntry>();
            tender.SetupProperty(o => o.Amount, amount);
            var viewModel = new VoucherVerificationViewModel();
            viewModel.Init(new InitVoucherVerificationControlArgs { VoucherTenderEntry = tender.Object });
            return viewModel;
        }

        [Fact]
        public void APaymentNeedsAVoucherWithABalanceAndARefundMayGoToANewVoucher()
        {
            var payment = Verify(10m);
            Assert.False(payment.IsRefundVoucher);
            Assert.False(payment.OkCommand.CanExecute(null));
            // For a payment, a selected voucher with a zero balance still leaves OK disabled; a
            // balance of 5 enables it.
            payment.SelectedVoucher = Voucher("V-1", 0m);
            Assert.False(payment.OkCommand.CanExecute(null));
            payment.SelectedVoucher = Voucher("V-2", 5m);
            Assert.True(payment.OkCommand.CanExecute(null));

            var refund = Verify(-10m);
            Assert.True(refund.IsRefundVoucher);
            // A refund starts with nothing chosen to pay into, so OK stays off until a target is
            // picked, here a new voucher.
            Assert.False(refund.OkCommand.CanExecute(null));
            refund.IsRefund_CreateNew = true;
            Assert.True(refund.OkCommand.CanExecute(null));
        }

        [Fact]
        public void ANewVoucherNumberIsTheOneTheEngineChecksAndItClearsTheSearch()
        {
            // The engine mock maps the typed "v 17" to "V17", so the assertion below shows the
            // view model keeps the engine's value, not the typed one.
            Transaction.Setup(o => o.Voucher_CheckVoucherNumber("v 17")).Returns("V17");
            var viewModel = Verify(-10m);
            viewModel.SearchCriteria = "V-9";
            viewModel.VoucherCollection.Add(Voucher("V-9", 1m));
            viewModel.SelectedVoucher = viewModel.VoucherCollection[0];

            // Setting NewNumber runs the engine's check and also resets the search criteria, the
            // voucher list and the selection.
            viewModel.NewNumber = "v 17";

            Assert.Equal("V17", viewModel.NewNumber);
            Assert.Equal(string.Empty, viewModel.SearchCriteria);
            Assert.Empty(viewModel.VoucherCollection);
            Assert.Null(viewModel.SelectedVoucher);
        }

        [Fact]
        public void TheVoucherItemSearchMatchesDescriptionOrCodeWhateverTheCase()
        {
            // With "gift-5", GIFT-25 fails and GIFT-50 matches by code. "credit" meets CREDIT by
            // code and "Store credit" by description, but both belong to the same item, so Single
            // holds.
            var items = new ObservableCollection<IBaseItem>(new[] { ("GIFT-25", "Gift voucher 25"), ("GIFT-50", "Gift voucher 50"), ("CREDIT", "Store credit") }.Select(pair =>
            {
                var item = new Mock<IBaseItem>();
                item.Setup(o => o.ItemLookupCode).Returns(pair.Item1);
                item.Setup(o => o.Description).Returns(pair.Item2);
                return item.Object;
            }));
            var viewModel = new SelectVoucherItemViewModel();
            viewModel.Init(new InitSelectVoucherItemControlArgs { Vouchers = items });
            Assert.Equal(3, viewModel.VoucherItemCollection.Count);

            viewModel.SearchCriteria = "credit";
            viewModel.SearchCommand.Execute(null);
            Assert.Equal("CREDIT", viewModel.VoucherItemCollection.Single().ItemLookupCode);
            viewModel.SearchCriteria = "gift-5";
            viewModel.SearchCommand.Execute(null);
            Assert.Equal("GIFT-50", viewModel.VoucherItemCollection.Single().ItemLookupCode);

            // Clearing brings back all three items given to Init.
            viewModel.ClearSearchCommand.Execute(null);
            Assert.Equal(3, viewModel.VoucherItemCollection.Count);
        }
    }
}
