/*
 * Drives a screen of incentive groups and their entries. The view binds to commands that add, edit
 * and delete groups and that add or delete entries in the selected group. Each command opens a
 * modal dialog or a confirmation and then writes through LoyaltyTransactionModel, whose collection
 * backs IncentiveGroups and is dropped and fetched again after a data reload. The command
 * parameter chooses which of two dialogs adds entries, and duplicates are found by comparing the
 * entries' string forms. Changing SelectedGroup clears SelectedEntries, and failures end in
 * MessageHelper alerts.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.Loyalty.Resources;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.CustomExtension.Framework.Data;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class IncentiveGroupsViewModel : ManagerViewModelBase
    {
        #region Fields
        private ICommand addGroupCommand;
        private ICommand editGroupCommand;
        private ICommand deleteGroupCommand;

        private ICommand addEntryCommand;
        private ICommand editEntryCommand;
        private ICommand deleteEntryCommand;

        /// <summary>
        /// Filled lazily by the IncentiveGroups getter and set back to null by OnDataReloaded.
        /// </summary>
        private ReadOnlyObservableCollection<IncentiveGroupModel> incentiveGroups;
        private IncentiveGroupModel selectedGroup;
        /// <summary>
        /// Holds the selected entry rows as plain objects. The delete command keeps only the
        /// IncentiveGroupEntryModel items among them.
        /// </summary>
        private ObservableCollection<object> selectedEntries;
        #endregion

        #region Constructors
        public IncentiveGroupsViewModel(IncentiveGroupsView view)
            : base(view)
        {
        }
        #endregion

        #region ICommand Members
        /// <summary>
        /// Commands are created on first read and cached, so bindings always get the same instance.
        /// This one has no CanExecute predicate, unlike the others.
        /// </summary>
        public ICommand AddGroupCommand
        {
            get
            {
                if (this.addGroupCommand == null)
                    this.addGroupCommand = new DelegateCommand(this.ExecuteAddGroupCommand);
                return this.addGroupCommand;
            }
        }
        /// <summary>
        /// The property is named EditIncentiveGroupCommand while its backing field is
        /// editGroupCommand, so the view has to bind to this longer name.
        /// </summary>
        public ICommand EditIncentiveGroupCommand
        {
            get
            {
                if (this.editGroupCommand == null)
                    this.editGroupCommand = new DelegateCommand(this.ExecuteEditIncentiveGroupCommand, this.CanExecuteEditIncentiveGroupCommand);
                return this.editGroupCommand;
            }
        }
        public ICommand DeleteGroupCommand
        {
            get
            {
                if (this.deleteGroupCommand == null)
                    this.deleteGroupCommand = new DelegateCommand(this.ExecuteDeleteGroupCommand, this.CanExecuteDeleteGroupCommand);
                return this.deleteGroupCommand;
            }
        }

        public ICommand AddEntryCommand
        {
            get
            {
                // The generic DelegateCommand<object> passes the view's command parameter through
                // to ExecuteAddEntryCommand, which uses it to pick the dialog.
                if (this.addEntryCommand == null)
                    this.addEntryCommand = new DelegateCommand<object>(this.ExecuteAddEntryCommand, this.CanExecuteAddEntryCommand);
                return this.addEntryCommand;
            }
        }
        public ICommand EditEntryCommand
        {
            get
            {
                if (this.editEntryCommand == null)
                    this.editEntryCommand = new DelegateCommand(this.ExecuteEditEntryCommand, this.CanExecuteEditEntryCommand);
                return this.editEntryCommand;
            }
        }
        public ICommand DeleteEntryCommand
        {
            get
            {
                if (this.deleteEntryCommand == null)
                    this.deleteEntryCommand = new DelegateCommand(this.ExecuteDeleteEntryCommand, this.CanExecuteDeleteEntryCommand);
                return this.deleteEntryCommand;
            }
        }

        #endregion

        #region Binding Properties
        public ReadOnlyObservableCollection<IncentiveGroupModel> IncentiveGroups
        {
            get
            {
                if (this.incentiveGroups == null)
                {
                    // The first read fetches the collection and raises the change notification so
                    // bindings see the new instance.
                    this.incentiveGroups = this.LoyaltyTransactionModel.GetCollection<IncentiveGroupModel>();
                    this.OnPropertyChanged("IncentiveGroups");
                }
                return this.incentiveGroups;
            }
        }

        public IncentiveGroupModel SelectedGroup
        {
            get
            {
                return this.selectedGroup;
            }
            set
            {
                if (this.selectedGroup != value)
                {
                    this.selectedGroup = value;
                    // Clearing the selection keeps the entry commands from acting on rows of the
                    // previous group. The clear is skipped while SelectedEntries is null.
                    if (this.SelectedEntries != null) this.SelectedEntries.Clear();
                    this.OnPropertyChanged("SelectedGroup");
                }
            }
        }

        public ObservableCollection<object> SelectedEntries
        {
            get
            {
                return this.selectedEntries;
            }
            set
            {
                if (this.selectedEntries != value)
                {
                    this.selectedEntries = value;
                    this.OnPropertyChanged("SelectedEntries");
                }
            }
        }
        #endregion

        #region Methods
        protected override void OnDataReloaded()
        {
            base.OnDataReloaded();

            // Resetting the cache and raising the notification makes the binding read
            // IncentiveGroups again, which fetches the reloaded collection.
            this.incentiveGroups = null;
            this.OnPropertyChanged("IncentiveGroups");
        }
        private void ExecuteAddGroupCommand()
        {
            var model = this.LoyaltyTransactionModel.GetNewItem<IncentiveGroupModel>();
            var dialog = new EditIncentiveGroupViewModel
            {
                Model = model
            };
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                // InsertModel runs only when the dialog returns true. A failed insert shows an
                // alert and returns early, so the selection stays as it was.
                if (!this.LoyaltyTransactionModel.InsertModel(model))
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Incentive_CannotInsert, model.Name));
                    return;
                }

                // Selecting the newly inserted group makes it current and, through the setter,
                // clears any entry selection.
                this.SelectedGroup = model;
            }
        }
        private void ExecuteEditIncentiveGroupCommand()
        {
            var dialog = new EditIncentiveGroupViewModel
            {
                Model = this.SelectedGroup
            };
            // The dialog edits SelectedGroup in place, so this snapshot taken before it opens lets
            // CloneFrom roll back a failed update. The alert names the group by its pre-edit name.
            var clone = this.SelectedGroup.Clone() as IncentiveGroupModel;
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                var isSuccess = false;
                try
                {
                    // A false return and an exception are treated the same, and both lead to the
                    // alert and the rollback.
                    isSuccess = this.LoyaltyTransactionModel.UpdateModel(this.SelectedGroup);
                }
                catch (Exception)
                {
                    isSuccess = false;
                }

                if (!isSuccess)
                {
                    MessageHelper.Alert(string.Format("#123Cannot update the group \"{0}\"", clone.Name));
                    this.SelectedGroup.CloneFrom(clone);
                }
            }
        }
        private bool CanExecuteEditIncentiveGroupCommand()
        {
            return this.SelectedGroup != null;
        }
        private void ExecuteDeleteGroupCommand()
        {
            // When other collections refer to the group, the confirmation lists them as
            // tab-indented bullets joined by newlines. For example, A and B give "\t- A\n\t- B".
            var belongsToCollections = this.LoyaltyTransactionModel.GetRelatedCollection(this.SelectedGroup.ID);
            string msg = string.Format(Strings.Manager_Incentive_DeleteQuestion, this.SelectedGroup.Name);
            if (belongsToCollections.Any())
            {
                msg = string.Format(Strings.Manager_Delete_BelongGroup_Question, this.SelectedGroup.Name, 
                    string.Join("\n", belongsToCollections.Select(o => "\t- " + o.Name)));
            }

            var result = MessageHelper.Confirm(msg);
            if (result == true)
            {
                var isSuccess = false;
                try
                {
                    // Deletion runs only after the user confirms, and an exception counts as
                    // failure.
                    isSuccess = this.LoyaltyTransactionModel.DeleteModel(this.SelectedGroup);
                }
                catch (Exception)
                {
                    isSuccess = false;
                }

                if (!isSuccess)
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Incentive_CannotDelete, this.SelectedGroup.Name));
                }
            }
        }
        private bool CanExecuteDeleteGroupCommand()
        {
            return this.SelectedGroup != null;
        }

        private void ExecuteAddEntryCommand(object parameter)
        {
            var model = this.LoyaltyTransactionModel.GetNewItem<IncentiveGroupEntryModel>();
            model.IncentiveGroupID = this.SelectedGroup.ID;
            // Each code field starts as an empty string, so any field the chosen dialog leaves
            // untouched is stored empty.
            model.ItemLookupCode = string.Empty;
            model.DepartmentCode = string.Empty;
            model.CategoryCode = string.Empty;

            ManagerEditorDialogViewModelBase<IncentiveGroupEntryModel> dialog = null;
            // Only the exact text "Item" opens AddItemIncentiveGroupEntryViewModel. A null
            // parameter or any other value, such as "item", falls through to
            // AddDCIncentiveGroupEntryViewModel.
            if (parameter != null && parameter.ToString() == "Item")
            {
                dialog = new AddItemIncentiveGroupEntryViewModel();
            }
            else
            {
                dialog = new AddDCIncentiveGroupEntryViewModel();
            }
            
            // The template model is assigned after the dialog is chosen, so both dialogs receive
            // the same pre-filled group ID and empty codes.
            dialog.Model = model;
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                var notSuccessValues = new System.Collections.Generic.List<string>();
                foreach (var returnModel in dialog.ReturnedModels)
                {
                    // Duplicates are matched by exact, case-sensitive equality of ToString against
                    // the group's existing children. A duplicate is reported and not inserted, and
                    // so is any entry whose insert returns false.
                    if (this.SelectedGroup.Children.Any(o => o.ToString() == returnModel.ToString()))
                    {
                        notSuccessValues.Add(returnModel.ToString());
                    }
                    else if (!this.LoyaltyTransactionModel.InsertModel(returnModel))
                    {
                        notSuccessValues.Add(returnModel.ToString());
                    }
                }

                if (notSuccessValues.Count > 0)
                {
                    // Failed entries are appended one per line after the resource text. For
                    // example, two failures give the text plus "\r\n - " and each entry's string
                    // form.
                    string msg = Strings.Manager_Incentive_CannotInsertEntry;
                    foreach (var value in notSuccessValues)
                    {
                        msg += string.Format("\r\n - {0}", value);
                    }

                    MessageHelper.Alert(msg);
                }
            }
        }
        private bool CanExecuteAddEntryCommand(object parameter)
        {
            return this.SelectedGroup != null;
        }
        private void ExecuteEditEntryCommand()
        {
        }
        private bool CanExecuteEditEntryCommand()
        {
            return this.SelectedEntries != null && this.SelectedEntries.Count > 0;
        }
        private void ExecuteDeleteEntryCommand()
        {
            string msg = Strings.Manager_Incentive_DeleteRuleQuestion;
            foreach (var entry in this.SelectedEntries.OfType<IncentiveGroupEntryModel>())
            {
                // The confirmation lists each selected entry by its string form; items that are
                // not entries are skipped.
                msg += string.Format("\r\n- {0}", entry);
            }
            var rs = MessageHelper.Confirm(msg);
            if (rs == true)
            {
                var notSuccessValues = new System.Collections.Generic.List<string>();
                // ToList takes a copy of the selection first, so the loop never enumerates
                // SelectedEntries while deletions might change it.
                foreach (var entry in this.SelectedEntries.OfType<IncentiveGroupEntryModel>().ToList())
                {
                    bool isSuccess = false;
                    try
                    {
                        isSuccess = this.LoyaltyTransactionModel.DeleteModel(entry);
                    }
                    catch (Exception)
                    {
                        isSuccess = false;
                    }

                    if (!isSuccess)
                    {
                        // Failures are collected by ToString and shown together after all
                        // deletions have been attempted, so one failure does not stop the rest.
                        notSuccessValues.Add(entry.ToString());
                    }
                }

                if (notSuccessValues.Count > 0)
                {
                    string msg2 = Strings.Manager_Incentive_CannotDeleteRule;
                    foreach (var value in notSuccessValues)
                    {
                        msg2 += string.Format("\r\n - {0}", value);
                    }

                    MessageHelper.Alert(msg2);
                }
            }
        }
        private bool CanExecuteDeleteEntryCommand()
        {
            return this.SelectedEntries != null && this.SelectedEntries.Count > 0;
        }
        #endregion
    }
}
