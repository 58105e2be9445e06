/*
 * Lets the operator confirm or override the weight of one transaction item. OnInit takes the unit
 * and item from an InitEnterItemWeightControlArgs, seeds both LocalWeight and Transaction.Weight
 * from the item's WeightEntering, and subscribes to the transaction's PropertyChanged. While
 * weight is automatic, each later Weight value is copied into LocalWeight. OK writes LocalWeight
 * to the item through TransactionItem_SetWeight and closes with that call's result; Cancel closes
 * with false. Both paths unsubscribe and then reset Transaction.Weight to 0.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// Represents the business logic for the Enter Item Weight dialog.
    /// </summary>
    public class EnterItemWeightViewModel : RHDialogViewModelBase
    {
        private string unit;
        public ITransactionItem TransactionItem { get; set; }
        
        #region Public Properties

        #region Unit

        public string Unit
        {
            get
            {
                return this.unit;
            }

            set
            {
                if (this.unit != value)
                {
                    this.unit = value;
                    // Notifies only when the text actually changes, so assigning the same unit
                    // again raises nothing.
                    NotifyPropertyChanged(() => Unit);
                }
            }
        }

        #endregion

        private double _localWeight;

        public double LocalWeight
        {
            get { return _localWeight; }
            set
            {
                // Unlike Unit, this notifies on every assignment, even when the value is
                // unchanged.
                _localWeight = value;
                NotifyPropertyChanged(() => LocalWeight);
            }
        }

        #endregion

        #region Overriden Methods

        protected override void OnExecuteOkCommand(object parameter)
        {
            base.OnExecuteOkCommand(parameter);
            // The boolean returned by TransactionItem_SetWeight becomes the dialog result passed
            // to Close below.
            bool ret = this.Transaction.TransactionItem_SetWeight(this.TransactionItem, LocalWeight);
            // Unsubscribing before resetting Weight to 0 keeps that reset from reaching
            // Tran_PropertyChanged, which in automatic mode would copy 0 into LocalWeight.
            this.Transaction.PropertyChanged -= Tran_PropertyChanged;
            Transaction.Weight = 0;
            this.Close(ret);
            OnRequestDispose();
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            this.Transaction.PropertyChanged -= Tran_PropertyChanged;
            Transaction.Weight = 0;
            this.Close(false);
            // Only the cancel path hides a visible dashboard here.
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            InitEnterItemWeightControlArgs arg = argument as InitEnterItemWeightControlArgs;

            // Any other argument type returns early, leaving Unit and TransactionItem unset and no
            // handler attached.
            if (arg == null)
            {
                return;
            
            }

            this.Unit = arg.Unit;
            this.TransactionItem = arg.TransactionItem;

            // Set the default internal value to the current weight
            this.Transaction.Weight = this.LocalWeight = TransactionItem.WeightEntering;

            // Check for progressive updates in weight from an automatic source.
            // Only if we are in automatic mode however.
            this.Transaction.PropertyChanged += new PropertyChangedEventHandler(Tran_PropertyChanged);
        }

        /// <summary>
        /// Reacts to a change of either Weight or IsWeightAutomatic. Switching IsWeightAutomatic to
        /// true copies the current Transaction.Weight at once; in manual mode changes are ignored,
        /// so LocalWeight keeps what the operator typed.
        /// </summary>
        void Tran_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Weight" || e.PropertyName == "IsWeightAutomatic")
            {
                if (this.Transaction.IsWeightAutomatic)
                {
                    this.LocalWeight = this.Transaction.Weight;
                }
            }
        }

        #endregion
    }
}
