/*
 * Runs item searches for the item lookup dialog on background tasks through the shared
 * Transaction, which holds the result list, and afterwards sets Filter to the text describing the
 * search and usually empties SearchCriteria so the input box clears. OnInit picks one starting
 * search from the init argument, the search command chooses between a brace-wrapped
 * department/category filter and free text, and Refresh, Clear and Cancel rerun the default
 * combined search. IsBusy is raised while most searches run and is lowered when they end. OK adds
 * the selected items, or opens the matrix selection for a matrix item, and closes the dialog, and
 * Close then empties the selection.
 */
namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    using SelneRia.POS.Core.BaseDialogs;
    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Commands;
    using SelneRia.POS.Core.Shared.Contracts.Arguments;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// Represents a collection of View functionality to be use by ItemLookupControl.
    /// </summary>
    public class ItemLookupViewModel : RHLookupDialogViewModelBase
    {
        /// <summary>
        /// Flag to mark if lookup page is used for substitute item search.
        /// </summary>
        private bool _isSubstituteSearch;

        /// <summary>
        /// Declare substitute item id.
        /// </summary>
        private int _itemSubstituteID;

        /// <summary>
        /// Declare filter by department/category string.
        /// </summary>
        private string _depCatFilter = string.Empty;

        /// <summary>
        /// Declare refresh command.
        /// </summary>
        private DelegateCommand refreshCommand;

        /// <summary>
        /// Declare field for SelectedLookupItems.
        /// </summary>
        private ObservableCollection<object> _selectedLookupItems;

        /// <summary>
        /// Declare field for CurrentLookupItem to store the item to be added.
        /// </summary>
        private IBaseItem _currentLookupItem;

        /// <summary>
        /// Gets refresh command.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                // The command is built on the first read only, so later reads return the same
                // instance and bindings keep one command.
                if (this.refreshCommand == null)
                {
                    this.refreshCommand = new DelegateCommand(this.ExecuteRefresh);
                }

                return this.refreshCommand;
            }
        }

        /// <summary>
        /// Gets or sets SelectedLookupItems, which is a collection of LookupItemSelectionEntity.
        /// </summary>
        /// <value> Selected lookup items collection. </value>
        public ObservableCollection<object> SelectedLookupItems
        {
            get
            {
                return this._selectedLookupItems;
            }

            set
            {
                // The comparison is by reference, so assigning the same collection again raises no
                // change notification.
                if (this._selectedLookupItems != value)
                {
                    this._selectedLookupItems = value;
                    this.NotifyPropertyChanged("SelectedLookupItems");
                }
            }
        }

        /// <summary>
        /// Gets or sets field for CurrentLookupItem to store the item to be added.
        /// </summary>
        /// <value> Current Lookup item. </value>
        public IBaseItem CurrentLookupItem
        {
            get
            {
                return this._currentLookupItem;
            }

            set
            {
                if (this._currentLookupItem != value)
                {
                    this._currentLookupItem = value;
                    this.NotifyPropertyChanged("CurrentLookupItem");
                }
            }
        }

        /// <summary>
        /// Gets or sets department or category filter string.
        /// </summary>
        /// <value> The filter string. </value>
        public string DepCatFilter
        {
            get
            {
                return this._depCatFilter;
            }

            set
            {
                // String equality compares text, so assigning equal text again raises nothing.
                if (this._depCatFilter != value)
                {
                    this._depCatFilter = value;
                    this.NotifyPropertyChanged("DepCatFilter");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is substitute search.
        /// </summary>
        /// <value> Substitute search value. </value>
        public bool IsSubstituteSearch
        {
            get
            {
                return this._isSubstituteSearch;
            }

            set
            {
                // No change notification is raised here; the flag is read by
                // OnExecuteCancelCommand to decide whether the default search must be rerun after
                // closing.
                this._isSubstituteSearch = value;
            }
        }

        /// <summary>
        /// Gets or sets the item substitute identifier.
        /// </summary>
        /// <value> The id of the item substitute. </value>
        public int ItemSubstituteId
        {
            get
            {
                return this._itemSubstituteID;
            }

            set
            {
                this._itemSubstituteID = value;
            }
        }

        /// <summary>
        /// Gets the items by term.
        /// </summary>
        public async void GetItemsByMultipleTerm()
        {
            try
            {
                this.IsBusy = true;

                // The search runs on a thread-pool thread and stores its results in the
                // Transaction; this method reads none of them.
                await Task.Run(() =>
                {
                    base.Transaction.TransactionItem_SearchByMultipleTerm(this.SearchCriteria);
                });

                // After the search, Filter shows the text that was searched, the
                // department/category filter is reset because a multiple-term search does not use
                // it, and SearchCriteria is cleared to empty the input box.
                this.Filter = this.SearchCriteria;
                this.DepCatFilter = string.Empty;
                this.SearchCriteria = string.Empty;

                // IsBusy is cleared here and again in the catch block, since there is no finally
                // block.
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                this.IsBusy = false;
                // Because the method is async void, the rethrown exception does not reach the
                // caller's code.
                throw ex;
            }
        }

        /// <summary>
        /// Gets the items by criteria and department/category.
        /// </summary>
        public async void GetItemsByCriteriaAndDepCat()
        {
            try
            {
                this.IsBusy = true;

                await Task.Run(() =>
                {
                    // Filter and both busy flags are set inside the background lambda, before the
                    // await resumes, while SearchCriteria is cleared only after it.
                    base.Transaction.TransactionItem_SearchByCriteriaAndDepCat(this.SearchCriteria, this.DepCatFilter);

                    this.Filter = this.SearchCriteria;

                    this.IsBusy = false;

                    base.TransactionViewModel.IsBusy = false;
                });

                this.SearchCriteria = "";
            }
            catch (Exception ex)
            {
                this.IsBusy = false;
                base.TransactionViewModel.IsBusy = false;
                throw ex;
            }
            finally
            {
                // Both busy flags are cleared here whether the search succeeded or threw.
                this.IsBusy = false;
                base.TransactionViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Gets the items based on department/category.
        /// </summary>
        public async void GetItemsByDepCat()
        {
            try
            {
                this.IsBusy = true;

                await Task.Run(() =>
                {
                    base.Transaction.TransactionItem_SearchByDepCat(this.DepCatFilter);
                });

                // Doubled braces in the format string are literal braces, so a filter "Tools" is
                // shown as "{Tools}", the same form that OnExecuteSearchCommand recognises as a
                // department/category search.
                this.Filter = string.Format("{{{0}}}", this.DepCatFilter);
                this.SearchCriteria = string.Empty;

                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                this.IsBusy = false;
                throw ex;
            }
        }

        /// <summary>
        /// Gets the substitut items.
        /// </summary>
        /// <param name="item">The item.</param>
        public async void GetSubstitutItems(IItem item)
        {
            try
            {
                // IsBusy is not raised before this search, only cleared after it.
                await Task.Run(() =>
                {
                    base.Transaction.TransactionItem_SearchSubstituteItemByID(item.ID);
                });

                // The filter text is built from a shared message format and the item's lookup
                // code.
                this.Filter = string.Format(SharedConstants.ITEM_ACTION_SUBSTITUTESFOR_MESSAGE, item.ItemLookupCode);
                this.SearchCriteria = string.Empty;
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                this.IsBusy = false;
                throw ex;
            }
        }

        /// <inheritdoc />
        protected override void OnInit(InitRHDialogArgument argument)
        {
            // At most one starting search runs, chosen in this order: search criteria, substitute
            // item, department code, category code, then department/category filter; each branch
            // returns so later ones are skipped.
            base.OnInit(argument);

            if (argument is InitItemLookupControlArgs args)
            {
                if (!string.IsNullOrWhiteSpace(args.SearchCriteria))
                {
                    // A null department/category filter becomes empty so the combined search
                    // always receives a string.
                    InitForSearchCriteria(args.SearchCriteria, args.DepCatFilter ?? String.Empty);
                    return;
                }

                if (args.SubstituteItem != null)
                {
                    InitForSubstitute(args.SubstituteItem);
                    return;
                }

                if (!string.IsNullOrWhiteSpace(args.DepartmentCode))
                {
                    InitForDepCodeLookup(args.DepartmentCode);
                    return;
                }

                if (!string.IsNullOrWhiteSpace(args.CategoryCode))
                {
                    InitForCatCodeLookup(args.CategoryCode);
                    return;
                }

                if (!string.IsNullOrWhiteSpace(args.DepCatFilter))
                {
                    InitForDepCatLookup(args.DepCatFilter);
                    return;
                }
            }

            // Reached when the argument is not an item lookup argument or none of its fields were
            // set; the search uses whatever SearchCriteria and DepCatFilter currently hold.
            this.GetItemsByCriteriaAndDepCat();
        }

        /// <summary>
        /// Called when [execute cancel command].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteCancelCommand(object parameter)
        {
            // Cancel works in two stages: with text in the box, or while busy, it only clears the
            // text; a press with an empty box while not busy closes the dialog.
            if (string.IsNullOrWhiteSpace(base.SearchCriteria) && !base.IsBusy)
            {
                this.Close(false);

                // After a substitute lookup closes, the default search is rerun so the shared
                // result list no longer holds the substitutes.
                if (this.IsSubstituteSearch)
                {
                    this.GetItemsByCriteriaAndDepCat();
                }

                if (TransactionViewModel.IsDashboardVisible)
                {
                    this.TransactionViewModel.IsDashboardVisible = false;
                }
            }
            else
            {
                base.SearchCriteria = string.Empty;
            }
        }

        /// <summary>
        /// Called when [execute Ok command].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void OnExecuteOkCommand(object parameter)
        {
            try
            {
                // Code input is enabled both before the work and in finally, so it stays enabled
                // even when adding fails.
                TransactionViewModel.IsCodeInputEnable = true;

                // The selection holds plain objects, so OfType keeps only items; just the first of
                // them decides whether the matrix path is taken.
                this.CurrentLookupItem = this.SelectedLookupItems.OfType<IBaseItem>().FirstOrDefault();

                if (this.CurrentLookupItem.ItemType == Core.Shared.Enumerations.ItemType.Matrix)
                {
                    // The item class is looked up by lookup code; if none is found nothing is
                    // added, yet the dialog still closes.
                    var itemClass = Transaction.ItemClass_GetByItemLookupCode(this.CurrentLookupItem.ItemLookupCode);
                    if (itemClass != null)
                    {
                        Transaction.TransactionItem_InvokeLotMatrixSelectionView(itemClass);
                    }
                }
                else
                {
                    // All selected items are passed by their lookup codes in a single add call.
                    Transaction.TransactionItem_Add(this.SelectedLookupItems.OfType<IBaseItem>().Select(o => o.ItemLookupCode));
                }

                this.Close(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // On error the message is shown and Close is skipped, so the dialog stays open
                // with its selection.
                SelvaRel.Show(ex.Message, Resources.Strings.GLOBAL_RMHPOS_TITLE, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning, true);
            }
            finally
            {
                TransactionViewModel.IsCodeInputEnable = true;
            }
        }

        /// <summary>
        /// Called when [can execute Ok command].
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override bool OnCanExecuteOkCommand(object parameter)
        {
            // OK is enabled only while the selection exists and holds at least one entry.
            return this.SelectedLookupItems != null && this.SelectedLookupItems.Count > 0;
        }

        /// <summary>
        /// Called when [execute search command].
        /// </summary>
        protected override async void OnExecuteSearchCommand()
        {
            // The pattern matches text that starts with an opening brace and contains a closing
            // brace later, e.g. "{Tools}", which after trimming the braces becomes the filter
            // "Tools".
            var regex = new Regex("^{.*}");

            if (regex.Match(this.SearchCriteria).Success)
            {
                this.DepCatFilter = this.SearchCriteria.TrimStart('{').TrimEnd('}');
                this.GetItemsByDepCat();
            }
            else
            {
                // Filter is set before the search so the searched text is shown while the dialog
                // is busy.
                this.Filter = this.SearchCriteria;
                this.DepCatFilter = string.Empty;
                try
                {
                    this.IsBusy = true;
                    // The first attempt is the combined search with the department/category filter
                    // just reset to empty.
                    await Task.Run(() => base.Transaction.TransactionItem_SearchByCriteriaAndDepCat(this.SearchCriteria, this.DepCatFilter));
                    // search with multiple term if no item is found
                    if (base.Transaction.ItemLookupCollection.Count == 0 && this.SearchCriteria.Contains(" "))
                    {
                        this.DepCatFilter = string.Empty;
                        // Fallback: for "red hammer" with no results, the same text is searched
                        // again as multiple terms; a single word with no results gets no second
                        // search.
                        await Task.Run(() => base.Transaction.TransactionItem_SearchByMultipleTerm(this.SearchCriteria));
                    }
                    this.SearchCriteria = string.Empty;
                    this.Filter = SearchCriteria;
                    this.DepCatFilter = string.Empty;
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    base.TransactionViewModel.IsBusy = false;
                    throw ex;
                }
                finally
                {
                    // Both the dialog's and the transaction view model's busy flags are cleared
                    // however the search ends.
                    this.IsBusy = false;
                    base.TransactionViewModel.IsBusy = false;
                }
            }
        }

        /// <inheritdoc />
        protected override void OnExecuteClearSearchCommand()
        {
            // The base clear runs first, then the department/category filter is reset before the
            // new search starts.
            base.OnExecuteClearSearchCommand();
            this.DepCatFilter = string.Empty;

            if (!string.IsNullOrWhiteSpace(DepCatFilter))
            {
                GetItemsByDepCat();
            }
            else
            {
                GetItemsByCriteriaAndDepCat();
            }
        }

        /// <inheritdoc />
        protected override void Close(object dialogResult = null)
        {
            // After the base close, the selection is emptied so the dialog starts with nothing
            // selected the next time it opens.
            base.Close(dialogResult);
            this.SelectedLookupItems.Clear();
        }

        /// <summary>
        /// Called when [execute refresh].
        /// </summary>
        private void ExecuteRefresh()
        {
            // Refresh resets the criteria, the displayed filter and the department/category
            // filter, then runs the combined search with all of them empty.
            this.SearchCriteria = string.Empty;
            this.Filter = string.Empty;
            this.DepCatFilter = string.Empty;
            GetItemsByCriteriaAndDepCat();
        }

        private void InitForSearchCriteria(string searchCriteria, string depCat)
        {
            IsSubstituteSearch = false;
            DepCatFilter = depCat;
            SearchCriteria = searchCriteria;

            // Only non-empty criteria start a search, and Filter shows the criteria until the
            // results arrive.
            if (searchCriteria != "")
            {
                Filter = searchCriteria;
                GetItemsByCriteriaAndDepCat();
            }
        }

        private void InitForSubstitute(IItem item)
        {
            // Filter is shown immediately, before the background substitute search, and is
            // formatted again once that search ends.
            Filter = string.Format(Resources.Strings.ITEM_ACTION_SUBSTITUTESFOR_MESSAGE, item.ItemLookupCode);
            // Marks the session so Cancel reruns the default search after closing.
            IsSubstituteSearch = true;
            this.GetSubstitutItems(item);
        }

        private void InitForDepCatLookup(string depCat)
        {
            IsSubstituteSearch = false;
            if (!string.IsNullOrWhiteSpace(depCat))
            {
                DepCatFilter = depCat;
                GetItemsByDepCat();
            }
        }

        private async void InitForDepCodeLookup(string code)
        {
            IsSubstituteSearch = false;
            if (!string.IsNullOrWhiteSpace(code))
            {
                try
                {
                    IsBusy = true;

                    await Task.Run(() =>
                    {
                        base.Transaction.TransactionItem_SearchByDepCode(code);
                    });

                    // For the code "12" the filter reads "{Department Code: 12}", with the doubled
                    // braces giving literal braces.
                    Filter = string.Format("{{Department Code: {0}}}", code);
                    SearchCriteria = string.Empty;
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

                    await Task.Run(() =>
                    {
                        base.Transaction.TransactionItem_SearchByCatCode(code);
                    });

                    // The category variant follows the department one: "{Category Code: 7}" for
                    // the code "7", shown after the search ends.
                    Filter = string.Format("{{Category Code: {0}}}", code);
                    SearchCriteria = string.Empty;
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
