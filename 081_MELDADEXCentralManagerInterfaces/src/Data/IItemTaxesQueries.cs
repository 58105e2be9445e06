/*
 * Declares reads for item taxes and sales taxes, including duplicate checks on code and
 * description and a sync Guid lookup.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IItemTaxesQueries
  {
    Task<ItemTaxModel> GetItemTaxByIDAsync(int ID);

    Task<IEnumerable<ItemTaxModel>> GetItemTaxes();

    Task<IEnumerable<SalesTaxModel>> GetIdAndNameOfSalesTaxes();

    /// <summary>
    /// Takes the current ItemTaxId with the code so the record being edited is told apart from
    /// others holding that code; HasOtherItemTaxWithDescAsync does the same for the description.
    /// </summary>
    Task<bool> HasOtherItemTaxWithCodeAsync(int ItemTaxId, string code);

    Task<bool> HasOtherItemTaxWithDescAsync(int ItemTaxId, string description);

    /// <summary>
    /// The only member here that takes a transaction context.
    /// </summary>
    Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id);

    Task<IEnumerable<SalesTaxModel>> GetSalesTaxes();
  }
}
