/*
 * Gathers the standard item tab contracts into one interface, so a single view model implements
 * the members of every tab. IBaseToolbarViewModel and IBaseViewModel come in through several bases
 * but are implemented once, because C# merges repeated base interfaces. On top of the tabs it adds
 * clearing of per-store data, a store-group check, profit-margin validation for a named field, a
 * language DataSet with a caption setter, the selected tab name, and a voucher validity display
 * format.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System.Data;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IStandardItemDetailViewModel:IGeneralTabStandardItemDetailViewModel, IBaseToolbarViewModel, IBaseViewModel, IPricingTabStandardItemDetailViewModel,ICommissionTabStandardItemDetailViewModel,IInventoryTabStandardItemDetailViewModel, IDiscountTabStandardItemDetailViewModel, IAliasesTabStandardItemDetailViewModel, ISubstitutesTabStandardItemDetailViewModel, ISpecialTabStandardItemDetailViewModel, IOptionsTabStandardItemDetailViewModel, IStoreQuantityTabStandardItemDetailViewModel, IStoreTaxTabStandardItemDetailViewModel,  IStorePricesTabStandardItemDetailViewModel,  IStoreSalePricesTabStandardItemDetailViewModel, IStoreCostTabStandardItemDetailViewModel, IVoucherTabStandardItemDetailViewModel, ISerialTabStandardItemDetailViewModel, IKitTabStandardItemDetailViewModel, IPurchaseTabStandardItemDetailViewModel
    {
        void ClearStoreDynamicData();
		/// <summary>
		/// This has the same signature as in IMatrixItemDetailViewModel, so one method can satisfy
		/// both interfaces.
		/// </summary>
		bool IsValidStoreFromCurrentStoreGroups(int storeid);
        string ValidateProfitMargin(string validatedField, double profitMargin);
        DataSet languageList { get; set; }
        string SelectedTab { get; set; }
        void SetLanguageCaptions(DataSet languageList);
        int VoucherValidityDisplayFormat { get; set; }
    }
}
