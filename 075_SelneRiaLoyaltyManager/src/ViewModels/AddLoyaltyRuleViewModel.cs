/*
 * Dialog view model for a loyalty entry. Rules holds the loyalty rules the dialog offers and, when
 * assigned, presets the entry's LoyaltyRule to the first one. PointCollectionType is a separate
 * bindable value that raises change notification but is not written into the model here.
 */
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Common.Models.Enums;
using SelneRia.Loyalty.Manager.Views;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddLoyaltyRuleViewModel : ManagerEditorDialogViewModelBase<LoyaltyEntryModel>
    {
        public AddLoyaltyRuleViewModel()
            : this(new AddLoyaltyRuleView())
        {
        }

        public AddLoyaltyRuleViewModel(AddLoyaltyRuleView view)
            : base(view)
        {
        }

        private ObservableCollection<LoyaltyRule> rules;
        public ObservableCollection<LoyaltyRule> Rules
        {
            get { return rules; }
            set
            {
                if (rules != value)
                {
                    rules = value;
                    // A null list leaves the entry's rule unchanged, while an empty list gives the
                    // enum's default value through FirstOrDefault rather than a rule from the
                    // list.
                    if (rules != null)
                    {
                        //DO NOT USE INTERNAL VARIABLE SINCE IT WILL NOT TRIGGER THE BINDING AGAIN
                        InternalModel.LoyaltyRule = rules.FirstOrDefault();
                    }
                    OnPropertyChanged(() => Rules);
                }
            }
        }

        private PointCollectionType pointCollectionType;
        public PointCollectionType PointCollectionType
        {
            get { return pointCollectionType; }
            set
            {
                if (pointCollectionType != value)
                {
                    pointCollectionType = value;
                    OnPropertyChanged(() => PointCollectionType);
                }
            }
        }
    }
}
