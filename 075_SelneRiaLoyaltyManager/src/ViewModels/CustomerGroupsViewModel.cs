/*
 * Drives a screen that lists customer groups and the account-number entries inside each group. The
 * view binds to commands that add, edit and delete groups and that add or delete entries in the
 * selected group. Each command opens a modal dialog or a confirmation, then writes through
 * LoyaltyTransactionModel, whose collection backs the CustomerGroups list. Group commands depend
 * on SelectedGroup and entry commands on SelectedEntries, and changing the group clears the entry
 * selection. A data reload drops the cached collection so that the next read of the binding
 * fetches it again.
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
    public class CustomerGroupsViewModel : ManagerViewModelBase
    {
        #region Fields
        private ICommand addGroupCommand;
        private ICommand editGroupCommand;
        private ICommand deleteGroupCommand;

        private ICommand addEntryCommand;
        private ICommand editEntryCommand;
        private ICommand deleteEntryCommand;

        /// <summary>
        /// Filled lazily by the CustomerGroups getter and set back to null by OnDataReloaded, which
        /// forces the next read to fetch it again.
        /// </summary>
        private ReadOnlyObservableCollection<CustomerGroupModel> customerGroups;
        private CustomerGroupModel selectedGroup;
        /// <summary>
        /// Holds the selected entry rows as plain objects. The delete command filters them with
        /// OfType&lt;CustomerGroupEntryModel&gt;, so any other item type in the collection is
        /// ignored.
        /// </summary>
        private ObservableCollection<object> selectedEntries;
        #endregion

        #region Constructors
        public CustomerGroupsViewModel(CustomerGroupsView view)
            : base(view)
        {
        }
        #endregion

        #region ICommand Members
        /// <summary>
        /// Each command is created on first read and cached, so bindings get the same instance
        /// every time. Unlike the other commands, this one is built without a CanExecute predicate.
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
        public ICommand EditGroupCommand
        {
            get
            {
                if (this.editGroupCommand == null)
                    this.editGroupCommand = new DelegateCommand(this.ExecuteEditGroupCommand, this.CanExecuteEditGroupCommand);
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
                if (this.addEntryCommand == null)
                    this.addEntryCommand = new DelegateCommand(this.ExecuteAddEntryCommand, this.CanExecuteAddEntryCommand);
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
        public ReadOnlyObservableCollection<CustomerGroupModel> CustomerGroups
        {
            get
            {
                if (this.customerGroups == null)
                {
                    // The first read fetches the collection from LoyaltyTransactionModel and
                    // raises the change notification, so bindings that read it earlier pick up the
                    // new instance.
                    this.customerGroups = this.LoyaltyTransactionModel.GetCollection<CustomerGroupModel>();
                    this.OnPropertyChanged("CustomerGroups");
                }
                return this.customerGroups;
            }
        }

        public CustomerGroupModel SelectedGroup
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
                    // Clearing the entry selection keeps the entry commands from acting on rows of
                    // the previously selected group. The clear is skipped while SelectedEntries is
                    // still null.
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
            // CustomerGroups again, and that read fetches the collection from the reloaded data.
            this.customerGroups = null;
            this.OnPropertyChanged("CustomerGroups");
        }
        private void ExecuteAddGroupCommand()
        {
            var model = this.LoyaltyTransactionModel.GetNewItem<CustomerGroupModel>();
            var dialog = new EditCustomerGroupViewModel
            {
                Model = model
            };
            dialog.Active();
            // Because of the short-circuit, InsertModel runs only when the dialog returns true, so
            // a cancelled dialog saves nothing. An alert with the group name appears only when the
            // insert itself reports failure.
            if (dialog.DialogResult == true && !this.LoyaltyTransactionModel.InsertModel(model))
            {
                MessageHelper.Alert(string.Format(Strings.Manager_Customer_CannotInsert, model.Name));
            }
        }
        private void ExecuteEditGroupCommand()
        {
            var dialog = new EditCustomerGroupViewModel
            {
                Model = this.SelectedGroup
            };
            // The dialog edits SelectedGroup in place, so this snapshot is taken before it opens.
            // On failure CloneFrom restores the old values from it, and the alert shows the
            // pre-edit name, not one the user may have just typed.
            var clone = this.SelectedGroup.Clone() as CustomerGroupModel;
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                var isSuccess = false;
                try
                {
                    // Both a false return and an exception count as a failed update, and either
                    // one leads to the alert and the rollback below.
                    isSuccess = this.LoyaltyTransactionModel.UpdateModel(this.SelectedGroup);
                }
                catch (Exception)
                {
                    isSuccess = false;
                }

                if (!isSuccess)
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_UpdateFail_Message, clone.Name));
                    this.SelectedGroup.CloneFrom(clone);
                }
            }
        }
        private bool CanExecuteEditGroupCommand()
        {
            return this.SelectedGroup != null;
        }
        private void ExecuteDeleteGroupCommand()
        {
            // When other collections refer to this group, the confirmation text switches to list
            // them as tab-indented bullets joined by newlines. For example, related collections A
            // and B give "\t- A\n\t- B".
            var belongsToCollections = this.LoyaltyTransactionModel.GetRelatedCollection(this.SelectedGroup.ID);
            string msg = string.Format(Strings.Manager_Customer_DeleteQuestion, this.SelectedGroup.Name);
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
                    // Deletion is attempted only after the user confirms. An exception here is
                    // treated the same as a false return and ends in the alert.
                    isSuccess = this.LoyaltyTransactionModel.DeleteModel(this.SelectedGroup);
                }
                catch (Exception)
                {
                    isSuccess = false;
                }

                if (!isSuccess)
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Customer_CannotDelete, this.SelectedGroup.Name));
                }
            }
        }
        private bool CanExecuteDeleteGroupCommand()
        {
            return this.SelectedGroup != null;
        }

        private void ExecuteAddEntryCommand()
        {
            var model = this.LoyaltyTransactionModel.GetNewItem<CustomerGroupEntryModel>();
            // The template model carries the selected group's ID into the dialog. The dialog can
            // return several models, and each one is checked and inserted separately.
            model.CustomerGroupID = this.SelectedGroup.ID;
            var dialog = new AddCustomerGroupEntryViewModel
            {
                Model = model
            };
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                var notSuccessValues = new System.Collections.Generic.List<string>();
                foreach (var returnModel in dialog.ReturnedModels)
                {
                    // Duplicates are found by a case-insensitive comparison of account numbers
                    // against the group's existing children, so "ab12" matches an existing "AB12".
                    // A duplicate is reported as a failure and is never inserted.
                    if (this.SelectedGroup.Children.Any(o => String.Compare(o.AccountNumber, returnModel.AccountNumber, true) ==  0))
                    {
                        notSuccessValues.Add(returnModel.AccountNumber);
                    }
                    else if (!this.LoyaltyTransactionModel.InsertModel(returnModel))
                    {
                        notSuccessValues.Add(returnModel.AccountNumber);
                    }
                }

                if (notSuccessValues.Count > 0)
                {
                    // Each failed account number is appended on its own line after the resource
                    // text. For example, failures X and Y give the text followed by "\r\n - X\r\n
                    // - Y".
                    string msg = Strings.Manager_Customer_CannotInsertEntry;
                    foreach (var value in notSuccessValues)
                    {
                        msg += string.Format("\r\n - {0}", value);
                    }

                    MessageHelper.Alert(msg);
                }
            }
        }
        private bool CanExecuteAddEntryCommand()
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
            string msg = Strings.Manager_Customer_DeleteRuleQuestion;
            // The confirmation lists the account numbers of the selected entries only; items that
            // are not entries are left out.
            foreach (var entry in this.SelectedEntries.OfType<CustomerGroupEntryModel>())
            {
                msg += string.Format("\r\n- {0}", entry.AccountNumber);
            }
            var rs = MessageHelper.Confirm(msg);
            if (rs == true)
            {
                var notSuccessValues = new System.Collections.Generic.List<string>();
                // ToList snapshots the selection before any deletion runs. If a delete removes
                // rows from SelectedEntries, enumerating it live would throw.
                foreach (var entry in this.SelectedEntries.OfType<CustomerGroupEntryModel>().ToList())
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
                        // Failures are recorded by the entry's ToString form, not by AccountNumber
                        // as in the confirmation text.
                        notSuccessValues.Add(entry.ToString());
                    }
                }

                if (notSuccessValues.Count > 0)
                {
                    string msg2 = Strings.Manager_Customer_CannotDeleteRule;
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
