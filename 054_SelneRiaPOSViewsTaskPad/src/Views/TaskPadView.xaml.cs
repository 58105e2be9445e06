/*
 * Code-behind for the task pad panel. It creates one TaskPadViewModel as its DataContext for its
 * whole lifetime and forwards Init to it. This lets the controller reuse the same view and reload
 * the pad for a newly logged-in cashier.
 */
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Views.TaskPad.ViewModels;
using System.Windows.Controls;
namespace SelneRia.POS.Views.TaskPad.Views
{
    /// <summary>
    /// Interaction logic for TaskPadView.xaml
    /// </summary>
    public partial class TaskPadView : UserControl
    {
        private readonly TaskPadViewModel viewModel;
        public TaskPadView()
        {
            InitializeComponent();
            viewModel = new TaskPadViewModel();
            DataContext = viewModel;
        }
        public void Init()
        {
            viewModel.Init();
        }
    }
}
