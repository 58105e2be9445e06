/*
 * Describes a tax code assigned to items: ID, description, code and options, flags choosing what
 * the tax is computed on, a collection of sales taxes, ten numbered TaxID and ShowOnReceipt pairs,
 * and a total percentage. Every member is a plain auto-property except IsNoTax, which is derived
 * from ID.
 */
namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Summary description for ItemTaxModel.
    /// </summary>
    public class ItemTaxModel : CacheableModelBase, IItemTax
    {
        #region Properties

        /// <summary>
        /// An ID of -1 marks the no-tax entry; any other ID, including 0, reports false.
        /// </summary>
        public bool IsNoTax => this.ID == -1;
       

        public System.Collections.ObjectModel.ObservableCollection<ISalesTax> SalesTaxCollection
		{
			get;
			set;
		}

		public int HQID
		{
			get;
			set;
		}

		[System.ComponentModel.DataAnnotations.Key]
		public int ID
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public int Options
		{
			get;
			set;
		}

		public bool ComputeTaxOnPriceMinusCost
		{
			get;
			set;
		}

		public bool ComputeTaxOnCostInsteadOfPrice
		{
			get;
			set;
		}

		public bool ComputeTaxOnItemWeightInsteadOfPrice
		{
			get;
			set;
		}

		/// <summary>
		/// TaxID01 to TaxID10 each pair with the ShowOnReceipt flag of the same number; nothing in
		/// this class ties them to SalesTaxCollection or TotalTaxPercentage.
		/// </summary>
		public int TaxID01
		{
			get;
			set;
		}

		public bool ShowOnReceipt01
		{
			get;
			set;
		}

		public int TaxID02
		{
			get;
			set;
		}

		public bool ShowOnReceipt02
		{
			get;
			set;
		}

		public int TaxID03
		{
			get;
			set;
		}

		public bool ShowOnReceipt03
		{
			get;
			set;
		}

		public int TaxID04
		{
			get;
			set;
		}

		public bool ShowOnReceipt04
		{
			get;
			set;
		}

		public int TaxID05
		{
			get;
			set;
		}

		public bool ShowOnReceipt05
		{
			get;
			set;
		}

		public int TaxID06
		{
			get;
			set;
		}

		public bool ShowOnReceipt06
		{
			get;
			set;
		}

		public int TaxID07
		{
			get;
			set;
		}

		public bool ShowOnReceipt07
		{
			get;
			set;
		}

		public int TaxID08
		{
			get;
			set;
		}

		public bool ShowOnReceipt08
		{
			get;
			set;
		}

		public int TaxID09
		{
			get;
			set;
		}

		public bool ShowOnReceipt09
		{
			get;
			set;
		}

		public int TaxID10
		{
			get;
			set;
		}

		public bool ShowOnReceipt10
		{
			get;
			set;
		}

		public string Code
		{
			get;
			set;
		}

		public float TotalTaxPercentage
		{
			get;
			set;
		}

		#endregion
	}
}
