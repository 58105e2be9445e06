/*
 * Backs a lookup dialog that totals cash by denomination. Refresh turns each tender denomination
 * into a CurrencyCalculatorModel with quantity zero and subscribes to its change events.
 * Recalculate keeps Total equal to the sum of the models' Total values, and any property change on
 * any model reruns the whole sum. OK closes the dialog with Total as its result and is enabled
 * only while Total is not zero; Cancel closes with false. Handlers are detached on each Refresh
 * and again on dispose.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Views.Dialogs.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class CurrencyCalculatorViewModel : RHLookupDialogViewModelBase
    {
        private ObservableCollection<CurrencyCalculatorModel> currencies;
        private decimal total;
        private CultureInfo culture;

        #region Properties
        /// <summary>
        /// Created on first read, so the list is never null, even before Refresh runs.
        /// </summary>
        public ObservableCollection<CurrencyCalculatorModel> Currencies
        {
            get
            {
                if (currencies == null)
                {
                    currencies = new ObservableCollection<CurrencyCalculatorModel>();
                }
                return currencies;
            }
        }

        public decimal Total
        {
            get { return total; }
            set
            {
                if (total != value)
                {
                    total = value;
                    NotifyPropertyChanged("Total");
                }
            }
        }

        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                if (culture != value)
                {
                    culture = value;
                    NotifyPropertyChanged("Culture");
                }
            }
        }
        #endregion


        /// <summary>
        /// Handlers are detached before clearing so that discarded models can no longer trigger
        /// Recalculate. The list is then rebuilt in input order. The closing Recalculate is needed
        /// because quantities are set before subscribing, so no model event fires while the list is
        /// built.
        /// </summary>
        public void Refresh(IEnumerable<ITenderDenominations> tenderDenominations, CultureInfo culture)
        {
            Culture = culture;
            ClearHandles();
            Currencies.Clear();
            foreach (ITenderDenominations item in tenderDenominations)
            {
                CurrencyCalculatorModel itemControllerViewModel = new CurrencyCalculatorModel
                {
                    Description = item.Description,
                    Value = item.Value,
                    Quantity = 0
                };
                itemControllerViewModel.PropertyChanged += Currency_PropertyChanged;
                Currencies.Add(itemControllerViewModel);
            }
            Recalculate();
        }

        #region "Override's"
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Any other argument type leaves the list and Total as they were.
            InitCurrencyCalculatorControlArgs args = argument as InitCurrencyCalculatorControlArgs;
            if (args != null)
            {
                Refresh(args.TenderDenominations, args.Culture);
                return;
            }
        }

        protected override void OnDispose()
        {
            ClearHandles();
            base.OnDispose();
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            Close(Total);
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return Total != 0;
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
        }
        #endregion

        private void ClearHandles()
        {
            foreach (CurrencyCalculatorModel model in Currencies)
            {
                model.PropertyChanged -= Currency_PropertyChanged;
            }
        }


        private void Recalculate()
        {
            // Example: model totals of 5, 10 and 0 give 15; an empty list gives 0.
            Total = Currencies.Sum(o => o.Total);
        }

        private void Currency_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Recalculate();
        }
    }
}
