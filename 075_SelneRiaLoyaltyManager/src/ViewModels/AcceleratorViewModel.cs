/*
 * Backs the accelerator view. It exposes the accelerator groups from LoyaltyTransactionModel,
 * tracks one selected group and a multi-selection of that group's entries, and offers add, edit
 * and delete commands at both levels. Each command opens a dialog view model or a confirmation. It
 * then calls InsertModel, UpdateModel or DeleteModel and reports any failure through
 * MessageHelper.Alert. Before a save, every group is checked against the mandatory rules its type
 * allows, and the save is blocked with a list of what is missing. After a data reload, the cached
 * group list is dropped so that the next read fetches it again.
 */
using SelneRia.CustomExtension.Framework.Helpers;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AcceleratorViewModel : ManagerViewModelBase
    {
        #region Constructors

        public AcceleratorViewModel(AcceleratorView view)
            : base(view)
        {
        }

        #endregion

        #region Commands

        private ICommand addGroupCommand;
        /// <summary>
        /// Created on first read and then cached, so every binding gets the same command instance.
        /// </summary>
        public ICommand AddGroupCommand
        {
            get
            {
                if (addGroupCommand == null)
                    addGroupCommand = new DelegateCommand(ExecuteAddGroupCommand);

                return addGroupCommand;
            }
        }

        private ICommand editGroupCommand;
        /// <summary>
        /// Enabled only while a group is selected, because the dialog edits SelectedGroup directly.
        /// </summary>
        public ICommand EditGroupCommand
        {
            get
            {
                if (editGroupCommand == null)
                    editGroupCommand = new DelegateCommand(ExecuteEditGroupCommand, CanExecuteEditGroupCommand);

                return editGroupCommand;
            }
        }

        private ICommand deleteGroupCommand;
        public ICommand DeleteGroupCommand
        {
            get
            {
                if (deleteGroupCommand == null)
                    deleteGroupCommand = new DelegateCommand(ExecuteDeleteGroupCommand, CanExecuteDeleteGroupCommand);

                return deleteGroupCommand;
            }
        }

        private ICommand addEntryCommand;
        /// <summary>
        /// Enabled only while a group is selected, because the new entry takes that group's ID and
        /// its allowed rules.
        /// </summary>
        public ICommand AddEntryCommand
        {
            get
            {
                if (addEntryCommand == null)
                    addEntryCommand = new DelegateCommand(ExecuteAddEntryCommand, CanExecuteAddEntryCommand);

                return addEntryCommand;
            }
        }

        private ICommand editEntryCommand;
        public ICommand EditEntryCommand
        {
            get
            {
                if (editEntryCommand == null)
                    editEntryCommand = new DelegateCommand(ExecuteEditEntryCommand, CanExecuteEditEntryCommand);

                return editEntryCommand;
            }
        }

        private ICommand deleteEntryCommand;
        public ICommand DeleteEntryCommand
        {
            get
            {
                if (deleteEntryCommand == null)
                    deleteEntryCommand = new DelegateCommand(ExecuteDeleteEntryCommand, CanExecuteDeleteEntryCommand);

                return deleteEntryCommand;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null means the list has not been fetched yet. OnDataReloaded sets it back to null to
        /// force a fresh fetch.
        /// </summary>
        private ReadOnlyObservableCollection<AcceleratorModel> accelerators;
        public ReadOnlyObservableCollection<AcceleratorModel> Accelerators
        {
            get
            {
                if (accelerators == null)
                {
                    accelerators = LoyaltyTransactionModel.GetCollection<AcceleratorModel>();
                    // Notifies bindings once the collection is first fetched. On the re-read the
                    // field is no longer null, so the notification does not repeat.
                    OnPropertyChanged(() => Accelerators);
                }

                return accelerators;
            }
        }

        private AcceleratorModel selectedGroup;
        public AcceleratorModel SelectedGroup
        {
            get { return selectedGroup; }
            set
            {
                if (selectedGroup != value)
                {
                    selectedGroup = value;
                    // Changing the group clears the entry selection, since those entries belonged
                    // to the previous group. The null check covers the time before any selection
                    // collection is assigned.
                    if (SelectedEntries != null)

                        SelectedEntries.Clear();

                    OnPropertyChanged("SelectedGroup");

                }
            }
        }

        /// <summary>
        /// Holds the picked entries as plain objects. The commands filter them with
        /// OfType&lt;AcceleratorEntryModel&gt;, so items of any other type are ignored.
        /// </summary>
        private ObservableCollection<object> selectedEntries;
        public ObservableCollection<object> SelectedEntries
        {
            get { return selectedEntries; }
            set
            {
                if (selectedEntries != value)
                {
                    selectedEntries = value;
                    OnPropertyChanged(() => SelectedEntries);
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Collects, per group, each mandatory rule that the group's type allows but none of its
        /// children uses. If any are found, it shows one alert listing them and returns false
        /// without running the base validation.
        /// </summary>
        protected override bool OnValidateDataBeforeSave()
        {
            var missingRules = new Dictionary<AcceleratorModel, List<AcceleratorRule>>();
            // Mandatory rules across every AcceleratorRule value, computed once and then
            // intersected with each group's allowed rules.
            List<AcceleratorRule> allRequiredRules = Enum.GetValues(typeof(AcceleratorRule)).OfType<AcceleratorRule>().Where(o => RuleEnumHelper<AcceleratorRule>.IsMandatory(o)).ToList();

            foreach (var group in Accelerators)
            {

                // For a group whose type allows rules A, B and C, where A and C are mandatory,
                // only A and C are checked. If the children hold A and B, C is recorded as missing
                // for that group.
                foreach (var requiredRule in RuleEnumHelper<AcceleratorRule>.GetRules((int)group.AcceleratorType).Where(o => allRequiredRules.Contains(o)).ToList())
                {
                    if (!group.Children.Any(o => o.AcceleratorRule == requiredRule))
                    {
                        // A group's list is created at its first missing rule, so groups with
                        // nothing missing never appear in the message.
                        if (!missingRules.ContainsKey(group))
                            missingRules.Add(group, new List<AcceleratorRule>());

                        missingRules[group].Add(requiredRule);
                    }
                }
            }

            if (missingRules.Count > 0)   // any missing rule? so give a warning
            {
                var message = Strings.Manager_Accelerators_MissingRule;
                foreach (var missingRule in missingRules)
                {
                    // The message is the header, then one line per group with its name and
                    // description, each followed by an indented line for every missing rule.
                    message += $"\r\n - {missingRule.Key.Name} ({ missingRule.Key.Description})";
                    foreach (var rule in missingRule.Value)
                    {
                        message += $"\r\n    + {rule.GetLocalizedDescription()}";
                    }
                }

                MessageHelper.Alert(message);
                return false;
            }

            return base.OnValidateDataBeforeSave();
        }

        protected override void OnDataReloaded()
        {
            // The cache is dropped only after the base reload, and the change is raised so that
            // bindings read Accelerators again and fetch a fresh collection.
            base.OnDataReloaded();

            accelerators = null;
            OnPropertyChanged("Accelerators");
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Creates a blank group and lets the user fill it in. The group is inserted only when the
        /// dialog result is true, and a false insert result raises an alert naming the group.
        /// </summary>
        private void ExecuteAddGroupCommand()
        {
            var model = LoyaltyTransactionModel.GetNewItem<AcceleratorModel>();
            var dlg = new AddAcceleratorViewModel { Model = model };
            dlg.Active();
            if (dlg.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(model))
                    MessageHelper.Alert(string.Format(Strings.Manager_Accelerators_CannotInsert, model.Name));
            }
        }

        private void ExecuteEditGroupCommand()
        {
            // The dialog edits SelectedGroup in place, so a clone is taken before it opens. If the
            // update fails or throws, the alert uses the clone's name and CloneFrom copies the
            // saved values back.
            var dlg = new AddAcceleratorViewModel { Model = SelectedGroup };
            var cloneModel = SelectedGroup.Clone() as AcceleratorModel;
            dlg.Active();
            if (dlg.DialogResult == true)
            {
                bool result = false;
                // Any exception from UpdateModel is treated the same as a false result.
                try
                {
                    result = LoyaltyTransactionModel.UpdateModel(SelectedGroup);
                }
                catch (Exception)
                {
                    result = false;
                }

                if (!result)
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_UpdateFail_Message, cloneModel.Name));
                    SelectedGroup.CloneFrom(cloneModel);
                }
            }
        }

        private bool CanExecuteEditGroupCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteDeleteGroupCommand()
        {
            // If GetRelatedCollection returns items for this group ID, the confirmation switches
            // to a question that lists each related item's name on its own line, as a tab and a
            // dash.
            var relatedCollection = LoyaltyTransactionModel.GetRelatedCollection(SelectedGroup.ID);
            var question = string.Format(Strings.Manager_Accelerators_DeleteQuestion, SelectedGroup.Name);
            if (relatedCollection.Any())
            {
                question = string.Format(Strings.Manager_Delete_BelongGroup_Question, SelectedGroup.Name, string.Join("\n", relatedCollection.Select(o => $"\t- {o.Name}")));
            }

            var result = MessageHelper.Confirm(question);

            if (result == true)
            {
                bool deleteResult = false;
                // An exception from DeleteModel counts as a failed delete, and the alert then
                // names the group.
                try
                {
                    deleteResult = LoyaltyTransactionModel.DeleteModel(SelectedGroup);
                }
                catch (Exception)
                {
                    deleteResult = false;
                }

                if (!deleteResult)
                    MessageHelper.Alert(string.Format(Strings.Manager_Accelerators_CannotDelete, SelectedGroup.Name));
            }
        }

        private bool CanExecuteDeleteGroupCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteAddEntryCommand()
        {
            var model = LoyaltyTransactionModel.GetNewItem<AcceleratorEntryModel>();
            model.AcceleratorID = SelectedGroup.ID;

            // Model is listed before Rules in the initializer, so the Rules setter, which writes
            // the first allowed rule to the dialog's InternalModel, runs after the model has been
            // assigned.
            var dlg = new AddAcceleratorRuleViewModel { Model = model, Rules = RuleEnumHelper<AcceleratorRule>.GetRules((int)SelectedGroup.AcceleratorType) };
            dlg.Active();
            if (dlg.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(model))
                    MessageHelper.Alert(string.Format(Strings.Manager_Accelerators_CannotInsertEntry, model.Value));
            }
        }

        private bool CanExecuteAddEntryCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteEditEntryCommand()
        {
        }

        private bool CanExecuteEditEntryCommand()
        {
            // Requires at least one selected entry. The null check covers the time before a
            // selection collection is assigned.
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }

        /// <summary>
        /// Asks once for all selected entries, listing each rule's localized description, then
        /// deletes them one by one. A failed or throwing delete does not stop the rest, and all
        /// failures are reported together in one alert using each entry's ToString.
        /// </summary>
        private void ExecuteDeleteEntryCommand()
        {
            var question = Strings.Manager_Accelerators_DeleteRuleQuestion;
            foreach (var item in SelectedEntries.OfType<AcceleratorEntryModel>())
            {
                question += $"\r\n- {item.AcceleratorRule.GetLocalizedDescription()}";
            }

            var result = MessageHelper.Confirm(question);

            if (result == true)
            {
                var cannotDeleteList = new List<string>();
                // ToList gives the loop a fixed copy of the selection, so it is unaffected if
                // deleting an entry changes the bound collection.
                foreach (var item in SelectedEntries.OfType<AcceleratorEntryModel>().ToList())
                {
                    bool deleteResult = false;
                    try
                    {
                        deleteResult = LoyaltyTransactionModel.DeleteModel(item);
                    }
                    catch (Exception)
                    {
                        deleteResult = false;
                    }

                    if (!deleteResult)
                        cannotDeleteList.Add(item.ToString());
                }

                if (cannotDeleteList.Count > 0)
                {
                    var message = Strings.Manager_Accelerators_CannotDeleteRule;
                    foreach (var item in cannotDeleteList)
                    {
                        message += $"\r\n - {item}";
                    }

                    MessageHelper.Alert(message);
                }
            }
        }

        private bool CanExecuteDeleteEntryCommand()
        {
            // Same condition as editing: a non-null selection with at least one item.
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }

        #endregion
    }
}
