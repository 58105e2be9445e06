/*
 * Drives the loyalty manager screen: it exposes the loyalty groups held by the shared
 * LoyaltyTransactionModel, tracks the selected group and its selected entries, and offers commands
 * that add, edit and delete groups and entries through dialog view models. Group and entry
 * inserts, updates and deletes are sent straight to the transaction model, while saving is left to
 * the base class, which calls the override here to refuse a save when any group lacks a mandatory
 * rule. When the base reports a data reload, the cached group collection is dropped so the next
 * read of Loyalties fetches a fresh one.
 */
using SelneRia.CustomExtension.Framework.Data;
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
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class LoyaltyViewModel : ManagerViewModelBase
    {
        private ICommand addGroupCommand;

        private ICommand editGroupCommand;

        private ICommand deleteGroupCommand;

        private ICommand addEntryCommand;

        private ICommand editEntryCommand;

        private ICommand deleteEntryCommand;

        private ReadOnlyObservableCollection<LoyaltyModel> loyalties;

        private LoyaltyModel selectedGroup;

        /// <summary>
        /// Holds the selected entries as plain objects, so the delete command only acts on the
        /// items that are LoyaltyEntryModel instances.
        /// </summary>
        private ObservableCollection<object> selectedEntries;

        public LoyaltyViewModel(LoyaltyView view) : base(view)
        { }

        /// <summary>
        /// Adding a group has no CanExecute check, so it is available with nothing selected, while
        /// the edit, delete and add-entry commands require a selected group.
        /// </summary>
        public ICommand AddGroupCommand
        {
            get
            {
                if (addGroupCommand == null)
                {
                    addGroupCommand = new DelegateCommand(ExecuteAddGroupCommand);
                }
                return addGroupCommand;
            }
        }

        public ICommand EditGroupCommand
        {
            get
            {
                if (editGroupCommand == null)
                {
                    editGroupCommand = new DelegateCommand(ExecuteEditGroupCommand, CanExecuteEditGroupCommand);
                }
                return editGroupCommand;
            }
        }

        public ICommand DeleteGroupCommand
        {
            get
            {
                if (deleteGroupCommand == null)
                {
                    deleteGroupCommand = new DelegateCommand(ExecuteDeleteGroupCommand, CanExecuteDeleteGroupCommand);
                }
                return deleteGroupCommand;
            }
        }

        public ICommand AddEntryCommand
        {
            get
            {
                if (addEntryCommand == null)
                {
                    addEntryCommand = new DelegateCommand(ExecuteAddEntryCommand, CanExecuteAddEntryCommand);
                }
                return addEntryCommand;
            }
        }

        public ICommand EditEntryCommand
        {
            get
            {
                if (editEntryCommand == null)
                {
                    editEntryCommand = new DelegateCommand(ExecuteEditEntryCommand, CanExecuteEditEntryCommand);
                }
                return editEntryCommand;
            }
        }

        public ICommand DeleteEntryCommand
        {
            get
            {
                if (deleteEntryCommand == null)
                {
                    deleteEntryCommand = new DelegateCommand(ExecuteDeleteEntryCommand, CanExecuteDeleteEntryCommand);
                }
                return deleteEntryCommand;
            }
        }

        public ReadOnlyObservableCollection<LoyaltyModel> Loyalties
        {
            get
            {
                // Built lazily from the transaction model; OnDataReloaded sets the field back to
                // null so the next read fetches the collection again.
                if (loyalties == null)
                {
                    loyalties = LoyaltyTransactionModel.GetCollection<LoyaltyModel>();
                    OnPropertyChanged(nameof(Loyalties));
                }
                return loyalties;
            }
        }

        public LoyaltyModel SelectedGroup
        {
            get => selectedGroup;
            set
            {
                if (selectedGroup != value)
                {
                    selectedGroup = value;
                    // Clearing the entry selection on a group change keeps the entry commands from
                    // acting on entries of the previously selected group; the null check covers a
                    // selection collection that was never assigned.
                    if (SelectedEntries != null)
                    {
                        SelectedEntries.Clear();
                    }
                    OnPropertyChanged(nameof(SelectedGroup));
                }
            }
        }

        public ObservableCollection<object> SelectedEntries
        {
            get => selectedEntries;
            set
            {
                if (selectedEntries != value)
                {
                    selectedEntries = value;
                    OnPropertyChanged(nameof(SelectedEntries));
                }
            }
        }

        protected override bool OnValidateDataBeforeSave()
        {
            // Maps each group to the mandatory rules it has no entry for; only groups with at
            // least one missing rule get a key.
            Dictionary<LoyaltyModel, List<LoyaltyRule>> errors = new Dictionary<LoyaltyModel, List<LoyaltyRule>>();

            // Collects every LoyaltyRule value that RuleEnumHelper flags as mandatory.
            List<LoyaltyRule> mandatoryRules = Enum.GetValues(typeof(LoyaltyRule)).OfType<LoyaltyRule>().Where(o => RuleEnumHelper<LoyaltyRule>.IsMandatory(o)).ToList();

            foreach (LoyaltyModel loyalty in Loyalties)
            {
                foreach (LoyaltyRule rule in mandatoryRules)
                {
                    // A rule counts as present when any child entry of the group carries it,
                    // whatever that entry's value is.
                    if (!loyalty.Children.Any(o => o.LoyaltyRule == rule))
                    {
                        if (!errors.ContainsKey(loyalty))
                        {
                            errors.Add(loyalty, new List<LoyaltyRule>());
                        }
                        errors[loyalty].Add(rule);
                    }
                }
            }
            // Any gap blocks the save and skips the base validation; for example, a group named
            // Gold lacking one mandatory rule adds " - Gold (its description)" and one indented
            // "+" line with that rule's localized description after the header text.
            if (errors.Count > 0)
            {
                string message = Strings.Manager_Loyalty_MissingRule;
                foreach (var kvp in errors)
                {
                    message += string.Format(" - {0} ({1})\n", kvp.Key.Name, kvp.Key.Description);
                    foreach (var item in kvp.Value)
                    {
                        message += string.Format("    + {0}\n", EnumHelper.GetLocalizedDescription(item));
                    }
                }
                MessageHelper.Alert(message);
                return false;
            }
            return base.OnValidateDataBeforeSave();
        }

        protected override void OnDataReloaded()
        {
            base.OnDataReloaded();
            // Dropping the cache and raising the change makes bindings read Loyalties again, which
            // fetches the reloaded collection.
            loyalties = null;
            OnPropertyChanged(nameof(Loyalties));
        }

        private void ExecuteAddGroupCommand()
        {
            LoyaltyModel loyalty = LoyaltyTransactionModel.GetNewItem<LoyaltyModel>();
            var viewModel = new AddLoyaltyViewModel()
            {
                Model = loyalty,
            };
            viewModel.Active();
            // InsertModel is called only when the dialog returns true; a cancelled dialog never
            // inserts the new group.
            if (viewModel.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(loyalty))
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Loyalty_CannotInsert, loyalty.Name));
                }
            }
        }

        private void ExecuteEditGroupCommand()
        {
            var viewModel = new AddLoyaltyViewModel()
            {
                Model = SelectedGroup,
            };
            // The dialog edits SelectedGroup in place, so a clone is taken before it is shown; on
            // a failed update CloneFrom copies this snapshot back, undoing the dialog's changes.
            var sourceCopy = SelectedGroup.Clone() as LoyaltyModel;
            viewModel.Active();
            if (viewModel.DialogResult == true)
            {
                bool ok = false;
                // An exception from the update is handled the same as a false result.
                try
                {
                    ok = LoyaltyTransactionModel.UpdateModel(SelectedGroup);
                }
                catch (Exception)
                {
                    ok = false;
                }
                if (!ok)
                {
                    // The alert uses the name from before the edit, taken from the snapshot.
                    MessageHelper.Alert(string.Format(Strings.Manager_UpdateFail_Message, sourceCopy.Name));
                    SelectedGroup.CloneFrom(sourceCopy);
                }
            }
        }

        private bool CanExecuteEditGroupCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteDeleteGroupCommand()
        {
            var confirm = MessageHelper.Confirm(string.Format(Strings.Manager_Loyalty_DeleteQuestion, SelectedGroup.Name));
            if (confirm == true)
            {
                bool ok = false;
                try
                {
                    // A thrown exception counts as a failed delete; the group then stays selected
                    // and only an alert is shown.
                    ok = LoyaltyTransactionModel.DeleteModel(SelectedGroup);
                }
                catch (Exception)
                {
                    ok = false;
                }
                if (!ok)
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Loyalty_CannotDelete, SelectedGroup.Name));
                }
            }
        }

        private bool CanExecuteDeleteGroupCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteAddEntryCommand()
        {
            LoyaltyEntryModel loyaltyEntry = LoyaltyTransactionModel.GetNewItem<LoyaltyEntryModel>();
            // Ties the new entry to the selected group; CanExecuteAddEntryCommand guarantees a
            // group is selected.
            loyaltyEntry.LoyaltyID = SelectedGroup.ID;

            // Falls back to PointCollectionType.Default when the group has no POINT_COLLECTION
            // entry or its schedule is not found.
            PointCollectionType pointCollectionType = PointCollectionType.Default;
            var rule = SelectedGroup.Children.FirstOrDefault(o => o.LoyaltyRule == LoyaltyRule.POINT_COLLECTION);
            if (rule != null)
            {
                // The rule's Value is used as the schedule key in Guid form; a value not in a Guid
                // format makes the Guid constructor throw.
                var schedule = LoyaltyTransactionModel.GetItemByKey<CollectionScheduleModel>(new Guid(rule.Value));
                if (schedule != null)
                {
                    pointCollectionType = schedule.CollectionType;
                }
            }

            // The dialog is offered every rule from RuleEnumHelper together with the collection
            // type of the group's schedule.
            var viewModel = new AddLoyaltyRuleViewModel()
            {
                Model = loyaltyEntry,
                Rules = RuleEnumHelper<LoyaltyRule>.GetRules(),
                PointCollectionType = pointCollectionType,
            };
            viewModel.Active();
            if (viewModel.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(loyaltyEntry))
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Loyalty_CannotInsertEntry, loyaltyEntry.Value));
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
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }

        private void ExecuteDeleteEntryCommand()
        {
            // The confirmation lists the localized rule of each selected entry, one per line under
            // the question text.
            string message = Strings.Manager_Loyalty_DeleteRuleQuestion;
            foreach (LoyaltyEntryModel entry in SelectedEntries.OfType<LoyaltyEntryModel>())
            {
                message += string.Format("\r\n- {0}", entry.LoyaltyRule.GetLocalizedDescription());
            }
            var confirm = MessageHelper.Confirm(message);
            if (confirm == true)
            {
                List<string> errors = new List<string>();
                // ToList copies the selection first, so deletions cannot disturb the enumeration;
                // each entry is attempted even after an earlier one fails.
                foreach (LoyaltyEntryModel entry in SelectedEntries.OfType<LoyaltyEntryModel>().ToList())
                {
                    bool ok = false;
                    try
                    {
                        ok = LoyaltyTransactionModel.DeleteModel(entry);
                    }
                    catch (Exception)
                    {
                        ok = false;
                    }
                    if (!ok)
                    {
                        // Failed entries are described by their ToString text and reported
                        // together in a single alert after the loop.
                        errors.Add(entry.ToString());
                    }
                }
                if (errors.Count > 0)
                {
                    message = Strings.Manager_Loyalty_CannotDeleteRule;
                    foreach (string error in errors)
                    {
                        message += string.Format("\r\n - {0}", error);
                    }
                    MessageHelper.Alert(message);
                }
            }
        }

        private bool CanExecuteDeleteEntryCommand()
        {
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }
    }
}
