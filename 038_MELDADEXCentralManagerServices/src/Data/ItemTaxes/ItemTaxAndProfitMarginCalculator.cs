/*
 * Computes tax amounts, profit margins and selling prices from item-tax and sales-tax definitions.
 * The constructor loads both tax tables synchronously into static fields shared by all instances.
 * For each item tax, its list of sales taxes is resolved on first use and cached in _staxes. When
 * value-added tax is configured, the margin methods remove the tax contained in the price before
 * comparing it with cost; otherwise the margin is (price − cost) / price × 100. The
 * GetNonZeroValue overloads replace a zero divisor with one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.Interfaces.Data.ItemTaxes;
using MELDADEX.Central.Models.Item;


namespace MELDADEX.Central.Manager.Services.Data.ItemTaxes
{
	public sealed class ItemTaxAndProfitMarginCalculator: IItemTaxAndProfitMarginCalculator
	{
		private readonly ICentralConfigurationHolder _centralConfiguration;
		private readonly IItemTaxesQueries _itemTaxQueries;
		private readonly IConnectionStringFactory _csf;
		/// <summary>
		/// Maps an item-tax ID to its resolved sales taxes. Entries are never refreshed once
		/// stored.
		/// </summary>
		ConcurrentDictionary<int, IEnumerable<SalesTaxModel>> _staxes = new ConcurrentDictionary<int, IEnumerable<SalesTaxModel>>();
		private static IEnumerable<ItemTaxModel> _itemTaxes;
		private static IEnumerable<SalesTaxModel> _salesTaxes;
		/// <summary>
		/// Every public ItemTaxModel property whose name starts with "TaxID", in any casing. Each
		/// one holds a single sales-tax ID slot.
		/// </summary>
		readonly PropertyInfo[] taxIDProps;
		
		public ItemTaxAndProfitMarginCalculator(ICentralConfigurationHolder centralConfigurationHolder, IItemTaxesQueries itemTaxesQueries, IConnectionStringFactory csf)
		{
			_centralConfiguration = centralConfigurationHolder;
			_itemTaxQueries = itemTaxesQueries;
			_csf = csf;
			taxIDProps = typeof(ItemTaxModel).GetProperties().Where(p => p.Name.StartsWith("TaxID", StringComparison.InvariantCultureIgnoreCase))
				.ToArray();
			_itemTaxes = GetItemTaxes();
			_salesTaxes = GetSalesTaxes();
		}

		private IEnumerable<ItemTaxModel> GetItemTaxes()
		{
			// Blocks until the query completes; Task.Run runs the await on a pool thread.
			return Task.Run(async () => await _itemTaxQueries.GetItemTaxes()).GetAwaiter().GetResult();
		}

		private IEnumerable<ItemTaxModel> ItemTaxes
		{
			get
			{
				if(_itemTaxes == null)
				{
					_itemTaxes = GetItemTaxes();
				}
				return _itemTaxes;
			}
		}

		private IEnumerable<SalesTaxModel> GetSalesTaxes(ItemTaxModel itemtaxModel)
		{
			// A null model gives an empty sequence instead of throwing.
			if(itemtaxModel == null) return new SalesTaxModel[0];
			if(!_staxes.ContainsKey(itemtaxModel.ID))
			{
				var sTaxes = new List<SalesTaxModel>();
				foreach (var taxID in taxIDProps)
				{
					// A zero slot means no tax. A nonzero ID with no matching sales tax is
					// dropped.
					var sTaxID = Convert.ToInt32(taxID.GetValue(itemtaxModel));
					if (sTaxID != 0)
					{
						var sTax = SalesTaxes.FirstOrDefault(st => st.ID == sTaxID);
						if (sTax != null)
						{
							sTaxes.Add(sTax);
						}
					}
				}
				_staxes[itemtaxModel.ID] = sTaxes;
			}
			return _staxes[itemtaxModel.ID];
		}

		private IEnumerable<SalesTaxModel> GetSalesTaxes()
		{
			return Task.Run(async () => await _itemTaxQueries.GetSalesTaxes()).GetAwaiter().GetResult();
		}

		private IEnumerable<SalesTaxModel> SalesTaxes
		{
			get
			{
				if (_salesTaxes == null)
				{
					_salesTaxes = GetSalesTaxes();
				}
				return _salesTaxes;
			}
		}

		decimal IItemTaxAndProfitMarginCalculator.GetTaxValue(int itemTaxID, decimal price, decimal cost)
		{
			if (itemTaxID > 0)
			{
				var itemTaxModel = ItemTaxes.FirstOrDefault(iTax => iTax.ID == itemTaxID);
				if (itemTaxModel != null)
				{
					var sTaxs = GetSalesTaxes(itemTaxModel);
					// Options 0 treats the whole price as tax-inclusive; any other value taxes
					// only price − cost.
					var priceWithoutTax = itemTaxModel.Options == 0
						? price
						: price - cost;
					decimal taxTotal = 0;
					// Combined rate as a fraction: rates of 10 and 5 give 0.15.
					var totalTaxPc = Convert.ToDecimal(sTaxs.Sum(t => t.Percentage / 100));
					// This is the same list as sTaxs, cached under this ID by GetSalesTaxes just
					// above.
					foreach (var sTax in _staxes[itemTaxID])
					{
						if (totalTaxPc > decimal.Zero)
						{
							// Extracts the tax from a tax-inclusive amount, then splits it by each
							// tax's share of the combined rate and adds that tax's fixed amount.
							// Example: price 115 with rates 10 and 5 gives 115 × 0.15 / 1.15 = 15,
							// split into shares of 10 and 5. If every rate is 0, nothing is added,
							// fixed amounts included.
							var taxAmount = priceWithoutTax * totalTaxPc / (decimal.One + totalTaxPc);
							taxTotal += Math.Round(
								taxAmount * ((decimal)sTax.Percentage / totalTaxPc / 100m) + sTax.FixedAmount,
								7);
						}
					}

					return taxTotal;
				}
			}

			return 0;
		}

		/// <summary>
		/// Sums the rates of the item tax, giving 0 for a non-positive or unknown ID.
		/// </summary>
		private double GetTaxPercent(int itemTaxID)
		{
			if (itemTaxID > 0)
			{
				var itemTaxModel = ItemTaxes.FirstOrDefault(iTax => iTax.ID == itemTaxID);
				if (itemTaxModel != null)
				{
					var sTaxs = GetSalesTaxes(itemTaxModel);
					return sTaxs.Sum(t => t.Percentage);
				}
			}
			return 0;
		}

		double IItemTaxAndProfitMarginCalculator.GetProfitMarginAsync(int itemTaxId, decimal price, decimal cost)
		{
			double profitMargin = 0;
			if (price != decimal.Zero)
			{
				// When Options is null, the tax path is taken unless itemTaxId is 0.
				if ((_centralConfiguration.Options != null && !_centralConfiguration.Options.UseValueAddedTax) || itemTaxId == 0)
				{
					profitMargin = Convert.ToDouble(((price - cost) / price) * 100);
				}
				else
				{
					decimal taxValue = ((IItemTaxAndProfitMarginCalculator)this).GetTaxValue(itemTaxId, price, cost);
					// Example: price 110, cost 60 and tax 10 give (110 − 10 − 60) / 100 × 100 =
					// 40.
					profitMargin = Convert.ToDouble(((price - taxValue - cost) / GetNonZeroValue((price - taxValue))) * 100);
				}
			}
			else
			{
				profitMargin = 0;
			}
			// Rounds to the culture's decimal digits, but never fewer than 3.
			var decimalPlaces = Math.Max(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalDigits, 3);
			return Math.Round(profitMargin, decimalPlaces);
		}

		async Task<double> IItemTaxAndProfitMarginCalculator.GetProfitMarginAsync(IEnumerable<int> storeTaxes, decimal price, decimal cost)
		{
			double profitMarginAmount = 0;
			if (price != decimal.Zero) 
			{
				// An empty storeTaxes makes All return true, so the plain margin is used.
				if ( ! _centralConfiguration.Options.UseValueAddedTax 
				|| 
				storeTaxes.All(st=>st == 0))
				{
					profitMarginAmount = Convert.ToDouble(((price - cost) / price) * 100);						
				}
				else
				{
					var taxpercentages = new ConcurrentBag<double>();
					storeTaxes.AsParallel().ForAll(t=>taxpercentages.Add(GetTaxPercent(t)));
					// Averages the per-store rates: 10 and 20 give 15.
					decimal averageTaxPercentage = Convert.ToDecimal(taxpercentages.Sum() / GetNonZeroValue(storeTaxes.Count()));
					// The tax inside a tax-inclusive price: 115 at 15% gives 115 − 100 = 15.
					decimal avgTaxValue = ((price / (Decimal.One + (averageTaxPercentage / 100))) - price)* decimal.MinusOne;
					profitMarginAmount = Convert.ToDouble(((price - avgTaxValue - cost) / GetNonZeroValue((price - avgTaxValue))) * 100);
				}
			}
			else
			{
				profitMarginAmount = 0;
			}

			return await Task.FromResult(profitMarginAmount);
		}


		private double GetNonZeroValue(double value)
		{
			if (value != 0) return value;
			return 1;
		}

		private decimal GetNonZeroValue(decimal value)
		{
			if (value != decimal.Zero) return value;
			return decimal.One;
		}

		private int GetNonZeroValue(int value)
		{
			if (value != 0) return value;
			return 1;
		}

		async Task<Tuple<decimal, double>> IItemTaxAndProfitMarginCalculator.CalculatePriceFromProfitMarginAsync(IEnumerable<int> storeTaxes, double profitMargin, decimal cost, decimal previousTaxValue)
		{
			// Inverts margin = (price − cost) / price: cost 60 at margin 40 gives 100. A margin of
			// 100 makes the divisor zero, and decimal division then throws.
			decimal sellingPrice = cost / Convert.ToDecimal(1 - (profitMargin / 100));
			if (!_centralConfiguration.Options.UseValueAddedTax 
				|| 
				storeTaxes.All(st=>st == 0)
				)
			{
				return Tuple.Create(sellingPrice, profitMargin);
			}
			else if(_centralConfiguration.Options.UseValueAddedTax)
			{
				var taxpercentages = new ConcurrentBag<double>();
				storeTaxes.AsParallel().ForAll(t => taxpercentages.Add(GetTaxPercent(t)));
				// Adds the earlier tax, recomputes the tax on that price at the average rate, and
				// swaps the old tax for the new one when they differ. Example: 100 with previous
				// tax 0 and rate 10 gives 110.
				sellingPrice += previousTaxValue;
				var actualTaxValue = sellingPrice * Convert.ToDecimal(taxpercentages.Sum() / GetNonZeroValue(storeTaxes.Count())) / 100;
				if(previousTaxValue != actualTaxValue)
				{
					sellingPrice -= previousTaxValue;
					sellingPrice += actualTaxValue;
				}
			}
			// Only this path rounds the price to 2 places; the earlier return leaves it unrounded.
			return await Task.FromResult(Tuple.Create(Math.Round(sellingPrice, 2), profitMargin));
		}

		Task<decimal> IItemTaxAndProfitMarginCalculator.GetAvgTaxValueAsync(IEnumerable<int> storeTaxes, decimal price, decimal cost)
		{
			var taxpercentages = new ConcurrentBag<double>();
			storeTaxes.AsParallel().ForAll(t=>taxpercentages.Add(GetTaxPercent(t)));
			double averageTaxPercentage = taxpercentages.Sum() / GetNonZeroValue(storeTaxes.Count());
			// Uses the same extraction as the profit margin method above. An empty storeTaxes
			// gives an average of 0 and so a tax of 0.
			return Task.FromResult((price / Convert.ToDecimal(1 +  (averageTaxPercentage / 100)) - price) * decimal.MinusOne);					
		}
	}
}
