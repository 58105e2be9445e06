/*
 * Declares the supplier detail contract on ISupplier, IBaseToolbarViewModel and IBaseViewModel. It
 * adds a tax group id, a minimum order value and an inactive flag. Its methods select a record by
 * int id, load a SupplierModel and apply custom captions.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ISupplierDetailViewModel: ISupplier, IBaseToolbarViewModel, IBaseViewModel
    {
        void SelectRecordWithID(int currentRecordId);
		int TaxGroupID { get; set; }
		decimal MinOrderValue { get; set; }
		bool Inactive { get; set; }
        void LoadFields(SupplierModel supplier);
        void SetCaptions(IEnumerable<CustomCaptionModel> captions);
    }
}
