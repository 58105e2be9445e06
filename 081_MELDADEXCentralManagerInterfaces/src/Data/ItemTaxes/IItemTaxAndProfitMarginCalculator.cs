using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.ItemTaxes
{
  public interface IItemTaxAndProfitMarginCalculator
  {
    /// <summary>
    /// Takes a set of store tax ids. Only this method and the other multi-tax methods are async.
    /// </summary>
    Task<decimal> GetAvgTaxValueAsync(IEnumerable<int> storeTaxes, decimal price, decimal cost);
    /// <summary>
    /// Single-tax variant, run synchronously on one tax id.
    /// </summary>
    decimal GetTaxValue(int itemTaxID, decimal price, decimal cost);
    double GetProfitMarginAsync(int itemTaxId, decimal price, decimal cost);
    Task<double> GetProfitMarginAsync(IEnumerable<int> storeTaxes, decimal price, decimal cost);
    //There's no such concept as average profit margin (this would be the sum of all profit margins devided 
    //by the number of taxes applied). What happens is that each tax rate defines the initialPrice based
    //on cost + tax*cost 
    Task<Tuple<decimal, double>> CalculatePriceFromProfitMarginAsync(IEnumerable<int> storeTaxes, double profitMargin, decimal cost, decimal previousTaxValue);
  }
}
