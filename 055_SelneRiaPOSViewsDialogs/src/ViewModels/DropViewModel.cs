/*
 * Collects the amount, comment and recipient for a cash drop or payout. On OK it writes them onto
 * the transaction's DropPayout and starts tendering. The transaction type set before the dialog
 * opens decides which reason-code type, configuration option and title apply. The constructor
 * records whether reason codes of that type are missing, and that flag gates both the
 * select-reason-code command and the OK check. Init must be called separately to fill MaxAmount.
 * OK and Cancel both close the dialog, hide the dashboard and unregister IDropControl; Cancel also
 * resets the transaction to StartOfDay and clears the chosen reason code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class DropViewModel : RHDialogViewModelBase
    {
        /// <summary>
        /// Backing fields for the bound properties; _amount holds the figure as entered and is
        /// negated only when copied to the DropPayout.
        /// </summary>
        private string _comment;
        private float _amount;
        private float _maxAmount;

        private string _toValue;
        /// <summary>
        /// Written by the IsCashPayout setter, while the getter derives its value from the
        /// transaction type instead.
        /// </summary>
        private bool _isCashPayout;

        /// <summary>
        /// True when the transaction has no reason codes of the matching type (CustomerDrop for
        /// drops, CustomerPayout otherwise); set once in the constructor and never changed
        /// afterwards.
        /// </summary>
        private bool _isRequireReasonCode;

        #region Constructor
        public DropViewModel()
        {
            // Any type other than Drop, including Payout, falls to the CustomerPayout branch.
            // base.Transaction is read without a null check, so a transaction must exist when the
            // dialog is constructed.
            if (base.Transaction.Transaction_TransactionType == TransactionType.Drop)
            {
                var isCustomerDropReasonCodeExist = base.Transaction.ReasonCode_GetCollection(ReasonCodeType.CustomerDrop);
                _isRequireReasonCode = !isCustomerDropReasonCodeExist.Any();
            }
            else
            {
                var isCustomerPayoutReasonCodeExist = base.Transaction.ReasonCode_GetCollection(ReasonCodeType.CustomerPayout);
                _isRequireReasonCode = !isCustomerPayoutReasonCodeExist.Any();
            }
        }
        #endregion Constructor

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                NotifyPropertyChanged("Comment");
            }
        }

        public float Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                NotifyPropertyChanged("Amount");
            }
        }

        public float MaxAmount
        {
            get { return _maxAmount; }
            set
            {
                _maxAmount = value;
                NotifyPropertyChanged("MaxAmount");
            }
        }

        public string ToValue
        {
            get { return _toValue; }
            set
            {
                _toValue = value;
                NotifyPropertyChanged("ToValue");
            }
        }

        /// <summary>
        /// Returns true only when the transaction type is Payout, whatever value was last assigned
        /// through the setter.
        /// </summary>
        public bool IsCashPayout
        {
            get
            {
                return (base.Transaction.Transaction_TransactionType == TransactionType.Payout);
            }
            set
            {
                _isCashPayout = value;
                NotifyPropertyChanged("IsCashPayout");
            }
        }

        /// <summary>
        /// Gives the payout title for Payout, the drop title for Drop and an empty string for any
        /// other transaction type.
        /// </summary>
        public string Title
        {
            get
            {
                if (base.Transaction.Transaction_TransactionType == TransactionType.Payout)
                {
                    return SharedConstants.TRANSACTION_PAYOUT_CONTROLTITLE;
                }
                if (base.Transaction.Transaction_TransactionType == TransactionType.Drop)
                {
                    return SharedConstants.TRANSACTION_DROP_CONTROLTITLE;
                }
                return string.Empty;
            }
        }
    
        private RelayCommand selectReasonCodeCommand;

        /// <summary>
        /// Built lazily on first access so the same RelayCommand instance is reused; it is enabled
        /// only when reason codes of the matching type exist.
        /// </summary>
        public ICommand SelectReasonCodeCommand
        {
            get
            {
                if (selectReasonCodeCommand == null)
                {
                    selectReasonCodeCommand = new RelayCommand(OnSelectReasonCode, CanSelectReasonCode);
                }
                return selectReasonCodeCommand;
            }
        }

        /// <summary>
        ///   Select reason code command is executed.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void OnSelectReasonCode(object parameter)
        {
            // Proceeds only when an IConfiguration service is registered. It then resolves
            // ITransaction from the service provider, not base.Transaction, and asks it to open
            // the reason-code dialog.
            if (ServiceProvider.IsRegistered(typeof(IConfiguration)))
            {
                var transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
                if (transaction != null)
                {
                    var cutomerReasonCodeTypes = new List<ReasonCodeType>();
                    var isRequiredReasonCode = false;

                    if (base.Transaction.Transaction_TransactionType == TransactionType.Drop)
                    {
                        cutomerReasonCodeTypes.Add(ReasonCodeType.CustomerDrop);
                        // The dialog is told a code is mandatory only when the constructor's flag
                        // is set and configuration requires reason codes on drops; the payout
                        // branch does the same with the payouts option.
                        isRequiredReasonCode = _isRequireReasonCode && base.Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDrops;
                    }
                    else
                    {
                        cutomerReasonCodeTypes.Add(ReasonCodeType.CustomerPayout);
                        isRequiredReasonCode = _isRequireReasonCode && base.Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnPayouts;
                    }

                    transaction.OnReasonCodeEvent_InvokeReasonCodeDialog(cutomerReasonCodeTypes, isRequiredReasonCode);
                }
            }
        }
        

        /// <summary>
        /// Disables reason-code selection when no codes of the matching type exist.
        /// </summary>
        private bool CanSelectReasonCode(object parameter)
        {
            return !_isRequireReasonCode;
        }

        private RelayCommand clearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (clearCommand == null)
                {
                    clearCommand = new RelayCommand(OnClear, CanClear);
                }
                return clearCommand;
            }
        }

        /// <summary>
        ///   Clear command is executed.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void OnClear(object parameter)
        {
            // Clearing the chosen code disables ClearCommand through CanClear, and can disable OK
            // when configuration requires a code.
            base.Transaction.Drop_ReasonCode = null;            
        }

        private bool CanClear(object parameter)
        {
            return (base.Transaction.Drop_ReasonCode != null);
        }

        /// <summary>
        /// Fills MaxAmount from the current batch's SalesPlusTax, cast to float; the constructor
        /// does not call it, so the owner must. With a null Transaction, MaxAmount keeps its
        /// previous value, which is 0 on a new instance.
        /// </summary>
        public void Init()
        {
            if (base.Transaction != null)
            {
                // --- set MaxAmount property based on SalePlusTax amount
                MaxAmount = (float) base.Transaction.BatchCurrent.SalesPlusTax;
            }
        }

        #region implement virtual members

        /// <summary>
        /// Called when [execute ok command].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteOkCommand(object parameter)
        {
            // The base handler runs first. The remaining steps are wrapped so that any exception
            // is logged and swallowed, leaving the transaction in whatever state it had reached.
            base.OnExecuteOkCommand(parameter);

            try
            {
                if (Transaction != null)
                {
                    // Reuses an existing DropPayout and creates one only when it is missing; the
                    // ID is reset to 0 either way.
                    if (Transaction.DropPayout == null)
                    {
                        Transaction.DropPayout = Transaction.DropPayout_Create();
                    }
                    
                    Transaction.DropPayout.ID = 0;

                    // Stored negated: an entry of 25 is recorded as -25 on the DropPayout.
                    Transaction.DropPayout.Amount = Amount * -1;
                    Transaction.DropPayout.Comment = Comment;
                    Transaction.DropPayout.Recipient = ToValue;

                    // The dialog closes before tendering begins, so an exception in the later
                    // steps is only logged and the dialog stays closed.
                    Close(true);

                    // --- hide dashboard if it is visible
                    if (TransactionViewModel.IsDashboardVisible)
                    {
                        TransactionViewModel.IsDashboardVisible = false;
                    }

                    // Tendering starts only for Drop or Payout; any other type stops after the
                    // DropPayout is filled.
                    if (Transaction.Transaction_TransactionType == TransactionType.Drop || 
                        Transaction.Transaction_TransactionType == TransactionType.Payout)
                    {
                        // request tendering control for this transaction
                        Transaction.Transaction_TenderBegin();
                    }

                    // --- unregister IDropControl
                    if (ServiceProvider.IsRegistered(typeof(IDropControl)))
                    {
                        // Removed on both OK and Cancel, so a registered IDropControl does not
                        // outlive this dialog.
                        ServiceProvider.UnRegisterService(typeof (IDropControl));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
        }

        /// <summary>
        ///   Called when the CanExecute part of the OK command is executed.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        ///   Return true if the command can execute.
        /// </returns>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // OK is allowed when no matching reason codes exist, when configuration does not
            // require one, or when one has been chosen. Example: a drop with CustomerDrop codes
            // present, drops requiring a code and Drop_ReasonCode null gives false, so OK stays
            // disabled until a code is picked.
            if (base.Transaction.Transaction_TransactionType == TransactionType.Drop)
            {
                return _isRequireReasonCode ||
                       !base.Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnDrops ||
                       base.Transaction.Drop_ReasonCode != null;
            }
            
            // Every type other than Drop uses the payouts option, and both branches test the same
            // Drop_ReasonCode.
            return _isRequireReasonCode ||
                   !base.Configuration.ConfigurationOptions.ReasonCode_ReasonCodeRequiredOnPayouts ||
                   base.Transaction.Drop_ReasonCode != null;
        }

        /// <summary>
        /// Called when [execute cancel command].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            base.OnExecuteCancelCommand(parameter);

            // After closing, the transaction type returns to StartOfDay and any chosen reason code
            // is cleared, so the next drop or payout starts without it.
            this.Close(false);

            base.Transaction.Transaction_TransactionType = TransactionType.StartOfDay;
            base.Transaction.Drop_ReasonCode = null;

            // --- hide dashboard if it is visible
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            // --- unregister IDropControl
            if (ServiceProvider.IsRegistered(typeof(IDropControl)))
            {
                ServiceProvider.UnRegisterService(typeof(IDropControl));
            }

        }
        #endregion implement virtual members
    }
}
