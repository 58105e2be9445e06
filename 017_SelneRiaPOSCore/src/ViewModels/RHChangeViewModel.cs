/*
 * Prepares the change display for the current transaction. Init takes every tender entry with a
 * negative amount, clones it, and puts the clone with a positive amount into
 * ChangeTenderCollection. It then sets the visibility flags from that collection and the
 * transaction type. Total and TotalTendered format amounts for display, converting through the
 * selected tender's exchange rate and culture when that tender is foreign. All values are read
 * through the Transaction property of the base class.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;

namespace SelneRia.POS.Core.ViewModels
{
    /// <summary>
    /// ViewModel for the RHChange in the POS.
    /// This ViewModel will be used for tender change calculation and gift card issuance giving change
    /// </summary>
    public class RHChangeViewModel : BaseViewModel
    {
        private bool _isCashdrawer1Closed;
        private bool _isCashdrawer2Closed;

        private bool _isShowChangeDataGrid;
        private bool _isShowChangeTender;
        private bool _isShowTenderPanel;

        private string _status;

        private ITender _changeTender;

        private ObservableCollection<ITenderEntry> _changeTenderCollection;

        public bool IsCashVisibility
        {
            get
            {
                // False for zero or negative change.
                return this.Transaction.Transaction_Change > 0;
            }
        }

        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                NotifyPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Gets or sets the collection of change tenders
        /// </summary>
        public ObservableCollection<ITenderEntry> ChangeTenderCollection
        {
            get
            {
                return _changeTenderCollection;
            }
            set
            {
                _changeTenderCollection = value;
                NotifyPropertyChanged("ChangeTenderCollection");
            }
        }

        /// <summary>
        /// Gets or sets the current tender for the change
        /// </summary>
        public ITender ChangeTender
        {
            get
            {
                return _changeTender;
            }
            set
            {
                _changeTender = value;
                NotifyPropertyChanged("ChangeTender");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether considering the tender types available retriving change is possible
        /// </summary>
        public bool IsShowChangeDataGrid
        {
            get
            {
                return _isShowChangeDataGrid;
            }
            set
            {
                _isShowChangeDataGrid = value;
                NotifyPropertyChanged("IsShowChangeDataGrid");
            }
        }

        /// <summary>
        /// Gets or sets if the tender selection of change is visible
        /// </summary>
        public bool IsShowChangeTender
        {
            get
            {
                return _isShowChangeTender;
            }
            set
            {
                _isShowChangeTender = value;
                NotifyPropertyChanged("IsShowChangeTender");
            }
        }

        /// <summary>
        /// Gets or sets if the tender panel is visible
        /// </summary>
        public bool IsShowTenderPanel
        {
            get
            {
                return _isShowTenderPanel;
            }
            set
            {
                _isShowTenderPanel = value;
                NotifyPropertyChanged("IsShowTenderPanel");
            }
        }

        /// <summary>
        /// Gets the total tendered amount for the transaction. 
        /// Amount is converted into local currency right when foreign currency is used for tender
        /// </summary>
        public string TotalTendered
        {
            get
            {
                // When no foreign tender is selected, the transaction's total is formatted in the
                // current culture.
                decimal total = this.Transaction.Transaction_TotalWillBeTendered;
                if (this.Transaction.SelectedTenderEntry != null)
                {
                    if (this.Transaction.SelectedTenderEntry.Tender.IsForeign)
                    {
                        // Non-foreign entries contribute their AmountInCurrentCulture and the
                        // other foreign entries their Amount. That sum is multiplied by the
                        // selected tender's exchange rate and rounded to two places, and then the
                        // selected entry's AmountForeign is added without conversion. Example:
                        // 10.00 local plus 5.00 from another foreign entry at rate 1.5 gives
                        // 22.50, and 4.00 foreign on the selected entry makes 26.50.
                        total = Math.Round(
                                        (
                                            this.Transaction.TenderEntryCollection.Where(x => !x.Tender.IsForeign).Sum(x => x.AmountInCurrentCulture)
                                            + this.Transaction.TenderEntryCollection.Where(x => x.Tender.IsForeign && x != this.Transaction.SelectedTenderEntry).Sum(x => x.Amount)
                                        ) * (decimal)this.Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate, 2)
                                        + this.Transaction.SelectedTenderEntry.AmountForeign;
                        // Formatted with the selected tender's culture, so the currency symbol and
                        // separators follow that tender.
                        return string.Format(this.Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", total);
                    }
                }
                return string.Format("{0:C}", total);
            }
        }

        /// <summary>
        /// Gets the total transaction amount for the transaction.
        /// Amount is converted into local currency right when foreign currency is used for tender
        /// </summary>
        public string Total
        {
            get
            {
                decimal total = this.Transaction.Transaction_TotalWillBeTendered;
                if (this.Transaction.SelectedTenderEntry != null)
                {
                    if (this.Transaction.SelectedTenderEntry.Tender.IsForeign)
                    {
                        // Example: 100.00 at an exchange rate of 0.9 gives 90.00, rounded to two
                        // places and shown in the tender's culture.
                        total = Math.Round(total * (decimal)this.Transaction.SelectedTenderEntry.Tender.Currency.ExchangeRate, 2);
                        return string.Format(this.Transaction.SelectedTenderEntry.Tender.TenderCulture, "{0:C}", total);
                    }
                }
                return string.Format("{0:C}", total);
            }
        }

        /// <summary>
        /// Initialize the RHChange ViewModel
        /// </summary>
        public void Init()
        {
            try
            {
                // Status starts as the transaction-completed message constant.
                this.Status = SharedConstants.TRANSACTION_ACTION_TRANSACTIONCOMPLETED_MESSAGE;
                this.ChangeTender = this.Transaction.Tender_GetDefaultTender();
                // A new collection is built on every call, so repeated Init calls do not add up
                // entries.
                this.ChangeTenderCollection = new ObservableCollection<ITenderEntry>();
                foreach (ITenderEntry tenderEntry in this.Transaction.TenderEntryCollection)
                {
                    // Only negative entries are taken; entries with a positive or zero amount are
                    // skipped.
                    if (tenderEntry.Amount < 0)
                    {
                        // ChangeAmount is applied to the clone, not to the transaction's entry,
                        // and turns, for example, -5.00 into 5.00.
                        ITenderEntry negateTenderEntry = tenderEntry.Clone();
                        negateTenderEntry.ChangeAmount(negateTenderEntry.Amount * -1);
                        this.ChangeTenderCollection.Add(negateTenderEntry);
                    }
                }

                // The grid is shown only when there is at least one negative entry and the
                // transaction is neither CollectCash nor CreateGiftCard. Otherwise the change
                // tender selection is shown instead.
                this.IsShowChangeDataGrid = ChangeTenderCollection.Any() && this.Transaction.Transaction_TransactionType != TransactionType.CollectCash && this.Transaction.Transaction_TransactionType != TransactionType.CreateGiftCard;
                this.IsShowChangeTender = !this.IsShowChangeDataGrid;
                // The tender panel depends only on the transaction type, not on the change
                // entries.
                this.IsShowTenderPanel = this.Transaction.Transaction_TransactionType == TransactionType.Payment;
                // This pass works on the clones already in ChangeTenderCollection, after the flags
                // above were computed from it.
                foreach (ITenderEntry tenderEntry in this.ChangeTenderCollection)
                {
                    if (tenderEntry.Tender != null)
                    {
                        // For foreign tenders the amount is reset from the foreign amount. A
                        // negative AmountForeign goes through ChangeAmount with its sign flipped,
                        // while a non-negative one is assigned to Amount directly.
                        if (tenderEntry.Tender.IsForeign)
                        {
                            if (tenderEntry.AmountForeign < 0)
                            {
                                tenderEntry.ChangeAmount(tenderEntry.AmountForeign * -1);
                            }
                            else
                            {
                                tenderEntry.Amount = tenderEntry.AmountForeign;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Close(null) runs before the exception is passed on to the caller.
                this.Close(null);
                throw ex;
            }
        }
    }
}
