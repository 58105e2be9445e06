using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Model;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.BaseDialogs;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Views.Dialogs.Windows.Tender;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
	/// <summary>
	/// Tender dialog view model. Its totals are computed on read from the shared transaction and
	/// written back to it, so reading a property can change transaction state.
	/// </summary>
	public class TenderViewModel_Old : RHDialogViewModelBase
	{
		/// <summary>
		/// The total ammount
		/// </summary>
		private decimal _totalAmmount;

		/// <summary>
		/// The tender column amount header
		/// </summary>
		private string _tenderColumnAmountHeader;

		/// <summary>
		/// The cash drawer service
		/// </summary>
		private IDeviceCashDrawer cashDrawerService;

		/// <summary>
		/// Is cash drawer open
		/// </summary>
		private bool _isCashDrawerOpen;

		/// <summary>
		/// Is on ok command
		/// </summary>
		private bool IsOkProcessing;

		/// <summary>
		/// The exact amount o k command
		/// </summary>
		private RelayCommand _exactAmountOKCommand;

		/// <summary>
		/// The duplicate item command.
		/// </summary>
		private RelayCommand _duplicateTenderCommand;

		/// <summary>
		/// The zero out command
		/// </summary>
		private RelayCommand _zeroOutCommand;

		/// <summary>
		/// The Calculator command
		/// </summary>
		private ICommand calculatorCommand;

		/// <summary>
		/// The currency calculator
		/// </summary>
		private CurrencyCalculatorControl currencyCalculator;

		/// <summary>
		/// The selected tender entry
		/// </summary>
		private ITenderEntry _selectedTenderEntry;

		/// <summary>
		/// The title name
		/// </summary>
		private string _titleName;

		/// <summary>
		/// Is tender
		/// </summary>
		private bool _isTender;

		/// <summary>
		/// Set once the zero-total event has fired, so it fires at most once per instance.
		/// </summary>
		private bool isInvokedTenderEvent_ZeroTotalOccurred;

		/// <summary>
		/// The has food stamp item
		/// </summary>
		private bool _hasFoodStampItem;

		/// <summary>
		/// The tender entry collection
		/// </summary>
		private ObservableCollectionEx<ITenderEntry> _tenderEntryCollection;

		/// <summary>
		/// The food stamps amount
		/// </summary>
		private decimal _foodStampsAmount;

		/// <summary>
		/// Is cash drawer close
		/// </summary>
		private bool _isCashDrawerClosed;

		/// <summary>
		/// The cash drawer services
		/// </summary>
		private IEnumerable<IDeviceCashDrawer> _cashdrawers;

		/// <summary>
		/// The is cashdrawer1 closed.
		/// </summary>
		private bool _isCashdrawer1Closed;

		/// <summary>
		/// The is cashdrawer2 closed.
		/// </summary>
		private bool _isCashdrawer2Closed;

		/// <summary>
		/// Gets or sets the current error.
		/// </summary>
		/// <value>
		/// The current error.
		/// </value>
		private string _errorStatus;

		/// <summary>
		/// One timer and elapsed-seconds counter per drawer. They are used only on count screens
		/// when the drawer waits for close with a timeout.
		/// </summary>
		private DispatcherTimer _cashdrawer1StartTimer;

		private int _cashDrawer1TimeoutInterval;

		private DispatcherTimer _cashdrawer2StartTimer;

		private int _cashDrawer2TimeoutInterval;

		/// <summary>
		/// The last exempt share written to food stamp items. Zero also makes a food stamp tender's
		/// total exclude food stamp item tax.
		/// </summary>
		private decimal _foodStampTaxExcemptPercent;

		/// <summary>
		/// Initializes a new instance of the <see cref="TenderViewModel_Old" /> class.
		/// </summary>
		public TenderViewModel_Old() { }

		#region Events

		/// <summary>
		/// Occurs when [on ok command].
		/// </summary>
		public event EventHandler OnOkCommand;

		#endregion

		#region Methods

		/// <summary>
		/// Raises the <see cref="E:ExecuteOkCommand" /> event.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		protected override void OnExecuteOkCommand(object parameter)
		{
			// IsOkProcessing blocks re-entry until finalizing starts, and IsBusy blocks it while
			// finalizing runs.
			if (IsOkProcessing)
				return;

			if (IsBusy)
				return;
			IsOkProcessing = true;
			if (OnOkCommand != null)
				OnOkCommand(this, null);
			// This blocks the calling thread for one second after the OnOkCommand handlers run.
			// The checks below come after the pause, so they see any tender state those handlers
			// changed.
			Thread.Sleep(1000);
			// Test can Execute Ok command
			if (!OnCanExecuteOkCommand(null))
			{
				IsOkProcessing = false;
				return;
			}

			// Checked again with the real parameter after the base handler has run.
			base.OnExecuteOkCommand(parameter);

			// Test can Execute Ok command
			if (!OnCanExecuteOkCommand(parameter))
			{
				IsOkProcessing = false;
				return;
			}

			// Validate selected tender
			ValidateSelectedTender();
			CalculateFoodStampTaxExempt();

			// From here on IsBusy alone blocks re-entry. TenderFinalize clears it in its finally
			// block.
			IsOkProcessing = false;
			IsBusy = true;

			// For a drop or payout the drawer is opened before posting, and only when a
			// configuration is loaded and at least one drawer is enabled.
			if (Transaction.Transaction_TransactionType == TransactionType.Act_Drop ||
				Transaction.Transaction_TransactionType == TransactionType.Act_Payout)
			{
				if (Transaction.Configuration != null)
				{
					if (Transaction.Configuration.Register.CashDrawer1Enabled ||
						Transaction.Configuration.Register.CashDrawer2Enabled)
					{
						Transaction.OnDeviceEvent_OpenCashDrawer();
					}
				}
			}

			if (!RHSettings.EnableTestPaymentExtension)
			{
				TenderFinalize();
			}
			else
			{
				ITestPaymentControl tenderView = null;
				IRHDialog dialog = new RHDialog();
				if (ServiceProvider.IsRegistered(typeof(ITestPaymentControl)))
				{
					tenderView = (ITestPaymentControl)ServiceProvider.GetService(typeof(ITestPaymentControl));
					tenderView.Init();
					dialog.ShowDialog(tenderView);
					// A declined test payment returns to the dashboard without posting.
					if ((bool)dialog.DialogResult)
					{
						TenderFinalize();
					}
					else
					{
						IsBusy = false;
						TransactionViewModel.IsDashboardVisible = true;
						return;
					}
				}
				else
				{
					// With the extension on but no test payment control registered, the flags are
					// reset and finalizing still runs.
					IsBusy = false;
					TransactionViewModel.IsDashboardVisible = true;
					TenderFinalize();
					return;
				}
			}
		}

		/// <summary>
		/// Validates the selected tender.
		/// </summary>
		private void ValidateSelectedTender()
		{
			// skip drop and payout transactions
			if (Transaction.Transaction_TransactionType == TransactionType.Act_Payout ||
			Transaction.Transaction_TransactionType == TransactionType.Act_Drop)
				return;

			// Validate if tender have zero amount change tender
			if (SelectedTenderEntry != null && SelectedTenderEntry.Amount == 0)
			{
				// A zero amount on the selected entry moves the selection to the default tender's
				// entry. FirstOrDefault leaves the selection null if that tender has no entry
				// here.
				ITender changeTender = Transaction.Tender_GetDefaultTender();
				SelectedTenderEntry = TenderEntryCollection.FirstOrDefault(x => x.TenderID == changeTender.ID);
			}
		}

		/// <summary>
		/// Validates all entered tender.
		/// </summary>
		/// <param name="isTenderEvent_After_Cancelled">Whether the after tender event was cancelled.</param>
		private bool ValidateAllEnteredTender_PreventOverTendering_BeforePosting(bool isTenderEvent_After_Cancelled = true)
		{
			// Only credit card and tender-limit tenders that fail the prevent-over-tendering check
			// count. Other tenders never trigger the prompt.
			bool isOverTendered = false;
			foreach (ITenderEntry tender in TenderEntryCollection)
			{
				if (tender.Amount != 0)
				{
					if (!tender.TenderEntry_ValidateOptions_IsPreventOverTendering())
					{
						if (tender.Tender.AdditionalDetailType == AdditionalDetailType.Credit_Card ||
							tender.Tender.AdditionalDetailType == AdditionalDetailType.Tender_Limit)
						{
							isOverTendered = true;
						}
					}
				}
			}

			if (isOverTendered)
			{
				string message = "\r\nThe tenders are not balanced:\r\nTotal: {0:C2}\r\n{1}\r\n";
				string tendersWrited = string.Empty;
				foreach (ITenderEntry tender in TenderEntryCollection)
				{
					if (tender.Amount != 0)
					{
						tendersWrited += string.Format("{0} : {1:C2}", tender.Description, tender.Amount) + Environment.NewLine;
					}
				}
				message = string.Format(message, Transaction.Transaction_Total, tendersWrited);
				// The imbalance is logged without a popup before the cashier is asked.
				Logger.WriteErrorWithoutPopError(
					  string.Format("\r\nRegister : #{0}\r\nTransaction Date: {1}\r\nTransaction Time: {2}\r\nTransaction Number: N/A\r\n", RHSettingsBase.RegisterNumber,
							DateTime.Now.ToShortDateString(),
							DateTime.Now.ToShortTimeString()) + message, true);

				message += "\nDo you want to continue posting the transaction?";
				if (SelvaRel.Show(message, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OKCancel, MessageBoxImage.Warning, false) == MessageBoxResult.Cancel)
				{
					return false;
				}
			}

			// When isTenderEvent_After_Cancelled is true the result is false whatever the cashier
			// chose. Only a false argument can return true.
			if (isTenderEvent_After_Cancelled)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Called when [can execute ok command].
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		/// <returns></returns>
		protected override bool OnCanExecuteOkCommand(object parameter)
		{
			// AwayFromZero sends 10.005 to 10.01 at two places, where half-to-even would give
			// 10.00. Both sides are rounded the same way before comparing.
			decimal totalTendered = Math.Round(TotalTendered, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			decimal transactionTotal = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			// A straight sale holding return items, outside return mode, must balance exactly,
			// with or without the tender rounding error, unless cash back was processed.
			if (Transaction.Transaction_IsStraightSalesWithReturnItems && !Transaction.Transaction_IsReturnMode)
			{
				return (totalTendered == transactionTotal + Transaction.Transaction_TenderRoundingError ||
						   totalTendered == transactionTotal ||
						   Transaction.Transaction_ProcessedCashBack);
			}

			// Validate entered tender
			if ((!IsTender || !ValidateTender()) && (IsTender || ErrorStatus != string.Empty))
			{
				return Transaction.Transaction_ProcessedCashBack;
			}

			return true;
		}

		/// <summary>
		/// Raises the <see cref="E:ExecuteCancelCommand" /> event.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		protected override void OnExecuteCancelCommand(object parameter)
		{
			// The dialog closes first. The transaction is then reset according to how it was
			// opened, and the cancelled event is raised last.
			Close(false);

			if (TransactionViewModel.IsDashboardVisible)
				TransactionViewModel.IsDashboardVisible = false;

			if (ServiceProvider.IsRegistered(typeof(IDropControl)))
				ServiceProvider.UnRegisterService(typeof(IDropControl));

			// Food stamp tender amounts are zeroed and the exempt share recomputed, so food stamp
			// items keep no exemption after cancelling.
			CancelCalculateFoodStampTaxExempt();

			if (Transaction.RecallType == RecallType.ExternalOrderRecall)
			{
				Transaction.OnTransactionEvent_Cancelled();
				Transaction.Init(false);
			}
			else
			{
				// Only a transaction without a payment amount loses its order save type here.
				if (!Transaction.PaymentAmount.HasValue)
					Transaction.OrderSaveType = OrderSaveType.None;

				// Reset the cash management transactions
				if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw ||
					Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit ||
					Transaction.Transaction_TransactionType == TransactionType.Act_Payout ||
					Transaction.Transaction_TransactionType == TransactionType.Act_Drop)
				{
					Transaction.Init(false);
				}
			}

			Transaction.OnTenderEvent_ActiveTenderChanged(null);

			if (Transaction.Order_IsKeepOverrideDeposit)
				Transaction.Order_CancelKeepOverrideDeposit();

			Transaction.OnTenderEvent_Cancelled();
		}

		/// <summary>
		/// Gets the ok cash command.
		/// </summary>
		/// <value>The ok cash command.</value>
		public ICommand ExactAmountOKCommand
		{
			get
			{
				if (_exactAmountOKCommand == null)
					_exactAmountOKCommand = new RelayCommand(OnExactAmountOK, CanExecuteExactAmountOK);
				return _exactAmountOKCommand;
			}
		}

		/// <summary>
		/// Called when [exact amount ok].
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		public void OnExactAmountOK(object parameter)
		{
			// Validate if convert is on tender entry first
			if (Transaction.Transaction_TransactionType == TransactionType.Act_Drop ||
				Transaction.Transaction_TransactionType == TransactionType.Act_Payout)
			{
				// For a drop or payout the exact amount goes to the Change tender's entry instead
				// of the selected one. This does not happen when the selected entry is disabled or
				// already the change tender.
				if (SelectedTenderEntry != null)
				{
					if (!SelectedTenderEntry.IsDisabled)
					{
						if (SelectedTenderEntry.Tender.AdditionalDetailType != AdditionalDetailType.Change)
						{
							ITenderEntry changeTenderEntry = TenderEntryCollection.FirstOrDefault(x => x.Tender.AdditionalDetailType == AdditionalDetailType.Change);
							if (changeTenderEntry != null)
							{
								SelectedTenderEntry = changeTenderEntry;
							}
						}
					}
				}
			}

			if (SelectedTenderEntry != null && !SelectedTenderEntry.IsDisabled)
			{
				// Every early return below clears this flag again.
				SelectedTenderEntry.IsExactAmountTender = true;

				// verify voucher tendering
				if (SelectedTenderEntry.IsVoucherTender && Transaction.Transaction_HasVoucherItem)
				{
					Transaction.Transaction_WarningMessageBoxShow(
						SharedConstants.TENDER_VOUCHER_CANTUSEVOUCHERTOPAYVOUCHER);
					SelectedTenderEntry.IsExactAmountTender = false;
					return;
				}

				// verify food stamp tendering
				if (SelectedTenderEntry.IsFoodStampTender && !Transaction.Transaction_HasFoodStampItem &&
					Transaction.Transaction_TransactionType != TransactionType.Act_PettyCashWithdraw
					&& Transaction.Transaction_TransactionType != TransactionType.Act_PettyCashDeposit)
				{
					Transaction.Transaction_WarningMessageBoxShow(
						SharedConstants.TENDER_FOODSTAMP_CANTUSEFORNONEFOODSTAMPITEM);
					SelectedTenderEntry.IsExactAmountTender = false;
					return;
				}

				// after all validations, compute tax
				CalculateFoodStampTaxExempt();

				// Resolved acctPayment equal to 0 bug - 05252015
				SelectedTenderEntry.Amount = 0M;
				// Balance is read with this entry at zero.
				SelectedTenderEntry.Amount = Balance;

				// validate food stamp foodstamp amount balance
				if (SelectedTenderEntry.IsFoodStampTender && Math.Abs(SelectedTenderEntry.Amount) > Math.Abs(FoodStampsAmount))
				{
					SelectedTenderEntry.Amount = FoodStampsAmount;
					SelectedTenderEntry.IsExactAmountTender = false;
					return;
				}

				// Verify voucher spend. - GP-720
				if (!VerifyVoucherDialog(SelectedTenderEntry))
					return;

				// Check tender entry
				if (SelectedTenderEntry.TenderEntry_ValidateOptions())
				{
					// Posting runs only when the entry passes its own option checks.
					OnExecuteOkCommand(parameter);
				}
			}
		}

		/// <summary>
		/// Determines whether this instance [can execute exact amount ok] the specified p.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		/// <returns><c>true</c> if this instance [can execute exact amount ok] the specified p; otherwise, <c>false</c>.</returns>
		private bool CanExecuteExactAmountOK(object parameter)
		{
			return SelectedTenderEntry != null;
		}

		/// <summary>
		/// Gets the duplicate item command.
		/// </summary>
		/// <value>
		/// The duplicate item command.
		/// </value>
		public ICommand DuplicateTenderCommand
		{
			get
			{
				if (_duplicateTenderCommand == null)
					_duplicateTenderCommand = new RelayCommand(OnDuplicateTender, CanExecuteDuplicateTender);
				return _duplicateTenderCommand;
			}
		}

		/// <summary>
		/// Called when [duplicate tender].
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		public void OnDuplicateTender(object parameter)
		{
			// The entry must be in the collection: IndexOf gives -1 otherwise and Insert throws.
			// The duplicate goes at the original's index, so it appears just before the original.
			if (parameter != null && parameter is ITenderEntry)
			{
				ITenderEntry tenderEntry = (ITenderEntry)parameter;
				int tenderEntryIndex = _tenderEntryCollection.IndexOf(tenderEntry);
				ITenderEntry dupTenderEntry = Transaction.Tender_Duplicate(parameter as ITenderEntry);
				TenderEntryCollection.Insert(tenderEntryIndex, dupTenderEntry);
			}
		}

		/// <summary>
		/// Determines whether this instance [can execute duplicate tender] the specified p.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		/// <returns>
		///   <c>true</c> if this instance [can execute duplicate tender] the specified p; otherwise, <c>false</c>.
		/// </returns>
		private bool CanExecuteDuplicateTender(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Gets the zero out command.
		/// </summary>
		/// <value>The zero out command.</value>
		public ICommand ZeroOutCommand
		{
			get
			{
				if (_zeroOutCommand == null)
					_zeroOutCommand = new RelayCommand(OnZeroOut, CanExecuteZeroOut);
				return _zeroOutCommand;
			}
		}

		/// <summary>
		/// Called when [zero out].
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		public void OnZeroOut(object parameter)
		{
			if (SelectedTenderEntry != null)
				SelectedTenderEntry.Amount = 0M;
		}

		/// <summary>
		/// Determines whether this instance [can execute zero out] the specified p.
		/// </summary>
		/// <param name="parameter">The parameter.</param>
		/// <returns><c>true</c> if this instance [can execute zero out] the specified p; otherwise, <c>false</c>.</returns>
		private bool CanExecuteZeroOut(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Gets the calculator command
		/// </summary>
		/// <value>The calculator command.</value>
		public ICommand CalculatorCommand
		{
			get
			{
				if (this.calculatorCommand == null)
				{
					this.calculatorCommand = new RelayCommand(this.ExecuteCalculatorCommand, this.CanExecuteCalculatorCommand);
				}

				return this.calculatorCommand;
			}
		}

		private bool CanExecuteCalculatorCommand(object obj)
		{
			return (SelectedTenderEntry != null &&
					SelectedTenderEntry.Tender != null &&
					SelectedTenderEntry.Tender.TenderDenominationsCollection != null &&
				   SelectedTenderEntry.Tender.TenderDenominationsCollection.Any()
				);
		}

		private void ExecuteCalculatorCommand(object obj)
		{
			if (SelectedTenderEntry == null ||
				SelectedTenderEntry.Tender == null ||
				SelectedTenderEntry.Tender.TenderDenominationsCollection == null)
			{
				return;
			}

			// The calculator control is created once and reused. Its result is applied only when
			// the dialog leaves a decimal in DialogResult.
			CurrencyCalculator.Init(new InitCurrencyCalculatorControlArgs
			{
				TenderDenominations = SelectedTenderEntry.Tender.TenderDenominationsCollection,
				Culture = SelectedTenderEntry.Tender.TenderCulture,
			});
			CurrencyCalculator.ShowDialog();

			if (CurrencyCalculator.DialogResult != null && CurrencyCalculator.DialogResult is decimal)
			{
				decimal calulatedAmount = (decimal)CurrencyCalculator.DialogResult;
				SelectedTenderEntry.Amount = calulatedAmount;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this <see cref="TenderViewModel_Old"/> is ok.
		/// </summary>
		/// <value><c>true</c> if ok; otherwise, <c>false</c>.</value>
		public bool CanOk
		{
			get { return ValidateTender(); }
		}

		/// <summary>
		/// Gets the currency calculator.
		/// </summary>
		/// <value>The currency calculator.</value>
		public CurrencyCalculatorControl CurrencyCalculator
		{
			get
			{
				if (currencyCalculator == null)
				{
					currencyCalculator = new CurrencyCalculatorControl();
				}

				return currencyCalculator;
			}
		}

		/// <summary>
		/// Gets or sets the selected tender entry.
		/// </summary>
		/// <value>The selected tender entry.</value>
		public ITenderEntry SelectedTenderEntry
		{
			get { return _selectedTenderEntry; }
			set
			{
				// The exemption is recomputed before the selection changes, forced when the new
				// entry is a food stamp tender. The first selection from null skips it.
				if (_selectedTenderEntry != null && value != null)
				{
					bool isForce = value.IsFoodStampTender;
					CalculateFoodStampTaxExempt(isForce);
				}

				_selectedTenderEntry = value;

				// TotalTendered, Balance, Change and TransactionTotal depend on the selected
				// tender's currency and rounding, so all are re-raised on every selection change.
				NotifyPropertyChanged(nameof(TotalTendered));
				NotifyPropertyChanged(nameof(Balance));
				NotifyPropertyChanged(nameof(Change));
				NotifyPropertyChanged(nameof(TransactionTotal));
				NotifyPropertyChanged(nameof(SelectedTenderEntry));
				// Only a non-null selection is pushed to the transaction. Clearing the selection
				// leaves the transaction's previous entry in place.
				if (SelectedTenderEntry != null)
				{
					Transaction.SelectedTenderEntry = _selectedTenderEntry;
					Transaction.OnTenderEvent_ActiveTenderChanged(SelectedTenderEntry);
				}
			}
		}

		/// <summary>
		/// Rounds to nearest.
		/// </summary>
		/// <param name="valueToRound">The value to round.</param>
		/// <param name="roundto">The roundto.</param>
		/// <returns>The value round to nearest</returns>
		private decimal RoundToNearest(decimal valueToRound, decimal roundto)
		{
			if (roundto == 0)
			{
				return valueToRound;
			}

			// Math.Round on decimal rounds halves to even. 10.375 to 0.05 is 207.5 steps, which
			// rounds to 208 and gives 10.40. 10.325 is 206.5 steps, which rounds to 206 and gives
			// 10.30.
			return Math.Round(valueToRound / roundto) * roundto;
		}

		/// <summary>
		/// Gets the collection of payment tender types.
		/// </summary>
		/// <value>The collection of payment tender types.</value>
		public ObservableCollectionEx<ITenderEntry> TenderEntryCollection
		{
			get { return _tenderEntryCollection; }
		}

		/// <summary>
		/// Gets or sets the current error.
		/// </summary>
		/// <value>
		/// The current error.
		/// </value>
		public string ErrorStatus
		{
			get { return _errorStatus; }
			set
			{
				// ErrorStatus feeds OnCanExecuteOkCommand and ValidateTender. Only an empty string
				// counts as no error, and null still blocks.
				_errorStatus = value;
				NotifyPropertyChanged(nameof(ErrorStatus));
				// Refresh commands
				CommandManager.InvalidateRequerySuggested();
			}
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get { return _titleName; }
			set
			{
				_titleName = value;
				NotifyPropertyChanged(nameof(Title));
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is tender.
		/// </summary>
		/// <value><c>true</c> if this instance is tender; otherwise, <c>false</c>.</value>
		public bool IsTender
		{
			get { return _isTender; }
			set
			{
				_isTender = value;
				NotifyPropertyChanged(nameof(IsTender));
			}
		}

		/// <summary>
		/// Gets the total tendered.
		/// </summary>
		/// <value>The total tendered.</value>
		public decimal TotalTendered
		{
			get
			{
				if (TenderEntryCollection != null)
				{
					decimal totalTender = Transaction.Transaction_TotalTendered;
					if (SelectedTenderEntry != null && SelectedTenderEntry.Tender != null && this.SelectedTenderEntry.Tender.IsForeign && this.SelectedTenderEntry.Tender.Currency != null)
					{
						// A foreign tender shows the home-currency total at its rate: 100.00 at
						// rate 0.9 shows 90.00. ExchangeRate must hold a value.
						totalTender = Math.Round(totalTender * (decimal)this.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
					}

					return totalTender;
				}

				return 0m;
			}
		}

		/// <summary>
		/// Gets the balance.
		/// </summary>
		/// <value>The balance.</value>
		public decimal Balance
		{
			get
			{
				// Positive means still owed and negative means over-tendered. Reading this also
				// writes Transaction_Balance.
				decimal balanceForeign = TransactionTotal - TotalTendered;
				Transaction.Transaction_Balance = balanceForeign;
				return balanceForeign;
			}
		}

		/// <summary>
		/// Gets the change.
		/// </summary>
		/// <value>The change.</value>
		public decimal Change
		{
			get
			{
				// Positive when over-tendered. Both sides are rounded as in OnCanExecuteOkCommand,
				// so Change is zero exactly when those equality checks see a balanced sale.
				decimal totalTendered = Math.Round(TotalTendered, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
				decimal transactionTotal = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
				return totalTendered - transactionTotal;
			}
		}

		/// <summary>
		/// Gets the transaction total.
		/// </summary>
		/// <value>The transaction total.</value>
		public decimal TransactionTotal
		{
			get
			{
				// This getter writes back to the transaction. The total to be tendered, the
				// rounding error and the entry's RoundingError change on every read, so the result
				// depends on which tender is selected. For a home-currency tender with
				// RoundToValue 0.05, 10.37 rounds to 10.35, the rounding error is 0.02, and 10.35
				// is returned.
				decimal tT_WithoutCurrency = Math.Round(_transactionTotalWithoutCurrency, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits, MidpointRounding.AwayFromZero);
				LogTenderEvent_ZeroTotalOccurred(tT_WithoutCurrency);

				// Currency new format convertion
				if (SelectedTenderEntry != null)
				{
					// This is calculated before the rounding error below is refreshed, so it
					// subtracts the error left by the previous read of this property.
					Transaction.Transaction_TotalWillBeTendered_WithoutCurrency = Math.Round(tT_WithoutCurrency, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits, MidpointRounding.AwayFromZero) - Transaction.Transaction_TenderRoundingError;
					if (SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.IsForeign && SelectedTenderEntry.Tender.Currency != null)
					{
						// Foreign example: base 100.00 at rate 1.2345 gives 123.4500. With
						// RoundToValue 0.1 the error is 0.05, and the entry's RoundingError is
						// 0.05 / 1.2345 = 0.0405 in home currency.
						Transaction.Transaction_TotalWillBeTendered = Math.Round(tT_WithoutCurrency * (decimal)this.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 4, MidpointRounding.AwayFromZero);
						var total = Transaction.Transaction_TotalWillBeTendered;
						if (SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.RoundToValue > 0)
						{
							Transaction.Transaction_TenderRoundingError = total - RoundToNearest(total, SelectedTenderEntry.Tender.RoundToValue);
						}
						else
						{
							Transaction.Transaction_TenderRoundingError = 0;
						}

						SelectedTenderEntry.RoundingError = Math.Round(Transaction.Transaction_TenderRoundingError / (decimal)this.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, 4, MidpointRounding.AwayFromZero);
						Transaction.Transaction_TotalWillBeTendered = total = GlobalParameters.SignificantTruncate_Decimal(total - Transaction.Transaction_TenderRoundingError, System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits);
						LogTenderEvent_ZeroTotalOccurred(total);
						return total;
					}
					else
					{
						if (SelectedTenderEntry.Tender != null && SelectedTenderEntry.Tender.RoundToValue > 0)
						{
							Transaction.Transaction_TenderRoundingError = tT_WithoutCurrency - RoundToNearest(tT_WithoutCurrency, SelectedTenderEntry.Tender.RoundToValue);
						}
						else
						{
							Transaction.Transaction_TenderRoundingError = 0m;
						}

						SelectedTenderEntry.RoundingError = Transaction.Transaction_TenderRoundingError;
					}
				}

				// Reached when no tender is selected or the selected tender is not foreign. With
				// no selection the rounding error is not recomputed, and whatever was stored last
				// is still subtracted.
				Transaction.Transaction_TotalWillBeTendered = tT_WithoutCurrency - Transaction.Transaction_TenderRoundingError;
				LogTenderEvent_ZeroTotalOccurred(tT_WithoutCurrency - Transaction.Transaction_TenderRoundingError);

				return tT_WithoutCurrency - Transaction.Transaction_TenderRoundingError;
			}
		}

		/// <summary>
		/// Logs the tender event_ zero total occurred.
		/// </summary>
		/// <param name="value">The value.</param>
		private void LogTenderEvent_ZeroTotalOccurred(decimal value)
		{
			// Fires at most once per instance, and only when items exist. A sale whose items'
			// extended prices net to zero never triggers it.
			if (value == 0m && !isInvokedTenderEvent_ZeroTotalOccurred && Transaction.TransactionItemCollection.Any())
			{
				if (Transaction.TransactionItemCollection.Sum(x => x.ExtendedPrice) != 0)
				{
					isInvokedTenderEvent_ZeroTotalOccurred = true;
					Transaction.OnTenderEvent_ZeroTotalOccurred();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether [is on order process].
		/// </summary>
		/// <value><c>true</c> if [is on order process]; otherwise, <c>false</c>.</value>
		private bool IsOnOrderProcess
		{
			get
			{
				// When not recalled, every type outside the listed sale, return, non-taxable
				// order, modify and alteration types counts as an order process. When recalled,
				// only save, open reorder and close reorder count.
				if (Transaction.RecallType == RecallType.NotRecalled)
				{
					return ((Transaction.Transaction_TransactionType != TransactionType.Straight_Sale) &&
						(Transaction.Transaction_TransactionType != TransactionType.Return) &&
						(Transaction.Transaction_TransactionType != TransactionType.Order_NonTaxable_Special) &&
						(Transaction.Transaction_TransactionType != TransactionType.Order_NonTaxable_Custom) &&
						(Transaction.Transaction_TransactionType != TransactionType.Order_NonTaxable_Repair) &&
						(Transaction.Transaction_TransactionType != TransactionType.Order_Modify) &&
						(Transaction.Transaction_TransactionType != TransactionType.Alteration));
				}

				return (Transaction.Transaction_TransactionType == TransactionType.Order_Save) ||
						   (Transaction.Transaction_TransactionType == TransactionType.Order_OpenReorder) ||
						   (Transaction.Transaction_TransactionType == TransactionType.Order_CloseReorder);
			}
		}

		/// <summary>
		/// Gets the _transaction total.
		/// </summary>
		/// <value>The transaction total.</value>
		private decimal _transactionTotalWithoutCurrency
		{
			get
			{
				// Precedence runs in this order: a positive payment amount wins first. Next, drop,
				// payout and account payment use the entered TotalAmmount. Then come non-order
				// types, and last the order deposit rules. Every branch also stores its result in
				// Transaction_TotalWillBeTendered.
				if (TransactionViewModel.Transaction.PaymentAmount != null &&
					TransactionViewModel.Transaction.PaymentAmount > 0)
				{
					Transaction.Transaction_TotalWillBeTendered = TransactionViewModel.Transaction.PaymentAmount.Value;
					return TransactionViewModel.Transaction.PaymentAmount.Value;
				}

				// drop, payout and account payment use the entered total
				if (Transaction.Transaction_TransactionType == TransactionType.Act_Drop
					|| Transaction.Transaction_TransactionType == TransactionType.Act_Payout
					|| Transaction.Transaction_TransactionType == TransactionType.Act_AccountPayment)
				{
					Transaction.Transaction_TotalWillBeTendered = TotalAmmount;
					return TotalAmmount;
				}

				if (!IsOnOrderProcess)
				{
					if (Transaction.Transaction_TransactionType == TransactionType.Order_CloseReorder && Transaction.RecallType == RecallType.NotRecalled)
					{
						IConfiguration configuration = null;
						if (ServiceProvider.IsRegistered(typeof(IConfiguration)))
						{
							configuration = (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
						}

						decimal retailAmountTaxable = 0;
						decimal retailAmountNonTaxable = 0;
						decimal result = 0;
						switch (configuration.TaxSystem)
						{
							case TaxSystem.Inclusive:
								retailAmountTaxable = Math.Round(Transaction.TransactionItemCollection.Where(x => x.IsOutOfStock).Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityOnBackOrder), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
								retailAmountNonTaxable = Math.Round(Transaction.TransactionItemCollection.Where(x => !x.IsOutOfStock).Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)(ti.QuantityOnBackOrder + ti.Quantity)), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
								result = Math.Round(((decimal)configuration.BackorderDeposit * retailAmountTaxable / 100), 2) + retailAmountNonTaxable;
								break;
							case TaxSystem.Exclusive:
								retailAmountTaxable = Math.Round(Transaction.TransactionItemCollection.Where(x => x.IsOutOfStock).Sum(ti => ti.EffectivePrice * (decimal)ti.QuantityOnBackOrder), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
								retailAmountNonTaxable = Math.Round(Transaction.TransactionItemCollection.Where(x => !x.IsOutOfStock).Sum(ti => ti.EffectivePrice * (decimal)(ti.QuantityOnBackOrder + ti.Quantity)), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
								result = Math.Round(((decimal)configuration.BackorderDeposit * retailAmountTaxable / 100), 2) + retailAmountNonTaxable;
								break;
						}

						Transaction.Transaction_TotalWillBeTendered = result;
						return result;
					}

					// A return with OrderSaved tenders the full total. Any other return tenders
					// nothing here.
					if (Transaction.Transaction_TransactionType == TransactionType.Return)
					{
						if (Transaction.OrderSaveType == OrderSaveType.OrderSavedNoPayment)
						{
							Transaction.Transaction_TotalWillBeTendered = 0;
							return 0;
						}

						if (Transaction.OrderSaveType == OrderSaveType.OrderSaved)
						{
							Transaction.Transaction_TotalWillBeTendered = Transaction.Transaction_Total;
							return Transaction.Transaction_Total;
						}

						Transaction.Transaction_TotalWillBeTendered = 0;
						return 0;
					}

					// tax excempt process
					if (_selectedTenderEntry != null && _selectedTenderEntry.IsFoodStampTender &&
						_foodStampTaxExcemptPercent == 0)
					{
						// While the exempt share is still zero, a food stamp tender pays the total
						// less food stamp item tax: 54.00 with 4.00 such tax gives 50.00.
						Transaction.Transaction_TotalWillBeTendered = Transaction.Transaction_Total - _foodStampTaxAmount;
						return Transaction.Transaction_TotalWillBeTendered;
					}

					Transaction.Transaction_TotalWillBeTendered = Transaction.Transaction_Total;
					return Transaction.Transaction_Total;
				}

				if (Transaction.Order_IsKeepOverrideDeposit)
				{
					Transaction.Transaction_TotalWillBeTendered = Transaction.Order_RecbraneNiader.AdditionalDeposit;
					return Transaction.Order_RecbraneNiader.AdditionalDeposit;
				}

				if (Transaction.OrderSaveType == OrderSaveType.OrderCancelled)
				{
					// Cancelling an order refunds its deposit as a negative total: a 25.00 deposit
					// gives -25.00.
					Transaction.Transaction_TotalWillBeTendered = Transaction.Order_RecbraneNiader.Deposit * -1;
					return Transaction.Order_RecbraneNiader.Deposit * -1;
				}

				if (Transaction.OrderSaveType == OrderSaveType.OrderSavedNoPayment)
				{
					// Without a deposit override the transaction's additional deposit applies.
					// With one, the recalled order's applies.
					if (!Transaction.Order_RecbraneNiader.DepositOverride)
					{
						Transaction.Transaction_TotalWillBeTendered = Transaction.Order_AdditionalDeposit;
						return Transaction.Order_AdditionalDeposit;
					}

					Transaction.Transaction_TotalWillBeTendered = Transaction.Order_RecbraneNiader.AdditionalDeposit;
					return Transaction.Order_RecbraneNiader.AdditionalDeposit;
				}

				IConfiguration configurationModule = null;
				if (ServiceProvider.IsRegistered(typeof(IConfiguration)))
				{
					configurationModule = (IConfiguration)ServiceProvider.GetService(typeof(IConfiguration));
				}

				if (Transaction.OrderSaveType == OrderSaveType.OrderSaved)
				{
					decimal retailAmountNonTaxable = 0;
					if (Transaction.TransactionItemCollection != null)
					{
						switch (configurationModule.TaxSystem)
						{
							case TaxSystem.Inclusive:
								retailAmountNonTaxable = Transaction.TransactionItemCollection.Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityRTD);
								break;
							case TaxSystem.Exclusive:
								retailAmountNonTaxable = Transaction.TransactionItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.QuantityRTD);
								break;
						}
					}

					// Ready-to-deliver items are valued at effective price times QuantityRTD, plus
					// per-item tax under inclusive tax. For example, a total of 200.00 with a
					// 50.00 previous deposit and 30.00 of ready items leaves 120.00 due.
					Transaction.Transaction_TotalWillBeTendered = Transaction.Transaction_Total - Transaction.Order_PreviousDeposit - retailAmountNonTaxable;
					return Transaction.Transaction_TotalWillBeTendered;
				}

				if (Transaction.OrderSaveType == OrderSaveType.OrderPickup)
				{
					Transaction.Transaction_TotalWillBeTendered = Transaction.Order_PickupTotalAmountDue;
					return Transaction.Order_PickupTotalAmountDue;
				}

				if (Transaction.Transaction_TransactionType == TransactionType.Order_CloseReorder)
				{
					decimal originalDeposit = 0;
					switch (Configuration.TaxSystem)
					{
						case TaxSystem.Inclusive:
							originalDeposit = Math.Round(Transaction.TransactionItemCollection.Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.Quantity), GlobalParameters.PriceDecimalRound);
							break;
						case TaxSystem.Exclusive:
							originalDeposit = Math.Round(Transaction.TransactionItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.Quantity), GlobalParameters.PriceDecimalRound);
							break;
					}
					
					// For a close reorder the due amount is the additional deposit plus the
					// ordered quantity's value. That value is rounded half-to-even, unlike the
					// other sums here.
					Transaction.Transaction_TotalWillBeTendered = Transaction.Order_AdditionalDeposit + originalDeposit;
					return Transaction.Transaction_TotalWillBeTendered;
				}

				// Any other order process tenders only the additional deposit.
				Transaction.Transaction_TotalWillBeTendered = Transaction.Order_AdditionalDeposit;
				return Transaction.Order_AdditionalDeposit;
			}
		}

		/// <summary>
		/// Validates the tender.
		/// Implements all the scenarios to validate tenders.
		/// </summary>
		/// <returns>Validation tender status.</returns>
		private bool ValidateTender()
		{
			// Checks every entry of the transaction, including hidden ones not in
			// TenderEntryCollection. Any validation error blocks.
			if (
				Transaction.TenderEntryCollection
				.OfType<BaseValidationModel>()
				.Any(o => o.HasError() || !string.IsNullOrWhiteSpace(o.Error)
				))
			{
				return false;
			}

			// The rules are ordered and the first match decides. A cancelled recalled order must
			// be refunded exactly.
			if (Transaction.Transaction_IsRecbraneNiader && Transaction.OrderSaveType == OrderSaveType.OrderCancelled)
			{
				return TotalTendered == TransactionTotal;
			}

			// New orders and open-order recalls accept any amount at or above the due amount.
			if (Transaction.IsOrder && Transaction.RecallType == RecallType.NotRecalled)
			{
				return (Transaction != null) && (TotalTendered >= TransactionTotal);
			}

			if (Transaction.RecallType == RecallType.OpenOrderRecall && Transaction.OrderSaveType == OrderSaveType.OrderSavedNoPayment)
			{
				return (Transaction != null) && (TotalTendered >= TransactionTotal);
			}

			// Returns other than saved orders always pass.
			if ((Transaction.Transaction_TransactionType == TransactionType.Return) && (Transaction.OrderSaveType != OrderSaveType.OrderSaved))
			{
				return true;
			}

			if (Transaction.RecallType == RecallType.OpenOrderRecall)
			{
				return (Transaction != null) && (TotalTendered >= TransactionTotal);
			}

			if ((Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit) ||
				(Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw))
			{
				return ErrorStatus == string.Empty;
			}

			decimal tendered = Math.Round(TotalTendered, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			decimal transTotal = Math.Round(TransactionTotal, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			// The sign test uses the unrounded total. Sales, drops and payouts may be
			// over-tendered. A negative total must be matched exactly, optionally with the
			// rounding error: -20.00 needs -20.00 tendered.
			if ((TransactionTotal >= 0M) || (Transaction.Transaction_TransactionType == TransactionType.Act_Drop) || (Transaction.Transaction_TransactionType == TransactionType.Act_Payout))
			{
				return ((tendered >= transTotal) || (Transaction.Transaction_ProcessedCashBack));
			}

			return ((tendered == transTotal + Transaction.Transaction_TenderRoundingError) || (tendered == transTotal) || (Transaction.Transaction_ProcessedCashBack));
		}

		/// <summary>
		/// Gets or sets the tender column amount header.
		/// </summary>
		/// <value>The tender column amount header.</value>
		public string TenderColumnAmountHeader
		{
			get { return _tenderColumnAmountHeader; }
			set
			{
				_tenderColumnAmountHeader = value;
				NotifyPropertyChanged(nameof(TenderColumnAmountHeader));
			}
		}

		/// <summary>
		/// Gets or sets the total ammount.
		/// </summary>
		/// <value>
		/// The total ammount.
		/// </value>
		public decimal TotalAmmount
		{
			get { return _totalAmmount; }
			set
			{
				_totalAmmount = value;
				NotifyPropertyChanged(nameof(TotalAmmount));
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [has food stamp item].
		/// </summary>
		/// <value><c>true</c> if [has food stamp item]; otherwise, <c>false</c>.</value>
		public bool HasFoodStampItem
		{
			get { return _hasFoodStampItem; }
			set
			{
				_hasFoodStampItem = value;
				NotifyPropertyChanged(nameof(HasFoodStampItem));
			}
		}

		/// <summary>
		/// Gets the food stamps amount.
		/// </summary>
		/// <value>
		/// The food stamps amount.
		/// </value>
		public decimal FoodStampsAmount
		{
			get
			{
				// A foreign selected tender needs Currency and ExchangeRate set. For example,
				// 60.00 eligible at rate 0.9 gives 54.00.
				if (SelectedTenderEntry != null && SelectedTenderEntry.Tender.IsForeign)
					return Math.Round(_foodStampsAmount * (decimal)SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
				return Math.Round(_foodStampsAmount, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// Gets the food stamp tax amount.
		/// </summary>
		/// <value>The food stamp tax amount.</value>
		private decimal _foodStampTaxAmount
		{
			get
			{
				// This tax is subtracted from the total for a food stamp tender while the exempt
				// share is zero.
				return Math.Round(Transaction.TransactionItemCollection.Where(x => x.IsFoodStampItem).Sum(ti => ti.TaxAmount), GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is cash drawer close.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is cash drawer close; otherwise, <c>false</c>.
		/// </value>
		public bool IsCashDrawerClosed
		{
			get
			{
				return _isCashDrawerClosed;
			}
			set
			{
				_isCashDrawerClosed = value;
				NotifyPropertyChanged(nameof(IsCashDrawerClosed));
			}
		}

		/// <summary>
		/// Determines whether the voucher is fully tendered or redeemable.
		/// Shows a (GP-720) dialog box to check if the voucher amount is
		/// tendered exactly or not and to help the user in decision on how to proceed
		/// </summary>
		/// <param name="voucherTender">The tender entry.</param>
		/// <returns><c>true</c> if [is fully tender or redeemable voucher amount] [the specified tender entry]; otherwise, <c>false</c>.</returns>
		public bool VerifyVoucherDialog(ITenderEntry voucherTender)
		{
			// The dialog appears only when the sale has no voucher item and the entry is a nonzero
			// voucher tender whose amount differs from the redeemable amount. Its answer becomes
			// the result; otherwise the result is true.
			if (!Transaction.Transaction_HasVoucherItem
				&& voucherTender != null
				&& voucherTender.IsVoucherTender
				&& voucherTender.Amount != 0
				&& (voucherTender.Amount != voucherTender.RedeemVoucherAmount))
			{
				voucherTender.IsExactAmountTender = false;
				return Transaction.OnVoucherEvent_InvokeVerificationDialogHandler(voucherTender);
			}

			return true;
		}

		/// <summary>
		/// Sets all properties in this control model for UI notification
		/// </summary>
		public void NotifyAll()
		{
			// Raises a change for every public property found by reflection. Bindings then re-read
			// getters such as TransactionTotal and Balance, which write back to the transaction.
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				NotifyPropertyChanged(property.Name);
			}

			NotifyPropertyChanged(nameof(TotalTendered));
			NotifyPropertyChanged(nameof(Balance));
			NotifyPropertyChanged(nameof(Change));
			NotifyPropertyChanged(nameof(CanOk));
		}

		#endregion

		#region RHDialogViewModelBase Overrides

		/// <summary>
		/// Execute on disposing of this control model and all sub control models
		/// </summary>
		protected override void OnDispose()
		{
			base.OnDispose();

			// Detaches this instance's handlers from the shared transaction.
			Transaction.TenderEvent_After -= this.Transaction_TenderEvent_After;
			Transaction.TenderEvent_AmountChanged -= this.Transaction_TenderEvent_AmountChanged;
			Transaction.FoodstampEvent_InvokeCalculatingTaxExemptHandler -= this.Transaction_FoodstampEvent_InvokeCalculatingTaxExemptHandler;

			// unregister event handlers
			if (TenderEntryCollection != null)
			{
				TenderEntryCollection.CollectionChanged -= this.TenderEntryCollection_CollectionChanged;
				Transaction.TenderEntryCollection.CollectionChanged -= this.TenderEntryCollection_CollectionChanged;
			}

			// closed the cash drawer.
			if (cashDrawerService != null)
			{
				Transaction.CashDrawerEvent_Closed -= this.Transaction_CashDrawerEvent_Closed;
				if (_cashdrawer1StartTimer != null)
				{
					_cashdrawer1StartTimer.Stop();
					_cashdrawer1StartTimer.Tick -= this._cashdrawer1StartTimer_Tick;
				}

				if (_cashdrawer2StartTimer != null)
				{
					_cashdrawer2StartTimer.Stop();
					_cashdrawer2StartTimer.Tick -= this._cashdrawer2StartTimer_Tick;
				}

				_cashdrawer1StartTimer = null;
				_cashdrawer2StartTimer = null;
			}

			// Every tender of the list this mode draws from is set visible again.
			if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit)
			{
				foreach (ITenderEntry tenderEntry in Transaction.Transaction_OpeningAmounts)
				{
					tenderEntry.Tender.IsVisible = true;
				}
			}
			else if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw)
			{
				foreach (ITenderEntry tenderEntry in Transaction.Transaction_ClosingAmounts)
				{
					tenderEntry.Tender.IsVisible = true;
				}
			}
			else
			{
				foreach (ITenderEntry tenderEntry in Transaction.TenderEntryCollection)
				{
					tenderEntry.Tender.IsVisible = true;
				}
			}
		}

		/// <summary>
		/// Execute on initialization of this control
		/// </summary>
		/// <param name="argument">SelneRia.POS.Core.Shared.Contracts.Arguments.InitRHDialogArgument object</param>
		protected override void OnInit(InitRHDialogArgument argument)
		{
			base.OnInit(argument);
			InitTenderControlArgs args = argument as InitTenderControlArgs;

			if (args != null)
			{
				// A zero total in the arguments leaves TotalAmmount unchanged.
				if (args.Total != 0m)
					TotalAmmount = args.Total;
			}

			if (Transaction != null)
			{
				this.HasFoodStampItem = Transaction.Transaction_HasFoodStampItem;

				Transaction.TenderEvent_After += this.Transaction_TenderEvent_After;
				Transaction.TenderEvent_AmountChanged += this.Transaction_TenderEvent_AmountChanged;
			}

			// Initialize tenders from Transaction
			ITenderEntry changeTenderEntry = null;
			this.ErrorStatus = string.Empty;

			if ((Transaction.RecallTransaction != null && Transaction.RecallType == RecallType.Reorder) ||
				Transaction.RecallType == RecallType.ExternalOrderRecall)
			{
				// Runs for a recall whose total is the exact negative of the current total,
				// outside open-order recall. It rebuilds card refunds from the recalled
				// transaction's card tenders, matched by TenderID.
				if (Transaction.RecallTransaction.Total == (Transaction.Transaction_Total * -1)
					&& Transaction.RecallTransaction.RecallType != RecallType.OpenOrderRecall)
				{
					// verify credit card returns based on recalled transaction
					var tendersRecallAccPayment = Transaction.TenderEntry_GetCollectionByTransactionNumber(Transaction.RecallTransaction.TransactionNumber).Where(x => x.Tender.AdditionalDetailType == AdditionalDetailType.Credit_Card);
					if (tendersRecallAccPayment != null && tendersRecallAccPayment.Any())
					{
						var sumReturnTypes = tendersRecallAccPayment.Where(x => x.Amount < 0).Sum(x => x.Amount);
						var tenderEntryList = Transaction.TenderEntryCollection.ToList();
						ITenderEntry tenderEntryFound = null;
						for (int i = 0; i < tenderEntryList.Count; i++)
						{
							tenderEntryFound = tenderEntryList[i];
							if (tenderEntryFound.Tender != null)
							{
								var lisTenderEntry = tendersRecallAccPayment.Where(x => x.TenderID == tenderEntryFound.TenderID && !tenderEntryFound.DoNotAllowDuplicate).ToList();
								if (lisTenderEntry.Any())
								{
									var listAmountNoneZero = lisTenderEntry.Where(x => x.Amount != 0).ToList();
									if (listAmountNoneZero.Any())
									{
										if (tenderEntryFound.IsPreventOverTendering)
										{
											// A refund is the recalled foreign amount negated: a
											// card that paid 30.00 gets -30.00.
											tenderEntryFound.Amount = listAmountNoneZero[0].AmountForeign * -1;
										}
										else if (sumReturnTypes > 0)
										{
											// logic to decrease total right return types
											if (sumReturnTypes <= listAmountNoneZero[0].AmountForeign)
											{
												tenderEntryFound.Amount = (listAmountNoneZero[0].AmountForeign + sumReturnTypes) * -1;
											}
											else
											{
												tenderEntryFound.Amount = 0;
												sumReturnTypes = sumReturnTypes - tenderEntryFound.AmountForeign;
											}
										}
										else
										{
											tenderEntryFound.Amount = listAmountNoneZero[0].AmountForeign * -1;
										}
										// An entry already marked this way is skipped by the
										// matching filter above.
										tenderEntryFound.DoNotAllowDuplicate = true;

										// same sign on amounts found
										if (listAmountNoneZero.Count() > 1)
										{
											// Further recalled amounts with the same sign as the
											// entry are subtracted from it. An opposite sign gets
											// a duplicate entry with its own negated amount, so an
											// entry at -30.00 with a recalled 20.00 yields a
											// duplicate at -20.00.
											for (int j = 1; j < listAmountNoneZero.Count; j++)
											{
												var tender = listAmountNoneZero[j];
												if (tender.Amount * tenderEntryFound.Amount >= 0)
												{
													tenderEntryFound.Amount -= tender.Amount;
												}
												else
												{
													var dup = Transaction.Tender_Duplicate(tenderEntryFound);
													if (dup != null)
													{
														dup.Amount = tender.AmountForeign * -1;
														dup.DoNotAllowDuplicate = true;
														tenderEntryFound = dup;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// old rules, no recalled transaction
					// reset return tender to zero for credit card returns
					foreach (ITenderEntry tenderEntry in Transaction.TenderEntryCollection)
					{
						if (tenderEntry.IsReturnTender)
						{
							// Only negative amounts are cleared. Positive ones keep their value
							// while the return flag is dropped.
							if (tenderEntry.Amount < 0)
								tenderEntry.Amount = 0;
							tenderEntry.IsReturnTender = false;
						}
					}
				}
			}
			else
			{
				// reset return tender to zero for credit card returns
				foreach (ITenderEntry tenderEntry in Transaction.TenderEntryCollection)
				{
					if (tenderEntry.IsReturnTender)
					{
						// (chase pay) error mising return tender entry on order recall save and exit
						if (tenderEntry.Amount < 0)
							tenderEntry.Amount = 0;
						tenderEntry.IsReturnTender = false;
					}
				}
			}

			foreach (ITenderEntry tenderEntry in Transaction.TenderEntryCollection)
			{
				// All entries become return tenders when either total is negative. Reading
				// _transactionTotalWithoutCurrency also stores Transaction_TotalWillBeTendered.
				tenderEntry.IsReturnTender = Transaction.Transaction_Total < 0
				|| this._transactionTotalWithoutCurrency < 0;

				tenderEntry.IsExactAmountTender = false;
			}

			// Count screens (opening and closing amounts) set IsTender false. This switches OK
			// validation from balance checks to ErrorStatus.
			if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit)
			{
				this.Title = SharedConstants.TENDER_ACTION_OPENINGAMOUNTS_MESSAGE;
				this.IsTender = false;
			}
			else if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw)
			{
				this.Title = SharedConstants.TENDER_ACTION_CLOSINGAMOUNTS_MESSAGE;
				this.IsTender = false;
			}
			else if (Transaction.Transaction_TransactionType == TransactionType.Act_Payout)
			{
				this.Title = SharedConstants.TRANSACTION_PAYOUT_CONTROLTITLE;
				this.IsTender = true;
			}
			else if (Transaction.Transaction_TransactionType == TransactionType.Act_Drop)
			{
				this.Title = SharedConstants.TRANSACTION_DROP_CONTROLTITLE;
				this.IsTender = true;
			}
			else if (Transaction.Transaction_TransactionType == TransactionType.Act_AccountPayment)
			{
				this.Title = SharedConstants.TRANSACTION_ACCOUNTPAYMENT_CONTROLTITLE;
				this.IsTender = true;
			}
			else
			{
				this.IsTender = true;
				this.Title = SharedConstants.TRANSACTION_TENDER_CONTROLTITLE;
			}

			// GP-630
			this.TenderColumnAmountHeader = SharedConstants.TENDER_AMOUNT_COLUMNHEADER;

			// Initialize TenderEntryCollection
			// and set reference to parent control model, current transaction object
			if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit)
			{
				// Only visible tenders are listed, ordered by DisplayOrder. Count screens list the
				// opening or closing amounts instead of the sale's tenders.
				this._tenderEntryCollection = new ObservableCollectionEx<ITenderEntry>(Transaction.Transaction_OpeningAmounts.Where(x => x.Tender.IsVisible).OrderBy(x => x.Tender.DisplayOrder).ToList());
			}
			else if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw)
			{
				this._tenderEntryCollection = new ObservableCollectionEx<ITenderEntry>(Transaction.Transaction_ClosingAmounts.Where(x => x.Tender.IsVisible).OrderBy(x => x.Tender.DisplayOrder).ToList());
			}
			else
			{
				this._tenderEntryCollection = new ObservableCollectionEx<ITenderEntry>(Transaction.TenderEntryCollection.Where(x => x.Tender.IsVisible)
					.OrderBy(x => x.Tender.DisplayOrder).ToList());
			}

			List<ITenderEntry> accountTenderEntryList = new List<ITenderEntry>();
			foreach (ITenderEntry tenderEntry in _tenderEntryCollection)
			{
				// Each entry starts enabled, and the rules below then disable account, voucher and
				// food stamp tenders.
				tenderEntry.IsDisabled = false;

				// Disable account tenders on account payment
				if (Transaction.Transaction_TransactionType == TransactionType.Act_AccountPayment)
				{
					if (tenderEntry.Tender != null &&
						(tenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.House_Account ||
						 tenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.Acct_Payment))
					{
						tenderEntry.Amount = 0;
						tenderEntry.IsDisabled = true;
					}
				}

				// Test customer to validation on acct payment
				if (Transaction.Customer == null ||
					Transaction.Transaction_TransactionType != TransactionType.Straight_Sale)
				{
					if (tenderEntry.Tender != null &&
						tenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.House_Account)
					{
						tenderEntry.Amount = 0;
						tenderEntry.IsDisabled = true;
					}
				}

				if (tenderEntry.Tender != null &&
					tenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.House_Account)
				{
					accountTenderEntryList.Add(tenderEntry);
				}

				if (Transaction.Customer != null && Transaction.IsOrder && Transaction.Transaction_IsRecbraneNiader)
				{
					// enable account payment
					if (Transaction.OrderSaveType == OrderSaveType.OrderPickup ||
						Transaction.OrderSaveType == OrderSaveType.OrderSaved ||
						Transaction.OrderSaveType == OrderSaveType.OrderCancelled)
					{
						if (tenderEntry.Tender != null &&
							tenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.House_Account)
						{
							tenderEntry.IsDisabled = false;
						}
					}
				}

				if (tenderEntry.IsVoucherTender && Transaction.Transaction_HasVoucherItem)
				{
					tenderEntry.Amount = 0;
					tenderEntry.IsDisabled = true;
				}

				if (tenderEntry.IsFoodStampTender && !Transaction.Transaction_HasFoodStampItem)
				{
					tenderEntry.IsDisabled = true;
				}

				// A nonblank card approval code also disables an entry, keeping any IsDisabled
				// value set above. Amounts zeroed above stay zeroed.
				tenderEntry.IsDisabled = tenderEntry.IsDisabled || !string.IsNullOrWhiteSpace(tenderEntry.CreditCardApprovalCode);
				if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit ||
					Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw)
				{
					if (tenderEntry.Amount != 0 && tenderEntry.Tender.IsForeign)
					{
						// On count screens a foreign amount is converted to the tender's currency:
						// 100.00 at rate 0.9 becomes 90.00.
						tenderEntry.Amount = Math.Round(tenderEntry.Amount * (decimal)tenderEntry.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
					}
				}
			}

			// && binds tighter than ||. House account tenders are removed on count screens, on new
			// orders, and on recalled orders that were saved without payment, modified or
			// cancelled.
			if (
				Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit ||
				Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw ||
				Transaction.IsOrder && !Transaction.Transaction_IsRecbraneNiader ||
				Transaction.IsOrder && Transaction.Transaction_IsRecbraneNiader &&
				(Transaction.OrderSaveType == OrderSaveType.OrderSavedNoPayment ||
					Transaction.OrderSaveType == OrderSaveType.OrderModified ||
					Transaction.OrderSaveType == OrderSaveType.OrderCancelled)
			)
			{
				foreach (ITenderEntry te in accountTenderEntryList)
				{
					_tenderEntryCollection.Remove(te);
				}
			}

			this.TenderEntryCollection.CollectionChanged += this.TenderEntryCollection_CollectionChanged;

			this.NotifyPropertyChanged(nameof(TotalTendered));
			this.NotifyPropertyChanged(nameof(Balance));
			this.NotifyPropertyChanged(nameof(Change));
			this.NotifyPropertyChanged(nameof(TransactionTotal));

			// Set the SelectedTenderEntry initially to Cash tender
			if (changeTenderEntry != null)
			{
				this.SelectedTenderEntry = changeTenderEntry;
				this.SelectedTenderEntry.Amount = TransactionTotal;
			}

			// Opens the cash drawer for opening and closing amounts.
			if (ServiceProvider.IsRegistered(typeof(IDeviceCashDrawer)) && _cashdrawers == null)
			{
				// The drawer is opened only on count screens and only once per instance. The close
				// watch starts only when opening succeeded.
				if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit ||
					Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashWithdraw)
				{
					bool isDrawerOpened = Transaction.OnDeviceEvent_OpenCashDrawer();
					if (isDrawerOpened)
					{
						// The registered drawer service is cast to a sequence of drawers, and the
						// first one is kept.
						_cashdrawers = (IEnumerable<IDeviceCashDrawer>)ServiceProvider.GetService(typeof(IDeviceCashDrawer));
						cashDrawerService = _cashdrawers.FirstOrDefault();
						Transaction.CashDrawerEvent_Closed += this.Transaction_CashDrawerEvent_Closed;

						bool isCashDrawer1Wait = false;
						bool isCashDrawer2Wait = false;
						//// Init timeout handler.
						if (Configuration.Register.CashDrawer1Enabled)
						{
							// cash drawer1 may open and wait for close
							isCashDrawer1Wait = Configuration.Register.CashDrawer1WaitForClose;
							_isCashdrawer1Closed = false;

							// The timer ticks once a second and reports the drawer closed after
							// the timeout, so a timeout of 30 fires on the 31st tick. A disabled
							// drawer counts as already closed.
							if (Configuration.Register.CashDrawer1WaitForClose && Configuration.Register.CashDrawer1OpenTimeout > 0)
							{
								_cashdrawer1StartTimer = new DispatcherTimer();
								_cashdrawer1StartTimer.Interval = TimeSpan.FromSeconds(1);
								_cashdrawer1StartTimer.Tick += this._cashdrawer1StartTimer_Tick;
								_cashdrawer1StartTimer.Start();
							}
						}
						else
						{
							_isCashdrawer1Closed = true;
						}

						if (Configuration.Register.CashDrawer2Enabled)
						{
							// cash drawer2 may open and wait for close
							isCashDrawer2Wait = Configuration.Register.CashDrawer2WaitForClose;
							_isCashdrawer2Closed = false;
							if (Configuration.Register.CashDrawer2WaitForClose && Configuration.Register.CashDrawer2OpenTimeout > 0)
							{
								_cashdrawer2StartTimer = new DispatcherTimer();
								_cashdrawer2StartTimer.Interval = TimeSpan.FromSeconds(1);
								_cashdrawer2StartTimer.Tick += this._cashdrawer2StartTimer_Tick;
								_cashdrawer2StartTimer.Start();
							}
						}
						else
						{
							_isCashdrawer2Closed = true;
						}

						// Both drawers must be closed. The close prompt is set only if at least
						// one enabled drawer waits for close, and it blocks OK on count screens
						// until a close event clears it.
						IsCashDrawerClosed = _isCashdrawer1Closed & _isCashdrawer2Closed;
						bool isCashDrawerClosedOnLessOneDrawer = isCashDrawer1Wait | isCashDrawer2Wait;


						// Ask to close the drawer.
						if (!IsCashDrawerClosed && isCashDrawerClosedOnLessOneDrawer)
						{
							ErrorStatus = SharedConstants.CASHDRAWER_ACTION_CLOSECASHDRAWER_MESSAGE;
						}

					}
				}
			}

			// Food Stamps
			_foodStampsAmount = Transaction.Transaction_FoodStampsAmount
				= Transaction.TransactionItemCollection.Where(x => x.IsFoodStampItem)
				 .Sum(x => x.ExtendedPrice);

			// tax excempt process
			Transaction.FoodstampEvent_InvokeCalculatingTaxExemptHandler += Transaction_FoodstampEvent_InvokeCalculatingTaxExemptHandler;
			// The eligible amount is the base-currency sum of food stamp items' extended prices,
			// kept both here and on the transaction. The exemption is then computed for any food
			// stamp amount already entered.
			CalculateFoodStampTaxExempt();

			// test zero total
			LogTenderEvent_ZeroTotalOccurred(this.TransactionTotal);
		}

		/// <summary>
		/// Transactions the foodstamp event_ invoke calculating tax exempt handler.
		/// </summary>
		/// <param name="tenderEntry">The tender entry.</param>
		private void Transaction_FoodstampEvent_InvokeCalculatingTaxExemptHandler(ITenderEntry tenderEntry)
		{
		}

		/// <summary>
		/// Called when [notify amount when after amount changed].
		/// </summary>
		/// <param name="tender">The tender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void Transaction_TenderEvent_AmountChanged(ITenderEntry tender, EventArgs e)
		{
			// deal with the over tendering
			var notSelectedTender = TenderEntryCollection.Where(x => x != tender);
			// Other nonzero entries flagged as over-tendering are re-validated after any amount
			// change. The changed entry itself is skipped.
			foreach (ITenderEntry ti in notSelectedTender)
			{
				if (ti.Amount != 0)
				{
					if (ti.IsOverTendering)
					{
						ti.TenderEntry_ValidateOptions();
					}
				}
			}
		}

		private void _cashdrawer1StartTimer_Tick(object sender, EventArgs e)
		{
			// Counts elapsed seconds. Once the count passes CashDrawer1OpenTimeout the closed
			// event fires, the timer stops and the count resets.
			_cashDrawer1TimeoutInterval += 1;
			// Cash Drawer 1 counter
			if (_cashDrawer1TimeoutInterval > Configuration.Register.CashDrawer1OpenTimeout)
			{
				Transaction.OnCashDrawerEventClosed(1);
				if (_cashdrawer1StartTimer != null)
				{
					_cashdrawer1StartTimer.Stop();
					_cashDrawer1TimeoutInterval = 0;
				}
			}
		}

		private void _cashdrawer2StartTimer_Tick(object sender, EventArgs e)
		{
			// Same timeout rule as drawer 1, using CashDrawer2OpenTimeout.
			_cashDrawer2TimeoutInterval += 1;
			// Cash Drawer 2 counter
			if (_cashDrawer2TimeoutInterval > Configuration.Register.CashDrawer2OpenTimeout)
			{
				Transaction.OnCashDrawerEventClosed(2);
				if (_cashdrawer2StartTimer != null)
				{
					_cashdrawer2StartTimer.Stop();
					_cashDrawer2TimeoutInterval = 0;
				}
			}
		}

		/// <summary>
		/// Transactions the tender event_ after.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
		private void Transaction_TenderEvent_After(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool cancel = false;
			// |= keeps the loop going, so every mismatched voucher's dialog is shown even after
			// one is declined. Count screens skip this check.
			foreach (ITenderEntry ti in TenderEntryCollection)
			{
				if (Transaction.Transaction_TransactionType != TransactionType.Act_PettyCashDeposit &&
					Transaction.Transaction_TransactionType != TransactionType.Act_PettyCashWithdraw &&
					!Transaction.Transaction_HasVoucherItem && ti != null && ti.IsVoucherTender && ti.Amount != 0 && ti.Amount != ti.RedeemVoucherAmount)
				{
					cancel |= (!Transaction.OnVoucherEvent_InvokeVerificationDialogHandler(ti));
				}
			}

			if (cancel)
			{
				e.Cancel = true;
				return;
			}

			// Ends checks the OK Command
			e.Cancel = !OnCanExecuteOkCommand(null);
		}

		/// <summary>
		/// Transactions the cash drawer event_ closed.
		/// </summary>
		/// <param name="cashDrawerNumber">The cash drawer number.</param>
		private void Transaction_CashDrawerEvent_Closed(int cashDrawerNumber)
		{
			// Any drawer number clears the whole state and the prompt. The backing field is
			// written directly, so no IsCashDrawerClosed change is raised; clearing ErrorStatus
			// re-enables OK.
			_isCashDrawerClosed = true;
			_isCashDrawerOpen = false;
			ErrorStatus = string.Empty;
		}

		/// <summary>
		/// Tenders the entry collection_ collection changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
		private void TenderEntryCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Adding or removing an entry changes the totals, so they are re-raised and the
			// amount-changed event is sent for the selected entry.
			this.NotifyPropertyChanged(nameof(TotalTendered));
			this.NotifyPropertyChanged(nameof(Balance));
			this.NotifyPropertyChanged(nameof(Change));
			this.NotifyPropertyChanged(nameof(CanOk));
			Transaction.OnTenderEvent_AmountChanged(SelectedTenderEntry);
		}

		/// <summary>
		/// Calculates the food stamp tax exempt if tranaction items contains a food stamp item.
		/// </summary>
		/// <param name="isForce">if set to <c>true</c> [is force].</param>
		private void CalculateFoodStampTaxExempt(bool isForce = false)
		{
			// if tenderEntry.amount not equal zero then calculate tax
			if (TenderEntryCollection.Any(x => x.IsFoodStampTender && x.Amount != 0) &&
				FoodStampsAmount != 0)
			{
				// The guard above keeps FoodStampsAmount nonzero, which the division in the
				// process step needs.
				CalculateFoodStampTaxExempt_Process(isForce);
			}
		}

		/// <summary>
		/// Undoes the exemption by zeroing food stamp tender amounts before recomputing, which
		/// leaves a share of zero.
		/// </summary>
		private void CancelCalculateFoodStampTaxExempt(bool isForce = false)
		{
			if (TenderEntryCollection.Any(x => x.IsFoodStampTender && x.Amount != 0) &&
				FoodStampsAmount != 0)
			{
				// reset tenderEntry
				foreach (ITenderEntry ti in TenderEntryCollection.Where(x => x.IsFoodStampTender && x.Amount != 0))
				{
					ti.Amount = 0;
				}

				CalculateFoodStampTaxExempt_Process(isForce);
			}
		}

		private void CalculateFoodStampTaxExempt_Process(bool isForce = false)
		{
			// The exempt share is food stamp tendered divided by the eligible amount: 15.00 of
			// 60.00 gives 0.25. FoodStampsAmount must not be zero. Items are rewritten only when
			// the share changes or isForce is set.
			decimal taxExemptPercent = TenderEntryCollection.Where(x => x.IsFoodStampTender).Sum(x => x.Amount) / FoodStampsAmount;
			if (_foodStampTaxExcemptPercent != taxExemptPercent || isForce)
			{
				// calculates tax exempt percent
				foreach (ITransactionItem ti in Transaction.TransactionItemCollection.Where(x => x.IsFoodStampItem))
				{
					ti.FoodStampTaxExcemptPercent = taxExemptPercent;
				}

				_foodStampTaxExcemptPercent = taxExemptPercent;
			}
		}

		/// <summary>
		/// Tenders the finalize.
		/// </summary>
		private void TenderFinalize()
		{
			try
			{
				if (!Transaction.OnTenderEvent_After())
				{
					if (Transaction.Transaction_TransactionType == TransactionType.Act_Payout ||
						Transaction.Transaction_TransactionType == TransactionType.Act_Drop)
					{
						// A drop or payout with nothing on the selected entry and positive change
						// goes back through the exact-amount path. The flags are cleared first
						// because OnExactAmountOK re-enters OnExecuteOkCommand, which returns
						// early while either flag is set.
						if (this.SelectedTenderEntry.Amount == 0 && this.Change > 0)
						{
							this.IsBusy = false;
							this.IsOkProcessing = false;
							this.OnExactAmountOK(null);
							return;
						}
					}

					if (!ValidateAllEnteredTender_PreventOverTendering_BeforePosting(false))
					{
						this.IsBusy = false;
						this.IsOkProcessing = false;
						return;
					}

					TenderFinalze_Processing();
				}
				else
				{
					if (SelectedTenderEntry.IsExactAmountTender)
					{
						// reset unnecessary flag
						SelectedTenderEntry.IsExactAmountTender = false;
					}

					if (!ValidateAllEnteredTender_PreventOverTendering_BeforePosting())
					{
						this.IsBusy = false;
						this.IsOkProcessing = false;
						return;
					}

					TenderFinalze_Processing();
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and not rethrown. The finally block always releases both
				// busy flags, including after the early returns.
				Logger.WriteException(ex);
			}
			finally
			{
				IsBusy = false;
				TransactionViewModel.IsBusy = false;
			}
		}

		private void TenderFinalze_Processing()
		{
			decimal change = this.Change;
			// Change goes from the selected foreign tender back to home currency, then into the
			// default tender's currency. For example, 9.00 at rate 0.9 is 10.00, paid out as 12.00
			// at rate 1.2.
			if (change != 0 && SelectedTenderEntry != null && SelectedTenderEntry.Tender.IsForeign)
			{
				change = Math.Round(change / (decimal)this.SelectedTenderEntry.Tender.Currency.ExchangeRate.Value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			}

			Transaction.Transaction_TenderChange = Transaction.Tender_GetDefaultTender();
			if (change != 0 && Transaction.Transaction_TenderChange != null && Transaction.Transaction_TenderChange.IsForeign)
				change = Math.Round(change * (decimal)Transaction.Transaction_TenderChange.Currency.ExchangeRate.Value, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
			Transaction.Transaction_SetChange(change);

			// GP-635 update rule
			foreach (ITenderEntry tender in TenderEntryCollection)
			{
				// Return flags are cleared on every entry before posting.
				tender.IsReturnTender = false;
			}

			if (Transaction.Transaction_TransactionType != TransactionType.Act_PettyCashDeposit &&
				Transaction.Transaction_TransactionType != TransactionType.Act_PettyCashWithdraw)
			{
				if (ServiceProvider.IsRegistered(typeof(IDropControl)))
					ServiceProvider.UnRegisterService(typeof(IDropControl));

				// The dialog closes and the dashboard hides before posting. Result blocks until
				// the post task finishes.
				Close(true);

				if (TransactionViewModel.IsDashboardVisible)
					TransactionViewModel.IsDashboardVisible = false;
				Task<Tuple<bool, RHException>> result = Transaction.Transaction_Post();
				if (result.Result.Item2 != null)
					Logger.WriteRHException(result.Result.Item2);


			}
			else
			{
				if (Transaction.Transaction_TransactionType == TransactionType.Act_PettyCashDeposit)
				{
					// Count screens raise their completion event before the dialog closes and the
					// transaction posts.
					this.Transaction.OnOpeningAmountsEvent_TenderCompleted();
				}
				else
				{
					this.Transaction.OnClosingAmountsEvent_TenderCompleted();
				}

				this.Close(true);

				// hide the parent control after dialog is closed
				if (TransactionViewModel.IsDashboardVisible)
					TransactionViewModel.IsDashboardVisible = false;

				System.Threading.Tasks.Task<Tuple<bool, RHException>> result = Transaction.Transaction_Post();
				if (result.Result.Item2 != null)
					Logger.WriteRHException(result.Result.Item2);
			}

			IsBusy = false;
		}

		#endregion
	}

}
