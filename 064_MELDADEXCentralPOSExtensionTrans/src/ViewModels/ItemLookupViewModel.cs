/*
 * Drives the item lookup dialog. It runs searches on the transaction by free text, by multiple
 * terms, by department/category filter, by department or category code, or for substitutes, and it
 * adds the chosen items to the transaction. OnInit picks one search from the init arguments.
 * OnExecuteSearchCommand chooses between a braced filter search and a text search with a
 * multi-term fallback. Each search runs a Transaction method with SearchCriteria or DepCatFilter,
 * then sets Filter to describe the search and clears SearchCriteria. The HQ availability command
 * opens a separate dialog for the first selected item and is offered only when a REST server URL
 * is configured.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Commands;
using Read = SelneRia.POS.Core.Shared.Enumerations;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using SelneRia.POS.Core.BaseDialogs;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using MELDADEX.Central.POS.Extension.Transaction.Views;
using Strings = MELDADEX.Central.POS.Extension.Transaction.Properties.Strings;
using SharedConstants = SelneRia.POS.Core.Shared.SharedConstants;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class ItemLookupViewModel : RHLookupDialogViewModelBase
    {
        public ItemLookupViewModel()
            : base("ItemLookupViewModel")
        {
            // The HQ check is shown only when RestServerUrl is non-blank and parses as an absolute
            // URI; otherwise it stays false.
            if (!string.IsNullOrWhiteSpace(ApplicationContext.RestServerUrl) && Uri.IsWellFormedUriString(ApplicationContext.RestServerUrl, UriKind.Absolute))
            {
                IsHqAvailabilityCheckVisible = true;
            }
        }

        private RelayCommand _hqAvailabilityCommand;
        private IBaseItem _selectedLookupItem;

        public bool IsHqAvailabilityCheckVisible
        {
            get
            {
                return _isHqAvailabilityCheckVisible;
            }
            set
            {
                if (_isHqAvailabilityCheckVisible == value) return;
                _isHqAvailabilityCheckVisible = value;
                NotifyPropertyChanged("IsHqAvailabilityCheckVisible");
            }
        }

        public RelayCommand HqAvailabilityCommand
        {
            get
            {
                return _hqAvailabilityCommand ?? (_hqAvailabilityCommand = new RelayCommand(ExecuteHqAvailability, OnCanExecuteStoreAvailabilityCommand));
            }
        }

        protected bool OnCanExecuteStoreAvailabilityCommand(object parameter)
        {
            // Side effect: each CanExecute query also sets CurrentLookupItem to the first selected
            // IBaseItem, or to null when nothing is selected.
            CurrentLookupItem = this.SelectedLookupItems?.OfType<IBaseItem>().FirstOrDefault();

            // The command is disabled when nothing is selected and for item classes and voucher
            // templates, redeemed or not.
            return CurrentLookupItem != null
                   && CurrentLookupItem.ItemType != SelneRia.POS.Core.Shared.Enumerations.ItemType.ItemClass
                   && CurrentLookupItem.ItemType != SelneRia.POS.Core.Shared.Enumerations.ItemType.VoucherTemplate
                   && CurrentLookupItem.ItemType != SelneRia.POS.Core.Shared.Enumerations.ItemType.VoucherTemplateRedeemed;
        }

        private void ExecuteHqAvailability(object o)
        {
            // Read again because the selection may have changed since CanExecute last ran.
            CurrentLookupItem = this.SelectedLookupItems?.OfType<IBaseItem>().FirstOrDefault();

            if (CurrentLookupItem == null)
                return;

            var control = new HqAvalaibilityControl(CurrentLookupItem.ItemLookupCode);
            var dialog = new RHDialog();
            // Shows the availability control in a modal dialog; the control receives only the
            // lookup code.
            dialog.ShowDialog(control);
        }

        /// <summary>
        /// Starts empty, so text searches run without a department/category restriction.
        /// </summary>
        private string _depCatFilter = "";
        private bool _isHqAvailabilityCheckVisible;
        /// <summary>
        /// Set by InitForSubstitute and cleared by the other init paths. Cancel reads it to reload
        /// the full list after a substitute search.
        /// </summary>
        private bool _isSubstituteSearch;
        private int _itemSubstituteID;
        private DelegateCommand refreshCommand;
        private ObservableCollection<object> _selectedLookupItems;
        private IBaseItem _currentLookupItem;

        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                    refreshCommand = new DelegateCommand(ExecuteRefresh);
                return refreshCommand;
            }
        }

        public ObservableCollection<object> SelectedLookupItems
        {
            get
            {
                return _selectedLookupItems;
            }
            set
            {
                if (_selectedLookupItems != value)
                {
                    _selectedLookupItems = value;
                    NotifyPropertyChanged("SelectedLookupItems");
                }
            }
        }

        public IBaseItem CurrentLookupItem
        {
            get
            {
                return _currentLookupItem;
            }
            set
            {
                if (_currentLookupItem != value)
                {
                    _currentLookupItem = value;
                    NotifyPropertyChanged("CurrentLookupItem");
                }
            }
        }

        /// <summary>
        /// DepCat filter part of search.
        /// </summary>
        public string DepCatFilter
        {
            get
            {
                return _depCatFilter;
            }
            set
            {
                if (_depCatFilter != value)
                {
                    _depCatFilter = value;
                    NotifyPropertyChanged("DepCatFilter");
                }
            }
        }
        /// <summary>
        /// Used to decide whether to display cancel and subsitute search or cancel only.
        /// </summary>
        public bool IsSubstituteSearch
        {
            get
            {
                return _isSubstituteSearch;
            }
            set
            {
                _isSubstituteSearch = value;
            }
        }
        /// <summary>
        /// ID of subsitute items sought.
        /// </summary>
        public int ItemSubstituteId
        {
            get
            {
                return _itemSubstituteID;
            }
            set
            {
                _itemSubstituteID = value;
            }
        }

        // Get items that match multiple search terms.
        public async void GetItemsByMultipleTerm()
        {
            try
            {
                IsBusy = true;
                // The multi-term search runs off the UI thread. Filter takes the searched text
                // only once the search finishes.
                await Task.Run(() => Transaction.TransactionItem_SearchByMultipleTerm(SearchCriteria));
                // Filter keeps the searched text for display, while the search box is cleared for
                // the next entry.
                Filter = SearchCriteria;
                DepCatFilter = "";
                SearchCriteria = "";
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                throw ex;
            }
        }

        /// <summary>
        /// Directly get search result from all available items.
        /// </summary>
        public void GetItemsByCriteriaAndDepCat()
        {
            try
            {
                IsBusy = true;
                // Called directly rather than through Task.Run, so this search runs on the calling
                // thread.
                Transaction.TransactionItem_SearchByCriteriaAndDepCat(SearchCriteria, DepCatFilter);
                Filter = SearchCriteria;
                SearchCriteria = "";
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                throw ex;
            }
        }

        /// <summary>
        /// Directly get items matching the DepCat filter
        /// </summary>
        public async void GetItemsByDepCat()
        {
            try
            {
                IsBusy = true;
                await Task.Run(() => Transaction.TransactionItem_SearchByDepCat(DepCatFilter));
                // Filter shows the braced form, so DepCatFilter "A1" gives "{A1}". This is the
                // same syntax OnExecuteSearchCommand recognises.
                Filter = "{" + DepCatFilter + "}";
                SearchCriteria = "";
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                throw ex;
            }
        }

        /// <summary>
        /// Directly get subsitute items
        /// </summary>
        /// <param name="item"></param>
        public async void GetSubstitutItems(IItem item)
        {
            try
            {
                // Searches substitutes by the item's ID. Afterwards Filter shows the substitute
                // message formatted with the item's lookup code.
                await Task.Run(() => Transaction.TransactionItem_SearchSubstituteItemByID(item.ID));
                Filter = String.Format(SharedConstants.ITEM_ACTION_SUBSTITUTESFOR_MESSAGE, item.ItemLookupCode);
                SearchCriteria = "";
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                throw ex;
            }
        }

        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            // Without InitItemLookupControlArgs the dialog opens with the plain criteria search.
            var args = argument as InitItemLookupControlArgs;
            if (args != null)
            {
                // Checks run in priority order: search text, substitute item, department code,
                // category code, then dep/cat filter, and the first one present wins. Example:
                // arguments with both a department code and a category code search by department
                // only.
                if (!string.IsNullOrWhiteSpace(args.SearchCriteria))
                {
                    InitForSearchCriteria(args.SearchCriteria, args.DepCatFilter ?? "");
                }
                else if (args.SubstituteItem != null)
                {
                    InitForSubstitute(args.SubstituteItem);
                }
                else if (!string.IsNullOrWhiteSpace(args.DepartmentCode))
                {
                    InitForDepCodeLookup(args.DepartmentCode);
                }
                else if (!string.IsNullOrWhiteSpace(args.CategoryCode))
                {
                    InitForCatCodeLookup(args.CategoryCode);
                }
                else if (!string.IsNullOrWhiteSpace(args.DepCatFilter))
                {
                    InitForDepCatLookup(args.DepCatFilter);
                }
                else
                {
                    
                    // With no usable argument, runs the criteria search with the current
                    // SearchCriteria and DepCatFilter.
                    GetItemsByCriteriaAndDepCat();
                }
            }
            else
            {
                GetItemsByCriteriaAndDepCat();
            }
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Cancel works in two stages: with text in the search box it only clears the text, and
            // with an empty box it closes the dialog.
            if (string.IsNullOrWhiteSpace(SearchCriteria))
            {
                Close(false);
                // After a substitute search, the list is reset to the normal criteria search once
                // the dialog has closed.
                if (IsSubstituteSearch)
                {
                    GetItemsByCriteriaAndDepCat();
                }
                if (TransactionViewModel.IsDashboardVisible)
                {
                    TransactionViewModel.IsDashboardVisible = false;
                }
            }
            else
            {
                SearchCriteria = "";
            }

            
            
        }

        protected override void OnExecuteOkCommand(object parameter)
        {

            // Only the first selected item decides the branch. OnCanExecuteOkCommand requires a
            // non-empty selection before this runs.
            CurrentLookupItem = this.SelectedLookupItems.OfType<IBaseItem>().FirstOrDefault();
            if (CurrentLookupItem.ItemType == SelneRia.POS.Core.Shared.Enumerations.ItemType.ItemClass)
            {
                // An item class is not added directly. Its class is looked up by lookup code and
                // the lot matrix selection view opens; other selected items are not added in this
                // branch.
                var itemClass = Transaction.ItemClass_GetByItemLookupCode(CurrentLookupItem.ItemLookupCode);
                if (itemClass != null)
                {
                    Transaction.TransactionItem_InvokeLotMatrixSelectionView(itemClass);
                }
            }
            else
            {
                // Adds every selected item by lookup code in a single call.
                this.Transaction.TransactionItem_Add(this.SelectedLookupItems.OfType<IBaseItem>().Select(o => o.ItemLookupCode));
            }
            this.Close(true);
        }

        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            return (this.SelectedLookupItems != null && this.SelectedLookupItems.Count > 0);
        }

        /// <summary>
        /// If string starts and ends with {}, it is getting the filter criteria.
        /// Otherwise, it is getting the actual trimmed search criteria.
        /// </summary>
        protected override async void OnExecuteSearchCommand()
        {
            // The pattern is anchored only at the start: it matches text that begins with '{' and
            // has a '}' somewhere after it. Example: "{Shoes}" becomes DepCatFilter "Shoes".
            Regex rx = new Regex(@"^{.*}");
            if (rx.Match(SearchCriteria).Success)
            {
                // TrimStart and TrimEnd remove every leading '{' and every trailing '}', so
                // "{{A}}" also gives "A".
                DepCatFilter = SearchCriteria.TrimStart('{').TrimEnd('}');
                GetItemsByDepCat();
            }else
            {
                Filter = SearchCriteria;
                DepCatFilter = "";
                try
                {
                    IsBusy = true;
                    // First a plain criteria search with no dep/cat restriction.
                    await Task.Run(() => Transaction.TransactionItem_SearchByCriteriaAndDepCat(SearchCriteria, DepCatFilter));
                    // Falls back to a multi-term search only when nothing matched and the text
                    // contains a space. For example, "red shirt" with no direct match is retried
                    // as separate terms, while "shirt" is not retried.
                    if (Transaction.ItemLookupCollection.Count == 0 && SearchCriteria.Contains(" "))
                    {
                        DepCatFilter = "";
                        await Task.Run(() => Transaction.TransactionItem_SearchByMultipleTerm(SearchCriteria));
                    }
                    // After a text search both the search box and Filter end empty, so unlike the
                    // other searches no filter text stays on screen.
                    SearchCriteria = "";
                    Filter = SearchCriteria;
                    DepCatFilter = "";
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    TransactionViewModel.IsBusy = false;
                    throw ex;
                }
                finally
                {
                    IsBusy = false;
                    // The transaction view's busy flag is also cleared, on success and on failure.
                    TransactionViewModel.IsBusy = false;
                }
            }
            
        }

        protected override void OnExecuteClearSearchCommand()
        {
            base.OnExecuteClearSearchCommand();
            // DepCatFilter is emptied before the check, so the else branch runs and the full
            // criteria search reloads.
            DepCatFilter = "";
            if (!string.IsNullOrWhiteSpace(DepCatFilter))
            {
                this.GetItemsByDepCat();
            }
            else
            {
                this.GetItemsByCriteriaAndDepCat();
            }
        }

        protected override void Close(object dialogResult = null)
        {
            base.Close(dialogResult);
            // The selection is cleared after closing so the next opening starts with nothing
            // selected. This also happens after OK has already used the selection.
            SelectedLookupItems.Clear();
        }

        private void ExecuteRefresh()
        {
            // Resets all search state and reloads the unfiltered list.
            SearchCriteria = "";
            Filter = "";
            DepCatFilter = "";
            GetItemsByCriteriaAndDepCat();
        }

        private void InitForSearchCriteria(String searchCriteria, string depCat)
        {
            IsSubstituteSearch = false;
            DepCatFilter = depCat;
            SearchCriteria = searchCriteria;
            // OnInit only calls this with non-blank text, so from there the search always runs.
            if (searchCriteria != "")
            {
                this.Filter = searchCriteria;
                // GetItemsByCriteriaAndDepCat sets Filter again and clears SearchCriteria.
                GetItemsByCriteriaAndDepCat();
            }
        }

        private void InitForSubstitute(IItem item)
        {
            // This Filter text is shown while the search runs. GetSubstitutItems overwrites it
            // with the SharedConstants message when the search completes.
            Filter = String.Format(SelneRia.POS.Resources.Strings.ITEM_ACTION_SUBSTITUTESFOR_MESSAGE, item.ItemLookupCode);
            IsSubstituteSearch = true;
            GetSubstitutItems(item);
        }

        private void InitForDepCatLookup(string depCat)
        {
            IsSubstituteSearch = false;
            // A blank filter leaves the list as it is.
            if (!string.IsNullOrWhiteSpace(depCat))
            {
                DepCatFilter = depCat;
                this.GetItemsByDepCat();
            }
        }

        private async void InitForDepCodeLookup(string code)
        {
            IsSubstituteSearch = false;
            
            // A blank code skips the search entirely and leaves the busy flag untouched.
            if (!string.IsNullOrWhiteSpace(code))
            {
                try
                {
                    IsBusy = true;
                    await Task.Run(() => Transaction.TransactionItem_SearchByDepCode(code));
                    // Doubled braces are literal in the format string, so code "100" shows
                    // "{Department Code: 100}".
                    Filter = String.Format("{{Department Code: {0}}}", code);
                    SearchCriteria = "";
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    throw ex;
                }
            }
        }

        private async void InitForCatCodeLookup(string code)
        {
            IsSubstituteSearch = false;
            
            if (!string.IsNullOrWhiteSpace(code))
            {
                try
                {
                    IsBusy = true;
                    await Task.Run(() => Transaction.TransactionItem_SearchByCatCode(code));
                    // Same format as the department lookup: code "7" shows "{Category Code: 7}".
                    Filter = String.Format("{{Category Code: {0}}}", code);
                    SearchCriteria = "";
                    IsBusy = false;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    throw ex;
                }
            }
        }
    }
}
