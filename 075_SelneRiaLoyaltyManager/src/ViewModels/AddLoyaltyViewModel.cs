/*
 * Editor dialog view model for a LoyaltyModel. The parameterless constructor builds a fresh
 * AddLoyaltyView and passes it to the base editor-dialog class, which drives the view.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Common.Models;
using SelneRia.Loyalty.Manager.Views;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    public class AddLoyaltyViewModel : EditorDialogViewModelBase<LoyaltyModel>
    {
        #region Consutructors

        public AddLoyaltyViewModel()
            :
            this(new AddLoyaltyView())
        {
        }

        public AddLoyaltyViewModel(AddLoyaltyView view)
            :
            base(view)
        {
            
        }

        #endregion
    }
}
