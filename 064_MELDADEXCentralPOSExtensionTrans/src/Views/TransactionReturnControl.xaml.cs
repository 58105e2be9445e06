/*
 * A transaction return control. It builds a TransactionReturnViewModel for the transaction passed
 * at construction, binds it, and runs its Process when the button is clicked. On key-up it asks
 * WPF to re-evaluate command availability.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    /// <summary>
    /// Interaction logic for TransactionReturnControl.xaml
    /// </summary>
    public partial class TransactionReturnControl : BaseRHControl
    {
        private readonly ITransaction _transaction;
        private TransactionReturnViewModel _dc;

        public TransactionReturnControl(ITransaction transaction)
        {
            // Assigned before Init runs, because Init passes _transaction to the view model.
            _transaction = transaction;
            InitializeComponent();
            Init();
        }

        void Init()
        {
            if (DataContext == null)
                DataContext = _dc = new TransactionReturnViewModel(_transaction);
        }

        void Button_Click(object sender, RoutedEventArgs e)
        {
            _dc.Process();
        }

        void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            // InvalidateRequerySuggested raises RequerySuggested, which makes command-bound
            // controls check CanExecute again after each key release.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
