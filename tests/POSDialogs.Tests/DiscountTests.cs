/*
 * Opens DiscountViewModel with InitDiscountControlArgs, sets an amount or a percent and asks
 * OkCommand.CanExecute whether OK is allowed. The Transaction mock from DialogTestBase supplies
 * the selected line and the sale total, and the tests change those to show that the cap is read
 * from the transaction while the dialog is open.
 */
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Xunit;

namespace POSDialogs.Tests
{
    /// <summary>
    /// The discount dialog's entry limits (DiscountViewModel's OK): an amount off one item is
    /// capped by the selected line's effective price, an amount off all items by the sale's total.
    /// </summary>
    public class DiscountTests : DialogTestBase
    {
        /// <summary>
        /// Init runs before any amount is set, as it does when the dialog opens.
        /// </summary>
        private DiscountViewModel Open(InitDiscountControlArgs args)
        {
            var viewModel = new DiscountViewModel();
            viewModel.Init(args);
            return viewModel;
        }

        [Fact]
        public void AnItemAmountDiscountIsCappedByTheSelectedLinesPrice()
        {
            var line = new Mock<ITransactionItem>();
            line.Setup(o => o.EffectivePrice).Returns(12.50m);
            Transaction.Setup(o => o.SelectedItem).Returns(line.Object);
            // As the dashboard opens it for DiscountEvent_InvokeDiscountItemDialog(AmountOffUnitPrice, line).
            var viewModel = Open(new InitDiscountControlArgs { IsPercent = false, MaximumAmount = 12.50m, DiscountCurrentItem = DiscountItemMethod.AmountOffUnitPrice, SelectedTransactionItem = line.Object });

            // An amount equal to the line's effective price is allowed; one cent more is refused.
            viewModel.AmountDiscount = 12.50m;
            Assert.True(viewModel.OkCommand.CanExecute(null));
            viewModel.AmountDiscount = 12.51m;
            Assert.False(viewModel.OkCommand.CanExecute(null));

            // With no line selected, even 0.01 is refused: the cap comes from
            // Transaction.SelectedItem at check time, not from the line passed in the args.
            Transaction.Setup(o => o.SelectedItem).Returns((ITransactionItem)null);
            viewModel.AmountDiscount = 0.01m;
            Assert.False(viewModel.OkCommand.CanExecute(null));
        }

        [Fact]
        public void AnAllItemsAmountDiscountIsCappedByTheTotalAndAPercentIsCheckedOnlyOnOk()
        {
            // The sale's total, which caps an amount off all items.
            Transaction.Setup(o => o.Transaction_Total).Returns(50m);
            var viewModel = Open(new InitDiscountControlArgs { IsPercent = false, MaximumAmount = 50m, DiscountAllItems = DiscountAllItemsMethod.AmountOffTransaction });
            Assert.False(viewModel.IsPercent);

            viewModel.AmountDiscount = 50m;
            Assert.True(viewModel.OkCommand.CanExecute(null));
            viewModel.AmountDiscount = 50.01m;
            Assert.False(viewModel.OkCommand.CanExecute(null));

            // OK is allowed again, though AmountDiscount is still 50.01, once a percent is set.
            viewModel.PercentDiscount = 1.5m;
            Assert.True(viewModel.OkCommand.CanExecute(null));
        }
    }
}
