/*
 * Holds a currency record as plain settable properties keyed by ID. It derives from
 * CacheableModelBase, so it can be used wherever a cacheable model is expected.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
	public class CurrencyModel : CacheableModelBase, ICurrency, ICacheableModel
	{
		[Key]
		public int ID
		{
			get;
			set;
		}
		public int HQID
		{
			get;
			set;
		}

		/// <summary>
		/// Nullable, so a missing rate stays distinct from a rate of zero.
		/// </summary>
		public double? ExchangeRate
		{
			get; set;
		}
        public string Description
        {
            get; set;
        }
        public string Code
        {
            get;
            set;
        }
        public int LocaleID
        {
            get;
            set;
        }
        
    }
}
