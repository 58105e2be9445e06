/*
 * Lets the cashier pick a sales rep from a lookup and applies the choice to the whole transaction,
 * to the single selected item, or to all selected items. OnInit reads IsApplyToTransaction from
 * the init arguments, and loads reps only when the transaction's lookup collection is null or
 * empty. Search and clear-search re-run the load through GetSalesReps. GetSalesReps queries by
 * SearchCriteria on a worker thread, then moves the criteria into Filter and empties the box.
 * Cancel clears a non-blank search on the first press and closes the dialog only when the box is
 * already blank.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
      public class SelectSalesRepViewModel : RHLookupDialogViewModelBase
      {
            // Private Fields
            private bool _isApplyToTransaction;
            private ISalesRep _selectedLookupSalesRep;

            /// <summary>
            /// Initializes a new instance of the <see cref="SelectSalesRepViewModel"/> class.
            /// </summary>
            public SelectSalesRepViewModel()
            {

            }

            /// <summary>
            /// The dialog closes with true first. The chosen rep is then applied according to the
            /// mode set in OnInit.
            /// </summary>
            protected override void OnExecuteOkCommand(Object parameter)
            {
                  this.Close(true);

                  // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                  if (TransactionViewModel.IsDashboardVisible) { TransactionViewModel.IsDashboardVisible = false; }

                  // Invoke apply to transaction
                  if (this.IsApplyToTransaction)
                  {
                        this.Transaction.SalesRep_ApplyToTransaction(SelectedSalesRep);
                  }
                  else
                  {
                        // The single-item call uses Transaction.SelectedItem. The multi-item call
                        // gets a List copy of SelectedItems taken at this moment.
                        if (this.Transaction.IsMultipleSelectedItems == false)
                        {
                              this.Transaction.SalesRep_ApplyToItem(this.SelectedSalesRep, this.Transaction.SelectedItem);
                        }
                        else
                        {
                              this.Transaction.SalesRep_ApplyToItems(this.SelectedSalesRep,this.Transaction.SelectedItems.ToList());
                        }
                  }
            }

            /// <summary>
            /// OK stays disabled until a rep is selected.
            /// </summary>
            protected override Boolean OnCanExecuteOkCommand(Object parameter) => !(this.SelectedSalesRep == null);

            protected override void OnExecuteCancelCommand(Object parameter)
            {
                  // A blank or whitespace search means the cashier wants out, so the dialog closes
                  // with false. Otherwise only the search text is cleared and the dialog stays
                  // open.
                  if (String.IsNullOrWhiteSpace(this.SearchCriteria))
                  {
                        this.Close(false);

                        // Check if dashboard is visible and close it, (if dashboard is visible) because btnOk is displayed in the view level.
                        if (TransactionViewModel.IsDashboardVisible) { TransactionViewModel.IsDashboardVisible = false; }
                  }
                  else
                  {
                        this.SearchCriteria = String.Empty;
                  }
            }

            protected override void OnExecuteClearSearchCommand()
            {
                  // The base handler runs before the reload, so any state it resets is in place
                  // when GetSalesReps reads SearchCriteria.
                  base.OnExecuteClearSearchCommand();

                  GetSalesReps();
            }

            protected override void OnExecuteSearchCommand()
            {
                  base.OnExecuteSearchCommand();

                  GetSalesReps();
            }

            // Properties
            public ISalesRep SelectedSalesRep
            {
                  get => _selectedLookupSalesRep;
                  // Raises a change notification on every assignment, even when the same rep is
                  // set again.
                  set { _selectedLookupSalesRep = value; NotifyPropertyChanged("SelectedSalesRep"); }
            }
            /// <summary>
            /// Becomes true after a search with non-blank criteria, because GetSalesReps copies
            /// SearchCriteria into Filter.
            /// </summary>
            public bool IsFilterActive => !string.IsNullOrWhiteSpace(this.Filter);

            public bool IsApplyToTransaction
            {
                  get => _isApplyToTransaction;
                  set => _isApplyToTransaction = value;
            }

            protected override void OnInit(InitRHDialogArgument argument)
            {
                 base.OnInit(argument);
                  InitSelectSalesRepControlArgs args = argument as InitSelectSalesRepControlArgs;
                  if (args != null)
                  {
                        this.IsApplyToTransaction = args.IsApplyToTransaction;
                  }

                  // An already filled collection on the transaction is reused, so reopening the
                  // dialog does not query again.
                  if (this.Transaction.SalesRepLookupCollection == null || this.Transaction.SalesRepLookupCollection.Any() == false)
                  {
                        GetSalesReps();
                  }
            }

            /// <summary>
            /// Being async void, it returns to its caller as soon as the query starts. IsBusy marks
            /// the time until the results are in.
            /// </summary>
            private async void GetSalesReps()
            {
                  base.IsBusy = true;

                  await Task.Run(() =>
                  {

                        this.Transaction.SalesRep_SearchByNumber(this.SearchCriteria);
                  });

                  // After the query, the criteria move to Filter, which drives IsFilterActive, and
                  // the search box is emptied for the next entry.
                  this.Filter = this.SearchCriteria;
                  this.SearchCriteria = "";

                  base.IsBusy = false;
            }
      }
}
