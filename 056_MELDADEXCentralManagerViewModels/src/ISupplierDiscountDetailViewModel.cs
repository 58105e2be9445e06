/*
 * Declares loading of a sequence of SupplierDiscountViewModel rows and a separate
 * RefreshSupplierDisc call.
 */
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISupplierDiscountDetailViewModel 
    {
        void LoadSupplierDiscounts(IEnumerable<SupplierDiscountViewModel> suppDiscount);
        void RefreshSupplierDisc();
    }
}
