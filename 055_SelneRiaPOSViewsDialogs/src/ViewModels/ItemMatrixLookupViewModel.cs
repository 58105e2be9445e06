/*
 * Drives a lookup dialog that finds a matrix item by narrowing up to three dimensions. Searches
 * run on a background task through the transaction, with IsBusy raised for their duration.
 * Choosing an item class loads its components and fills list 1 with their distinct Detail1 values.
 * The overridden NotifyPropertyChanged then cascades: setting a list selects its first entry,
 * selecting dimension 1 or 2 rebuilds the next list, and selecting dimension 3 resolves the
 * matching component to an item. OK adds one unit of that item to the transaction after the dialog
 * closes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction;
using Telerik.Windows.Controls;
using Timer = System.Timers.Timer;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class ItemMatrixLookupViewModel : RHLookupDialogViewModelBase
    {

        private string _selectedDimension1;
        private string _selectedDimension2;
        private string _selectedDimension3;
        private ObservableCollection<string> _dimensionList1;
        private ObservableCollection<string> _dimensionList2;
        private ObservableCollection<string> _dimensionList3;
        /// <summary>
        /// Components of the selected class; the source for all three lists and for the final
        /// match. Starts empty, is replaced on each non-null class selection and is left as it is
        /// when the selection becomes null.
        /// </summary>
        private List<IItemClassComponent> components = new List<IItemClassComponent>();
        private string _dimensionTitle1;
        private string _dimensionTitle2;
        private string _dimensionTitle3;
        private IItem _selectedMatrixItem;
        private IItemClass _selectedLookupItem;

        public IItem SelectedMatrixItem
        {
            get { return _selectedMatrixItem; }
            set
            {
                _selectedMatrixItem = value;
                NotifyPropertyChanged("SelectedMatrixItem");
            }
        }

        /// <summary>
        /// Example: components (Red,S,-), (Red,M,-), (Blue,S,-) give list 1 [Red, Blue] and select
        /// Red; list 2 becomes [S, M] and selects S; list 3 is empty, so dimension 3 becomes "",
        /// which matches (Red,S,-) because a missing detail counts as empty.
        /// </summary>
        public IItemClass SelectedLookupItem
        {
            get { return _selectedLookupItem; }

            set
            {
                _selectedLookupItem = value;

                if (_selectedLookupItem != null)
                {
                    // A null result from the service becomes an empty list, so the LINQ filters
                    // below never see null.
                    components = Transaction.TransactionItem_GetAllComponentsForMatrixItem(_selectedLookupItem.ID)?.ToList() ?? new List<IItemClassComponent>();
                    DimensionTitle1 = _selectedLookupItem.Title1;
                    DimensionTitle2 = _selectedLookupItem.Title2;
                    DimensionTitle3 = _selectedLookupItem.Title3;
                    // Assigning this list starts the whole cascade down to SelectedMatrixItem, so
                    // the titles are set first.
                    DimensionList1 =
                        new ObservableCollection<string>(
                            components.Where(o => !string.IsNullOrWhiteSpace(o.Detail1)).Select(o => o.Detail1).Distinct());
                }
                else
                {
                    using (DeferRefresh())
                    {
                        // Clearing list 1 still cascades through the old components into lists 2
                        // and 3. The assignments that follow empty them again, and with no class
                        // selected the final match sets SelectedMatrixItem to null.
                        DimensionTitle1 = string.Empty;
                        DimensionTitle2 = string.Empty;
                        DimensionTitle3 = string.Empty;
                        DimensionList1 = new ObservableCollection<string>();
                        DimensionList2 = new ObservableCollection<string>();
                        DimensionList3 = new ObservableCollection<string>();
                    }
                }

                NotifyPropertyChanged("CurrentItemClass");
            }
        }

        public string DimensionTitle1
        {
            get { return _dimensionTitle1; }
            set
            {
                _dimensionTitle1 = value;
                NotifyPropertyChanged("DimensionTitle1");
            }
        }

        public string DimensionTitle2
        {
            get { return _dimensionTitle2; }
            set
            {
                _dimensionTitle2 = value;
                NotifyPropertyChanged("DimensionTitle2");
            }
        }

        public string DimensionTitle3
        {
            get { return _dimensionTitle3; }
            set
            {
                _dimensionTitle3 = value;
                NotifyPropertyChanged("DimensionTitle3");
            }
        }

        public bool IsVisibleDimensionList1
        {
            // True only when the list has at least one non-blank entry; a null list gives false.
            // The list setters raise this notification.
            get { return DimensionList1?.Where(x => !string.IsNullOrWhiteSpace(x)).Any() ?? false; }
        }

        public bool IsVisibleDimensionList2
        {
            get { return DimensionList2?.Where(x => !string.IsNullOrWhiteSpace(x)).Any() ?? false; }
        }

        public bool IsVisibleDimensionList3
        {
            get { return DimensionList3?.Where(x => !string.IsNullOrWhiteSpace(x)).Any() ?? false; }
        }

        public string SelectedDimension1
        {
            get { return _selectedDimension1; }
            set
            {
                _selectedDimension1 = value;
                NotifyPropertyChanged("SelectedDimension1");
            }
        }

        public string SelectedDimension2
        {
            get { return _selectedDimension2; }
            set
            {
                _selectedDimension2 = value;
                NotifyPropertyChanged("SelectedDimension2");
            }
        }

        public string SelectedDimension3
        {
            get { return _selectedDimension3; }
            set
            {
                _selectedDimension3 = value;
                NotifyPropertyChanged("SelectedDimension3");
            }
        }

        public ObservableCollection<string> DimensionList1
        {
            get { return _dimensionList1; }
            set
            {
                // The visibility notification is raised before the list's own. The list's
                // notification triggers the cascade, so it comes last.
                _dimensionList1 = value; NotifyPropertyChanged("IsVisibleDimensionList1");
                NotifyPropertyChanged("DimensionList1");
            }

        }

        public ObservableCollection<string> DimensionList2
        {
            get { return _dimensionList2; }
            set
            {
                _dimensionList2 = value; NotifyPropertyChanged("IsVisibleDimensionList2");
                NotifyPropertyChanged("DimensionList2");
            }
        }

        public ObservableCollection<string> DimensionList3
        {
            get { return _dimensionList3; }
            set
            {
                _dimensionList3 = value; NotifyPropertyChanged("IsVisibleDimensionList3");
                NotifyPropertyChanged("DimensionList3");
            }
        }

        /// <summary>
        /// Returns to its caller at the first await, before the search finishes. The finally block
        /// clears SearchCriteria whether or not the search throws, which is what lets
        /// OnCanExecuteOkCommand pass afterwards.
        /// </summary>
        public async void GetMatrixItems()
        {
            try
            {
                IsBusy = true;
                await Task.Run(() =>
                    {
                        Transaction.TransactionItem_SearchMatrixByCriteria(SearchCriteria);
                    });
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                SearchCriteria = string.Empty;
                IsBusy = false;
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);

            var args = argument as InitItemMatrixLookupControlArgs;
            // Both branches search; the argument only decides whether SearchCriteria is seeded
            // first. Without it, the search runs with whatever SearchCriteria already holds.
            if (args != null && !string.IsNullOrWhiteSpace(args.SearchCriteria))
            {
                SearchCriteria = args.SearchCriteria;
                GetMatrixItems();
            }
            else
            {
                GetMatrixItems();
            }
        }

        protected override void OnExecuteOkCommand(object parameter)
        {
            base.OnExecuteOkCommand(parameter);
            if (TransactionViewModel.IsDashboardVisible)
            {
                TransactionViewModel.IsDashboardVisible = false;
            }

            // The lookup code is read before closing, and the item is added only after the dialog
            // has closed.
            var itemLookupCode = SelectedMatrixItem.ItemLookupCode;
            Close(true);
            Transaction.TransactionItem_Add(itemLookupCode, 1);
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // OK needs a resolved item and no pending search text.
            return SelectedMatrixItem != null && string.IsNullOrWhiteSpace(SearchCriteria);
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            // With search text present, Cancel only clears the text, so a second Cancel is needed
            // to close.
            if (string.IsNullOrWhiteSpace(SearchCriteria))
            {
                Close(false);
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                    return;
                }
            }
            else
            {
                SearchCriteria = string.Empty;
            }
        }

        protected override void OnExecuteClearSearchCommand()
        {
            SearchCriteria = string.Empty;
            Filter = string.Empty;
            GetMatrixItems();
        }

        protected override void OnExecuteSearchCommand()
        {
            // Filter keeps the search text, because GetMatrixItems clears SearchCriteria when it
            // finishes.
            Filter = SearchCriteria;
            GetMatrixItems();
        }

        /// <summary>
        /// The base notification goes out first; each case then drives the next step of the
        /// cascade, ending in GetItemMatrixByDimensionCriteria.
        /// </summary>
        protected override void NotifyPropertyChanged(string propertyName)
        {
            base.NotifyPropertyChanged(propertyName);

            switch (propertyName)
            {
                case "SelectedDimension1":
                    if (components != null)
                    {
                        if (!string.IsNullOrWhiteSpace(SelectedDimension1))
                        {
                            // Only the Detail2 values of components whose Detail1 equals the
                            // chosen value, without duplicates.
                            DimensionList2 =
                         new ObservableCollection<string>(
                             components.Where(o => !string.IsNullOrWhiteSpace(o.Detail2) && o.Detail1 == SelectedDimension1)
                                 .Select(o => o.Detail2)
                                 .Distinct());
                        }
                        else
                        {
                            // With a blank first choice, every non-blank Detail2 of the class is
                            // offered.
                            DimensionList2 =
                         new ObservableCollection<string>(
                             components.Where(o => !string.IsNullOrWhiteSpace(o.Detail2))
                                 .Select(o => o.Detail2)
                                 .Distinct());
                        }
                    }
                    break;
                case "SelectedDimension2":

                    if (components != null)
                    {
                        if (!string.IsNullOrWhiteSpace(SelectedDimension2))
                        {
                            // Narrowed by both earlier choices, so only combinations that exist in
                            // the components appear.
                            DimensionList3 =
                       new ObservableCollection<string>(
                           components.Where(o => !string.IsNullOrWhiteSpace(o.Detail3) && o.Detail1 == SelectedDimension1 && o.Detail2 == SelectedDimension2)
                               .Select(o => o.Detail3)
                               .Distinct());
                        }
                        else
                        {
                            DimensionList3 =
                       new ObservableCollection<string>(
                           components.Where(o => !string.IsNullOrWhiteSpace(o.Detail3))
                               .Select(o => o.Detail3)
                               .Distinct());
                        }
                    }
                    break;
                case "SelectedDimension3":
                    // The dimension setters notify even when the value does not change, so
                    // reassigning dimension 3 always re-runs the match.
                    GetItemMatrixByDimensionCriteria();
                    break;
                case "DimensionList1":
                    // An empty list still selects "", so the cascade continues and always ends in
                    // a match attempt.
                    SelectedDimension1 = DimensionList1.FirstOrDefault() ?? string.Empty;
                    break;
                case "DimensionList2":
                    SelectedDimension2 = DimensionList2.FirstOrDefault() ?? string.Empty;
                    break;
                case "DimensionList3":
                    SelectedDimension3 = DimensionList3.FirstOrDefault() ?? string.Empty;
                    break;

            }
        }

        /// <summary>
        /// Takes the first component whose three details all equal the current choices, a missing
        /// detail counting as empty. If the same combination appears more than once, the earliest
        /// one wins.
        /// </summary>
        private void GetItemMatrixByDimensionCriteria()
        {
            if (SelectedLookupItem != null)
            {
                var searchDimensions =
              components.FirstOrDefault(
                  o => (o.Detail1 ?? string.Empty) == (SelectedDimension1 ?? string.Empty) && (o.Detail2 ?? string.Empty) == (SelectedDimension2 ?? string.Empty) && (o.Detail3 ?? string.Empty) == (SelectedDimension3 ?? string.Empty));

                if (searchDimensions != null)
                {
                    var item = Transaction.Item_GetByIDFromCacheVault(searchDimensions.ItemID);
                    if (item != null)
                    {
                        // An item with ID 0 is treated as no item.
                        SelectedMatrixItem = item.ID == 0 ? null : item;
                    }
                    else
                    {
                        SelectedMatrixItem = null;
                    }

                    return;
                }
            }

            // Reached when no class is selected or no component matches, so a stale item is never
            // left selected.
            SelectedMatrixItem = null;
        }
    }
}
