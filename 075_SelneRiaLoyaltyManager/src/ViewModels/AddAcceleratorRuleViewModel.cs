/*
 * Dialog view model for an accelerator entry. Rules carries the rules the caller allows for the
 * group's type, and assigning a non-null list presets the entry's AcceleratorRule to the first of
 * them so the dialog opens with a valid choice.
 */
using System.Collections.ObjectModel;
using System.Linq;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddAcceleratorRuleViewModel : ManagerEditorDialogViewModelBase<AcceleratorEntryModel>
    {
        public AddAcceleratorRuleViewModel()
            : this(new AddAcceleratorRuleView())
        {
        }

        public AddAcceleratorRuleViewModel(AddAcceleratorRuleView view)
            : base(view)
        {
        }

        private ObservableCollection<AcceleratorRule> rules;
        public ObservableCollection<AcceleratorRule> Rules
        {
            get { return rules; }
            set
            {
                if (rules != value)
                {
                    rules = value;
                    // An empty list yields the enum's default value through FirstOrDefault, while
                    // a null list leaves the entry's rule unchanged.
                    if (rules != null)
                    {
                        //DO NOT USE INTERNAL VARIABLE SINCE IT WILL NOT TRIGGER THE BINDING AGAIN
                        InternalModel.AcceleratorRule = rules.FirstOrDefault();
                    }
                    OnPropertyChanged(() => Rules);
                }
            }
        }
    }
}
