/*
 * Backs a batch lookup dialog: it loads batches from the transaction layer, keeps one selected,
 * and when closed with OK or Cancel opens the journal viewer for a batch number. OnInit starts
 * loading and then applies the requested batch number. Because loading is awaited on a worker
 * task, the loader applies that number again once results arrive. Searching reloads with the
 * current criteria, which the loader then clears.
 */
namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    using Core.Shared.BaseClasses;
	using SelneRia.POS.Core.Shared.Contracts.Arguments;
	using SelneRia.POS.Core.Shared.Contracts.Models;
	using System.Collections.ObjectModel;
	using System.Linq;

    public class SelectBatchViewModel : RHLookupDialogViewModelBase
    {
		private ObservableCollection<IBatch> _batchCollection;

		private IBatch batch;
		private int batchNumber;

		public SelectBatchViewModel()
		{
		}

		public ObservableCollection<IBatch> BatchCollection
		{
			get { return _batchCollection; }
			set
			{
				if (_batchCollection != value)
				{
					_batchCollection = value;

					if (_batchCollection != null)
					{
						// A non-empty collection selects its first batch; a null or empty one
						// keeps the previous selection.
						if (_batchCollection.Any())
						{
							this.SelectedBatch = _batchCollection.FirstOrDefault();
						}
					}

					this.NotifyPropertyChanged("BatchCollection");
				}

			}
		}

		public IBatch SelectedBatch
		{
			get { return this.batch; }
			set
			{
				if (this.batch != value)
				{
					this.batch = value;
					NotifyPropertyChanged("SelectedBatch");
				}
			}
		}

		public int BatchNumber
		{
			get { return this.batchNumber; }
			set
			{
				if (this.batchNumber != value)
				{
					this.batchNumber = value;
					// Zero means no batch was requested, and a number with no match in the list
					// leaves the selection as it is.
					if (this.batchNumber != 0)
					{
						if (this.BatchCollection != null)
						{
							var b = this.BatchCollection.FirstOrDefault(a => a.BatchNumber == this.batchNumber);
							if (b != null)
							{
								this.SelectedBatch = b;
							}
						}
					}

					NotifyPropertyChanged("BatchNumber");
				}
			}
		}

		protected override void OnInit(InitRHDialogArgument argument)
		{
			base.OnInit(argument);

			this.GetBatchs();

			var arg = argument as InitSelectBatchControlArgs;

			if (arg != null)
			{
				this.BatchNumber = arg.BatchNumber;
			}
		}

		protected override void OnExecuteOkCommand(object parameter)
		{
			if (this.SelectedBatch != null)
			{
				var ba = this.SelectedBatch.BatchNumber;

				this.Close(true);

				Transaction.OnTransactionEvent_InvokeJournalViewerDialog(0, ba);
			}
		}

		protected override bool OnCanExecuteOkCommand(object parameter)
		{
			// OK is enabled only while the search text is exactly empty, so a null criteria also
			// disables it.
			return this.SelectedBatch != null && this.SearchCriteria == string.Empty;
		}

		protected override void OnExecuteCancelCommand(object parameter)
		{
			// With search text present, Cancel clears it instead of closing; otherwise the viewer
			// gets the requested number, not the selected batch.
			if (string.IsNullOrWhiteSpace(this.SearchCriteria))
			{
				this.Close(false);

				Transaction.OnTransactionEvent_InvokeJournalViewerDialog(0, batchNumber);

				return;
			}

			this.SearchCriteria = string.Empty;
		}

		protected override void OnExecuteClearSearchCommand()
		{
			base.OnExecuteClearSearchCommand();
			GetBatchs();
		}

		protected override void OnExecuteSearchCommand()
		{
			Filter = SearchCriteria;
			GetBatchs();
		}

		private async void GetBatchs()
		{
			IsBusy = true;

			await System.Threading.Tasks.Task.Run(() => this.BatchCollection = Transaction.BatchRegister_GetCollectionBySearchCriteria(SearchCriteria));

			// The BatchNumber match is repeated here because OnInit may set the number before this
			// load finishes.
			if (this.batchNumber != 0 && this.BatchCollection != null)
			{
				var b = this.BatchCollection.FirstOrDefault(a => a.BatchNumber == this.batchNumber);
				if (b != null)
				{
					this.SelectedBatch = b;
				}
			}

			this.SearchCriteria = string.Empty;

			IsBusy = false;
		}
	}
}
