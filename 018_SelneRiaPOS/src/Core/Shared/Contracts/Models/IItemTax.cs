/*
 * Declares a cacheable item tax model and its factory. The model holds ten fixed sales tax slots
 * as paired TaxID and ShowOnReceipt properties, a SalesTaxCollection, flags choosing the tax base,
 * and a total percentage. The factory adds lookup by transaction entry and a total-rate query by
 * item tax ID.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
	[MetaData.InterfaceMetadata("IItemTax", "IItemTax", "f405b729-e145-48ab-b377-c87acefe27c0", true, false, "Model")]
	public interface IItemTax : ICacheableModel
	{
		#region Public Properties

		/// <summary>
		/// This is the only property here with a getter alone, so callers cannot assign it through
		/// this interface.
		/// </summary>
		bool IsNoTax { get; }

		ObservableCollection<ISalesTax> SalesTaxCollection { get; set; }

		int HQID { get; set; }

		int ID { get; set; }

		string Description { get; set; }

		int Options { get; set; }

		bool ComputeTaxOnPriceMinusCost { get; set; }

		bool ComputeTaxOnCostInsteadOfPrice { get; set; }

		bool ComputeTaxOnItemWeightInsteadOfPrice { get; set; }

		/// <summary>
		/// TaxID01 through TaxID10 each pair with the ShowOnReceipt flag that has the same suffix,
		/// which gives ten fixed slots.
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

		/// <summary>
		/// This is declared as float, while GetTotalTaxRateByItemTaxId returns decimal.
		/// </summary>
		float TotalTaxPercentage { get; set; }

		#endregion
	}

	[MetaData.InterfaceMetadata("IItemTaxFactory", "IItemTaxFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
	public interface IItemTaxFactory : ICacheableFactory<IItemTax>
	{
		IItemTax GetByTransactionEntryId(int transactionEntryId);
		/// <summary>
		/// get total tax rate
		/// </summary>
		/// <param name="itemTaxID"></param>
		/// <returns></returns>
		decimal GetTotalTaxRateByItemTaxId(int itemTaxID);
	}
}
