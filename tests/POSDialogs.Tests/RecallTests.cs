/*
 * Opens TransactionRecallViewModel with different recall kinds and watches which RecallSearchType
 * it passes to the mocked Transaction_GetRecallTransactions. For a return it also checks the
 * search watermark that each searched column selects.
 */
using System.Collections.ObjectModel;
using System.Threading;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Resources;
using SelneRia.POS.Views.Dialogs.ViewModels;
using Xunit;

namespace POSDialogs.Tests
{
    /// <summary>
    /// The recall dialog (TransactionEvent_InvokeRecallDialog / OrderEvent_InvokeRecallDialog): the
    /// kind of recall the engine or the dashboard asks for picks the list it searches.
    /// </summary>
    public class RecallTests : DialogTestBase
    {
        /// <summary>
        /// The callback records the search type and signals; Init may search after it returns, so
        /// the test waits up to five seconds, and a timeout fails the test.
        /// </summary>
        private RecallSearchType SearchedFor(InitTransactionRecallControlArgs args)
        {
            var searched = new ManualResetEventSlim();
            RecallSearchType type = default(RecallSearchType);
            // Matches only the args' TransactionType, so a search with any other type never
            // signals and the wait times out.
            Transaction.Setup(o => o.Transaction_GetRecallTransactions(It.IsAny<RecallSearchType>(), args.TransactionType, It.IsAny<string>()))
                .Callback<RecallSearchType, TransactionType, string>((searchType, transactionType, criteria) => { type = searchType; searched.Set(); })
                .Returns(new ObservableCollection<ITransactionLookupModel>());
            new TransactionRecallViewModel().Init(args);
            Assert.True(searched.Wait(5000));
            return type;
        }

        [Fact]
        public void AHoldRecallSearchesTheHeldSalesAndAnOrderRecallTheOrders()
        {
            // The engine's hold recall (TransactionViewModel: RecallType.HOLDS) and the dashboard's
            // order recall (Display_RecallOrder: RecallType.Order with the order's type).
            Assert.Equal(RecallSearchType.OnHold, SearchedFor(new InitTransactionRecallControlArgs { RecallType = RecallType.HOLDS }));
            // An order recall carries the order's transaction type, here WorkOrder, which the
            // setup matches.
            Assert.Equal(RecallSearchType.Order, SearchedFor(new InitTransactionRecallControlArgs { RecallType = RecallType.Order, TransactionType = TransactionType.WorkOrder }));
        }

        [Fact]
        public void AReturnSearchesPostedSalesWithTheWatermarkOfTheSearchedColumn()
        {
            var viewModel = new TransactionRecallViewModel();
            // A return searches posted transactions.
            Transaction.Setup(o => o.Transaction_GetRecallTransactions(RecallSearchType.Transaction, It.IsAny<TransactionType>(), It.IsAny<string>()))
                .Returns(new ObservableCollection<ITransactionLookupModel>());
            viewModel.Init(new InitTransactionRecallControlArgs { RecallType = RecallType.RETURN });

            // Each column picks its own watermark: Customer the name, Account # the number, Total
            // the transaction number.
            viewModel.SelectedColunm = "Customer";
            // Also fails if the resource text is empty.
            Assert.False(string.IsNullOrEmpty(viewModel.SearchWatermark));
            Assert.Equal(UXResources.Control_TransactionRecallControl_Watermark_Search_Customer_Name, viewModel.SearchWatermark);
            viewModel.SelectedColunm = "Account #";
            Assert.Equal(UXResources.Control_TransactionRecallControl_Watermark_Search_Customer_Number, viewModel.SearchWatermark);
            viewModel.SelectedColunm = "Total";
            Assert.Equal(UXResources.Control_TransactionRecallControl_Watermark_Search_Transaction_Number, viewModel.SearchWatermark);
        }
    }
}
