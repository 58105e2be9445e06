/*
 * Declares an item tax contract on top of IBaseToolbarViewModel and IBaseViewModel. It holds a
 * description, a code, integer options, a flag for computing tax on price minus cost, ten numbered
 * pairs of tax id and show-on-receipt flag, and a float TotalTaxPercentage.
 */
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IItemTaxModel : IBaseToolbarViewModel, IBaseViewModel
    {
		string Description { get; set; }
		int Options { get; set; }
		bool ComputeTaxOnPriceMinusCost { get; set; }
		/// <summary>
		/// Slots 01 to 10 are separate properties, not a collection. Code that walks every slot
		/// must name each pair, and an eleventh slot would need new members here and in every
		/// implementer.
		/// </summary>
		int TaxID01 { get; set; }
		bool ShowOnReceipt01 { get; set; }
		int TaxID02 { get; set; }
		bool ShowOnReceipt02 { get; set; }
		int TaxID03 { get; set; }
		bool ShowOnReceipt03 { get; set; }
		int TaxID04 { get; set; }
		bool ShowOnReceipt04 { get; set; }
		int TaxID05 { get; set; }
		bool ShowOnReceipt05 { get; set; }
		int TaxID06 { get; set; }
		bool ShowOnReceipt06 { get; set; }
		int TaxID07 { get; set; }
		bool ShowOnReceipt07 { get; set; }
		int TaxID08 { get; set; }
		bool ShowOnReceipt08 { get; set; }
		int TaxID09 { get; set; }
		bool ShowOnReceipt09 { get; set; }
		int TaxID10 { get; set; }
		bool ShowOnReceipt10 { get; set; }
        string Code { get; set; }
        float TotalTaxPercentage { get; set; }
    }
}
