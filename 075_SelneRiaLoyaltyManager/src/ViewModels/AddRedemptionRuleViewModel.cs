/*
 * Editor dialog view model for a RedemptionScheduleEntryModel that exposes a bindable list of
 * RedemptionRule values. The parameterless constructor supplies a new AddRedemptionRuleView to the
 * base class.
 */
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Manager.Views;
using System.Collections.ObjectModel;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddRedemptionRuleViewModel : ManagerEditorDialogViewModelBase<RedemptionScheduleEntryModel>
    {
        #region Private

        private ObservableCollection<RedemptionRule> rules;

        #endregion

        #region Public

        public ObservableCollection<RedemptionRule> Rules
        {
            get
            {
                return rules;
            }
            set
            {
                // This is a reference check: only a different collection instance raises the Rules
                // change, and in-place edits rely on the collection's own events.
                if (rules != value)
                {
                    rules = value;
                    OnPropertyChanged("Rules");
                }
            }
        }

        #endregion

        #region Consutructors

        public AddRedemptionRuleViewModel()
            :
            this(new AddRedemptionRuleView())
        {
        }

        public AddRedemptionRuleViewModel(AddRedemptionRuleView view)
            :
            base(view)
        {
        }

        #endregion
    }
}
