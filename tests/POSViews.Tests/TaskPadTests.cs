/*
 * These tests drive TaskPadViewModel against a mocked ITransaction that each test registers in the
 * shared ServiceProvider. They check that a command button runs each name it lists, and that
 * opening a sub-pad enables Back and Home. Each test's finally removes ITransaction and
 * ITransactionViewModel, so neither test sees the other's registrations.
 */
using System.Collections.ObjectModel;
using Moq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Models.TransactionView;
using SelneRia.POS.Views.TaskPad.ViewModels;
using Xunit;

namespace POSViews.Tests
{
    public class TaskPadTests
    {
        public TaskPadTests()
        {
            MonoWpf.Resolve();
        }

        /// <summary>
        /// The engine's view model runs on the engine's transaction (here a mock, registered as
        /// the till does); a task button names its commands by the view model's properties.
        /// </summary>
        [Fact]
        public void ATaskButtonRunsTheCommandsItNamesInTurn()
        {
            // DefaultValue.Mock makes unset members that return interfaces give mocks instead of
            // null, so the view models can read the transaction freely.
            var transaction = new Mock<ITransaction> { DefaultValue = DefaultValue.Mock };
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), transaction.Object);
            try
            {
                var viewModel = new TransactionViewModel();
                // Three semicolon-separated names, the middle one matching nothing; the test
                // expects the unknown name to be passed over and the third still run.
                var button = new TaskPadButtonModel
                {
                    Type = TaskPadButtonType.CommandAction,
                    Command = "Transaction_SetSalesModeCommand;NoSuchCommand;WAM_ShowWAMInformationCommand"
                };

                new TaskPadViewModel().CallTaskPadCommand.Execute(button);

                // Verify with no count passes if the call was made at least once.
                transaction.Verify(t => t.Transaction_EnterSalesMode());
                transaction.Verify(t => t.OnWAMEvent_InvokeWAMInformationDialog());
            }
            finally
            {
                ServiceProvider.Instance.UnRegisterService(typeof(ITransaction));
                ServiceProvider.Instance.UnRegisterService(typeof(ITransactionViewModel));
            }
        }

        /// <summary>
        /// A task button that opens a sub-pad keeps the pad it left, and the Back and Home buttons
        /// bound to the commands are told that they can now be pressed.
        /// </summary>
        [Fact]
        public void OpeningASubPadEnablesBackAndHome()
        {
            var transaction = new Mock<ITransaction> { DefaultValue = DefaultValue.Mock };
            // Command "7" on a TaskPad-type button is read as this pad id; the pad is given an
            // empty button list.
            transaction.Setup(t => t.TaskPad_GetById(7)).Returns(new Mock<ITaskPad>().Object);
            transaction.Setup(t => t.TaskPadButtons_GetByTaskPad(7)).Returns(new ObservableCollection<ITaskPadButton>());
            ServiceProvider.Instance.RegisterService(typeof(ITransaction), transaction.Object);
            try
            {
                // Created only for its side effect; it is not kept, and the finally removes
                // ITransactionViewModel.
                new TransactionViewModel();
                var viewModel = new TaskPadViewModel();
                // One counter for both commands, so 2 means both raised CanExecuteChanged.
                int raised = 0;
                viewModel.GoBackCommand.CanExecuteChanged += (sender, e) => raised++;
                viewModel.GoHomeCommand.CanExecuteChanged += (sender, e) => raised++;

                viewModel.CallTaskPadCommand.Execute(new TaskPadButtonModel { Type = TaskPadButtonType.TaskPad, Command = "7" });

                Assert.Equal(2, raised);
                Assert.True(viewModel.GoBackCommand.CanExecute(null));
                Assert.True(viewModel.GoHomeCommand.CanExecute(null));
            }
            finally
            {
                ServiceProvider.Instance.UnRegisterService(typeof(ITransaction));
                ServiceProvider.Instance.UnRegisterService(typeof(ITransactionViewModel));
            }
        }
    }
}
