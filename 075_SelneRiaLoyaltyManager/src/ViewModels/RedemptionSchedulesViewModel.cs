/*
 * Backs a tab that lists redemption schedules and, under the selected schedule, its entries, where
 * each entry names a redemption rule. The schedule list is fetched lazily from
 * LoyaltyTransactionModel and cached until a data reload clears it. The add, edit and delete
 * commands open a dialog or a confirmation, then insert, update or delete through that same model
 * and alert the user when this fails. The entry commands depend on SelectedGroup, and changing
 * SelectedGroup clears SelectedEntries, so a multi-selection never outlives the schedule it came
 * from. Before a save, every schedule is checked for entries covering the mandatory rules of its
 * redemption type.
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
    /// <summary>
    /// The redemption schedules tab, as the collection schedules tab is for its schedules: the
    /// schedules and their options (rules) read from and written to the shared transaction model.
    /// </summary>
    public class RedemptionSchedulesViewModel : ManagerViewModelBase
    {
        #region Fields

        /// <summary>
        /// Each command is built on the first read of its property and reused after that, so
        /// bindings keep seeing one instance per command.
        /// </summary>
        private ICommand addGroupCommand;
        private ICommand editGroupCommand;
        private ICommand deleteGroupCommand;
        private ICommand addEntryCommand;
        private ICommand editEntryCommand;
        private ICommand deleteEntryCommand;
        
        /// <summary>
        /// Null until RedemptionSchedules is first read, and null again after OnDataReloaded; the
        /// getter treats null as the signal to fetch.
        /// </summary>
        private ReadOnlyObservableCollection<RedemptionScheduleModel> redemptionSchedules;
        private RedemptionScheduleModel selectedGroup;
        /// <summary>
        /// Supplied by the view's binding and may stay null; the entry commands' CanExecute checks
        /// treat null the same as an empty selection.
        /// </summary>
        private ObservableCollection<object> selectedEntries;

        #endregion

        #region Constructors

        public RedemptionSchedulesViewModel(RedemptionSchedulesView view)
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
                // Delete needs a selected schedule because ExecuteDeleteGroupCommand reads
                // SelectedGroup.Name without a null check.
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

        public ReadOnlyObservableCollection<RedemptionScheduleModel> RedemptionSchedules
        {
            get
            {
                if (redemptionSchedules == null)
                {
                    // Raising the change from inside the getter lets bindings that read the
                    // property earlier pick up the collection just fetched.
                    redemptionSchedules = LoyaltyTransactionModel.GetCollection<RedemptionScheduleModel>();
                    OnPropertyChanged("RedemptionSchedules");
                }

                return redemptionSchedules;
            }
        }

        public RedemptionScheduleModel SelectedGroup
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

                    // The collection is cleared rather than replaced, so the instance bound to the
                    // view stays the same; the null check covers a view that never supplied one.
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
        /// Blocks the save while any schedule lacks an entry for a mandatory rule that applies to
        /// its redemption type. For example, if a schedule's type has mandatory rules A and B and
        /// only A has an entry, the alert lists that schedule with B under it.
        /// </summary>
        protected override bool OnValidateDataBeforeSave()
        {
            // Keyed by schedule, so each failing schedule appears once in the alert, followed by
            // its missing rules in the order they were found.
            var missingRuleRedemptionSchedules = new Dictionary<RedemptionScheduleModel, List<RedemptionRule>>();

            // These are the mandatory rules of every redemption type; the loop below narrows them
            // to each schedule's own type.
            var allRequiredRules = Enum.GetValues(typeof(RedemptionRule))
                .OfType<RedemptionRule>()
                .Where(o => RuleEnumHelper<RedemptionRule>.IsMandatory(o)).ToList();

            // Only rules returned for the schedule's own RedemptionType are checked, so mandatory
            // rules of other types never count as missing.
            foreach (var x in RedemptionSchedules)
            {
                foreach (var rule in RuleEnumHelper<RedemptionRule>.GetRules((int)x.RedemptionType).Where(o => allRequiredRules.Contains(o)).ToList())
                {
                    // A schedule with no entries at all reports every mandatory rule of its type.
                    if (!x.Children.Any(o => o.RedemptionRule == rule)) //Rule not found!
                    {
                        if (!missingRuleRedemptionSchedules.ContainsKey(x))
                            missingRuleRedemptionSchedules.Add(x, new List<RedemptionRule>());

                        missingRuleRedemptionSchedules[x].Add(rule);
                    }
                }
            }

            if (missingRuleRedemptionSchedules.Count > 0)
            {
                // Example: a schedule named S with description D that lacks rule B gives the
                // header text, then " - S (D)", then "    + " followed by B's localized
                // description, each on its own line.
                var message = Strings.Manager_Redemption_MissingRule;
                foreach (var mg in missingRuleRedemptionSchedules)
                {
                    message += string.Format(" - {0} ({1})\n", mg.Key.Name, mg.Key.Description);
                    foreach (var rule in mg.Value)
                    {
                        message += string.Format("    + {0}\n", rule.GetLocalizedDescription());
                    }
                }

                MessageHelper.Alert(message);
                // Returning false stops the save, so the base validation runs only when every
                // schedule passes.
                return false;
            }

            return base.OnValidateDataBeforeSave();
        }
        /// <summary>
        /// Clearing the cached collection makes the next read of RedemptionSchedules fetch fresh
        /// data after a reload.
        /// </summary>
        protected override void OnDataReloaded()
        {
            base.OnDataReloaded();

            //Forces the collection to getting data again.
            redemptionSchedules = null;
            // Raising the change after nulling the field makes the bound view read the property
            // again, and that read fetches fresh data.
            OnPropertyChanged("RedemptionSchedules");
        }

        private void ExecuteAddGroupCommand()
        {
            // The item is created by the transaction model but added only through InsertModel
            // after the dialog returns true; a cancelled dialog leaves it uninserted.
            var newRedemptionScheduleModel = LoyaltyTransactionModel.GetNewItem<RedemptionScheduleModel>();

            var dialog = new AddRedemptionViewModel
            {
                Model = newRedemptionScheduleModel
            };

            dialog.Active();
            if (dialog.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(newRedemptionScheduleModel))
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Redemption_CannotInsert, newRedemptionScheduleModel.Name));
                }
            }
        }

        private void ExecuteEditGroupCommand()
        {
            // The dialog edits SelectedGroup in place, so the clone taken before it is shown is
            // the only copy of the old values.
            var dialog = new AddRedemptionViewModel
            {
                Model = SelectedGroup
            };

            var clone = SelectedGroup.Clone() as RedemptionScheduleModel;
            dialog.Active();
            if (dialog.DialogResult == true)
            {
                var result = false;
                try
                {
                    // An exception from UpdateModel is handled the same way as a false result.
                    result = LoyaltyTransactionModel.UpdateModel(SelectedGroup);
                }
                catch (Exception)
                {
                    result = false;
                }

                if (!result)
                {
                    // The alert uses the clone's name, because the live name may still hold the
                    // unsaved edit; CloneFrom then puts the old values back.
                    MessageHelper.Alert(string.Format(Strings.Manager_UpdateFail_Message, clone.Name));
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
            var confirm = MessageHelper.Confirm(string.Format(Strings.Manager_Redemption_DeleteQuestion, SelectedGroup.Name));
            // Confirm returns a nullable bool, and only an explicit true goes on to delete.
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
                    MessageHelper.Alert(string.Format(Strings.Manager_Redemption_CannotDelete, SelectedGroup.Name));
                }
            }
        }

        private bool CanExecuteDeleteGroupCommand()
        {
            return SelectedGroup != null;
        }

        private void ExecuteAddEntryCommand()
        {
            var newRedemptionScheduleEntryModel = LoyaltyTransactionModel.GetNewItem<RedemptionScheduleEntryModel>();
            // The entry is linked to the selected schedule before the dialog opens, and the dialog
            // offers only the rules of that schedule's redemption type.
            newRedemptionScheduleEntryModel.RedemptionScheduleID = SelectedGroup.ID;

            var dialog = new AddRedemptionRuleViewModel()
            {
                Model = newRedemptionScheduleEntryModel,
                Rules = RuleEnumHelper<RedemptionRule>.GetRules((int)SelectedGroup.RedemptionType)
            };

            dialog.Active();
            if (dialog.DialogResult == true)
            {
                if (!LoyaltyTransactionModel.InsertModel(newRedemptionScheduleEntryModel))
                {
                    MessageHelper.Alert(string.Format(Strings.Manager_Redemption_CannotInsertEntry, newRedemptionScheduleEntryModel.Value));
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
            // Edit and delete of entries share this test: a non-null selection with at least one
            // item.
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }

        private void ExecuteDeleteEntryCommand()
        {
            var displayMessage = Strings.Manager_Redemption_DeleteRuleQuestion;
            // OfType skips selected items that are not entries, so they appear neither in the
            // question nor among the deletions.
            foreach (var m in SelectedEntries.OfType<RedemptionScheduleEntryModel>())
            {
                displayMessage += string.Format("\r\n- {0}", m.RedemptionRule.GetLocalizedDescription());
            }

            var confirm = MessageHelper.Confirm(displayMessage);
            if (confirm == true)
            {
                var failModels = new List<string>();
                // ToList takes a snapshot first, so the loop does not enumerate SelectedEntries
                // while the deletions are under way.
                foreach (var m in SelectedEntries.OfType<RedemptionScheduleEntryModel>().ToList())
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

                    if (!result)
                    {
                        // A failure does not stop the loop. For example, if three entries are
                        // deleted and one fails, the other two are removed and the alert lists
                        // only the failed one.
                        failModels.Add(m.ToString());
                    }
                }

                if (failModels.Count > 0)
                {
                    var errorMessage = Strings.Manager_Redemption_CannotDeleteRule;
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
            return SelectedEntries != null && SelectedEntries.Count > 0;
        }

        #endregion

    }
}
