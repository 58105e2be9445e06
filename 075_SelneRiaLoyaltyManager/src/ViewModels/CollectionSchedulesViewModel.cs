/*
 * Tab view model that manages collection schedule groups and the rule entries under each group.
 * CollectionSchedules is read lazily from LoyaltyTransactionModel and dropped on data reload so
 * that it is fetched again. SelectedGroup and SelectedEntries decide which commands are enabled.
 * Groups are created and edited through EditPointCollectionViewModel and entries are added through
 * AddPointCollectionRuleViewModel, with InsertModel, UpdateModel and DeleteModel persisting each
 * change and alerts shown when one fails. Saving is blocked while any schedule lacks a mandatory
 * rule that applies to its collection type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.CustomExtension.Framework.Helpers;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class CollectionSchedulesViewModel : ManagerViewModelBase
    {
        #region Fields

        private ICommand addGroupCommand;
        private ICommand editGroupCommand;
        private ICommand deleteGroupCommand;
        private ICommand addEntryCommand;
        private ICommand editEntryCommand;
        private ICommand deleteEntryCommand;
        
        /// <summary>
        /// Cached schedule list; null means it has not been fetched yet, or has been reset by a
        /// reload.
        /// </summary>
        private ReadOnlyObservableCollection<CollectionScheduleModel> collectionSchedules;
        private CollectionScheduleModel selectedGroup;
        /// <summary>
        /// Filled from outside through the setter; it can stay null, and the entry commands check
        /// for that.
        /// </summary>
        private ObservableCollection<object> selectedEntries;

        #endregion

        #region Constructors

        public CollectionSchedulesViewModel(CollectionSchedulesView view)
            : base(view)
        {
        }

        #endregion

        #region Properties

        public ICommand AddGroupCommand
        {
            get
            {
                return addGroupCommand ?? (addGroupCommand = new DelegateCommand(ExecuteAddGroupCommand));
            }
        }

        public ICommand EditGroupCommand
        {
            get
            {
                return editGroupCommand ?? (editGroupCommand = new DelegateCommand(ExecuteEditGroupCommand, CanExecuteEditGroupCommand));
            }
        }

        public ICommand DeleteGroupCommand
        {
            get
            {
                return deleteGroupCommand ?? (deleteGroupCommand = new DelegateCommand(ExecuteDeleteGroupCommand, CanExecuteDeleteGroupCommand));
            }
        }

        public ICommand AddEntryCommand
        {
            get
            {
                return addEntryCommand ?? (addEntryCommand = new DelegateCommand(ExecuteAddEntryCommand, CanExecuteAddEntryCommand));
            }
        }

        public ICommand EditEntryCommand
        {
            get
            {
                return editEntryCommand ?? (editEntryCommand = new DelegateCommand(ExecuteEditEntryCommand, CanExecuteEditEntryCommand));
            }
        }

        public ICommand DeleteEntryCommand
        {
            get
            {
                return deleteEntryCommand ?? (deleteEntryCommand = new DelegateCommand(ExecuteDeleteEntryCommand, CanExecuteDeleteEntryCommand));
            }
        }

        public ReadOnlyObservableCollection<CollectionScheduleModel> CollectionSchedules
        {
            get
            {
                // The first read fetches the collection and raises a change notification for it.
                if (collectionSchedules == null)
                {
                    collectionSchedules = LoyaltyTransactionModel.GetCollection<CollectionScheduleModel>();
                    OnPropertyChanged("CollectionSchedules");
                }

                return collectionSchedules;
            }
        }

        public CollectionScheduleModel SelectedGroup
        {
            get
            {
                return selectedGroup;
            }
            set
            {
                if (selectedGroup != value)
                {
                    selectedGroup = value;

                    // Switching groups clears the entry selection, so the entry commands cannot
                    // act on rows left over from the previous group.
                    if (SelectedEntries != null)
                        SelectedEntries.Clear();

                    OnPropertyChanged("SelectedGroup");
                }
            }
        }

        public ObservableCollection<object> SelectedEntries
        {
            get
            {
                return selectedEntries;
            }
            set
            {
                if (selectedEntries != value)
                {
                    selectedEntries = value;
                    OnPropertyChanged("SelectedEntries");
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Collects, per schedule, the mandatory rules it lacks, then either alerts and refuses the
        /// save or defers to the base validation.
        /// </summary>
        protected override bool OnValidateDataBeforeSave()
        {
            var missingRuleCollectionSchedules = new Dictionary<CollectionScheduleModel, List<PointCollectionRule>>();

            // Every PointCollectionRule value that RuleEnumHelper marks as mandatory, gathered
            // once before the schedule loop.
            var allRequiredRules = Enum.GetValues(typeof(PointCollectionRule))
                .OfType<PointCollectionRule>()
                .Where(o => RuleEnumHelper<PointCollectionRule>.IsMandatory(o)).ToList();

            foreach (var x in CollectionSchedules)
            {
                // Only mandatory rules that are valid for this schedule's CollectionType are
                // checked. For example, if the type allows rules A, B and C and only A and C are
                // mandatory, then A and C are checked.
                foreach (var rule in RuleEnumHelper<PointCollectionRule>.GetRules((int)x.CollectionType).Where(o => allRequiredRules.Contains(o)).ToList())
                {
                    // A rule counts as present if any child entry carries it. In the example, a
                    // schedule whose children hold only A gets C recorded as missing.
                    if (!x.Children.Any(o => o.CollectionRule == rule)) //Rule not found!
                    {
                        if (!missingRuleCollectionSchedules.ContainsKey(x))
                            missingRuleCollectionSchedules.Add(x, new List<PointCollectionRule>());

                        missingRuleCollectionSchedules[x].Add(rule);
                    }
                }
            }

            if (missingRuleCollectionSchedules.Count > 0)
            {
                var message = Strings.Manager_Collection_MissingRule;
                foreach (var mg in missingRuleCollectionSchedules)
                {
                    // Each schedule adds a line " - Name (Description)", followed by one indented
                    // "+" line for each missing rule.
                    message += string.Format(" - {0} ({1})\n", mg.Key.Name, mg.Key.Description);
                    foreach (var rule in mg.Value)
                    {
                        message += string.Format("    + {0}\n", rule.GetLocalizedDescription());
                    }
                }

                MessageHelper.Alert(message);
                // Returns false without calling the base, so none of the base validation runs once
                // a rule is missing.
                return false;
            }

            return base.OnValidateDataBeforeSave();
        }
        protected override void OnDataReloaded()
        {
            base.OnDataReloaded();

            //Forces the collection to getting data again.
            collectionSchedules = null;
            OnPropertyChanged("CollectionSchedules");
        }

        private void ExecuteAddGroupCommand()
        {
            // The new model is inserted only when the dialog returns true; cancelling leaves it
            // uninserted.
            var newCollectionScheduleModel = LoyaltyTransactionModel.GetNewItem<CollectionScheduleModel>();

            var dialog = new EditPointCollectionViewModel
            {
                Model = newCollectionScheduleModel
            };

            dialog.Active();
            if (dialog.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(newCollectionScheduleModel))
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Collection_CannotInsert, newCollectionScheduleModel.Name));
                }
            }
        }

        private void ExecuteEditGroupCommand()
        {
            // The dialog edits SelectedGroup in place rather than a copy.
            var dialog = new EditPointCollectionViewModel
            {
                Model = SelectedGroup
            };

            // The snapshot is taken before the dialog opens, so a failed update can put the edited
            // fields back.
            var clone = SelectedGroup.Clone() as CollectionScheduleModel;
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                var result = false;
                try
                {
                    // An exception from the update is handled the same way as a false result.
                    result = LoyaltyTransactionModel.UpdateModel(SelectedGroup);
                }
                catch (Exception)
                {
                    result = false;
                }

                if (!result)
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_UpdateFail_Message, clone.Name));
                    // Reverts the in-memory group to its values from before the edit, so the
                    // screen does not show changes that were not saved.
                    SelectedGroup.CloneFrom(clone);
                }
            }
        }
        private bool CanExecuteEditGroupCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteDeleteGroupCommand()
        {
            // Only an explicit true from the confirmation proceeds; false or null does nothing.
            var confirm = MessageHelper.Confirm(string.Format(Strings.Manager_Collection_DeleteQuestion, SelectedGroup.Name));
            if (confirm == true)
            {
                var result = false;
                try
                {
                    result = LoyaltyTransactionModel.DeleteModel(SelectedGroup);
                }
                catch (Exception)
                {
                    result = false;
                }

                if (!result)
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Collection_CannotDelete, SelectedGroup.Name));
                }
            }
        }

        private bool CanExecuteDeleteGroupCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteAddEntryCommand()
        {
            var newCollectionScheduleEntryModel = LoyaltyTransactionModel.GetNewItem<CollectionScheduleEntryModel>();
            // Links the new entry to the selected group by ID.
            newCollectionScheduleEntryModel.CollectionScheduleID = SelectedGroup.ID;

            var dialog = new AddPointCollectionRuleViewModel()
            {
                Model = newCollectionScheduleEntryModel,
                Rules = RuleEnumHelper<PointCollectionRule>.GetRules((int)SelectedGroup.CollectionType)
            };

            dialog.Active();
            if (dialog.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(newCollectionScheduleEntryModel))
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Collection_CannotInsertEntry, newCollectionScheduleEntryModel.Value));
                }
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
            // Enabled as soon as at least one entry is selected.
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }

        private void ExecuteDeleteEntryCommand()
        {
            var displayMessage = Strings.Manager_Collection_DeleteRuleQuestion;
            // The confirmation lists the rule description of each selected entry. OfType skips
            // selected objects that are not schedule entries.
            foreach (var m in SelectedEntries.OfType<CollectionScheduleEntryModel>())
            {
                displayMessage += string.Format("\r\n- {0}", m.CollectionRule.GetLocalizedDescription());
            }

            var confirm = MessageHelper.Confirm(displayMessage);
            if (confirm == true)
            {
                var failModels = new List<string>();
                // Deletes from a snapshot, so the loop is unaffected if SelectedEntries changes
                // while entries are being removed.
                foreach (var m in SelectedEntries.OfType<CollectionScheduleEntryModel>().ToList())
                {
                    var result = false;
                    try
                    {
                        result = LoyaltyTransactionModel.DeleteModel(m);
                    }
                    catch (Exception)
                    {
                        result = false;
                    }

                    // One failed delete does not stop the rest. Failures are collected by ToString
                    // and reported together in a single alert at the end.
                    if (!result)
                    {
                        failModels.Add(m.ToString());
                    }
                }

                if (failModels.Count > 0)
                {
                    var errorMessage = Strings.Manager_Collection_CannotDeleteRule;
                    foreach (var f in failModels)
                    {
                        errorMessage += string.Format("\r\n - {0}", f);
                    }

                    MessageHelper.Alert(errorMessage);
                }
            }
        }

        private bool CanExecuteDeleteEntryCommand()
        {
            // Same condition as the edit command: at least one selected entry.
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }

        #endregion

    }
}
