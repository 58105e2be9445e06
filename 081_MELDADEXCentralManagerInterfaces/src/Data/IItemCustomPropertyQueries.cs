/*
 * Declares reads for item custom properties: the full list, one by id, a name clash check and a
 * sync Guid lookup.
 */
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IItemCustomPropertyQueries
  {
    Task<IEnumerable<ItemCustomPropertyModel>> GetItemCustomPropertiesAsync();

    /// <summary>
    /// The only member here that takes a transaction context.
    /// </summary>
    Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id);

    Task<ItemCustomPropertyModel> GetItemCustomPropertyByIDAsync(int ID);

    /// <summary>
    /// Takes the current id with the name, so the record being edited can be told apart from any
    /// other holding that name.
    /// </summary>
    Task<bool> HasOtherItemCustomPropertyWithNameAsync(int id, string name);
  }
}
