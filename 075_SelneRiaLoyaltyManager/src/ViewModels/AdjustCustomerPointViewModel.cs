/*
 * Lets a manager pick a customer, see which loyalty programs that customer has, and view or change
 * the points history of the selected program. Choosing a customer reloads the customer's batches,
 * totals and programs. Choosing a program reloads its history into CustomerPoints. Add, remove,
 * enroll and unenroll each write through LoyaltyTransactionModel and then update the lists shown.
 * Before the lookup, refresh and enroll steps replace the data, AskForSaveChange is called, and
 * pending changes are dropped with CleanChanges when it returns false.
 */
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Helpers.Central;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Common.PosModels;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.Loyalty.Resources;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    /// <summary>
    /// View model for the adjust-points view; the view passed in goes to ManagerViewModelBase, and
    /// all data access goes through its LoyaltyTransactionModel.
    /// </summary>
    public class AdjustCustomerPointViewModel : ManagerViewModelBase
    {
        #region fields

        /// <summary>
        /// Command fields start null and are built on first read by their properties, so each
        /// property returns the same instance on every later read.
        /// </summary>
        private ICommand lookupCustomerCommand;
        private ICommand addPointCommand;
        private ICommand enrollLoyaltyCommand;
        private ICommand removeLoyaltyCommand;
        private ICommand refreshCommand;
        private ICommand getCustomerPointsCommand;

        /// <summary>
        /// Current customer; null means nothing is looked up, and the history and program lists are
        /// then cleared.
        /// </summary>
        private CustomerModel customer;
        /// <summary>
        /// Programs shown for the customer, rebuilt as a new collection on each customer reload.
        /// </summary>
        private ObservableCollection<LoyaltyModel> loyalties;
        private LoyaltyModel selectedLoyalty;
        /// <summary>
        /// History entries of the selected program; AddPoint appends to it, and it is also summed
        /// to get the new running total.
        /// </summary>
        private ObservableCollection<PointsHistoryModel> customerPoints;

        #endregion

        #region constructors

        public AdjustCustomerPointViewModel(AdjustCustomerPointView view)
            : base(view)
        {

        }

        #endregion

        #region commands

        public ICommand LookupCustomerCommand
        {
            get
            {
                if (lookupCustomerCommand == null)
                {
                    lookupCustomerCommand = new SelneRia.POS.Core.Shared.Commands.DelegateCommand(() => ExecuteLookupCustomerCommand());
                }
                return lookupCustomerCommand;
            }
        }

        public ICommand AddPointCommand
        {
            get
            {
                if (addPointCommand == null)
                {
                    // The string parameter chooses the mode: "Remove" subtracts points, and any
                    // other value adds them.
                    addPointCommand = new SelneRia.POS.Core.Shared.Commands.DelegateCommand<string>(parameter => ExecuteAddPointCommand(parameter), parameter => CanExecuteAddPointCommand(parameter));
                }
                return addPointCommand;
            }
        }

        public ICommand EnrollLoyaltyCommand
        {
            get
            {
                if (enrollLoyaltyCommand == null)
                {
                    enrollLoyaltyCommand = new SelneRia.POS.Core.Shared.Commands.DelegateCommand(() => ExecuteEnrollLoyaltyCommand(), () => CanExecuteEnrollLoyaltyCommand());
                }
                return enrollLoyaltyCommand;
            }
        }

        public ICommand RemoveLoyaltyCommand
        {
            get
            {
                if (removeLoyaltyCommand == null)
                {
                    removeLoyaltyCommand = new SelneRia.POS.Core.Shared.Commands.DelegateCommand(() => ExecuteRemoveLoyaltyCommand(), () => CanExecuteRemoveLoyaltyCommand());
                }
                return removeLoyaltyCommand;
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                if (refreshCommand == null)
                {
                    refreshCommand = new SelneRia.POS.Core.Shared.Commands.DelegateCommand(() => ExecuteRefreshCommand());
                }
                return refreshCommand;
            }
        }

        public ICommand GetCustomerPointsCommand
        {
            get
            {
                if (getCustomerPointsCommand == null)
                {
                    getCustomerPointsCommand = new SelneRia.POS.Core.Shared.Commands.DelegateCommand(() => ExecuteGetCustomerPointsCommand(), () => CanExecuteGetCustomerPointsCommand());
                }
                return getCustomerPointsCommand;
            }
        }

        #endregion

        #region models

        public CustomerModel Customer
        {
            get { return customer; }
            set
            {
                if (customer != value)
                {
                    customer = value;
                    OnPropertyChanged("Customer");
                }
            }
        }

        public ObservableCollection<LoyaltyModel> Loyalties
        {
            get { return loyalties; }
            set
            {
                if (loyalties != value)
                {
                    loyalties = value;
                    OnPropertyChanged("Loyalties");
                }
            }
        }

        public LoyaltyModel SelectedLoyalty
        {
            get { return selectedLoyalty; }
            set
            {
                if (selectedLoyalty != value)
                {
                    selectedLoyalty = value;
                    OnPropertyChanged("SelectedLoyalty");
                }
            }
        }

        public ObservableCollection<PointsHistoryModel> CustomerPoints
        {
            get { return customerPoints; }
            set
            {
                if (customerPoints != value)
                {
                    customerPoints = value;
                    OnPropertyChanged("CustomerPoints");
                }
            }
        }

        #endregion

        #region protected overrides

        public override void OnAfterIsSelectedChanged(ManagerViewModelBase previousSelectedViewModel)
        {
            // Coming back from the settings view reloads the customer data, since settings may
            // change what it shows.
            if (previousSelectedViewModel.GetType() == typeof(SettingsViewModel))
            {
                OnCustomerChanged();
            }
        }

        /// <summary>
        /// Customer changes reload batches, totals and programs, and SelectedLoyalty changes reload
        /// the history. Both setters only raise this when the value differs, so setting the same
        /// customer again reloads nothing; that is why Refresh calls OnCustomerChanged directly.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "Customer":
                    OnCustomerChanged();
                    break;
                case "SelectedLoyalty":
                    OnLoyaltyChanged();
                    break;
            }
            base.OnPropertyChanged(propertyName);
        }

        #endregion

        #region execute commands

        private void ExecuteLookupCustomerCommand()
        {
            if (Customer != null)
            {
                // When AskForSaveChange returns false, pending edits are dropped before another
                // customer's data is loaded.
                var recoverData = AskForSaveChange();
                if (!recoverData)
                {
                    // reset change
                    LoyaltyTransactionModel.CleanChanges();
                }
            }
            // The group-entry dialog is used with single selection only as a customer picker; its
            // chosen customer lands on newItem.Customer.
            var newItem = LoyaltyTransactionModel.GetNewItem<CustomerGroupEntryModel>();
            var lookupDialog = new AddCustomerGroupEntryViewModel { Model = newItem, SupportMultipleSelection = false };
            lookupDialog.Active();
            if (lookupDialog.DialogResult == true)
            {
                // Setting Customer runs OnCustomerChanged through the OnPropertyChanged override,
                // so the lists reload here.
                Customer = newItem.Customer;
            }
        }

        private void ExecuteRefreshCommand()
        {
            var recoverData = AskForSaveChange();
            if (!recoverData)
            {
                // reset change
                LoyaltyTransactionModel.CleanChanges();
            }
            // Runs even when Customer is null; the lists are then cleared rather than reloaded.
            OnCustomerChanged();
        }

        private void ExecuteAddPointCommand(string parameter)
        {
            var isRemovePoint = parameter == "Remove";
            var newItem = LoyaltyTransactionModel.GetNewItem<PointsHistoryModel>();
            // The new entry is tied to the open batch for this program and customer; a batch with
            // status None is opened with this entry after the dialog is confirmed.
            var loyaltyBatch = LoyaltyTransactionModel.GetOpenLoyaltyBatch(SelectedLoyalty.ID, Customer.AccountNumber);
            newItem.AccountNumber = Customer.AccountNumber;
            newItem.LoyaltyProgramID = SelectedLoyalty.ID;
            newItem.LoyaltyBatchID = loyaltyBatch.ID;
            // Manual entries carry TransactionNumber -1, the same value enrollment gives its
            // starting entry.
            newItem.TransactionNumber = -1;
            if (LoyaltyTransactionModel.Configuration != null)
            {
                // StoreNumber is left at its default when no configuration is loaded.
                newItem.StoreNumber = LoyaltyTransactionModel.Configuration.StoreID;
            }
            newItem.DateTime = DateTime.Now;
            var dialog = new AddRemovePointsViewModel(isRemovePoint
                ? Strings.Manager_RemovePoints_DialogHeader
                : Strings.Manager_AddPoints_DialogHeader) { Model = newItem };
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                // Nothing is written if the dialog is cancelled, so the new entry from GetNewItem
                // is simply dropped.
                LoyaltyTransactionModel.InsertModel(newItem);
                if (isRemovePoint)
                {
                    // Removals are negated, so the Tag update and the summed total below subtract
                    // them; for example, 5 entered in remove mode becomes -5.
                    newItem.PointsCollected = -newItem.PointsCollected;
                }
                // update to batch
                if (loyaltyBatch.BatchStatus == LoyaltyBatchStatus.None)
                {
                    loyaltyBatch.OpenBatch(newItem);
                    LoyaltyTransactionModel.UpdateModel(loyaltyBatch);
                }
                // update point in loyalty
                if (SelectedLoyalty.Tag != null && SelectedLoyalty.Tag is double)
                {
                    // Tag holds the program's running points as a double, as set in
                    // UpdateCustomerPoints. A Tag of 40 plus a removal of -5 shows 35.
                    SelectedLoyalty.Tag = (((double)SelectedLoyalty.Tag) + newItem.PointsCollected);
                }
                else
                {
                    SelectedLoyalty.Tag = newItem.PointsCollected;
                }
                // update to customer point view
                if (CustomerPoints == null)
                {
                    CustomerPoints = new ObservableCollection<PointsHistoryModel>();
                }

                // Adding to the shown history keeps it in step with the new entry, which the sum
                // below depends on.
                CustomerPoints.Add(newItem);
                // update to total
                var total = LoyaltyTransactionModel.GetPointTotal(newItem.LoyaltyProgramID, newItem.AccountNumber);
                LoyaltyTransactionModel.CleanupData<PointsTotalModel>(); // must clean up to reload new PointsTotalModel
                // Account numbers are matched case-insensitively, and program IDs by exact
                // equality.
                var totalItem = LoyaltyTransactionModel.GetItems<PointsTotalModel>().FirstOrDefault(o =>
                     string.Compare(o.AccountNumber, newItem.AccountNumber, true) == 0 &&
                   o.LoyaltyProgramID == newItem.LoyaltyProgramID);
                // A fetched total is only reused when its PointsRunning is zero, which covers the
                // zero total inserted at enrollment.
                if (totalItem == null && total != null && total.PointsRunning == 0.0)
                {
                    totalItem = total;
                }
                // The running total is recomputed from the whole history, not added to; history
                // entries of 10 and 20 plus a new 5 give a PointsRunning of 35.
                var pointsCollectedSum = CustomerPoints.Sum(o => o.PointsCollected);
                if (totalItem == null)
                {
                    // With no total row found, a new one is inserted for this program and account;
                    // otherwise the found row is updated in place.
                    totalItem = LoyaltyTransactionModel.GetNewItem<PointsTotalModel>();
                    totalItem.LoyaltyProgramID = newItem.LoyaltyProgramID;
                    totalItem.AccountNumber = newItem.AccountNumber;
                    totalItem.PointsRunning = pointsCollectedSum;
                    LoyaltyTransactionModel.InsertModel(totalItem);
                }
                else
                {
                    totalItem.PointsRunning = pointsCollectedSum;
                    LoyaltyTransactionModel.UpdateModel(totalItem);
                }
            }
        }

        private bool CanExecuteAddPointCommand(string parameter)
        {
            return Customer != null && SelectedLoyalty != null;
        }

        private void ExecuteEnrollLoyaltyCommand()
        {
            if (Customer == null)
            {
                // Returns early because the command is called even if CanExecute is not checked
                // again.
                return;
            }
            var recoverData = AskForSaveChange();
            if (!recoverData)
            {
                // reset change
                LoyaltyTransactionModel.CleanChanges();
            }
            // start enroll loyalty command
            var model = new LoyaltyBatchModel { AccountNumber = Customer.AccountNumber };
            // The dialog returns the programs to enroll through ReturnedModels; if it returns
            // none, the loop does nothing and only the lists are rebuilt.
            var viewModel = new EnrollLoyaltyViewModel { Model = model };
            viewModel.Active();
            foreach (var item in viewModel.ReturnedModels)
            {
                // get current batch
                var currentBatch = LoyaltyTransactionModel.GetOpenLoyaltyBatch(item.LoyaltyProgramID, item.AccountNumber);
                // Each enrolled program gets a history entry with a new Guid ID and no points set;
                // it is used to open the program's current batch.
                var startPointHistory = new PointsHistoryModel()
                {
                    DateTime = DateTime.Now,
                    AccountNumber = Customer.AccountNumber,
                    ID = Guid.NewGuid(),
                    StoreNumber = LoyaltyTransactionModel.Configuration?.StoreID ?? 0,
                    TransactionNumber = -1,
                    LoyaltyBatchID = currentBatch.ID,
                    LoyaltyProgramID = item.LoyaltyProgramID
                };
                LoyaltyTransactionModel.InsertModel(startPointHistory);
                // update batch
                currentBatch.OpenBatch(startPointHistory);
                LoyaltyTransactionModel.UpdateModel(currentBatch);
                // calculate total
                var totalModel = new PointsTotalModel()
                {
                    AccountNumber = Customer.AccountNumber,
                    LoyaltyProgramID = item.LoyaltyProgramID,
                    PointsRunning = 0
                };
                // A zero PointsRunning row makes the program appear in UpdateCustomerPoints even
                // before any points are earned.
                LoyaltyTransactionModel.InsertModel(totalModel);
            }
            // Rebuilds the lists without clearing cached data, so the rows just inserted are
            // listed.
            UpdateCustomerPoints();
        }

        private bool CanExecuteEnrollLoyaltyCommand()
        {
            return Customer != null;
        }

        private void ExecuteRemoveLoyaltyCommand()
        {
            if (Customer == null || SelectedLoyalty == null)
            {
                return;
            }
            // Unenrolling needs an explicit yes; a no or a closed prompt (not true) leaves
            // everything unchanged.
            var result = MessageHelper.Promt(string.Format(Strings.Manager_AdjustPoints_RemoveLoyaltyQuestion,
                                                        SelectedLoyalty.Name, Customer.AccountNumber));
            if (result != true)
            {
                return;
            }
            AskForSaveChange();
            // Removes the customer's points for the selected program, then reloads so the program
            // list reflects the removal.
            LoyaltyTransactionModel.RemoveCustomerPoints(Customer.AccountNumber, SelectedLoyalty.ID);
            OnCustomerChanged();
        }

        private bool CanExecuteRemoveLoyaltyCommand()
        {
            return Customer != null && SelectedLoyalty != null;
        }

        private bool CanExecuteGetCustomerPointsCommand()
        {
            // Server fetch is only offered for a looked-up customer and while CanUpdateConfig is
            // false.
            return Customer != null && !LoyaltyTransactionModel.CanUpdateConfig;
        }

        /// <summary>
        /// Being async void, errors from the server call do not reach the command that runs it. The
        /// reload and recalculation run only after the fetch finishes.
        /// </summary>
        async private void ExecuteGetCustomerPointsCommand()
        {
            // The customer's SyncGuid is passed as the syncguid query value of the server job
            // path.
            await CentralExtensionHelper.Instance.GetJobFromServer($"Extension/MeldadexLoyalty/GetCustomerPoint?syncguid={Customer.SyncGuid}");

            OnCustomerChanged();
            LoyaltyTransactionModel.RecalculatePointData(Customer.AccountNumber);
        }

        #endregion

        #region prvate methods

        /// <summary>
        /// Clears the cached batch, history and total data before the reload, so
        /// UpdateCustomerPoints reads fresh rows, as the cleanup comment in AddPoint also relies
        /// on.
        /// </summary>
        private void OnCustomerChanged()
        {
            if (Customer != null)
            {
                LoyaltyTransactionModel.CleanupData<LoyaltyBatchModel>();
                LoyaltyTransactionModel.CleanupData<PointsHistoryModel>();
                LoyaltyTransactionModel.CleanupData<PointsTotalModel>();
            }
            UpdateCustomerPoints();
        }

        private void UpdateCustomerPoints()
        {
            if (Customer != null)
            {
                // All batches are read, not only open ones, so programs with closed batches still
                // appear.
                var batches = LoyaltyTransactionModel.GetBatchByCustomer(Customer.AccountNumber, getAllBatch: true);
                var points = LoyaltyTransactionModel.GetPointTotal(Customer.AccountNumber);
                var loyalties = new ObservableCollection<LoyaltyModel>();
                // The selected program's ID is kept so the same program stays selected after the
                // list is rebuilt; Guid.Empty stands for no selection.
                var selectedLoyalty = SelectedLoyalty == null ? Guid.Empty : SelectedLoyalty.ID;
                foreach (var batch in batches)
                {
                    var loyalty = LoyaltyTransactionModel.GetItemByKey<LoyaltyModel>(batch.LoyaltyProgramID);
                    if (loyalty != null)
                    {
                        // Tag gets the program's running total, or 0 when the customer has no
                        // total row for it.
                        loyalty.Tag = points.FirstOrDefault(o => o.LoyaltyProgramID == batch.LoyaltyProgramID)?.PointsRunning ?? 0;
                        if (!loyalties.Any(o => o.ID == loyalty.ID))
                        {
                            loyalties.Add(loyalty);
                        }
                    }
                }

                // Programs are listed from batches and from totals, each only once, and the
                // Tag is set from the total either way.
                foreach (var point in points)
                {
                    var loyalty = LoyaltyTransactionModel.GetItemByKey<LoyaltyModel>(point.LoyaltyProgramID);
                    if (loyalty != null)
                    {
                        loyalty.Tag = point.PointsRunning;
                        if (!loyalties.Any(o => o.ID == loyalty.ID))
                        {
                            loyalties.Add(loyalty);
                        }
                    }
                }
                // Assigning a new collection raises the Loyalties change, so the view picks up the
                // whole list at once.
                Loyalties = loyalties;

                // If the kept program is no longer listed, the first program is selected; an empty
                // list leaves SelectedLoyalty null.
                SelectedLoyalty = Loyalties.FirstOrDefault(o => o.ID == selectedLoyalty);
                if (SelectedLoyalty == null)
                {
                    SelectedLoyalty = Loyalties.FirstOrDefault();
                }
            }
            else if (Loyalties != null)
            {
                // With no customer, the list is emptied in place rather than replaced, so the view
                // keeps the same collection.
                Loyalties.Clear();
            }
            // Runs even though a SelectedLoyalty change may already have filled the history, so
            // the history is up to date in every case.
            OnPopulateCustomerPoint();
        }

        private void OnLoyaltyChanged()
        {
            OnPopulateCustomerPoint();
        }

        /// <summary>
        /// With no customer or program, the existing history is cleared in place. Otherwise a new
        /// collection holds the history read for that account and program.
        /// </summary>
        private void OnPopulateCustomerPoint()
        {
            if (Customer == null || SelectedLoyalty == null)
            {
                if (CustomerPoints != null)
                {
                    CustomerPoints.Clear();
                }
                return;
            }

            CustomerPoints = new ObservableCollection<PointsHistoryModel>(
                LoyaltyTransactionModel.GetPointHistoryByCustomer(Customer.AccountNumber, SelectedLoyalty.ID)
            );
        }

        #endregion
            
    }
}
