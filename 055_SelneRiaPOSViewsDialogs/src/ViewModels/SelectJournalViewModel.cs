/*
 * Lets the user find a journal and open it in the journal viewer. Journals load into
 * Transaction.Transaction_JournalCollection through GetJournals, which queries with the current
 * SearchCriteria and an optional date range and then clears SearchCriteria. Search copies the
 * typed text into Filter before loading, so the applied filter can still be shown after the box is
 * emptied; clear-search empties both and reloads. The lookup command gets a date range from a
 * separate dialog. Selecting closes with true and opens the viewer on that journal, while cancel
 * either discards text that was typed but not searched or closes and opens the viewer on the
 * current batch.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Utilities;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class SelectJournalViewModel : RHDialogViewModelBase
    {
        private string _filter = string.Empty;
        private string _searchCriteria = string.Empty;
        private bool _isCheckedFrom;
        private bool _isCheckedTo;
        private IJournal _selectedJournal;
        private RelayCommand clearSearchCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _selectJournalCommand;
        private ICommand lookupJournalCommand;


        public SelectJournalViewModel()
        {
            // Queries only when the shared collection is null or empty; otherwise the list already
            // on the transaction is reused.
            if (Transaction.Transaction_JournalCollection == null || Transaction.Transaction_JournalCollection.Count == 0)
            {
                GetJournals();
            }
        }

        public ICommand ClearSearchCommand
        {
            get
            {
                if (clearSearchCommand == null)
                {
                    clearSearchCommand = new RelayCommand(ExecuteClearSearch, CanExecuteClearSearch);
                }

                return clearSearchCommand;
            }
        }

        private void ExecuteClearSearch(object parameter)
        {
            SearchCriteria = string.Empty;
            Filter = string.Empty;

            GetJournals();
        }

        private bool CanExecuteClearSearch(object parameter)
        {
            return true;
        }

        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    _searchCommand = new RelayCommand(ExecuteSearchSearch, CanExecuteSearchSearch);
                }

                return _searchCommand;
            }
        }

        private void ExecuteSearchSearch(object parameter)
        {
            // Filter keeps the submitted text because GetJournals clears SearchCriteria. For
            // example, after typing "abc" and searching, Filter is "abc", the query uses "abc",
            // and SearchCriteria ends up empty.
            Filter = SearchCriteria;

            GetJournals();
        }

        private bool CanExecuteSearchSearch(object parameter)
        {
            // Search is enabled only when the search text is not blank.
            return !string.IsNullOrWhiteSpace(SearchCriteria);
        }

        public ICommand SelectJournalCommand
        {
            get
            {
                if (_selectJournalCommand == null)
                {
                    _selectJournalCommand = new RelayCommand(ExecuteSelectJournal, CanExecuteSelectJournal);
                }

                return _selectJournalCommand;
            }
        }

        private void ExecuteSelectJournal(object parameter)
        {
            int journalID = SelectedJournal.ID;

            Close(true);

            // Opens the viewer with the selected journal's ID and BatchNumber after the dialog is
            // closed with true.
            Transaction.OnTransactionEvent_InvokeJournalViewerDialog(journalID, SelectedJournal.BatchNumber);
        }

        private bool CanExecuteSelectJournal(object parameter)
        {
            // Text that is typed but not yet searched blocks selection until it is searched or
            // cleared, because each load empties SearchCriteria.
            return SelectedJournal != null && string.IsNullOrWhiteSpace(SearchCriteria);
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Cancel has two stages: with pending text it only clears that text and keeps the
            // dialog open; otherwise it closes with false and opens the viewer with journal ID 0
            // and the current batch number.
            if (string.IsNullOrWhiteSpace(SearchCriteria))
            {
                Close(false);

                Transaction.OnTransactionEvent_InvokeJournalViewerDialog(0, Transaction.BatchCurrent.BatchNumber);
            }
            else
            {
                SearchCriteria = string.Empty;
            }
        }

        /// <summary>
        /// Gets the LookupJournalCommand.
        /// </summary>
        public ICommand LookupJournalCommand
        {
            get
            {
                if (lookupJournalCommand == null)
                {
                    lookupJournalCommand = new DelegateCommand(ExecuteLookupJournalCommand);
                }

                return lookupJournalCommand;
            }
        }

        /// <summary>
        /// Executes the lookup journal command.
        /// </summary>
        private void ExecuteLookupJournalCommand()
        {
            // Uses the instance in ServiceProvider if one is registered and otherwise resolves one
            // from TypeContainer. When none was registered, the resolved instance is registered so
            // later lookups reuse it.
            ILookupJournalControl lookupJournalControl =
                ServiceProvider.IsRegistered(typeof(ILookupJournalControl))
                    ? (ILookupJournalControl)ServiceProvider.GetService(typeof(ILookupJournalControl))
                    : TypeContainer.Resolve<ILookupJournalControl>();
            if (ServiceProvider.IsRegistered(typeof(ILookupJournalControl)) == false)
            {
                ServiceProvider.RegisterService(typeof(ILookupJournalControl), lookupJournalControl);
            }

            if (lookupJournalControl == null)
            {
                return;
            }

            // Shows the lookup modally with a fresh argument, then reads its DialogResult. If that
            // is not an InitLookupJournalDialogArgument, nothing is reloaded.
            lookupJournalControl.Init(new InitLookupJournalDialogArgument());
            lookupJournalControl.ShowDialog();

            InitLookupJournalDialogArgument result = lookupJournalControl.DialogResult as InitLookupJournalDialogArgument;

            if (result == null)
            {
                return;
            }

            // Reloads for the chosen dates; any SearchCriteria still typed is applied as well.
            GetJournals(result.FromDate, result.ToDate);

        }

        public string SearchCriteria
        {
            get { return _searchCriteria; }
            set
            {
                _searchCriteria = value; 
                NotifyPropertyChanged("SearchCriteria");
            }
        }

        public string Filter
        {
            get { return _filter; }

            set
            {
                _filter = value;
                NotifyPropertyChanged("Filter");
                // IsFilterActive is derived from _filter, so it is announced here whenever Filter
                // changes.
                NotifyPropertyChanged("IsFilterActive");
            }
        }

        public bool IsFilterActive
        {
            get { return !string.IsNullOrWhiteSpace(_filter); }
        }

        public IJournal SelectedJournal
        {
            get { return _selectedJournal; }
            set
            {
                _selectedJournal = value;
                NotifyPropertyChanged("SelectedJournal");
            }
        }

        public bool IsCheckedFrom
        {
            get { return _isCheckedFrom; }
            set
            {
                // Setting either flag reloads with no date range; GetJournals does not read the
                // flag values themselves.
                _isCheckedFrom = value;
                NotifyPropertyChanged("IsCheckedFrom");
                GetJournals();
            }
        }

        public bool IsCheckedTo
        {
            get { return _isCheckedTo; }
            set
            {
                _isCheckedTo = value;
                NotifyPropertyChanged("IsCheckedTo");
                GetJournals();
            }
        }

        private void GetJournals()
        {
            GetJournals(null, null);
        }

        private void GetJournals(DateTime? fromDate, DateTime? toDate)
        {
            // IsBusy is raised around the query. A null SearchCriteria is passed as an empty
            // string, and clearing it afterwards re-enables selection of a journal.
            IsBusy = true;
            Transaction.Transaction_JournalCollection = Transaction.Journal_GetCollection("", SearchCriteria ?? "", fromDate, toDate);
            SearchCriteria = string.Empty;
            IsBusy = false;
        }
    }
}
